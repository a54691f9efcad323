using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Battle unit base: keeps base stats, level scaling, status effects with their tint, health bar
/// updates and death handling.
/// </summary>
public class Unit : MonoBehaviour {

	public enum TargetUnit{
		Ground			= 0,
		Air				= 1,
		GroundAir		= 2,
		Building		= 3,
		Troop			= 4,
		TroopBuilding   = 5
	};

	public enum TypeUnit{
		Ground			= 0,
		Air				= 1,
		Building		= 2,
		Trap			= 3,
        Resource        = 4
	};
	public bool debug;

	public bool debugFocus = false;
	public bool debugMinfocus = false;
	public bool debugBody = false;
	/// <summary>
	/// Tên của Unit
	/// </summary>
	public string UnitName;
	/// <summary>
	/// Vị trí HPBar trên mũi tên
	/// </summary>
	public int offsetYSize;
    /// <summary>
    /// id của Unit
    /// </summary>
	public int id;
	/// <summary>
	/// Điểm cộng khi Unit bị hạ
	/// </summary>
	public int point;
	/// <summary>
	/// Kiểu dạng mặt đất trên trời
	/// </summary>
	public TypeUnit unitType;
	/// <summary>
	/// Có thể tấn công dạng mặt đất, trên trời
	/// </summary>
	public TargetUnit unitTarget;
	/// <summary>
	/// Máu tối đa Unit có thể có
	/// </summary>
	public float maxHp;
    /// <summary>
    /// Máu hiện tại
    /// </summary>
	public float health;
	/// <summary>
	/// Quyết định có bị chí mạng hay không
	/// </summary>
	public float rangeBody;
	/// <summary>
    /// Vị trí offset trên y giữa anchor và body để tính toán
	/// </summary>
	public Vector3 offsetBody;
	/// <summary>
	/// Dame
	/// </summary>
	public float damage;
	/// <summary>
	/// Bán kính spell
	/// </summary>
	public float damageRadius;
	/// <summary>
	/// Dame lúc chết
	/// </summary>
	public float deathDamage;
	/// <summary>
	/// Bán kính dame lúc chết
	/// </summary>
	public float deathDamageRadius;
	/// <summary>
	/// Chiều cao để ném mũi tên
	/// </summary>
	public float height;
	/// <summary>
	/// Tốc độ đi
	/// </summary>
	public float speed;
	/// <summary>
	/// Focus range tấn công
	/// </summary>
	public float rangeFocus;
	/// <summary>
	/// Range tấn công tối thiểu
	/// </summary>
	public float minRange;
	/// <summary>
	/// Thời gian giữ
	/// </summary>
	public float time;
	/// <summary>
	/// Delay attack
	/// </summary>
	public float waitAttack;
	/// <summary>
	/// Tốc độ animation
	/// </summary>
	public float timeAni;

public int sizeUnit = 1;
	/// <summary>
	/// Boss follow target
	/// </summary>
	public bool followTarget = false;

	/// <summary>
	/// Đóng băng Unit
	/// </summary>
	public bool freeze;
	/// <summary>
	/// Độc Unit
	/// </summary>
	public bool poison;
	public bool focus;
	public bool rage;
	public bool haste;
	/// <summary>
	/// Bất tử
	/// </summary>
	public bool immortal;

	/// <summary>
	/// Answer for stealth
	/// </summary>
	public bool invisible;

	private bool needDefauleEffect;

	/// <summary>
	/// Danh sách vị trí hit bắn lên tầm
	/// </summary>
	public GameObject[] hitObj;

	/// <summary>
	/// Danh sách chỉ số gốc của Unit
	/// </summary>
	public Dictionary<string,float> lstPoint = new Dictionary<string,float>();

	/// <summary>
	/// Danh sách effect Unit
	/// </summary>
	public Dictionary<Effect.EffectType, Effect> lstEffect = new Dictionary<Effect.EffectType, Effect>();
	/// <summary>
	/// Pos popup hiển thị ........
	/// </summary>
	private Transform canvas_popup;

	/// <summary>
	/// Level
	/// </summary>
	public int level = 1;

	private GameObject posHpBar;

	/// <summary>
	/// Thanh máu
	/// </summary>
	public HealthBar healthBar;

	/// <summary>
	/// shader default Unit
	/// </summary>
	public Shader defShader;

	/// <summary>
	/// Đội Team 1
	/// </summary>
	public bool team1;

	public bool run;

	public string sound_atk;
	public string sound_death;
	public string sound_appear;
	void Awake(){
		initFirst ();
	}

