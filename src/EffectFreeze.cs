/*
 * Accumulates frame time on each process call, and once it reaches timeFreeze sets isDone, clears
 * the unit's freeze flag and recolors the unit.
 */
using UnityEngine;

public class EffectFreeze : Effect {

	public float timeFreeze = 0;
	private float tmpFreeze = 0;
	public bool isDone = false;

	public EffectFreeze(){
		effectId = EffectType.Freeze;
	}

	public override void process(Unit unit){
		base.process (unit);
		tmpFreeze += Time.deltaTime;
		if (tmpFreeze >= timeFreeze) {
			isDone = true;
			unit.unfreezeUnit ();
			unit.effectColor ();
		}
	}
}
