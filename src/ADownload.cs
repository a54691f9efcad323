using UnityEngine;
using UnityEngine.SceneManagement;
using weldarel.util;

/// <summary>
/// Base of every scene and popup script: scene loading, toasts, the loading state, popups and the
/// asset and download callbacks that subclasses override.
/// </summary>
public class ADownload : MonoBehaviour {
	protected bool isLoading;

	public void LoadScene(string sceneName){
		SceneManager.LoadScene (sceneName);
	}

	public void LoadLevel(string sceneName){
		Application.LoadLevel (sceneName);
	}

	public void toastMsg(string msg, float time){
		Debug.Log ("Toast: " + msg);
	}

	public bool ShowLoading(){
		isLoading = true;
		return isLoading;
	}

	public void HiddenLoading(){
		isLoading = false;
	}

	public GameObject addPrefabToCanvasPopup(string path){
		return Util.createPrefab (path, Util.CanvasPopupPanel);
	}

	public GameObject addPrefabToScene(string path, Transform parent){
		return Util.createPrefab (path, parent);
	}

	public void showShop(){
		addPrefabToCanvasPopup ("Prefabs/Panel/PopupShop");
	}

	public void buyStamina(){
		toastMsg ("Out of stamina", 1);
		showShop ();
	}

	public virtual void loadAssetComplete(string assetName, object mParam, Object asset){
	}

	public virtual void downloadComplete(int actionId, byte[] data){
	}
}
