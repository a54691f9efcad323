using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using weldarel.util;

/// <summary>
/// Chain-lightning tower that hits its target and then jumps to nearby enemies, one beam per link.
/// The first beam goes from the tower to the target. Later beams start at the previous victim and
/// reach the next enemy within disLink, until the laser array runs out.
/// </summary>
public class TowerLighting : Tower {
	public Lighting[] laser;
	public float disLink;
	private float timeTarget;

	private IEnumerator attackTarget(Unit unitNear, float delay) {
		yield return new WaitForSeconds(delay);
		if (canAttackTarget(unitNear)) {
			if (sound_atk.Length > 0) {
				GGSoundManager.getInstance().playSFX(sound_atk);
			}
			laser [0].initTarget (unitNear.getHitPos ().transform.position, 0.2f);
			
			GGDamageTarget action1 = new GGDamageTarget ();
			action1.damage = damage;
			action1.data = unitNear;
			action1.time = 0;
			gameControll.lstAction.Add (action1);
			// The enemy list is first sorted by distance from the tower, nearest first, so the
			// chain prefers the closest units.
			Unit[] lstUnit = gameControll.getUnit (!team1);
			Unit lastHit = unitNear;
			for (int i = 0; i < lstUnit.Length - 1; i ++) {
				for (int j = i+1; j < lstUnit.Length; j ++) {
					float lenght1 = Vector3.Distance (data.transform.position, lstUnit [i].transform.position);
					float lenght2 = Vector3.Distance (data.transform.position, lstUnit [j].transform.position);
					if (lenght1 > lenght2) {
						Unit tmp = lstUnit[i];
						lstUnit[i] = lstUnit[j];
						lstUnit[j] = tmp;
					}
				}
			}
			// count starts at 1 because laser[0] is already used for the first strike; with 3
			// beams, at most 2 extra units are chained.
			int count = 1;
			for (int i = 0; i < lstUnit.Length; i ++) {
				if (lstUnit[i] != lastHit) {
					float lenght = Vector3.Distance (lastHit.transform.position, lstUnit [i].transform.position);
					// Distance is measured from the most recent victim, so each link can carry the
					// chain further from the tower.
					if (lenght <= disLink) {
						if (count < laser.Length) {
							// The beam is moved to the previous victim first, so this segment runs
							// from one victim to the next.
							laser[count].transform.position = lastHit.getHitPos().transform.position;
							laser[count].initTarget(lstUnit[i].getHitPos().transform.position, 0.2f);
							lastHit = lstUnit[i];
							GGDamageTarget action = new GGDamageTarget ();
							action.damage = damage;
							action.data = lastHit;
							action.time = 0;
							gameControll.lstAction.Add (action);
						}
						count ++;
					}
				}
			}
		}
	}
	
	void Update () {
		if (freeze) {
			return;
		}
		if (health > 0 && run) {
			t += Time.deltaTime;
			if (t > time) {
				processUnitNear ();
				if (unitNear != null && damage > 0) {
					ani.AnimationName = "Attack";
					t = 0;
					StartCoroutine (attackTarget (unitNear, waitAttack));
				}
			}
		}
	}
}
