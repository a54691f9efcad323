using UnityEngine;
using System.Collections.Generic;
using weldarel.util;
using Spine.Unity;

/// <summary>
/// Buff spell that queues a negative-damage action for each unit it catches and can attach a timed
/// Rage or Haste effect. Awake stores the inspector values as base values. setLevel rebuilds the
/// live percentages from them, and hit copies the current percentages into each effect.
/// </summary>
public class SpellRage : Spell {
	public float percentSpeedAtk;
	public float percentSpeed;
	public float percentAtk;
	public float timeBoots;
	
	/// <summary>
	/// initFirst has to run before the Adds, since lstPoint is filled straight after it.
	/// </summary>
	void Awake() {
		initFirst ();
		// These base entries are what setLevel scales from, so Awake has to run before setLevel.
		lstPoint.Add ("percentSpeedAtk", percentSpeedAtk);
		lstPoint.Add ("percentSpeed", percentSpeed);
		lstPoint.Add ("percentAtk", percentAtk);
	}

	public override void setLevel (int level) {
		base.setLevel (level);
		// At level 1 nothing changes; e.g. with percentAtk 20, scaleLv 0.1 and level 3 it becomes
		// 20 + 20*2*0.1 = 24, scaled from the base values each time this is called.
		this.percentAtk = lstPoint["percentAtk"] + lstPoint["percentAtk"] * (level - 1) * UserModel.scaleLv;
		this.percentSpeed = lstPoint["percentSpeed"] + lstPoint["percentSpeed"] * (level - 1) * UserModel.scaleLv;
		this.percentSpeedAtk = lstPoint["percentSpeedAtk"] + lstPoint["percentSpeedAtk"] * (level - 1) * UserModel.scaleLv;
	}
	
	public override void hit () {
		BattleGame game = GameObject.Find("Game").GetComponent<BattleGame>();
		List<Unit> lst = game.getUnitsInbound(this.team1, transform.position.x, transform.position.y, rangeFocus, unitTarget);
		// Each caught unit gets its own action and effect object, so effects are not shared
		// between units.
		for (int i = 0; i < lst.Count; i ++) {
			GGDamageTarget action = new GGDamageTarget();
			action.damage = - damage;
			action.data = lst[i];
			// Rage and Haste build the same EffectRage fields and differ only in effectId.
			if (effectId == Effect.EffectType.Rage) {
				EffectRage effect = new EffectRage();
				effect.effectId = Effect.EffectType.Rage;
				effect.timeRage = timeBoots;
				effect.percentDamage = percentAtk;
				effect.percentSpeedMove = percentSpeed;
				effect.percentSpeedAtk = percentSpeedAtk;
				action.effect = effect;
			} else if (effectId == Effect.EffectType.Haste) {
				// With any other effectId the action carries only the negative damage.
				EffectRage effect = new EffectRage();
				effect.effectId = Effect.EffectType.Haste;
				effect.timeRage = timeBoots;
				effect.percentDamage = percentAtk;
				effect.percentSpeedMove = percentSpeed;
				effect.percentSpeedAtk = percentSpeedAtk;
				action.effect = effect;
			}

			// The action is added even when no effect is attached.
			game.lstAction.Add(action);
		}
	}
}
