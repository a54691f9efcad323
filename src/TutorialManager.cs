/*
 * Static helpers that add tutorial popups or hand prefabs through the given scene, based on
 * UserModel's current level or level map. Most of them show their popup once: they check a
 * PlayerPrefs flag for 0, set it to 1, then add the prefab, so later calls skip it. deployError
 * and attack use no flags. deployError avoids duplicates by looking for existing clones by name,
 * while attack adds its prefabs every time it is called.
 */
using UnityEngine;
using weldarel.util;

public class TutorialManager {

	public static void showTutorialUI(ADownload aScene){
		// The loop starts at index 1, so entry 0 of arrLevelRequire never triggers. The first
		// matching requirement with an unset flag shows TutUpgrade, and break limits it to one
		// popup.
		for(int i=1;i<UserModel.arrLevelRequire.Length;i++)
		{
			if(UserModel.arrLevelRequire[i] == UserModel.levelMap && PlayerPrefs.GetInt("NotiUpgrade"+UserModel.arrLevelRequire[i],0)==0)
			{
				PlayerPrefs.SetInt("NotiUpgrade"+UserModel.arrLevelRequire[i],1);
				aScene.addPrefabToCanvasPopup("Prefabs/Tutorial/TutUpgrade");
				break;
			}
		}
	}
	/// <summary>
	/// Only levels 1 and 5 have a first-time tutorial, and each level has its own flag.
	/// </summary>
	public static void showTutorialFirst(ADownload aScene){
		if(UserModel.currentLevel==1)
		{
			if(PlayerPrefs.GetInt("Tut1",0)==0)
			{
				PlayerPrefs.SetInt("Tut1",1);
				aScene.addPrefabToCanvasPopup("Prefabs/Tutorial/Tut1");
			}
		}
		else if(UserModel.currentLevel==5)
		{
			if(PlayerPrefs.GetInt("Tut5",0)==0)
			{
				PlayerPrefs.SetInt("Tut5",1);
				aScene.addPrefabToCanvasPopup("Prefabs/Tutorial/Tut5");
			}
		}
	}
	public static void showTroop(ADownload aScene){

		if(UserModel.currentLevel==1 && PlayerPrefs.GetInt("Tut1_1",0)==0)
		{
			PlayerPrefs.SetInt("Tut1_1",1);
			aScene.addPrefabToCanvasPopup("Prefabs/Tutorial/Tut1_1");
		}
	}
	public static void viewEnemy(ADownload aScene){
		
		if(UserModel.currentLevel==5 && PlayerPrefs.GetInt("Tut5_1",0)==0)
		{
			PlayerPrefs.SetInt("Tut5_1",1);
			aScene.addPrefabToCanvasPopup("Prefabs/Tutorial/Tut5_1");
		}
	}
	public static void choseTroop(ADownload aScene){

		if(UserModel.currentLevel==1 && PlayerPrefs.GetInt("Tut1_2",0)==0)
		{
			PlayerPrefs.SetInt("Tut1_2",1);
			aScene.addPrefabToCanvasPopup("Prefabs/Tutorial/Tut1_2");
		}
	}
	public static void deployError(ADownload aScene){

		// The Tut1_3 popup is added on any level, but the hand only on level 1. Both are skipped
		// when a clone with that name already exists, so repeated errors do not stack them.
		if(GameObject.Find("Tut1_3(Clone)")==null){
			aScene.addPrefabToCanvasPopup("Prefabs/Tutorial/Tut1_3");
		}
		if(UserModel.currentLevel==1  && GameObject.Find("TutorialHand(Clone)")==null)
		{
			aScene.addPrefabToScene("Prefabs/Tutorial/TutorialHand",null);
		}
	}
	public static void attack(ADownload aScene){
		if(UserModel.currentLevel==1)
		{
			aScene.addPrefabToCanvasPopup("Prefabs/Tutorial/Tut1_3");
			aScene.addPrefabToScene("Prefabs/Tutorial/TutorialHand",null);

		}
		else if(UserModel.currentLevel==2)
		{
			aScene.addPrefabToCanvasPopup("Prefabs/Tutorial/Tut2");		
			aScene.addPrefabToScene("Prefabs/Tutorial/TutorialHand1",null);
		}
		else if(UserModel.currentLevel==3)
		{
			aScene.addPrefabToCanvasPopup("Prefabs/Tutorial/Tut3");
		}
		else if(UserModel.currentLevel==4)
		{
			aScene.addPrefabToCanvasPopup("Prefabs/Tutorial/Tut4");
		}
		else if(UserModel.currentLevel==5)
		{

			aScene.addPrefabToScene("Prefabs/Tutorial/TutorialHand2",null);
		}
	}
}
