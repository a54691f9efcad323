using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using weldarel.util;

/// <summary>
/// Beam tower whose damage rises the longer it stays on one target. It also deals a share of the
/// target's max HP. The three lists, damages, times and lstPoint, work together: lstPoint keeps the
/// base damages from Awake, setLevel scales the damages, and Update picks the current damage by how
/// long the target has been held. die, rePool, freezing and losing the target all drop back to the
/// first damage stage.
/// </summary>
public class TowerLaser : Tower {
	public Laser laser;
	public float[] damages;
	public float[] times;
	public AudioSource audiAtk;
	/// <summary>
	/// Seconds spent on the current target; it returns to 0 whenever the target is replaced or the
	/// beam stops.
	/// </summary>
	private float timeTarget;

	void Awake () {
		initFirst();
		// Each base damage is stored under a key such as "damages0" or "damages1", so die and
		// rePool can restore it.
		for (int i = 0; i < damages.Length; i ++) {
			lstPoint.Add("damages" + i, damages[i]);
		}
	}

	public override void setLevel (int level)
	{
		base.setLevel (level);
		for (int i = 0; i < damages.Length; i ++) {
			damages[i] += damages[i] * (level - 1) * UserModel.scaleLv;
		}
	}
	
	private IEnumerator attackTarget(Unit unitNear, float delay) {
		yield return new WaitForSeconds(delay);
		if (canAttackTarget(unitNear)) {
			GGDamageTarget action = new GGDamageTarget();
			// Damage here is a percentage of the target's max HP; a damage of 5 against 200 max HP
			// queues 10.
			action.damage = damage * unitNear.maxHp / 100;
			action.data = unitNear;
			action.time = 0;
			gameControll.lstAction.Add(action);
		}
	}
	
	public override void die () {
		base.die ();
		ani.AnimationName = "Idle";
		if (GGSoundManager.getInstance().isSFXOn == 1) {
			audiAtk.enabled = false;
		}
		damage = damages [0];
		laser.endLight ();
		timeTarget = 0;
		// The damage stages are restored from the stored base values, so a level scaling done in
		// setLevel is undone here.
		for (int i = 0; i < damages.Length; i ++) {
			damages [i] = lstPoint ["damages" + i];
		}
	}

	public override void rePool () {
		base.rePool ();
		ani.AnimationName = "Idle";
		if (GGSoundManager.getInstance().isSFXOn == 1) {
			audiAtk.enabled = false;
		}
		damage = damages [0];
		laser.endLight ();
		timeTarget = 0;
		for (int i = 0; i < damages.Length; i ++) {
			damages [i] = lstPoint ["damages" + i];
		}
	}
	
	/// <summary>
	/// This version hides Tower's processUnitNear and adds one step: picking a new target resets
	/// timeTarget, so the damage ramp starts again.
	/// </summary>
	public void processUnitNear() {
		if (unitNear != null) {
			if (minRange > 0) {
				bool inMinRange = Util.checkCollider(unitNear.transform.position + unitNear.offsetBody, unitNear.rangeBody, 
					transform.position + offsetBody, minRange);
				if (inMinRange) {
					unitNear = null;
				}
			}
			if (unitNear != null) {
				bool inRange = Util.checkCollider(unitNear.transform.position + unitNear.offsetBody, unitNear.rangeBody, 
				                                       transform.position + offsetBody, rangeFocus);
				if (!inRange) {
					unitNear = null;
				}
			}
			if (unitNear != null && !gameControll.canAtk(unitNear)) {
				unitNear = null;
			}
		}
		if (unitNear == null || unitNear.health <= 0) {
			unitNear = gameControll.getUnitCanAtk(!team1, this.data);
			timeTarget = 0;
		}
	}
	
	void Update () {
		if (freeze) {
			if (GGSoundManager.getInstance().isSFXOn == 1) {
				audiAtk.enabled = false;
			}
			ani.AnimationName = "Idle";
			damage = damages [0];
			laser.endLight ();
			timeTarget = 0;
			return;
		}
		if (health > 0 && run) {
			processUnitNear();
			if (unitNear != null && unitNear.health > 0) {
				timeTarget += Time.deltaTime;
				t += Time.deltaTime;
				// The last stage whose time has been reached wins; with times {0,2,4} and
				// timeTarget 3, damage becomes damages[1]. damages needs at least as many entries
				// as times.
				for (int i = 0; i < times.Length; i ++) {
					if (timeTarget >= times[i]) {
						damage = damages[i];
					}
				}
				// The beam is re-aimed at the target's hit point on every frame while it is held.
				laser.initTarget(unitNear.getHitPos().transform.position );
				ani.AnimationName = "Attack";
				if (GGSoundManager.getInstance().isSFXOn == 1) {
					audiAtk.enabled = true;
				}
				// The attack timer is separate from timeTarget, so ramp stages change the amount
				// of damage, not how often it is dealt.
				if (t > time) {
					t = 0;
					StartCoroutine(attackTarget(unitNear, waitAttack));
				}
			} else {
				if (GGSoundManager.getInstance().isSFXOn == 1) {
					audiAtk.enabled = false;
				}
				ani.AnimationName = "Idle";
				damage = damages [0];
				laser.endLight ();
				timeTarget = 0;
			}
		}
	}
}
