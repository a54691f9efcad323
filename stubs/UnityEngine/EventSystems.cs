// Stand-in for the engine's pointer events (UnityEngine.EventSystems): the host or a test calls the handlers
// as the engine's event system would on a press, drag and release. Not the engine.
namespace UnityEngine.EventSystems
{
	public class PointerEventData { }

	public interface IPointerDownHandler { void OnPointerDown(PointerEventData eventData); }
	public interface IPointerUpHandler { void OnPointerUp(PointerEventData eventData); }
	public interface IDragHandler { void OnDrag(PointerEventData eventData); }
}
