/*
 * run spawns a unitId unit at each posSummon position through the BattleGame on the object named
 * "Game", at this Unit's level. The units go to team 1 when team1 is set and otherwise join this
 * Unit's team.
 */
using UnityEngine;

public class EventSummon : MonoBehaviour {
	public int unitId;
	public Transform[] posSummon;
	public bool team1;

	public void run () {
		BattleGame game = GameObject.Find ("Game").GetComponent<BattleGame> ();
		Unit unit = GetComponent<Unit> ();
		for (int i = 0; i < posSummon.Length; i++) {
			if (team1) {
				Soldier s = (Soldier)game.initPlayer (team1, unitId, posSummon [i].position, unit.level);
			} else {
				Soldier s = (Soldier)game.initPlayer (unit.team1, unitId, posSummon [i].position, unit.level);
			}
		}
	}
	// Use this for initialization
	void Start () {
	
	}
}
