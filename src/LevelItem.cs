/*
 * A map level button: Start labels it and shows stars for a cleared level, and a click enters the
 * level if it is unlocked and stamina remains.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelItem : ADownload {

	public int level;
	public Image icon;
	public Text labelLevel;
	public GameObject[] star;
	public LevelItem ()
	{
	}

	// Use this for initialization
	void Start () {
		labelLevel.text = ""+level;
		int res = UserModel.getLevel (level);
		if (res == 1) {
			int sta = UserModel.getLevelStar(level);
			for (int i = 0 ; i < star.Length ; i ++) {
				star[i].SetActive(true);
				// With sta = 2 and three stars, indices 0 and 1 get their filled child shown.
				if(i <= sta - 1){
					star[i].transform.GetChild(0).gameObject.SetActive(true);
				}
			}
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void levelClicked(){
		if (UserModel.getLevel (level - 1) == 1 || level == 1) {
			if(UserModel.stamina > 0){
				UserModel.useStamina();
				UserModel.currentLevel = level;
				LoadScene("TestScene");
			}else{
				buyStamina();
			}
		} else {
			toastMsg("Complete your current level first", 1);
		}
	}
}
