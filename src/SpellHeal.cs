using UnityEngine;
using System.Collections.Generic;
using weldarel.util;

public class SpellHeal : Spell {

	public override void hit () {
		BattleGame game = GameObject.Find("Game").GetComponent<BattleGame>();
		List<Unit> lst = game.getUnitsInbound(this.team1, transform.position.x, transform.position.y, rangeFocus, unitTarget);
		for (int i = 0; i < lst.Count; i ++) {
			GGDamageTarget a = new GGDamageTarget();
			// The damage is negated so the shared damage action heals.
			a.damage = -damage;
			a.data = lst[i];
			// Cleansing poison is attached only when the spell's effect is RemovePoison; otherwise
			// the spell heals only.
			if (effectId == Effect.EffectType.RemovePoison) {
				Effect b = new Effect();
				b.effectId = Effect.EffectType.RemovePoison;
				a.effect = b;
			}
			game.lstAction.Add(a);
		}
	}
}