	public virtual void initFirst(){
		canvas_popup = GameObject.Find("CanvasPopup").transform.Find("Panel");
		if(transform.FindChild("PosHPBar") != null){
			posHpBar = transform.FindChild("PosHPBar").gameObject;
		}

		// Base stats are snapshotted here before setLevel scales them, so resetPoint can restore
		// the unscaled values; Add throws if initFirst runs twice on the same unit.
		lstPoint.Add ("maxHp", maxHp);
		lstPoint.Add ("damage", damage);
		lstPoint.Add ("deathDamage", deathDamage);
		lstPoint.Add ("speed", speed);
		lstPoint.Add ("time", time);
		lstPoint.Add ("timeAni", timeAni);
		lstPoint.Add ("waitAttack", waitAttack);	


		// Tint colours swap each renderer's shader, and setDefaultShader puts this one back when
		// no effect is left.
		defShader = Shader.Find ("Spine/Skeleton");
	}

	/// <summary>
	/// Set trạng thái không nhìn thấy
	/// </summary>
	public virtual void setInvisible(){
		invisible = true;
	}

	public GameObject getHitPos(){
		// Random.Range with int bounds excludes the upper bound, so any index is valid; an empty
		// hitObj throws here.
		int pos = Random.Range(0, hitObj.Length);
		return hitObj[pos];
	}

	public virtual void addEffect(Effect effect){
		// An effect of a type already present is ignored, not stacked or refreshed, and dead units
		// take no new effects.
		if (!lstEffect.ContainsKey (effect.effectId) && health > 0) {
			lstEffect.Add (effect.effectId, effect);

			if (effect.effectId == Effect.EffectType.Poison) {
				poisonUnit ();
			} else if (effect.effectId == Effect.EffectType.Freeze) {
				freezeUnit ();
			} else if (effect.effectId == Effect.EffectType.Rage) {
				rageUnit ();
			} else if (effect.effectId == Effect.EffectType.Haste) {
				hasteUnit ();
			} else if (effect.effectId == Effect.EffectType.Immortal) {
				immortalUnit ();
			}
		}
	}

	/// <summary>
	/// Remove hiệu ứng
	/// </summary>
	/// <param name="effectId"></param>
	public virtual void removeEffect(Effect.EffectType effectId){
		if (lstEffect.ContainsKey (effectId)) {
			lstEffect.Remove (effectId);

			if (effectId == Effect.EffectType.Poison) {
				unPoisonUnit ();
			} else if (effectId == Effect.EffectType.Freeze) {
				unfreezeUnit ();
			} else if (effectId == Effect.EffectType.Rage) {
				unRageUnit ();
			} else if (effectId == Effect.EffectType.Haste) {
				unHasteUnit ();
			} else if (effectId == Effect.EffectType.Immortal) {
				unImmortalUnit ();
			}
		}
	}

	/// <summary>
	/// Only resets the flags; the tint stays until effectColor or setDefaultShader runs.
	/// </summary>
	public void clearEffect(){
		foreach (Effect eff in lstEffect.Values) {
			if (eff.effectId == Effect.EffectType.Poison) {
				unPoisonUnit ();
			} else if (eff.effectId == Effect.EffectType.Freeze) {
				unfreezeUnit ();
			} else if (eff.effectId == Effect.EffectType.Rage) {
				unRageUnit ();
			} else if (eff.effectId == Effect.EffectType.Haste) {
				unHasteUnit ();
			} else if (eff.effectId == Effect.EffectType.Immortal) {
				unImmortalUnit ();
			}
		}
		lstEffect.Clear ();
	}

	public void processEffect(){
		if (health > 0 && lstEffect.Count > 0) {
			// Effects are iterated over copies because process and removeEffect change lstEffect
			// during the loop.
			List<Effect> lst = new List<Effect>(lstEffect.Values);
			foreach (Effect eff in lst) {
				eff.process(this);
			}

			List<Effect.EffectType> remove = new List<Effect.EffectType>(lstEffect.Keys);
			foreach (Effect.EffectType key in remove) {
				if (lstEffect [key].effectId == Effect.EffectType.Freeze) {
					if (((EffectFreeze)lstEffect [key]).isDone) {
						removeEffect (Effect.EffectType.Freeze);
					}
				} else if (lstEffect [key].effectId == Effect.EffectType.Rage) {
					if (((EffectRage)lstEffect [key]).isDone) {
						removeEffect (Effect.EffectType.Rage);
					}
				} else if (lstEffect [key].effectId == Effect.EffectType.Haste) {
					// Haste is stored as an EffectRage instance, which is why it is cast to
					// EffectRage here.
					if (((EffectRage)lstEffect [key]).isDone) {
						removeEffect (Effect.EffectType.Haste);
					}
				} else if (lstEffect [key].effectId == Effect.EffectType.Immortal) {
					if (((EffectImmortal)lstEffect [key]).isDone) {
						removeEffect (Effect.EffectType.Immortal);
					}
				} 
			}
			remove.Clear ();
			remove = null;
		}
	}

