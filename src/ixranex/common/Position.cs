/*
 * Mutable 2D point; the clone methods return new objects, so the original is never changed.
 */
using UnityEngine;

namespace ixranex.common
{
	public class Position
	{
		public float x;
		public float y;



		public Position (float x, float y)
		{
			this.x = x;
			this.y = y;
		}

		public virtual Position clone ()
		{
			return new Position (x, y);
		}

		/// <summary>
		/// cloneToX(1.5) on (2, 3) gives (3.5, 3).
		/// </summary>
		public virtual Position cloneToX (float value)
		{
			return new Position (x + value, y);
		}

		public virtual Position cloneToY (float value)
		{
			return new Position (x, y + value);
		}

		public override string ToString ()
		{
			return "(" + x + ", " + y + ")";
		}
	}
}
