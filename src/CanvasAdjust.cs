/*
 * Chooses whether the canvas scales to fit width or height once, on Awake, by comparing the screen
 * shape with a 1136x640 reference.
 */
using UnityEngine;
using UnityEngine.UI;

public class CanvasAdjust : MonoBehaviour {
	private const float STANDARD_WIDTH = 1136f;
	private const float STANDARD_HEIGHT = 640f;
	
	public CanvasScaler canvasScaler;
	
	private void Awake()
	{
		float standarAspectRatio = STANDARD_WIDTH / STANDARD_HEIGHT;
		// The reference ratio is 1136/640 = 1.775; a 2340x1080 screen (about 2.17) matches height
		// (1), while a 1024x768 screen (about 1.33) matches width (0).
		float currentAspectRatio = Screen.width / (float)Screen.height;

		if (currentAspectRatio > standarAspectRatio)
		{
			canvasScaler.matchWidthOrHeight = 1;
		}
		else
		{
			canvasScaler.matchWidthOrHeight = 0;
		}
	}
	
	// Use this for initialization
	void Start () {
	}
}
