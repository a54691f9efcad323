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
	}
}
