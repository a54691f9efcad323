namespace ixranex.common.skills
{
	/// <summary>
	/// A stat a skill costs: Value is taken from the caster's current point Index at each cast.
	/// </summary>
	public class PointRequire
	{
		internal int index;
		internal float value;

		public virtual int Index
		{
			get
			{
				return index;
			}
		}

		public virtual float Value
		{
			get
			{
				return value;
			}
		}
	}
}
