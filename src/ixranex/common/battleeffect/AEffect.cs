namespace ixranex.common.battleeffect
{
	/// <summary>
	/// An effect a unit carries until block EndBlock; EffectId tells its kind.
	/// </summary>
	public abstract class AEffect
	{
		public const int DAMAGE_TYPE = 1;
		public const int POINT_TYPE = 2;
		public const int SPECIAL_TYPE = 3;

		internal int effectId;
		internal int endBlock;
		internal int hitPrefab;

		public virtual int EffectId
		{
			get
			{
				return effectId;
			}
		}

		public virtual int EndBlock
		{
			get
			{
				return endBlock;
			}
		}

		public virtual int HitPrefab
		{
			get
			{
				return hitPrefab;
			}
		}
	}
}
