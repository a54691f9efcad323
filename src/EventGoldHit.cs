using UnityEngine;

public class EventGoldHit : MonoBehaviour {
	public Unit mUnit;
	public int point;
	//
	private float lastHealth;
	public void run () {
		// A lastHealth of 0 means unset. For example, maxHp 100 and point 4 give a step of 25, and
		// health 70 logs 1.2.
		if (lastHealth == 0)
			lastHealth = mUnit.maxHp;
		float healthPoint = mUnit.maxHp / point;
		float damage = (lastHealth - mUnit.health);
		if (damage > healthPoint) {
			Debug.Log ("" + (damage / healthPoint));
			lastHealth = mUnit.health;
		}
	}

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
