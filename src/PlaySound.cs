using UnityEngine;

public class PlaySound : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
	}

	/// <summary>
	/// Forwards a sound name from UI events to the shared sound manager.
	/// </summary>
	public void playSound(string sound) {
		GGSoundManager.getInstance().playSFX(sound);
	}
}
