using UnityEngine;

/// <summary>
/// Marker effect that carries only the Invisible type id.
/// </summary>
public class EffectInvisible : Effect {

	// Use this for initialization
	public EffectInvisible () {
        effectId = EffectType.Invisible;
	}
}
