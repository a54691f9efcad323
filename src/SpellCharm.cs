using UnityEngine;
using System.Collections.Generic;
using weldarel.util;

/// <summary>
/// Moves every unit that the spell catches over to the other team and updates its health bar to
/// match.
/// </summary>
public class SpellCharm : Spell {
	
	public override void hit () {
		BattleGame game = GameObject.Find("Game").GetComponent<BattleGame>();
		List<Unit> lst = game.getUnitsInbound(this.team1, transform.position.x, transform.position.y, rangeFocus, unitTarget);
		for (int i = 0; i < lst.Count; i ++) {
			lst[i].team1 = !team1;
			lst[i].healthBar.initData(!team1);
		}
		// The units leave the caster's team list before being added to the other team's list.
		game.removeTeam(team1, lst);
		game.addTeam(!team1, lst);
	}
}
