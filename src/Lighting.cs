/*
 * Draws a short-lived beam from this object's origin to a world point and hides the whole object
 * again after a set time. initTarget shows the three pieces and places, turns and stretches the
 * middle one. Update counts time from that call until the object deactivates itself. endLight
 * hides only the three pieces.
 */
using weldarel.util;
using UnityEngine;

public class Lighting : MonoBehaviour {
	public GameObject start;
	public GameObject mid;
	public GameObject end;
	private float timeHidden;
	private float tHidden;

	void Start () {
	}

	public void initTarget(Vector3 to, float time) {
		gameObject.SetActive (true);
		start.SetActive (true);
		mid.SetActive (true);
		end.SetActive (true);
		end.transform.position = to;
		// The start of the beam is taken as the local origin; an end at local (3,4) gives a length
		// of 5.
		float lenght = Vector3.Distance (Vector3.zero, end.transform.localPosition);
		mid.transform.localRotation = Util.getRotation(mid.transform, Vector3.zero, end.transform.localPosition);
		// The segment is scaled to the distance, whatever scale it had before.
		mid.transform.localScale = new Vector3 (lenght, 1);
		// Update compares tHidden with this, so the beam stays visible for this many seconds after
		// each initTarget.
		timeHidden = time;
		tHidden = 0;
	}	
	
	public void endLight() {
		start.SetActive (false);
		mid.SetActive (false);
		end.SetActive (false);
	}
	
	void Update () {
		tHidden += Time.deltaTime;
		if (tHidden >= timeHidden) {
			gameObject.SetActive(false);
		}
	}
}
