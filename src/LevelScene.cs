/*
 * Drives the level-map scene. Awake loads saved data and gives back stamina for the time that has
 * passed. Start shows the rating or unlock popup, builds the unit list, enables level nodes and
 * scrolls the map to the first uncleared level. The other methods are button handlers that open
 * panels, open a store page or wipe saved progress.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using weldarel.util;
using weldarel.model;
using SimpleJSON;
using Spine;
using UnityEngine.Advertisements;

public class LevelScene : ADownload {

	public GameObject[] lstLevel;
	public RectTransform content;
	public RectTransform contentUnit;
	public GameObject contentUpgrade;
	public GameObject popupSetting;
	public GameObject btnUpgrade;
	public GameObject btnMoregame;

	public LevelScene ()
	{
	}

	public void moreGame(){
		Application.OpenURL(UserModel.MORE_GAME_ANDROID);
	}

	void Awake(){
		UserModel.loadData ();
		// Below the maximum, one stamina comes back for each STAMINA_CD seconds since TickLast.
		if (UserModel.stamina < UserModel.MAX_STAMINA) {
			UserModel.addStaminaTime ((int)(Util.calculatingTimePass (new System.DateTime (UserModel.getLastTick ())) / UserModel.STAMINA_CD), true);
		}
		btnUpgrade.SetActive (true);
		btnMoregame.SetActive (true);
	}

	public void showSetting(){
		this.popupSetting.SetActive (true);
	}

	public void showUpgrade(){
		contentUpgrade.SetActive (true);
	}

	public void showFreeGift(){
		// The panel is built under Util.CanvasPopupPanel, and zeroing both offsets makes the rect
		// match its anchors. init runs only after the panel is parented and its position and scale
		// are reset.
		GameObject obj = (GameObject)Instantiate (Util.createPrefab ("Prefabs/Panel/PanelFreeGift"));
		obj.transform.SetParent (Util.CanvasPopupPanel);
		obj.GetComponent<RectTransform> ().offsetMax = Vector2.zero;
		obj.GetComponent<RectTransform> ().offsetMin = Vector2.zero;
		obj.transform.localPosition = Vector3.zero;
		obj.transform.localScale = Vector3.one;

		obj.GetComponent<PanelFreeGift> ().init ();
	}

	void Start(){
		// Each opening of the map counts; the rating prompt appears once the counter reaches 25.
		UserModel.setCountToRate ();
		if (UserModel.getCountToRate () >= 25) {
			GameObject obj = (GameObject)Instantiate (Util.createPrefab ("Prefabs/Panel/PanelRate"));
			obj.transform.SetParent (Util.CanvasPopupPanel);
			obj.GetComponent<RectTransform> ().offsetMax = Vector2.zero;
			obj.GetComponent<RectTransform> ().offsetMin = Vector2.zero;
			obj.transform.localPosition = Vector3.zero;
			obj.transform.localScale = Vector3.one;
		}
		// A pending new unit shows the unlock popup in place of the tutorial in this call.
		if (UserModel.newUnit != -1) {
			addPrefabToCanvasPopup ("Images/Icon/Unlock");
		} else {
			TutorialManager.showTutorialUI (this);
		}

		// Units already unlocked, by level reached or by diamonds, are added in data order. Locked
		// ones are collected here and appended afterwards, so they sit at the end of the list.
		List<int> lstLocked = new List<int> ();
		for (int i = 0; i < UserModel.lstUnitData.Count; i++) {
			UnlockType unlock = UserModel.lstUnitData [i].unlock;
			if (unlock.mType == UnlockType.TYPE.LEVEL) {
				if (unlock.data > UserModel.levelMap) {
					lstLocked.Add (i);
				} else {
					GameObject obj = Instantiate (Resources.Load ("Prefabs/LevelScene/UnitItem") as GameObject);
					obj.transform.parent = contentUnit.transform;
					obj.transform.localScale = Vector3.one;
					obj.GetComponent<UnitSelect> ().init (UserModel.lstUnitData [i]);
					obj.GetComponent<RectTransform> ().anchoredPosition3D = Vector3.zero;
				}
			}else if(unlock.mType == UnlockType.TYPE.DIAMON ){
				if(!UserModel.isUnlock(UserModel.lstUnitData[i].id)){
					lstLocked.Add(i);
				}else {
					GameObject obj = Instantiate (Resources.Load ("Prefabs/LevelScene/UnitItem") as GameObject);
					obj.transform.parent = contentUnit.transform;
					obj.transform.localScale = Vector3.one;
					obj.GetComponent<UnitSelect> ().init (UserModel.lstUnitData [i]);
					obj.GetComponent<RectTransform> ().anchoredPosition3D = Vector3.zero;
				}
			}
		}

		for (int i = 0; i < lstLocked.Count; i++) {
			GameObject obj = Instantiate (Resources.Load ("Prefabs/LevelScene/UnitItem") as GameObject);
			obj.transform.parent = contentUnit.transform;
			obj.transform.localScale = Vector3.one;
			obj.GetComponent<UnitSelect> ().init (UserModel.lstUnitData [lstLocked [i]]);
			obj.GetComponent<RectTransform> ().anchoredPosition3D = Vector3.zero;
		}
		
		int total = 61;

		float XMap = 0;
		float YMap = 0;
		// Level nodes are enabled in blocks of ten beyond the highest level reached: levelMap 23
		// gives 10 + 20 = 30 nodes, capped at total.
		int curLevel = 10 + (UserModel.levelMap / 10) * 10;
		bool focus = false;
		Rect cv = GameObject.Find ("Canvas").GetComponent<RectTransform> ().rect;
		// Map size, used to clamp scrolling so the view stays inside the map.
		Rect bounds = new Rect (0, 0, 2272, 1280);
		for (int i = 0; i < curLevel; i++) {
			if( i >= total) break;
			int cleared = UserModel.getLevel(i + 1);
			// Nodes are found by the child name "Level" plus the 1-based number, so content needs
			// one such child for each level up to the limit.
			GameObject boss = content.FindChild ("Level" + (i + 1)).gameObject;
			if (cleared == 1) {
				boss.SetActive (true);
				boss.GetComponentInChildren<LevelItem> ().level = i + 1;
				boss.GetComponentInChildren<LevelItem> ().icon.sprite = Util.createSprite ("Images/LevelScene/clear");
			} else {
				boss.SetActive (true);
				boss.GetComponentInChildren<LevelItem> ().level = i + 1;
				// Only the first uncleared level is focused, marked as current and enlarged. If
				// every enabled level is cleared, the map stays at (0, 0).
				if (!focus) {
					focus = true;
					// Centres the node on screen, then clamps. With a canvas 1136 wide, x = 1500
					// gives -1500 + 568 = -932, which lies inside [-1136, 0]; x = 300 gives 268,
					// which is clamped to 0.
					XMap = - Mathf.Abs (boss.GetComponent<RectTransform>().anchoredPosition.x) + cv.width/2;
					YMap= - Mathf.Abs (boss.GetComponent<RectTransform>().anchoredPosition.y) + cv.height/2;
					XMap = Mathf.Clamp (XMap, -(bounds.width -cv.width), 0);
					YMap = Mathf.Clamp (YMap, -(bounds.height - cv.height), 0);
					boss.GetComponentInChildren<LevelItem> ().icon.sprite = Util.createSprite ("Images/LevelScene/current");
					boss.transform.localScale = new Vector3 (1.2f, 1.2f, 1.2f);
				}
			}
		}

		content.anchoredPosition = new Vector2 (XMap, YMap);

		List<int> lstUnit = new List<int> ();
		lstUnit.Add (2);
		if (PlayerPrefs.GetInt ("Level1", 0) == 1) {
			lstUnit.Add(3);
		}
		if(PlayerPrefs.GetInt("Level4", 0) == 1){
			lstUnit.Add (11);
		}
		if(PlayerPrefs.GetInt("Level6", 0) == 1){
			lstUnit.Add (9);
		}
		if(PlayerPrefs.GetInt("Level8", 0) == 1){
			lstUnit.Add (6);
		}
		if (PlayerPrefs.GetInt ("Level10", 0) == 1) {
			lstUnit.Add (12);
		}
		if (PlayerPrefs.GetInt ("Level11", 0) == 1) {
			lstUnit.Add (10);
		}
		if (PlayerPrefs.GetInt ("Level13", 0) == 1) {
			lstUnit.Add (13);
		}
		if (PlayerPrefs.GetInt ("Level14", 0) == 1) {
			lstUnit.Add (14);
		}
		if (PlayerPrefs.GetInt ("Level15", 0) == 1) {
			lstUnit.Add (24);
		}
		if (PlayerPrefs.GetInt ("Level16", 0) == 1) {
			lstUnit.Add (20);
		}
		if (PlayerPrefs.GetInt ("Level17", 0) == 1) {
			lstUnit.Add (21);
		}
		if (PlayerPrefs.GetInt ("Level18", 0) == 1) {
			lstUnit.Add (22);
		}
		GGSocial.loginUser (this);
	}
	
	public void buyItem(){
	}
	
	/// <summary>
	/// Wipes every saved preference, then writes Stamina back at the maximum before reloading, so
	/// the fresh save starts with full stamina.
	/// </summary>
	public void reset(){
		UserModel.lstUnit.Clear ();
		PlayerPrefs.DeleteAll ();
		PlayerPrefs.SetInt ("Stamina", UserModel.MAX_STAMINA);
		Application.LoadLevel ("LevelScene");
	}

	// Update is called once per frame
	void Update () {
		// On Android the back button reports as Escape, so pressing it quits from the map.
		if (Input.GetKeyDown(KeyCode.Escape)) {
			Application.Quit ();
		}
	}
}
