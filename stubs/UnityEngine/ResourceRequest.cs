// Stand-in for the engine's background resource load (UnityEngine.ResourceRequest): Resources.LoadAsync loads
// at once, so the request is done when handed back. Not the engine.
namespace UnityEngine
{
	public class ResourceRequest : AsyncOperation
	{
		public Object asset { get; internal set; }
	}
}
