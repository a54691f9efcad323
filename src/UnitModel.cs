/// <summary>
/// One troop or spell of the roster, as UserModel.loadData lists it.
/// </summary>
public class UnitModel {
	public string unitName;
	public int id;
	public UnlockType unlock;
	public int size;
	public bool isUnit;
	public bool isFly;
	public int defPoint;
	public int pointUnit;
	public int type;
	public bool canUpgrade;
	/// <summary>
	/// The constructor stores the caller's array itself, not a copy.
	/// </summary>
	public float[] priceUpgrade;

	public UnitModel(string unitName, int id, UnlockType unlock, int size, bool isUnit, bool isFly, int defPoint, int type, bool canUpgrade, float[] priceUpgrade){
		this.unitName = unitName;
		this.id = id;
		this.unlock = unlock;
		this.size = size;
		this.isUnit = isUnit;
		this.isFly = isFly;
		this.defPoint = defPoint;
		// pointUnit starts equal to defPoint, and the two fields can then change separately.
		this.pointUnit = defPoint;
		this.type = type;
		this.canUpgrade = canUpgrade;
		this.priceUpgrade = priceUpgrade;
	}
}
