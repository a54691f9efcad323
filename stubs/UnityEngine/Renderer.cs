// Stand-in for the engine's renderers (Renderer, SpriteRenderer, MeshRenderer): they keep the sprite and
// sorting order they are given; they draw nothing. Not the engine.
namespace UnityEngine
{
	public class Renderer : Component
	{
		public int sortingOrder;
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
	}

	public class MeshRenderer : Renderer { }
}
