using UnityEngine;

/// <summary>
/// Handles the three buttons of the rate-the-app panel. Each choice stores a new rate counter
/// through UserModel, and the panel then destroys itself.
/// </summary>
public class PanelRate : MonoBehaviour {
	private const int OK = 0;
	private const int LATER = 1;
	private const int NEVER = 2;

	public void onClick(int id) {
		// An id other than 0, 1 or 2 changes nothing but still closes the panel.
		switch (id) {
		case OK:
			Application.OpenURL(UserModel.RATE_APP_ANDROID);
			// OK and NEVER both store -1, and LATER stores 0; only OK also opens the store page.
			UserModel.setCountToRate(-1, false);
			break;
		case LATER:
			UserModel.setCountToRate(0, false);
			break;
		case NEVER:
			UserModel.setCountToRate(-1, false);
			break;
		}
		onDestroy ();
	}

	public void onDestroy() {
		Destroy (gameObject);
	}

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
