// Stand-in for the engine's canvas scaler (UnityEngine.UI.CanvasScaler): keeps the width/height match it is
// given; lays nothing out. Not the engine.
namespace UnityEngine.UI
{
	public class CanvasScaler : Behaviour
	{
		public float matchWidthOrHeight;
	}
}
