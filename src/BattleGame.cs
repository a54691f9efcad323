using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using weldarel.util;

/// <summary>
/// Runs a campaign level on the object "Game": the two teams (lstUnit1 the player's, lstUnit2 the
/// enemy's), the pooled units, arrows and effects, the queued actions, the path grids, and the level's
/// flow: choosing troops, deploying them for points, the clock, the popups and the end.
/// </summary>
public class BattleGame : ADownload {
	public List<Unit> lstUnit1 = new List<Unit>();
	public List<Unit> lstUnit2 = new List<Unit>();
	public List<GGActionGame> lstAction = new List<GGActionGame>();
	public GGGrid gridMap;
	public GGGrid gridMapFly;
	public GGGrid gridMapGround2;
	/// <summary>The field in world units: the grids cover it and units are dropped inside it.</summary>
	public Rect field = new Rect(-9, -5, 18, 10);
	/// <summary>The level's enemy buildings, traps and obstacles, as the scene holds them.</summary>
	public Transform map;
	public GameObject ping;
	public GameObject rangeObj;
	public UnitDesc unitDesc;

	// flow
	public UnitItem[] lstItem;
	public GameObject panelChose;
	public GameObject panelTroop;
	public Transform contentUnit;
	public Text txtPoint;
	public Text txtTime;
	public PanelTimeUp panelTimeUp;
	public PopupBuyPoint popupBuyPoint;
	public PopupBuyslot popupBuySlot;
	public PopupEndGame popupEndGame;
	public int point = 20;
	public int pointBuy = 20;
	public float timeGame = 180;
	public float timeAdd = 60;
	public int currentUnit = -1;
	public bool isStart;
	public bool isEnd;
	/// <summary>Units used in this level, by id: how many of each.</summary>
	public Dictionary<int, int> lstUnitUse = new Dictionary<int, int>();
	private int lastUsePoint;
	private GameObject objCurrent;
	private Dictionary<int, List<GameObject>> pool = new Dictionary<int, List<GameObject>>();

	void Awake(){
		gridMap = new GGGrid(new Vector3(field.x, field.y), field.width, field.height, 0.25f);
		gridMapFly = new GGGrid(new Vector3(field.x, field.y), field.width, field.height, 0.25f);
		gridMapGround2 = new GGGrid(new Vector3(field.x, field.y), field.width, field.height, 0.5f);
	}

	void Start(){
		UserModel.loadData();
		foreach (ObjectBlock block in map.GetComponentsInChildren<ObjectBlock>()) {
			block.createColider();
		}
		foreach (Unit unit in map.GetComponentsInChildren<Unit>()) {
			unit.setLevel(unit.level);
			unit.initData(false);
			unit.run = true;
			lstUnit2.Add(unit);
		}
		foreach (UnitModel model in UserModel.lstUnitData) {
			Util.createPrefab("Prefabs/LevelScene/UnitItem", contentUnit).GetComponent<UnitSelect>().init(model);
		}
		showBar();
		TutorialManager.showTutorialFirst(this);
	}

	void OnDestroy(){
		Time.timeScale = 1;
	}

	void Update(){
		for (int i = 0; i < lstAction.Count; i++) {
			GGActionGame action = lstAction[i];
			action.time -= Time.deltaTime;
			if (action.time <= 0) {
				lstAction.RemoveAt(i--);
				runAction(action);
			}
		}
		txtPoint.text = string.Empty + point;
		txtTime.text = string.Empty + Mathf.CeilToInt(timeGame);
		if (!isStart || isEnd) {
			return;
		}
		if (!hasBuilding()) {
			win();
			return;
		}
		timeGame -= Time.deltaTime;
		if (timeGame <= 0) {
			timeGame = 0;
			if (!panelTimeUp.gameObject.activeSelf) {
				panelTimeUp.show();
			}
		} else if (lstUnit1.Count == 0 && point < minPoint() && !popupBuyPoint.gameObject.activeSelf) {
			popupBuyPoint.gameObject.SetActive(true);
		}
	}

	/// <summary>A landed action: the hit and its effect (negative damage heals). An area hits the sender's
	/// opponents, and an area heal the sender's own side.</summary>
	void runAction(GGActionGame action){
		if (action is GGDamageTarget) {
			GGDamageTarget a = (GGDamageTarget)action;
			if (a.data != null && a.data.health > 0) {
				a.data.hit(a.damage);
				applyEffect(a.data, a.effect);
			}
		} else if (action is GGDamageRadius) {
			GGDamageRadius a = (GGDamageRadius)action;
			Vector3 pos = a.target != null ? a.target.transform.position : a.pos;
			foreach (Unit unit in (a.team1 == a.damage < 0 ? lstUnit1 : lstUnit2).ToArray()) {
				if (unit.health > 0 && checkTarget(a.unitTarget, unit.unitType)
					&& Util.checkCollider(unit.transform.position + unit.offsetBody, unit.rangeBody, pos, a.damgeRadius)) {
					unit.hit(a.damage);
					applyEffect(unit, a.effect.copy());
				}
			}
		}
	}

