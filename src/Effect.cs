/// <summary>
/// A status effect carried by a queued action onto a unit; the default type None does nothing.
/// </summary>
public class Effect {
	public enum EffectType {
		None,
		Poison,
		Freeze,
		Rage,
		Haste,
		Immortal,
		Invisible,
		RemovePoison
	};

	public EffectType effectId = EffectType.None;

	/// <summary>Runs each frame while the unit holds the effect.</summary>
	public virtual void process(Unit unit){
	}

	/// <summary>An own copy for each unit an area action hits, so their timers run apart.</summary>
	public Effect copy(){
		return (Effect)MemberwiseClone();
	}
}
