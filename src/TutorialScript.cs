/*
 * Handlers for tutorial overlay steps. Each one forwards to LevelScene on the object named Script
 * or to BattleGame on the object named Game, and most then destroy the overlay. requestTroopLv4_1
 * instead plays Tut4_Step2 to reach the next step, and pauseGame leaves the overlay in place.
 */
using UnityEngine;

public class TutorialScript : ADownload {
	public bool touchDestroy = false;

	public bool forcePosition = false;
	public Vector3 posForce;

	public TutorialScript ()
	{
	}

	// Use this for initialization
	void Start () {
		if (forcePosition) {
			GetComponentInChildren<ToolTipChild> ().initPos (posForce);
		}
	}

	public void showUpgrade(){
		GameObject.Find ("Script").GetComponent<LevelScene> ().showUpgrade ();
		Destroy (gameObject);
	}

	public void viewEnemy(){
		BattleGame game = GameObject.Find ("Game").GetComponent<BattleGame> ();
		// Uses the first unit that getUnit(false) returns, so that list needs at least one entry;
		// both calls get the same fixed position.
		game.showRange (new Vector3 (-2.5f, 0.71f), game.getUnit (false) [0]);
		game.showDesc (new Vector3 (-2.5f, 0.71f), game.getUnit (false) [0]);
		Destroy (gameObject);
	}

	public void showTroop(){
		BattleGame game = GameObject.Find ("Game").GetComponent<BattleGame> ();
		game.showTroop ();
		Destroy (gameObject);
	}

	public void choseTroop(int id){
		BattleGame game = GameObject.Find ("Game").GetComponent<BattleGame> ();
		// The id is added to UserModel.lstUnit before choseUnit runs, so choseUnit already sees
		// it.
		UserModel.lstUnit.Add (id);
		game.choseUnit ();
		Destroy (gameObject);
	}

	public void battle(){
		BattleGame game = GameObject.Find ("Game").GetComponent<BattleGame> ();
		game.btnAttack ();
		Destroy (gameObject);
	}

	public void requestTroopLv4_1(){
		BattleGame game = GameObject.Find ("Game").GetComponent<BattleGame> ();
		// The game is resumed before the request, and the tap's screen position is converted to
		// world space with the main camera.
		game.resumeGame ();
		Vector3 m_mouse_pos = Input.mousePosition;
		m_mouse_pos = Camera.main.ScreenToWorldPoint (m_mouse_pos);
		game.requestUnit (m_mouse_pos.x, m_mouse_pos.y);
		GetComponent<Animator> ().Play ("Tut4_Step2");
	}

	public void requestTroopLv4_2(){
		BattleGame game = GameObject.Find ("Game").GetComponent<BattleGame> ();
		game.resumeGame ();
		Vector3 m_mouse_pos = Input.mousePosition;
		m_mouse_pos = Camera.main.ScreenToWorldPoint (m_mouse_pos);
		game.requestUnit (m_mouse_pos.x, m_mouse_pos.y);
		Destroy (gameObject);
	}

	public void pauseGame(){
		BattleGame game = GameObject.Find ("Game").GetComponent<BattleGame> ();
		game.pauseGame ();
	}

	public void destroy(){
		Destroy (gameObject);
	}

	// Update is called once per frame
	void Update () {
		// With touchDestroy set, any left click or tap removes the overlay.
		if (touchDestroy) {
			if (Input.GetMouseButtonDown (0)) {
				Destroy (gameObject);
			}
		}
	}
}