	void applyEffect(Unit unit, Effect effect){
		if (effect.effectId == Effect.EffectType.RemovePoison) {
			unit.removeEffect(Effect.EffectType.Poison);
		} else if (effect.effectId == Effect.EffectType.Invisible) {
			unit.setInvisible();
		} else if (effect.effectId != Effect.EffectType.None) {
			unit.addEffect(effect);
		}
	}

	/// <summary>A pooled object of that id (a unit, arrow or effect prefab), active.</summary>
	public GameObject getObjPool(int id){
		List<GameObject> lst;
		if (!pool.TryGetValue(id, out lst)) {
			lst = new List<GameObject>();
			pool[id] = lst;
		}
		foreach (GameObject go in lst) {
			if (!go.activeSelf) {
				go.SetActive(true);
				return go;
			}
		}
		GameObject obj = (GameObject)Instantiate(Resources.Load("Prefabs/TestScene/" + id));
		lst.Add(obj);
		return obj;
	}

	/// <summary>A pooled unit of that id placed at pos, levelled, set on its team and running.</summary>
	public Unit initPlayer(bool team1, int id, Vector3 pos, int level){
		GameObject obj = getObjPool(id);
		obj.transform.position = pos;
		Unit unit = obj.GetComponent<Unit>();
		unit.reset();
		unit.setLevel(level);
		unit.initData(team1);
		unit.run = true;
		(team1 ? lstUnit1 : lstUnit2).Add(unit);
		return unit;
	}

	public Unit[] getUnit(bool team1){
		return (team1 ? lstUnit1 : lstUnit2).ToArray();
	}

	public void removeUnit(Unit unit){
		lstUnit1.Remove(unit);
		lstUnit2.Remove(unit);
	}

	public void removeTeam(bool team1, List<Unit> lst){
		foreach (Unit unit in lst) {
			(team1 ? lstUnit1 : lstUnit2).Remove(unit);
		}
	}

	public void addTeam(bool team1, List<Unit> lst){
		(team1 ? lstUnit1 : lstUnit2).AddRange(lst);
	}

	/// <summary>Whether an attacker of that target kind may hit a unit of that type.</summary>
	public bool checkTarget(Unit.TargetUnit target, Unit.TypeUnit type){
		bool building = isBuilding(type);
		bool troop = isTroop(type);
		switch (target) {
		case Unit.TargetUnit.Ground:
			return type == Unit.TypeUnit.Ground || building;
		case Unit.TargetUnit.Air:
			return type == Unit.TypeUnit.Air;
		case Unit.TargetUnit.Building:
			return building;
		case Unit.TargetUnit.Troop:
			return troop;
		default:
			return troop || building;
		}
	}

	static bool isBuilding(Unit.TypeUnit type){
		return type == Unit.TypeUnit.Building || type == Unit.TypeUnit.Resource;
	}

	static bool isTroop(Unit.TypeUnit type){
		return type == Unit.TypeUnit.Ground || type == Unit.TypeUnit.Air;
	}

	/// <summary>A live unit that is not hidden.</summary>
	public bool canAtk(Unit unit){
		return unit.health > 0 && !unit.invisible;
	}

	public bool hasEnemy(bool team1){
		foreach (Unit unit in team1 ? lstUnit1 : lstUnit2) {
			if (unit.health > 0 && isTroop(unit.unitType)) {
				return true;
			}
		}
		return false;
	}

	bool hasBuilding(){
		foreach (Unit unit in lstUnit2) {
			if (isBuilding(unit.unitType)) {
				return true;
			}
		}
		return false;
	}

	/// <summary>The nearest unit of that team the given unit may attack (but ignore).</summary>
	public Unit getUnitNearest(bool team1, Unit unit, Unit ignore){
		return nearest(team1, unit, u => u != ignore && canAtk(u) && checkTarget(unit.unitTarget, u.unitType));
	}

	/// <summary>The nearest hurt live unit of that team (the healer's own) that the healer may reach.</summary>
	public Unit getUnitNearestHealer(bool team1, Unit unit, Unit ignore){
		return nearest(team1, unit, u => u != ignore && u.health > 0 && u.health < u.maxHp && checkTarget(unit.unitTarget, u.unitType));
	}

