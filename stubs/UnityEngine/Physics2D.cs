// Stand-in for the game engine's 2D physics queries and gizmos (Physics2D.LinecastAll, RaycastHit2D, LayerMask,
// Collider2D, BoxCollider2D, PolygonCollider2D, Gizmos): only the members the game calls. Gizmos draw nothing. Not the engine.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public struct LayerMask
	{
		public int value;
		public static implicit operator int(LayerMask m) { return m.value; }
		public static implicit operator LayerMask(int v) { return new LayerMask { value = v }; }
	}

	public class Collider2D : Behaviour
	{
		public Vector2 offset;
		/// <summary>Where the segment a-b first meets the collider, as a fraction of its length; false if it misses.</summary>
		internal virtual bool cast(Vector2 a, Vector2 b, out float fraction) { fraction = 0; return false; }
	}

	/// <summary>Keeps the outline it is given; nothing collides with it.</summary>
	public class PolygonCollider2D : Collider2D
	{
		readonly List<Vector2[]> paths = new List<Vector2[]>();
		public void SetPath(int index, Vector2[] points)
		{
			while (paths.Count <= index) paths.Add(new Vector2[0]);
			paths[index] = points;
		}
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = Vector2.one;

		/// <summary>The box in world space, axis-aligned, against the segment (slab test).</summary>
		internal override bool cast(Vector2 a, Vector2 b, out float fraction)
		{
			Vector2 c = transform.TransformPoint(offset), s = transform.lossyScale;
			Vector2 half = new Vector2(Math.Abs(size.x * s.x) / 2, Math.Abs(size.y * s.y) / 2);
			float t0 = 0, t1 = 1;
			for (int i = 0; i < 2; i++)
			{
				float from = i == 0 ? a.x : a.y, d = i == 0 ? b.x - a.x : b.y - a.y;
				float min = i == 0 ? c.x - half.x : c.y - half.y, max = i == 0 ? c.x + half.x : c.y + half.y;
				if (d == 0) { if (from < min || from > max) { fraction = 0; return false; } continue; }
				float u = (min - from) / d, v = (max - from) / d;
				t0 = Math.Max(t0, Math.Min(u, v));
				t1 = Math.Min(t1, Math.Max(u, v));
			}
			fraction = t0;
			return t0 <= t1;
		}
	}

	public struct RaycastHit2D
	{
		public Collider2D collider;
		internal float fraction;
	}

	public static class Physics2D
	{
		/// <summary>Every enabled collider on a layer in the mask that the segment meets, nearest first.</summary>
		public static RaycastHit2D[] LinecastAll(Vector2 start, Vector2 end, int layerMask)
		{
			List<RaycastHit2D> hits = new List<RaycastHit2D>();
			foreach (GameObject go in Engine.sceneObjects())
			{
				if (!go.activeInHierarchy || (layerMask & (1 << go.layer)) == 0) continue;
				foreach (Collider2D c in go.GetComponents<Collider2D>())
				{
					float f;
					if (c.enabled && c.cast(start, end, out f)) hits.Add(new RaycastHit2D { collider = c, fraction = f });
				}
			}
			hits.Sort((x, y) => x.fraction.CompareTo(y.fraction));
			return hits.ToArray();
		}
	}

	public static class Gizmos
	{
		public static Color color;
		public static void DrawLine(Vector3 from, Vector3 to) { }
		public static void DrawCube(Vector3 center, Vector3 size) { }
		public static void DrawWireCube(Vector3 center, Vector3 size) { }
	}
}
