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
			Object prefab = createPrefab (path);
			if (prefab == null) {
				Debug.LogError ("Missing prefab " + path);
				return null;
			}
			return (GameObject)Object.Instantiate (prefab, parent);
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

		/// <summary>
		/// Whether two ranges touch: each is an ellipse around its point, its height 0.707 of its width (as
		/// Unit.getPosDraw draws it), so stretching y by 1/0.707 makes them circles.
		/// </summary>
		public static bool checkCollider(Vector3 pos1, float range1, Vector3 pos2, float range2){
			float dx = pos1.x - pos2.x;
			float dy = (pos1.y - pos2.y) / 0.70710678f;
			return dx * dx + dy * dy <= (range1 + range2) * (range1 + range2);
		}

		/// <summary>The turn about z that points the x axis from one point to another.</summary>
		public static Quaternion getRotation(Transform trans, Vector3 from, Vector3 to){
			return Quaternion.Euler(0, 0, Mathf.Atan2(to.y - from.y, to.x - from.x) * Mathf.Rad2Deg);
		}
	}
}
