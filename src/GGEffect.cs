using UnityEngine;

/// <summary>
/// Action data: the effect to apply and the unit it targets.
/// </summary>
public class GGEffect : GGActionGame {

    public Effect mEffect;

    public Unit target;

	// Use this for initialization
	public GGEffect () {
	}
}
