// Stand-in for the engine's scroll view (UnityEngine.UI.ScrollRect): it keeps what the game sets; it scrolls
// and draws nothing. Not the engine.
namespace UnityEngine.UI
{
	public class ScrollRect : Behaviour
	{
		public bool vertical = true;
		public RectTransform content, viewport;
	}
}