	public void setDefaultShader(){
		GGSorting ggSorting = GetComponent<GGSorting> ();
		if (ggSorting != null) {
			List<Renderer> lstRender = ggSorting.lstRender;
			for (int i = 0; i < lstRender.Count; i++) {
				// Renderers using the sprite default material are skipped so plain sprites keep
				// their own shader.
				if (lstRender[i].material.name.StartsWith("Sprites-Default")) {
					continue;
				}
				lstRender [i].material.shader = defShader;
				lstRender [i].material.SetColor ("_Color", Color.white);
				lstRender [i].material.SetFloat ("_Opacity", 0f);
			}
		}
	}

	/// <param name="color"></param>
	public void shaderColor(string color){
		Shader shader = Shader.Find("Custom/Blending/Hard Light");
		List<Renderer> lstRender = GetComponent<GGSorting>().lstRender;
		Color mColor = new Color ();
		ColorUtility.TryParseHtmlString (color, out mColor);
		for (int i = 0; i < lstRender.Count; i++) {
			if (lstRender[i].material.name.StartsWith("Sprites-Default")) {
				continue;
			}
			// Health bar renderers are skipped so the bar keeps its team colour while the unit is
			// tinted.
			if(lstRender[i].name.StartsWith("health")){
				continue;
			}
			lstRender [i].material.shader = shader;
			lstRender [i].material.SetColor ("_Color", mColor);
			lstRender [i].material.SetFloat ("_Opacity", 1f);
		}
	}

	public virtual void immortalUnit(){
		immortal = true;
		needDefauleEffect = true;
		shaderColor ("#9c8bf2");
	}

	public virtual void poisonUnit(){
		poison = true;
		needDefauleEffect = true;

		shaderColor ("#79a378");
	}

	/// <summary>
	/// The un* methods only clear the flag; the colour is restored later through effectColor.
	/// </summary>
	public virtual void unPoisonUnit(){
		poison = false;
	}

	public virtual void freezeUnit(){
		freeze = true;
		needDefauleEffect = true;
		shaderColor ("#8abcdf");
	}

	public virtual void rageUnit(){
		rage = true;
		needDefauleEffect = true;

		shaderColor ("#d07cd3");
	}

	public virtual void hasteUnit(){
		haste = true;
		needDefauleEffect = true;

		shaderColor ("#dfc08a");
	}

	public virtual void unHasteUnit(){
		haste = false;
	}

	public virtual void unRageUnit(){
		rage = false;
	}

	public virtual void unImmortalUnit(){
		immortal = false;
	}

	public virtual void focusUnit(){
		needDefauleEffect = true;
		shaderColor("#d5d2d2");
	}

	public virtual void unfreezeUnit(){
		freeze = false;
	}

	/// <param name="level"></param>
	public virtual void setLevel(int level){
		this.level = level;
		// Linear scaling from the current value: with scaleLv 0.2, level 3 gives maxHp * 1.4, e.g.
		// 100 becomes 140. Calling it again compounds, so resetPoint must run first.
		maxHp = maxHp + maxHp * ((level - 1) * UserModel.scaleLv);
		// Setting the level also fully heals the unit.
		health = maxHp;

		damage = damage + damage * ((level - 1) * UserModel.scaleLv);

		deathDamage = deathDamage + deathDamage * (level - 1) * UserModel.scaleLv;
	}

	public void resetDame(){
		// Applies the level bonus again on top of the current damage; it yields the level value
		// only after resetPoint.
		damage = damage + damage * ((level - 1) * UserModel.scaleLv);

		deathDamage = deathDamage + deathDamage * (level - 1) * UserModel.scaleLv;
	}

	/// <summary>
	/// Range Attack
	/// </summary>
	/// <param name="range"></param>
	/// <returns></returns>
	public List<Vector3> getPosDraw(float range){
		// Builds 42 points at 360/41 degree steps starting at 45 degrees; the last point repeats
		// the first, closing the outline.
		float ag = 45;
		int res = 41;

		float x = 0;
		float y = 0;
		float Rad = range;

		// y is scaled by cos 45 degrees, so the shape is an ellipse squashed vertically to about
		// 0.707 of the radius.
		float radiusY = Rad * Mathf.Cos(Mathf.Deg2Rad * ag);

		List<Vector3> lst = new List<Vector3>();

		for (int i = 0; i < res+1; i++)
		{
			x = Mathf.Sin(Mathf.Deg2Rad * ag) * Rad;
			y = Mathf.Cos(Mathf.Deg2Rad * ag) * radiusY;

			lst.Add(new Vector3(x,y));
			ag = ag + 360.0f / res;
		}
		return lst;
	}

