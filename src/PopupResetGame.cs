using UnityEngine;
using UnityEngine.UI;

public class PopupResetGame : ADownload {
	public PopupResetGame ()
	{
	}

	public void resetGame(){
		BattleGame battleGame = GameObject.Find ("Game").GetComponent<BattleGame> ();
		// Pauses before the loss is raised, then removes itself.
		battleGame.pauseGame ();
		battleGame.lose ();
		Destroy (this.gameObject);
	}

	public void quitGame(){
		// Loading the scene removes this popup along with everything else in the scene.
		LoadScene ("LevelScene");
	}

	public void close(){
		Destroy (this.gameObject);
	}

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
