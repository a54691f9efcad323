namespace ixranex.common.battleeffect
{
	/// <summary>
	/// A buff (or debuff, when the point is negative) of stat PointIndex, taken back when it ends.
	/// </summary>
	public class BuffEffect : AEffect
	{
		internal int pointIndex;
		internal float point;

		public BuffEffect(int pointIndex, float point, int hitPrefab, int endBlock)
		{
			this.effectId = POINT_TYPE;
			this.pointIndex = pointIndex;
			this.point = point;
			this.hitPrefab = hitPrefab;
			this.endBlock = endBlock;
		}

		public virtual float getPoint()
		{
			return point;
		}

		public virtual int PointIndex
		{
			get
			{
				return pointIndex;
			}
		}
	}
}
