using UnityEngine;

namespace weldarel.sound { }

/// <summary>
/// The sound settings and what the game calls to play: effects go to the pooled players of the
/// GGSoundManagerEditor object that outlives scenes, music is its sourceAudio.
/// </summary>
public class GGSoundManager {
	static GGSoundManager instance;
	public int isSFXOn = 1;
	public int isMusicOn = 1;
	GGSoundManagerEditor editor;

	/// <summary>
	/// The players' object, looked up once and again only after it is gone.
	/// </summary>
	GGSoundManagerEditor getEditor () {
		if (editor == null) {
			editor = Object.FindObjectOfType<GGSoundManagerEditor> ();
		}
		return editor;
	}

	public static GGSoundManager getInstance () {
		if (instance == null) {
			instance = new GGSoundManager ();
		}
		return instance;
	}

	public void playSFX (string clipname) {
		if (getEditor () != null) {
			editor.playSFX (clipname);
		}
	}

	public void resumeMusic () {
		// The music plays on; its mute is left to isMusicOn and the player's toggle.
		if (getEditor () != null && !editor.sourceAudio.isPlaying) {
			editor.sourceAudio.Play ();
		}
	}
}
