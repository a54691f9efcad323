/*
 * Checks MapCollider's line scan between its two transforms, and the overlap test in
 * EllipseCollision. Boxes are placed on or off the line and on or off the masked layer.
 */
using System.Reflection;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class MapColliderTests : TestBase
	{
		static BoxCollider2D box(float x, float y, int layer)
		{
			// A BoxCollider2D has a default size of 1 by 1, so a box at y 0.4 still crosses the
			// line y = 0.
			GameObject go = new GameObject("Box" + x, typeof(BoxCollider2D)) { layer = layer };
			go.transform.position = new Vector3(x, y, 0);
			return go.GetComponent<BoxCollider2D>();
		}

		[Fact]
		public void FindsTheBoxCollidersOnTheLineNearestFirst()
		{
			MapCollider map = new GameObject("Map").AddComponent<MapCollider>();
			map.tran1 = new GameObject("From").transform;
			map.tran2 = new GameObject("To").transform;
			map.tran2.position = new Vector3(10, 0, 0);
			// The mask only has layer 8 set. The layer-0 box at x 4 lies on the line but is
			// filtered out, and the box at (5, 5) is off the line.
			map.unwalkableMask = 1 << 8;
			BoxCollider2D far = box(6, 0, 8), near = box(3, 0.4f, 8);
			box(5, 5, 8);
			box(4, 0, 0);
			Engine.Step();
			// The hits are read from the private col field after one frame. They come nearest
			// first: x 3 before x 6.
			RaycastHit2D[] col = (RaycastHit2D[])typeof(MapCollider).GetField("col", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(map);
			Assert.Equal(new Collider2D[] { near, far }, System.Array.ConvertAll(col, h => h.collider));
			Assert.Empty(Engine.Errors);
		}

		[Fact]
		public void EllipsesCollideOnlyWhereTheyOverlap()
		{
			EllipseCollision e = new EllipseCollision(10);
			// With unit sizes, centres 1.9 apart overlap and 2.1 apart do not, since the sum is 2.
			// The cases after this follow the same split along x, then along y with ellipses side
			// by side, then with one ellipse inside the other.
			Assert.True(e.collide(0, 0, 1, 1, 1.9f, 0, 1, 1));
			Assert.False(e.collide(0, 0, 1, 1, 2.1f, 0, 1, 1));
			Assert.True(e.collide(0, 0, 2, 0.5f, 3, 0, 1.2f, 0.5f));
			Assert.False(e.collide(0, 0, 2, 0.5f, 3.3f, 0, 1.2f, 0.5f));
			Assert.False(e.collide(0, 0, 2, 0.5f, 2, 0.9f, 2, 0.5f));
			Assert.True(e.collide(0, 0, 2, 0.5f, 2, 0.6f, 2, 0.5f));
			Assert.True(e.collide(0, 0, 3, 3, 0.5f, 0, 0.1f, 0.1f));
			Assert.True(e.collide(0, 0, 0.1f, 0.1f, 0.5f, 0, 3, 3));
		}
	}
}
