using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Splash screen that waits three seconds and then either goes to the level scene or, on the first
/// launch only, shows an intro animation. The intro buttons call nextStep to play its second part
/// and gotoMap to start level 1.
/// </summary>
public class SplashScene : ADownload {
	private bool showIntro;
	public Animator intro;
	private float time;
	
	// Use this for initialization
	void Start () {
		// The flag is set as soon as the intro is chosen, so later launches skip it even if the
		// intro is not finished.
		if (PlayerPrefs.GetInt ("Intro", 0) == 0) {
			showIntro = true;
			PlayerPrefs.SetInt ("Intro", 1);
		}
	}
	
	// Update is called once per frame
	void Update () {
		time += Time.deltaTime;
		if (time > 3) {
			// Pushing time far below zero keeps the branch from firing again for about a million
			// seconds.
			time = -1000000;
			if (!showIntro) {
				LoadLevel("LevelScene");
			} else {
				intro.gameObject.SetActive(true);
			}
		}
	}

	public void nextStep () {
		intro.Play("Intro2");
	}

	public void gotoMap () {
		UserModel.currentLevel = 1;
		LoadScene ("TestScene");
	}
}
