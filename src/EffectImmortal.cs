/*
 * Accumulates frame time on each process call, and once it reaches timeImmortal sets isDone, ends
 * the unit's immortality and recolors it.
 */
using UnityEngine;

public class EffectImmortal : Effect {

	public float timeImmortal = 0;
	public float tmpImmortal = 0;
	public bool isDone = false;


	public EffectImmortal(){
		effectId = EffectType.Immortal;
	}

	public override void process(Unit unit){
		base.process (unit);
		tmpImmortal += Time.deltaTime;
		if (tmpImmortal >= timeImmortal) {
			isDone = true;
			unit.unImmortalUnit ();
			unit.effectColor ();
		}
	}
}
