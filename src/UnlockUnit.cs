using UnityEngine;
using weldarel.util;
using UnityEngine.UI;

public class UnlockUnit : MonoBehaviour {
	public Image iconHero;
	public Text txtLabel;

	// Use this for initialization
	void Start () {
		// Reads UserModel.newUnit before the reset below clears it to -1.
		iconHero.sprite = Util.createSpriteIconHero(UserModel.newUnit);
		txtLabel.text = "你解锁了" + UserModel.getUnit(UserModel.newUnit).unitName;
		// Clearing it afterwards keeps the unlock from being shown a second time.
		UserModel.newUnit = -1;
	}

	public void accept() {
		Destroy(gameObject);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
