/*
 * A popup offering a battle slot for diamonds. buy calls BattleGame.buySlot and saves when
 * diamonds cover priceSlot, and otherwise opens the shop; close only hides the popup.
 */
using UnityEngine;
using UnityEngine.UI;

public class PopupBuyslot : ADownload {

	public Text labelPrice;
	public PopupBuyslot ()
	{
	}

	void Start(){
		labelPrice.text = ""+UserModel.priceSlot;
	}

	public void buy(){
		if (UserModel.priceSlot <= UserModel.diamon) {
			GameObject.Find ("Game").GetComponent<BattleGame> ().buySlot ();
			UserModel.saveData ();
			this.gameObject.SetActive (false);
		} else {
			showShop ();
		}
	}
		
	public void close(){
		this.gameObject.SetActive (false);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
