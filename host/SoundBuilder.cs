using UnityEngine;

namespace Host
{
	/// <summary>The sound object of the first scene: music player, pooled effect players (prefab "SFX").</summary>
	public static class SoundBuilder
	{
		public static GGSoundManagerEditor Build()
		{
			GameObject pool = Engine.Prefab("SFX");
			AudioSource clip = pool.AddComponent<AudioSource>();
			pool.AddComponent<SFXPool>().sourceClip = clip;
			GameObject go = new GameObject("GGSoundManager");
			go.SetActive(false);
			GGSoundManagerEditor sound = go.AddComponent<GGSoundManagerEditor>();
			sound.sourceAudio = go.AddComponent<AudioSource>();
			sound.poolSFX = pool;
			go.SetActive(true);
			return sound;
		}
	}
}
