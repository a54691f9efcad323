/*
 * A time-up popup for the battle on the object named Game. show replays the TimeUp animation from
 * its start, hiding the popup counts as a loss, and buying time adds time and closes it.
 */
using UnityEngine;
using UnityEngine.UI;

public class PanelTimeUp : ADownload {

	public Animator ani;

	public Text labelPrice;
	public PanelTimeUp ()
	{
	}

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		labelPrice.text = ""+UserModel.priceTime;
	}

	public void show(){
		gameObject.SetActive(true);
		ani.GetComponent<Animator>().Play("TimeUp", -1, 0);
	}

	public void hide(){
		gameObject.SetActive(false);
		GameObject.Find ("Game").GetComponent<BattleGame> ().lose ();
	}

	public void buyTime(){
		GameObject.Find ("Game").GetComponent<BattleGame> ().addTime ();
		this.gameObject.SetActive (false);
	}
}
