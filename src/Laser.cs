using UnityEngine;

/// <summary>
/// A laser tower's beam: shown from the tower to its target, it stays on (unlike Lighting) until endLight.
/// </summary>
public class Laser : MonoBehaviour {
	public GameObject end;

	public void initTarget(Vector3 to){
		gameObject.SetActive(true);
		end.transform.position = to;
	}

	public void endLight(){
		gameObject.SetActive(false);
	}
}