	Unit nearest(bool team1, Unit unit, System.Predicate<Unit> ok){
		Unit result = null;
		float min = float.MaxValue;
		foreach (Unit u in team1 ? lstUnit1 : lstUnit2) {
			float d = Vector3.Distance(u.transform.position, unit.transform.position);
			if (d < min && ok(u)) {
				min = d;
				result = u;
			}
		}
		return result;
	}

	/// <summary>The nearest unit of that team within the unit's rangeFocus and outside its minRange.</summary>
	public Unit getUnitCanAtk(bool team1, Unit unit){
		Unit result = null;
		float min = float.MaxValue;
		Vector3 pos = unit.transform.position + unit.offsetBody;
		foreach (Unit u in team1 ? lstUnit1 : lstUnit2) {
			Vector3 body = u.transform.position + u.offsetBody;
			float d = Vector3.Distance(body, pos);
			if (canAtk(u) && checkTarget(unit.unitTarget, u.unitType) && d < min && Util.checkCollider(body, u.rangeBody, pos, unit.rangeFocus)
				&& !(unit.minRange > 0 && Util.checkCollider(body, u.rangeBody, pos, unit.minRange))) {
				min = d;
				result = u;
			}
		}
		return result;
	}

	/// <summary>The live units of that team within range of (x, y) that the target kind allows.</summary>
	public List<Unit> getUnitsInbound(bool team1, float x, float y, float range, Unit.TargetUnit unitTarget){
		List<Unit> lst = new List<Unit>();
		foreach (Unit u in team1 ? lstUnit1 : lstUnit2) {
			if (u.health > 0 && checkTarget(unitTarget, u.unitType) && Util.checkCollider(u.transform.position + u.offsetBody, u.rangeBody, new Vector3(x, y), range)) {
				lst.Add(u);
			}
		}
		return lst;
	}

	/// <summary>Marks the player's target on the field.</summary>
	public void pingTarget(Vector3 pos){
		ping.transform.position = pos;
		ping.SetActive(true);
	}

	/// <summary>Points gained for a destroyed unit, flown to the points label.</summary>
	public void showGold(int point, Vector3 pos){
		this.point += point;
		GameObject obj = addPrefabToCanvasPopup("Prefabs/BattleScene/ManaFly");
		obj.GetComponent<ManaFly>().move(Camera.main.WorldToScreenPoint(pos), txtPoint.rectTransform.anchoredPosition, 0.5f);
	}

	GGGrid getGrid(Unit unit){
		if (unit.unitType == Unit.TypeUnit.Air) {
			return gridMapFly;
		}
		return unit.sizeUnit == 1 ? gridMap : gridMapGround2;
	}

	/// <summary>A copy of the unit's node on its grid, free for the caller to move.</summary>
	public Node getNodeFromPosition(Unit unit){
		return getGrid(unit).NodeFromWorldPoint(unit.transform.position).ShallowCopy();
	}

	/// <summary>A unit takes (walkable false) or frees a node of its grid; obstacles stay blocked.</summary>
	public void updateGrid(Unit unit, Node node, bool walkable){
		if (node == null) {
			return;
		}
		GGGrid grid = getGrid(unit);
		if (!grid.blocked[node.gridX, node.gridY]) {
			grid.nodes[node.gridX, node.gridY].walkable = walkable;
		}
	}

	// ---- choosing troops

	/// <summary>A troop was chosen: the deploy bar shows it, and the tutorial's next step.</summary>
	public void choseUnit(){
		showBar();
		TutorialManager.choseTroop(this);
	}

	/// <summary>Fills the deploy bar from UserModel.lstUnit; the slot past MAX_UNIT stays locked until bought.</summary>
	void showBar(){
		for (int i = 0; i < lstItem.Length; i++) {
			if (i < UserModel.lstUnit.Count) {
				lstItem[i].init(i, UserModel.getUnit(UserModel.lstUnit[i]));
			} else if (i < UserModel.MAX_UNIT) {
				lstItem[i].init(i, null);
			} else if (UserModel.slotAdd) {
				lstItem[i].unlock();
			} else {
				lstItem[i].lockUnit();
			}
		}
	}

	public void showTroop(){
		panelTroop.SetActive(true);
		TutorialManager.showTroop(this);
	}

	public void showBuy(){
		popupBuySlot.gameObject.SetActive(true);
	}

	public void buySlot(){
		UserModel.diamon -= UserModel.priceSlot;
		UserModel.slotAdd = true;
		showBar();
	}

	/// <summary>Starts the fight once troops are chosen.</summary>
	public void btnAttack(){
		if (UserModel.lstUnit.Count == 0) {
			toastMsg("Choose your troops", 1);
			return;
		}
		panelChose.SetActive(false);
		isStart = true;
		TutorialManager.attack(this);
	}

