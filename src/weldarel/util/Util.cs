using UnityEngine;

namespace weldarel.util {
	public class Util {
		/// <summary>
		/// Seconds passed since the given time, by the unbiased clock.
		/// </summary>
		public static long calculatingTimePass(System.DateTime lastTime){
			return (long)(UnbiasedTime.Instance.Now () - lastTime).TotalSeconds;
		}

		public static Transform CanvasPopupPanel{
			get {
				GameObject panel = GameObject.Find ("CanvasPopup/Panel");
				return panel == null ? null : panel.transform;
			}
		}

		public static Object createPrefab(string path){
			return Resources.Load (path);
		}

		public static Sprite createSprite(string path){
			return Resources.Load<Sprite> (path);
		}

		public static Sprite createSpriteIconHero(int unitId){
			return createSprite ("Images/Icon/" + unitId);
		}

		/// <summary>
		/// Instantiates the prefab at path under parent, keeping its local placement.
		/// </summary>
		public static GameObject createPrefab(string path, Transform parent){
			Object prefab = Resources.Load (path);
			if (prefab == null) {
				Debug.LogError ("Missing prefab " + path);
				return null;
			}
			GameObject obj = (GameObject)Object.Instantiate (prefab, parent);
			return obj;
		}

		public static string StringColor(string text, string color){
			return "<color=" + color + ">" + text + "</color>";
		}

		/// <summary>
		/// A countdown in seconds as hours and minutes ("hh/mm"), or minutes and seconds under an hour.
		/// </summary>
		public static string calculatingTimeDisplay(long time, string format, string h, string m, string s){
			long hh = time / 3600, mm = time % 3600 / 60, ss = time % 60;
			return hh > 0 ? hh.ToString ("00") + h + mm.ToString ("00") + m : mm.ToString ("00") + m + ss.ToString ("00") + s;
		}

		public static bool CheckForInternetConnection(){
			return Application.internetReachability != NetworkReachability.NotReachable;
		}
	}
}
