/*
 * Drives one on-screen battle unit from simulated action objects. Awake looks up the scene's
 * BattleScene, the child colliders, the animation controller and the popup panel. initData, fed a
 * summon action, sets the stats, spawns a health bar under the popup panel and shapes both
 * colliders. After that, moveTo, doAction, hit, buffPoint and addSkill replay move, skill, damage,
 * buff and effect actions on the unit, and LateUpdate pins the health bar to the PosHPBar anchor
 * every frame. die plays the death animation and destroys the unit and its bar three seconds
 * later.
 */
using System.Collections.Generic;
using UnityEngine;
using ixranex.common;
using ixranex.common.objects;
using ixranex.dependence;
using weldarel.database;

public class UnitController : MonoBehaviour
{
	public int id;
	public bool team1;
	public float currentHp;
	private float maxHp;
	public HealthBar healthBar;
	private Transform canvas_popup;
	public HeroAnimController aniUnit;
	private BattleScene gameController;
	private GameObject posHpBar;
	public Collider2D rangAtk;
	public Collider2D body;

	private int HERO = 0;

	/// <summary>
	/// Facing sign applied to localScale.x: -1 after facing a target to the right, 1 after facing
	/// one to the left.
	/// </summary>
	private float scaleX = 1;
	private float moveSpeed = 1;
	private string currentStatus = string.Empty;
	private int MAP = 1;

	/// <summary>
	/// Every lookup depends on the named objects existing; a missing one leaves a null that throws
	/// on the chained call.
	/// </summary>
	void Awake(){
		gameController = GameObject.Find ("Script").GetComponent<BattleScene> ();
		body = transform.FindChild ("Body").GetComponent<Collider2D> ();
		rangAtk = transform.FindChild ("RangeAtk").GetComponent<Collider2D> ();
		aniUnit = GetComponentInChildren<HeroAnimController> ();
		canvas_popup = GameObject.Find ("CanvasPopup").transform.Find ("Panel");
		posHpBar = transform.FindChild ("PosHPBar").gameObject;
	}

	/// <summary>
	/// HP is overwritten with the simulation's value rather than reduced by looseHp, so the bar
	/// always matches the simulation. The bar is shown on the first hit.
	/// </summary>
	public void hit (BeAttackAction hit)
	{		
		if (!healthBar.gameObject.activeSelf) {
			healthBar.gameObject.SetActive (true);
		}
		currentHp = hit.currentHp;
		detectHitPrefab (hit.hitPrefab, MAP, true);
	}

	/// <summary>
	/// The pool key is effectId + 1000, so effect 5 uses pool entry 1005. The prefab name from
	/// Database.dictPrefabID picks the placement. "Range" effects start at the Range child and move
	/// to pos through GGMoving with blockEffect * BattleConfig.blockInSecond. "Magic" and "Hit"
	/// effects are placed at pos with the unit's facing. Any other effect is parented to the unit
	/// at its origin. An effectId missing from the dictionary throws KeyNotFoundException.
	/// </summary>
	public void addSkill(AddSkillPrefabAction addSkill){		
		
		string skill = Database.dictPrefabID [addSkill.effectId];
		GameObject prefab = gameController.getObjPool (addSkill.effectId + 1000);
		if (skill.StartsWith ("Range")) {
			GameObject to = transform.FindChild ("Range").gameObject;
			prefab.transform.localScale = Vector3.one;
			prefab.transform.position = to.transform.position;
			GGMoving ggmove = prefab.GetComponent<GGMoving> ();
			if (ggmove == null) {
				ggmove = prefab.AddComponent<GGMoving> ();
			}
			ggmove.initData (to.transform.position, new Vector2 (addSkill.pos.x, addSkill.pos.y), addSkill.blockEffect * BattleConfig.blockInSecond);
		} else if (skill.StartsWith ("Magic") || skill.StartsWith ("Hit")) {
			prefab.transform.localScale = new Vector3 (scaleX, 1, 1);
			prefab.transform.position = new Vector3 (addSkill.pos.x, addSkill.pos.y);
		} else {
			prefab.transform.SetParent (transform);
			prefab.transform.localScale = Vector3.one;
			prefab.transform.localPosition = Vector3.zero;
		}

		Animator myanimation = prefab.GetComponent<Animator> ();
		if (myanimation != null) {
			myanimation.Play (0);
		}
	}

	/// <summary>
	/// A negative index plays nothing and does not turn the unit. Index 0 plays "Attack"; any other
	/// index n plays "Skill_n", so 2 gives "Skill_2". The clip plays once at atkSpeed.
	/// </summary>
	public void doAction(SkillAction skill){
		if(skill.animationIndex < 0){
			return;
		}
		rotationHero (skill.pos.x);
		if (skill.animationIndex == 0) {
			PlayAnimation ("Attack", skill.atkSpeed, false);
		} else {
			PlayAnimation ("Skill_" + skill.animationIndex, skill.atkSpeed, false);
		}				

	}

	/// <summary>
	/// Only HP and MOVE_SPEED are mirrored locally; other stats only trigger the hit prefab. A new
	/// moveSpeed takes effect at the next moveTo, which passes it as the Run time scale.
	/// </summary>
	public void buffPoint(BuffPointAction buffPoint){
		if (!healthBar.gameObject.activeSelf) {
			healthBar.gameObject.SetActive (true);
		}
		if (buffPoint.pointIndex == PointIndex.HP) {
			currentHp = buffPoint.currentPoint;
		} else if (buffPoint.pointIndex == PointIndex.MOVE_SPEED) {
			moveSpeed = buffPoint.currentPoint;
		}

		if (buffPoint.hitPrefab != 0) {
			detectHitPrefab (buffPoint.hitPrefab, HERO, buffPoint.add);
		}
	}