	/// <summary>
	/// Draw Range Attact
	/// </summary>
	/// <param name="lstRange"></param>
	public void drawRange(List<Vector3> lstRange){
		// Joins every pair of points, so the gizmo fills the ellipse with chords rather than
		// drawing only its outline.
		for (int i = 0; i < lstRange.Count-1; i++)
		{
			for (int j = i+1; j < lstRange.Count; j++)
			{
				Gizmos.DrawLine (transform.position + offsetBody + lstRange[i], transform.position + offsetBody + lstRange[j]);
			}
		}
	}

	void OnDrawGizmos() {
		if (!debug) {
			return;
		}
		Gizmos.color = Color.red;
		if (debugFocus) {
			drawRange (getPosDraw (rangeFocus));
		}

		Gizmos.color = Color.green;
		List<Vector3> lst = getPosDraw(rangeBody);
		for (int i = 0; i < lst.Count-1; i++)
		{
			for (int j = i+1; j < lst.Count; j++)
			{
				if (debugBody) {
					Gizmos.DrawLine (transform.position + offsetBody + lst [i], transform.position + offsetBody + lst [j]);
				}
			}
		}


		if (minRange != 0) {
			Gizmos.color = Color.yellow;
			if (debugMinfocus) {
				drawRange (getPosDraw (minRange));
			}
		}
	}

	public virtual void UpdateAction(){}

	/// <summary>
	/// Load data khởi tạo
	/// </summary>
	public virtual void initData(bool team1){
		this.team1 = team1;
		if(posHpBar != null){
			healthBar = posHpBar.GetComponent<HealthBar> ();
			if(healthBar != null){
				healthBar.initData (team1);
			}
		}

		// Starts at full health using maxHp as it stands, so setLevel must run before this if the
		// scaled value is wanted.
		health = maxHp;
	}

	public void Update(){
	}
	public void LateUpdate () {
		if(healthBar != null && posHpBar != null)
		{
			// maxHp of zero gives NaN or infinity here, which is passed straight to the bar.
			float hpPercent = health / maxHp;
			healthBar.updateProcessHP(transform.localScale, hpPercent);
		}


		// Effects tick after the bar update, so an effect ending this frame shows on the next
		// frame.
		processEffect ();
	}

	/// <summary>
	/// Unit thay đổi màu
	/// </summary>
	public void effectColor(){
		if (immortal) {
			immortalUnit ();
		} else if (focus) {
			focusUnit ();
		} else if (freeze) {
			freezeUnit ();
		} else if (rage) {
			rageUnit ();
		} else if (haste) {
			hasteUnit ();
		} else if (poison) {
			poisonUnit ();
		} else if (needDefauleEffect) {
			setDefaultShader ();
			needDefauleEffect = false;
		}
	}

	/// <summary>
	/// Reset point
	/// </summary>
	public void resetPoint(){
		maxHp = lstPoint ["maxHp"];
		damage = lstPoint ["damage"];
		deathDamage = lstPoint ["deathDamage"];
		speed = lstPoint ["speed"];
		time = lstPoint ["time"];
		timeAni = lstPoint ["timeAni"];
		waitAttack = lstPoint ["waitAttack"];
	}

	public virtual void die(){
		// Removed from the battle first, then stats and effects are reset, so a pooled unit comes
		// back with base values.
		GameObject.Find("Game").GetComponent<BattleGame>().removeUnit(this);
		healthBar.gameObject.SetActive(false);
		freeze = false;
		resetPoint ();
		clearEffect ();
		if (sound_death.Length > 0) {
			GGSoundManager.getInstance().playSFX(sound_death);
		}
	}

	public virtual void reset(){}
	public virtual void rePool(){}

	/// <summary>
	/// Unit nhận damage
	/// </summary>
	/// <param name="damage"></param>
	public virtual void hit(float damage){
		// A negative damage heals; the clamp below keeps health at or under maxHp.
		if (damage == 0) {
			return;
		}
		if (health > 0) {
			if(!healthBar.gameObject.activeSelf){
				healthBar.gameObject.SetActive(true);
			}
			// An immortal unit ignores only a hit that would kill it; smaller hits still lower
			// health.
			if (immortal && health - damage <= 0) {
				return;
			}
			health = health - damage;
			if (health <= 0) {
				health = 0;
				die ();
			}

			if (health > maxHp) {
				health = maxHp;
			}
		}
	}
}