	// ---- deploying

	public void selectUnit(int index){
		currentUnit = index;
	}

	public void resetUnit(){
		currentUnit = -1;
	}

	UnitModel getCurrentModel(){
		return UserModel.getUnit(UserModel.lstUnit[currentUnit]);
	}

	/// <summary>The selected troop's pooled object, for the drag.</summary>
	public GameObject getCurrentUnit(){
		objCurrent = getObjPool(getCurrentModel().id);
		return objCurrent;
	}

	/// <summary>Whether the selected troop can go where the pointer is: in the fight, inside the field, with points enough.</summary>
	public bool canDropUnit(){
		Vector3 pos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
		bool ok = isStart && !isEnd && currentUnit != -1 && getCurrentModel().pointUnit <= point && field.Contains(pos);
		if (!ok) {
			TutorialManager.deployError(this);
		}
		return ok;
	}

	/// <summary>Deploys the selected troop or spell at (x, y) for its points.</summary>
	public void requestUnit(float x, float y){
		UnitModel model = getCurrentModel();
		if (model.pointUnit > point) {
			return;
		}
		point -= model.pointUnit;
		lastUsePoint = model.pointUnit;
		lstUnitUse[model.id] = (lstUnitUse.ContainsKey(model.id) ? lstUnitUse[model.id] : 0) + 1;
		int level = UserModel.getLvUnit(model.id);
		if (model.isUnit) {
			initPlayer(true, model.id, new Vector3(x, y), level);
		} else {
			Spell spell = getObjPool(model.id).GetComponent<Spell>();
			spell.transform.position = new Vector3(x, y);
			spell.setLevel(level);
			spell.isDone = false;
		}
	}

	/// <summary>Cancels the drag under way.</summary>
	public void endDrop(){
		if (objCurrent != null) {
			objCurrent.SetActive(false);
		}
		hideRange();
		resetUnit();
	}

	public void restoreLastUsePoint(){
		point += lastUsePoint;
	}

	int minPoint(){
		int min = int.MaxValue;
		foreach (int id in UserModel.lstUnit) {
			UnitModel model = UserModel.getUnit(id);
			if (model != null && model.pointUnit < min) {
				min = model.pointUnit;
			}
		}
		return min;
	}

	public void buyPoint(){
		point += pointBuy;
	}

	public void showRange(Vector3 pos, Unit unit){
		rangeObj.transform.position = pos;
		rangeObj.transform.localScale = Vector3.one * unit.rangeFocus;
		rangeObj.SetActive(true);
	}

	public void hideRange(){
		rangeObj.SetActive(false);
	}

	public void showDesc(Vector3 pos, Unit unit){
		unitDesc.gameObject.SetActive(true);
		unitDesc.transform.position = pos;
		unitDesc.labelName.text = unit.UnitName;
		unitDesc.labelLevel.text = "Level " + unit.level;
		unitDesc.labelHealth.text = string.Empty + unit.maxHp;
		unitDesc.labelDamage.text = string.Empty + unit.damage;
		TutorialManager.viewEnemy(this);
	}

	// ---- clock and end

	/// <summary>Buys more time with diamonds; too few opens the shop.</summary>
	public void addTime(){
		if (UserModel.priceTime <= UserModel.diamon) {
			UserModel.diamon -= UserModel.priceTime;
			UserModel.saveData();
			timeGame += timeAdd;
		} else {
			showShop();
		}
	}

	/// <summary>The pause button: the popup to reset or quit.</summary>
	public void showPause(){
		addPrefabToCanvasPopup("Prefabs/Panel/PopupResetGame");
	}

	public void pauseGame(){
		Time.timeScale = 0;
	}

	public void resumeGame(){
		Time.timeScale = 1;
	}

	/// <summary>The enemy's buildings are down: the result, the first-time star bonus, the map moves on.</summary>
	public void win(){
		isEnd = true;
		if (UserModel.levelMap < UserModel.currentLevel) {
			UserModel.levelMap = UserModel.currentLevel;
			foreach (UnitModel model in UserModel.lstUnitData) {
				if (model.unlock.mType == UnlockType.TYPE.LEVEL && model.unlock.data == UserModel.levelMap) {
					UserModel.newUnit = model.id;
				}
			}
		}
		popupEndGame.gameObject.SetActive(true);
		int star = UserModel.star;
		popupEndGame.win(timeGame);
		UserModel.diamon += (UserModel.star - star) * UserModel.diamonBonus;
		UserModel.saveData();
	}

	public void lose(){
		isEnd = true;
		popupEndGame.gameObject.SetActive(true);
		popupEndGame.lose();
	}
}
