using System;

namespace ixranex.common
{
	/// <summary>
	/// Plane geometry of the battle field; angles are in radians.
	/// </summary>
	public class BattleMath
	{
		public static float distance(Position a, Position b)
		{
			return distance(a.x, a.y, b.x, b.y);
		}

		public static float distance(float x1, float y1, float x2, float y2)
		{
			return (float)Math.Sqrt((x2 - x1) * (x2 - x1) + (y2 - y1) * (y2 - y1));
		}

		/// <summary>
		/// Direction from one point to another.
		/// </summary>
		public static float getAngle(Position from, Position to)
		{
			return (float)Math.Atan2(to.y - from.y, to.x - from.x);
		}

		public static float cos(float angle)
		{
			return (float)Math.Cos(angle);
		}

		public static float sin(float angle)
		{
			return (float)Math.Sin(angle);
		}

		/// <summary>
		/// Whether pos lies between a and b on x, either way round.
		/// </summary>
		public static bool inXArea(Position a, Position b, Position pos)
		{
			return pos.x >= Math.Min(a.x, b.x) && pos.x <= Math.Max(a.x, b.x);
		}
	}
}
