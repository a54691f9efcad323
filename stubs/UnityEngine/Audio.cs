// Stand-in for the game engine's audio player: plays nothing; a clip counts as playing for its length.
// Not the engine.
namespace UnityEngine
{
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool mute;
		float endTime = -1;
		public bool isPlaying { get { return clip != null && Time.time < endTime; } }
		public void Play() { endTime = Time.time + (clip != null ? clip.length : 0); }
	}
}

namespace UnityEngine.Audio { }
