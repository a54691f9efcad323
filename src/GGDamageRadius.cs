/*
 * Carries the data for an area-damage action: team, radius, damage, center, target and effect.
 */
using UnityEngine;

public class GGDamageRadius : GGActionGame {

    public bool team1;
    public float damgeRadius;
    public float damage;

    public Vector3 pos;
    public Unit target;
    public Unit.TargetUnit unitTarget;
    public Effect effect = new Effect();
}
