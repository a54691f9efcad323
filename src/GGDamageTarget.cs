/*
 * Carries one damage action aimed at a single unit, with its damage amount and effect.
 */
using UnityEngine;

public class GGDamageTarget : GGActionGame {

    public Unit data;
    public float damage;
    public Effect effect=new Effect();
}
