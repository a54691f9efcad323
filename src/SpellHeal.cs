using UnityEngine;
using System.Collections.Generic;
using weldarel.util;

/// <summary>
/// Heals every unit in range by queuing a damage action with a negative amount, and can also remove
/// poison.
/// </summary>
public class SpellHeal : Spell {

	public override void hit () {
		BattleGame game = GameObject.Find("Game").GetComponent<BattleGame>();
		List<Unit> lst = game.getUnitsInbound(this.team1, transform.position.x, transform.position.y, rangeFocus, unitTarget);
		for (int i = 0; i < lst.Count; i ++) {
			GGDamageTarget action = new GGDamageTarget();
			// Healing reuses the damage pipeline with the sign flipped; a spell damage of 30
			// queues -30.
			action.damage = -damage;
			action.data = lst[i];
			// Only the RemovePoison effect type attaches an effect; any other effectId heals
			// without one.
			if (effectId == Effect.EffectType.RemovePoison) {
				Effect effect = new Effect();
				effect.effectId = Effect.EffectType.RemovePoison;
				action.effect = effect;
			}
			game.lstAction.Add(action);
		}
	}
}
