/*
 * Stat-change event for the stat at pointIndex. UnitController.buffPoint copies currentPoint for
 * HP and MOVE_SPEED and plays hitPrefab when it is non-zero.
 */
using ixranex.common;

namespace ixranex.common.objects
{
	// limitPoint > currentPoint
	public class BuffPointAction : AAction		
	{
		public int pointIndex;
		public float limitPoint;
		public float currentPoint;
		public float effectPoint;
		public int hitPrefab;
		public bool add;

		public BuffPointAction (int pointIndex, float limitPoint, float currentPoint, float effectPoint, int hitPrefab, bool add)
		{
			actionId = BE_BUFF_POINT;
			this.pointIndex = pointIndex;
			this.limitPoint = limitPoint;
			this.effectPoint = effectPoint;
			this.currentPoint = currentPoint;	
			this.hitPrefab = hitPrefab;
			this.add = add;
		}

		/// <summary>
		/// POINT_NAME is indexed by pointIndex, so an out-of-range index throws here.
		/// </summary>
		public override string ToString ()
		{
			return "buff " + PointIndex.POINT_NAME [pointIndex] + ": limit=" + limitPoint + ", current=" + currentPoint + ", effect=" + effectPoint + ", prefab=" + hitPrefab + ", add=" + add;
		}
	}

}
