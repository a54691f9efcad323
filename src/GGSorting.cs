/*
 * Keeps an object's renderers drawn in vertical order. Start gathers the renderers under the
 * transform that sit on three named sorting layers and keeps each one's starting order in a
 * parallel list. sorting then derives every order from the current y plus that base. With autoSort
 * on, LateUpdate re-sorts only after the position has changed.
 */
using UnityEngine;
using System.Collections.Generic;

public class GGSorting : MonoBehaviour {

	private Vector3 lastPos;
	public bool autoSort = false;
	public int level = 1;

	public List<Renderer> lstRender = new List<Renderer>();
	private List<int> sortLayer = new List<int>();

	void Start () {
		getAllRender (transform);
		sorting ();
	}

	public void sorting(){
		lastPos = transform.position;
		for (int i = 0; i < lstRender.Count; i++) {
			// Lower objects draw in front: at y = 2.5 with a base of 3, the order is 1000 - 250 +
			// 3 = 753.
			lstRender[i].sortingOrder = (1000 - (int)(transform.position.y *100)) + sortLayer[i];
		}
	}

	public void getAllRender(Transform trans){
		Renderer renderer = trans.GetComponent<Renderer>();
		if (renderer != null) {
			if (renderer.sortingLayerName.Equals ("陆军") ||
				renderer.sortingLayerName.Equals ("Air") ||
				renderer.sortingLayerName.Equals ("Effect")) {
				lstRender.Add (renderer);
				sortLayer.Add (renderer.sortingOrder);
			}
		}
		for (int i = 0; i < trans.childCount; i++) {
			if (trans.GetChild (i).childCount > 0) {
				getAllRender (trans.GetChild (i));
			}

			renderer = trans.GetChild (i).GetComponent<Renderer> ();
			if (renderer != null) {
				if (renderer.sortingLayerName.Equals ("陆军") ||
					renderer.sortingLayerName.Equals ("Air") ||
					renderer.sortingLayerName.Equals ("Effect")) {
					lstRender.Add (renderer);
					sortLayer.Add (renderer.sortingOrder);
				}
			}
		}
	}

	void LateUpdate(){
		if (autoSort) {
			if (lastPos != transform.position) {
				sorting ();
			}
		}
	}
}
