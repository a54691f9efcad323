/*
 * A popup that sells a point for diamonds during a battle; closing it ends the battle as a loss.
 */
using UnityEngine;
using UnityEngine.UI;

public class PopupBuyPoint : ADownload {

	public Text labelPrice;
	public PopupBuyPoint ()
	{
	}

	void Start(){
		labelPrice.text = ""+UserModel.pricePoint;
	}

	public void buy(){
		// Diamonds are deducted before BattleGame.buyPoint runs and are saved after it. With too
		// few diamonds, the shop opens instead.
		if (UserModel.pricePoint <= UserModel.diamon) {
			UserModel.diamon -= UserModel.pricePoint;
			GameObject.Find ("Game").GetComponent<BattleGame> ().buyPoint ();
			UserModel.saveData ();
			this.gameObject.SetActive (false);
		} else {
			showShop ();
		}
	}
		
	public void close(){

		this.gameObject.SetActive (false);
		GameObject.Find ("Game").GetComponent<BattleGame> ().lose ();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
