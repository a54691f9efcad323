using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using weldarel.sound;

/// <summary>
/// Moves a UI element in a straight line between two anchored positions over a given time. Movement
/// starts 0.4 seconds after move is called. When it ends, the object destroys itself and restarts
/// the Point animation on the animator above the game's point text.
/// </summary>
public class ManaFly : MonoBehaviour {
		public BattleGame game;
		public RectTransform rectTransform;
		private float time;
		private float tmpTime;
		private Vector2 from;
		private Vector2 to;
		private bool run;
		// Use this for initialization
		void Start ()
		{
			game = GameObject.Find ("Game").GetComponent<BattleGame> ();
		}

		public void move (Vector2 from, Vector2 to, float time)
		{
				this.time = time;
				this.from = from;
				this.to = to;
				tmpTime = 0;
				Invoke ("runFly", 0.4f);
		}

		public void runFly ()
		{
				run = true;
		}

		// Update is called once per frame
		void Update ()
		{
				if (run) {
						tmpTime += Time.deltaTime;
						// Clamping to time makes the last frame land exactly on the target, and it
						// lets the equality test below end the flight.
						if (tmpTime > time) {
								tmpTime = time;
						}
						rectTransform.anchoredPosition = Vector2.Lerp (from, to, tmpTime / time);
						if (tmpTime == time) {
								run = false;
								Destroy (this.gameObject);
								game.txtPoint.GetComponentInParent<Animator> ().Play ("Point", -1, 0);
						}
				}

		}
}
