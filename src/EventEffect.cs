using UnityEngine;

public class EventEffect : MonoBehaviour {
	public Effect.EffectType effectId;
	/// <summary>
	/// Needs a Unit on the same GameObject. Only Invisible has an effect.
	/// </summary>
	public void run () {
		Unit unit = GetComponent<Unit> ();
		if (effectId == Effect.EffectType.Invisible) {
			unit.setInvisible ();
		}
	}

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
