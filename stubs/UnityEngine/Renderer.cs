// Stand-in for the engine's renderers (Renderer, SpriteRenderer, MeshRenderer): they keep the sprite and
// sorting order they are given; they draw nothing. Not the engine.
namespace UnityEngine
{
	public class Renderer : Component
	{
		public int sortingOrder;
		public string sortingLayerName = "Default";
		Material _material;
		/// <summary>The renderer's own material, made on first use as the engine does.</summary>
		public Material material { get { if (_material == null) _material = new Material { name = name + " (Instance)" }; return _material; } set { _material = value; } }
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
	}

	public class MeshRenderer : Renderer { }
}
