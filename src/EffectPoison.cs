/*
 * Hits the unit for damage whenever frame time accumulated in tmpTimePer reaches timePer, then
 * restarts that count.
 */
using UnityEngine;

public class EffectPoison : Effect {

    public float damage,timePer, tmpTimePer;

	// Use this for initialization
	public EffectPoison () {
        effectId = EffectType.Poison;
	}
	
	public override void process (Unit unit) {
        tmpTimePer += Time.deltaTime;
        if (tmpTimePer>= timePer) {
            tmpTimePer = 0;
            unit.hit(damage);
        }
	}
}
