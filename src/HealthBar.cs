using UnityEngine;
using weldarel.util;

public class HealthBar : MonoBehaviour {
	public SpriteRenderer processHpUI;	

	public void initData(bool team1){
		if (team1) {
			processHpUI.sprite = Util.createSprite("Images/BattleScene/health");

		} else {
			processHpUI.sprite = Util.createSprite("Images/BattleScene/health1");

		}
	}

	public void updateProcessHP(Vector3 scale, float percentHp = 1){
		// The bar is shown only while partly damaged and hidden at zero; at exactly full health
		// its visibility is left as it is.
		if (percentHp > 0 && percentHp < 1) {
			gameObject.SetActive (true);
		} else if(percentHp == 0){
			gameObject.SetActive (false);
		}
		// The sign of scale.x mirrors the bar to match the unit's flipped scale, keeping its
		// size.
		transform.localScale = new Vector3(scale.x*Mathf.Abs(transform.localScale.x), 1, 1);
		processHpUI.transform.localScale = new Vector3(percentHp, 1, 1);
	}

	public void onDestroy(){
		Destroy (gameObject);
	}
}
