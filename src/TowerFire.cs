using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using weldarel.util;

/// <summary>
/// Flame tower that keeps a fire effect aimed at its target while the target is alive and in reach.
/// It deals area damage each time the interval passes. Its Update replaces Tower's and drives the
/// fire, the animation and the attack sound each frame. die, rePool and freezing all switch
/// everything back off.
/// </summary>
public class TowerFire : Tower {
	public GameObject fire;
	public AudioSource audiAtk;
	
	/// <summary>
	/// Unlike Tower's version, this fires no projectile and queues only an area action at the
	/// target's position.
	/// </summary>
	private IEnumerator attackTarget(Unit unitNear, float delay) {
		yield return new WaitForSeconds(delay);
		if (canAttackTarget(unitNear)) {
			if (sound_atk.Length > 0) {
				GGSoundManager.getInstance().playSFX(sound_atk);
			}
			GGDamageRadius action = new GGDamageRadius();
			action.damage = damage;
			action.pos = unitNear.transform.position;
			action.unitTarget = unitTarget;
			action.damgeRadius = damageRadius;
			// The action's time is waitAttack, the same value as the delay already waited above.
			action.time = waitAttack;
			action.team1 = team1;
			gameControll.lstAction.Add(action);
		}
	}

	public override void die () {
		base.die ();
		ani.AnimationName = "Idle";
		fire.SetActive (false);
		// The attack sound is only touched when SFX is on, so with SFX off the AudioSource is left
		// as it is.
		if (GGSoundManager.getInstance().isSFXOn == 1) {
			audiAtk.enabled = false;
		}
	}

	public override void rePool () {
		base.rePool ();
		ani.AnimationName = "Idle";
		fire.SetActive (false);
		if (GGSoundManager.getInstance().isSFXOn == 1) {
			audiAtk.enabled = false;
		}
	}

	void Update () {
		if (freeze) {
			ani.AnimationName = "Idle";
			if (GGSoundManager.getInstance().isSFXOn == 1) {
				audiAtk.enabled = false;
			}
			fire.SetActive(false);
			return;
		}
		if (health > 0 && run) {
			// Unlike Tower's Update, the target is re-checked on every frame rather than only when
			// the interval has passed.
			processUnitNear();
			if (unitNear != null && unitNear.health > 0) {
				// The timer advances only while a live target is held, so idle time does not count
				// toward the next attack.
				t += Time.deltaTime;
				fire.SetActive(true);
				// The flame turns toward the target on every frame, so it follows a moving unit.
				fire.transform.localRotation = Util.getRotation(fire.transform, fire.transform.position, unitNear.transform.position);
				ani.AnimationName = "Attack";
				if (GGSoundManager.getInstance().isSFXOn == 1) {
					audiAtk.enabled = true;
				}
				if (t > time) {
					t = 0;
					StartCoroutine(attackTarget(unitNear, waitAttack));
				}
			} else {
				if (GGSoundManager.getInstance().isSFXOn == 1) {
					audiAtk.enabled = false;
				}
				ani.AnimationName = "Idle";
				fire.SetActive(false);
			}
		}
	}
}
