/// <summary>
/// How a unit is unlocked: by the level map reached (data is the level) or with diamonds (data is the price).
/// </summary>
public class UnlockType {
	public enum TYPE {
		LEVEL,
		DIAMON,
		LEVEL_MAP = LEVEL
	}

	public TYPE mType;
	public int data;

	public UnlockType(TYPE mType, int data){
		this.mType = mType;
		this.data = data;
	}
}
