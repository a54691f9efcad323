using UnityEngine;
using System.Collections.Generic;
using weldarel.util;

public class SpellAttackTarget : Spell {

	public override void hit () {
		BattleGame game = GameObject.Find("Game").GetComponent<BattleGame>();
		List<Unit> lst = game.getUnitsInbound(this.team1, transform.position.x, transform.position.y, rangeFocus, unitTarget);
		Unit unitHitted = null;
		// Stops at the first unit that canAtk allows; if none qualify, no unit is used.
		for (int i = 0; i < lst.Count; i ++) {
			if (game.canAtk(lst[i])) {
				unitHitted = lst[i];
				break;
			}
		}
			
		if (unitHitted != null) {
			// chap toan bo unit cua pTeam thanh attack unit chi dinh
			for (int i = 0; i < game.lstUnit1.Count; i ++) {
				if (game.lstUnit1[i] is Soldier) {
					Soldier sol = (Soldier)game.lstUnit1[i];
					if (game.checkTarget(sol.unitTarget, unitHitted.unitType)) {
						// Pending coroutines and invokes are stopped so they can't replace the
						// forced target.
						sol.StopAllCoroutines();
						sol.CancelInvoke();
						sol.unitNear = unitHitted;
						sol.lockTarget = true;
					}
				}
			}
			game.pingTarget(unitHitted.transform.position);
		} else {
			// When no unit is found, the spell's use point is handed back.
			game.restoreLastUsePoint();
		}
	}
}
