/*
 * Times a rage or haste effect. Frame time accumulates until it reaches timeRage, then isDone is
 * set, the unit flag matching effectId is cleared and the unit is recolored.
 */
using UnityEngine;

public class EffectRage : Effect {

	public float timeRage = 0;
	public float tmpRage = 0;
	public float percentDamage;
	public float percentSpeedMove;
	public float percentSpeedAtk;

	public bool isDone = false;

	public EffectRage(){
		effectId = EffectType.Rage;
	}

	public override void process(Unit unit){
		base.process (unit);
		tmpRage += Time.deltaTime;
		if (tmpRage >= timeRage) {
			isDone = true;
			if (effectId == EffectType.Rage) {
				unit.unRageUnit ();
			} else if (effectId == EffectType.Haste) {
				unit.unHasteUnit ();
			}
			unit.effectColor ();
		}
	}
}
