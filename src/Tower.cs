using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using weldarel.util;
using UnityEngine.Events;
using Spine.Unity;

/// <summary>
/// Stationary attacker built on Unit that fires pooled projectiles at one locked target. Update
/// counts time between attacks. When the interval has passed, processUnitNear checks or replaces
/// the current target, and attackTarget fires after waitAttack. The hit is handed to BattleGame as
/// a queued action. die and rePool switch between the intact and destroyed building and reset the
/// timer and target.
/// </summary>
public class Tower : Unit {
	public int rangeId;
	public bool rotate;
	public GameObject shot;
	protected Unit data;
	protected BattleGame gameControll;
	protected Unit unitNear;
	public UnityEvent[] eventHit;
	public UnityEvent[] eventDie;
	public SkeletonAnimation ani;
	/// <summary>
	/// Seconds since the last attack; an attack can start once it exceeds time.
	/// </summary>
	protected float t;

	void Start () {
		// Starting at time lets the first attack check happen on the first running frame instead
		// of after a full interval.
		t = time;
		data = GetComponent<Unit> ();
		gameControll = GameObject.Find ("Game").GetComponent<BattleGame>();
		ani.state.Complete += new Spine.AnimationState.CompleteDelegate (HandleComplete);
	}

	void HandleComplete (Spine.AnimationState state, int trackIndex, int loopCount) {
		if (state.ToString ().Equals("Attack")) {
			ani.AnimationName = "Idle";
		}
	}

	public override void hit (float damage) {
		base.hit (damage);
		for (int i = 0; i < eventHit.Length; i ++) {
			eventHit [i].Invoke ();
		}
	}

	public override void die () {
		base.die ();
		ani.gameObject.SetActive (false);
		transform.FindChild ("Building_destroyed").gameObject.SetActive (true);
		t = time;
		unitNear = null;
		// The tower's point value is passed to the game as gold, shown at its position.
		gameControll.showGold (point, transform.position);
		for (int i = 0; i < eventDie.Length; i ++) {
			eventDie [i].Invoke ();
		}
	}

	public override void rePool () {
		base.rePool ();
		if (healthBar != null) {
			healthBar.gameObject.SetActive(false);
		}
		ani.gameObject.SetActive (true);
		transform.FindChild ("Building_destroyed").gameObject.SetActive (false);
		// rePool resets the timer and the target in the same way as die, so a reused tower can
		// attack again straight away.
		t = time;
		unitNear = null;
	}

	public override void initData (bool team1) {
		base.initData (team1);
	}

	/// <summary>
	/// True while the tower still holds target as its live target and can strike; a target it has
	/// moved on from is not hit.
	/// </summary>
	public bool canAttackTarget(Unit target) {
		if (!freeze && unitNear != null && target == unitNear && unitNear.health > 0 && health > 0) {
			return true;
		}
		return false;
	}

	private IEnumerator attackTarget(Unit unitNear, float delay) {
		yield return new WaitForSeconds(delay);
		// The check is repeated after the delay because the target may have died, moved out of
		// range or been replaced while waiting.
		if (canAttackTarget(unitNear)) {
			if (sound_atk.Length > 0) {
				GGSoundManager.getInstance().playSFX(sound_atk);
			}
			// The projectile comes from the game pool by rangeId, and GGArrow is added to it the
			// first time that object is used.
			GameObject go = gameControll.getObjPool(rangeId);
			go.transform.localScale = Vector3.one;
			go.transform.position = shot.transform.position;
			GGArrow arrow = go.GetComponent<GGArrow>();
			if (arrow == null) {
				arrow = go.AddComponent<GGArrow>();
			}
			arrow.fly(unitNear.getHitPos(), rotate, height, followTarget);
			go.SetActive(true);
			float timeFly = arrow.time;
			// A damageRadius of 0 means single-target damage; anything else builds an area action
			// around the target's position.
			if (damageRadius == 0) {
				GGDamageTarget action = new GGDamageTarget();
				action.damage = damage;
				action.data = unitNear;
				action.time = timeFly;
				gameControll.lstAction.Add(action);
			} else {
				GGDamageRadius action = new GGDamageRadius();
				action.damage = damage;
				// Only when followTarget is set does the area action get the unit itself as well
				// as the fixed position.
				if (followTarget) {
					action.target = unitNear;
				}
				action.pos = unitNear.transform.position;
				action.unitTarget = unitTarget;
				action.damgeRadius = damageRadius;
				action.time = timeFly;
				action.team1 = team1;
				gameControll.lstAction.Add(action);
			}
		}
	}

	public override void setLevel (int level) {
		base.setLevel (level);
		ani = GetComponentInChildren<SkeletonAnimation>();
		ani.skeleton.SetSkin("Lvl" + level);
		ani.initialSkinName = "Lvl" + level;
	}
	
	/// <summary>
	/// A held target is dropped if it is closer than minRange (checked only when minRange &gt; 0),
	/// outside rangeFocus, or refused by canAtk. A new enemy is then asked for when the slot is
	/// empty or the target is dead. getUnitCanAtk can also return null, leaving the tower idle.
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
		}
	}

	void LateUpdate () {
		base.LateUpdate ();
		effectColor ();
	}

	public override void freezeUnit () {
		base.freezeUnit ();
		// A time scale of 0 stops the Spine animation in place; unfreezeUnit restores normal speed
		// with 1.
		ani.timeScale = 0;
	}

	public override void unfreezeUnit () {
		base.unfreezeUnit ();
		ani.timeScale = 1;
	}

	void Update () {
		if (freeze) {
			return;
		}
		if (health > 0 && run) {
			t += Time.deltaTime;
			// If no target is found, t is not reset, so the search is repeated on every frame
			// until one turns up.
			if (t > time && damage > 0) {
				processUnitNear();
				if (unitNear != null && damage > 0) {
					ani.AnimationName = "Attack";
					t = 0;
					StartCoroutine(attackTarget(unitNear, waitAttack));
				}
			}
		}
	}
}
