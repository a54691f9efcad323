using UnityEngine;
using weldarel.util;

/// <summary>
/// Spawns one unit of type unitID at each position marker when the spell first updates, then hides
/// itself.
/// </summary>
public class SpellSoldier : Spell {
	public int unitID;
	public GameObject[] pos;
	BattleGame gameControll;

	void Start () {
		gameControll = GameObject.Find ("Game").GetComponent<BattleGame>();
	}

	// Update is called once per frame
	void Update () {
		// isDone makes the spawn happen once; it stays set when the object is deactivated.
		if (!isDone) {
			isDone = true;
			for (int i = 0; i < pos.Length; i ++) {
				// Spawned units get the spell's own level and the caster's team.
				gameControll.initPlayer(team1, unitID, pos[i].transform.position, level);
			}
			gameObject.SetActive(false);
		}
	}
}