	public void detectHitPrefab(int hitPrefab, int typeHit, bool isAddEff){
	}

	/// <summary>
	/// Repeat calls do nothing, because PlayAnimation sets currentStatus to "Die". All children are
	/// hidden. Those whose names end in "(Clone)", as Unity names instantiated copies, are also
	/// detached. i-- is needed because detaching shifts the later children down one index; without
	/// it the next child would be skipped. Invoke finds clearHero by name.
	/// </summary>
	public void die(){
		if (!currentStatus.Equals ("Die")) {
			PlayAnimation ("Die", 1, false);
			for (int i = 0; i < transform.childCount; i++) {
				transform.GetChild (i).gameObject.SetActive (false);
				if (transform.GetChild (i).name.EndsWith ("(Clone)")) {
					transform.GetChild (i).SetParent (null);
					i--;
				}
			}
			Invoke ("clearHero", 3f);
		}
	}

	public void clearHero(){
		Destroy (healthBar.gameObject);
		Destroy (gameObject);
	}

	/// <summary>
	/// The target x decides the facing; an equal x keeps the previous facing. A unit at x=2 facing
	/// 5 gets scaleX -1.
	/// </summary>
	public void rotationHero(float x){
		if (gameObject.transform.position.x < x) {
			scaleX = -1;
		} else if (gameObject.transform.position.x > x) {
			scaleX = 1;
		}
		transform.localScale = new Vector3 (scaleX, 1, 1);
	}

	/// <summary>
	/// Jumps straight to the position without interpolating, then loops Run at the current
	/// moveSpeed.
	/// </summary>
	public void moveTo(MoveAction move){
		
		rotationHero (move.pos.x);
		gameObject.transform.position = new Vector3 (move.pos.x, move.pos.y);
		PlayAnimation ("Run", moveSpeed, true);
	}

	/// <summary>
	/// maxHp starts equal to the summon hp, so the health ratio starts at 1. The attack collider's
	/// radius is the hero's RANGE point; the body radius is fixed at 0.4.
	/// </summary>
	public void initData(HeroSummonAction summon){
		id = summon.id;
		team1 = summon.team1;
		currentHp = summon.hp;
		
		moveSpeed = summon.moveSpeed;
		maxHp = currentHp;
		//init healthBar
		Object prefab = Resources.Load ("Prefabs/BattleScene/HealthBar", typeof(Object));
		GameObject Health = Instantiate (prefab) as GameObject;
		Health.transform.SetParent (canvas_popup);
		Health.transform.localScale = Vector3.one;
		Health.name = "Health_" + summon.id;
		healthBar = Health.GetComponent<HealthBar> ();
		healthBar.initData (summon.team1);
		//set position
		gameObject.transform.position = new Vector3 (summon.pos.x, summon.pos.y);

		//coillider
		PolygonCollider2D col = transform.FindChild ("RangeAtk").GetComponent<PolygonCollider2D> ();
		Debug.Log (Resource.getHeroEntity (summon.heroId).point [PointIndex.RANGE]);
		initCollider (col, Resource.getHeroEntity (summon.heroId).point [PointIndex.RANGE]);
		PolygonCollider2D collider = transform.FindChild ("Body").GetComponent<PolygonCollider2D> ();
		initCollider (collider, .4f);
	}

	/// <summary>
	/// Traces an ellipse with horizontal radius range and vertical radius range·cos60°, which is
	/// half of range. It takes 41 points from 60° in 9° steps, so the last point repeats the first.
	/// With range 2 the first point is (1.732, 0.5).
	/// </summary>
	public void initCollider(PolygonCollider2D col, float range){
		float theta = 60;
		int precision = 40;
		float x = 0;
		float y = 0;
		float radius = range;
		float length = radius * Mathf.Cos (Mathf.Deg2Rad * theta);
		List<Vector2> points = new List<Vector2> ();
		for (int i = 0; i < precision + 1; i++) {
			x = Mathf.Sin (Mathf.Deg2Rad * theta) * radius;
			y = Mathf.Cos (Mathf.Deg2Rad * theta) * length;
			points.Add (new Vector2 (x, y));
			theta += 360f / precision;
		}
		col.SetPath (0, points.ToArray ());
	}

	/// <summary>
	/// After "Die" every later call is ignored, so a late move or attack cannot replace the death
	/// animation.
	/// </summary>
	public void PlayAnimation(string status, float timeScale, bool loop = true){		
		if (currentStatus.Equals ("Die"))
			return;
		currentStatus = status;
		aniUnit.AnimationName (status, timeScale, loop);
	}

	/// <summary>
	/// Runs after the frame's movement so the bar follows the anchor. With 50 of 200 HP the ratio
	/// passed is 0.25.
	/// </summary>
	void LateUpdate(){
		if(healthBar != null){
			float ratio = currentHp / maxHp;
			Vector3 currentPos = new Vector3(posHpBar.transform.position.x, posHpBar.transform.position.y);
			healthBar.transform.position = currentPos;
			healthBar.updateProcessHP(Vector3.one, ratio);
		}
	}
	
}
