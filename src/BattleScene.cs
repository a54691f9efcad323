/*
 * Runs the client side of a battle. On start it loads resources and the database, then spawns
 * pooled unit objects in coroutines, counting each one into loadingBattle. When the count reaches
 * the total, it hides the loading screen and sends the battle request. The reply builds the mode
 * and the starting hand of cards. From then on, Update advances the mode every frame, and
 * processBattle applies each returned action to the unit controllers kept in dictHero by id. Card
 * buttons mirror lstCard: selecting one raises it and shows the drag area, and requestUnit asks
 * the mode to spawn that card at a position.
 */
using UnityEngine;
using System.Collections;
using weldarel;
using System.Collections.Generic;
using ixranex.dependence;
using weldarel.database;
using weldarel.util;
using UnityEngine.UI;
using ixranex.common;
using ixranex.common.objects;
using pbmethod;

public class BattleScene : ADownload {

    /// <summary>
    /// Live unit controllers keyed by the id from their summon action. Every per-unit action in
    /// processBattle looks its controller up here, so an id that was never summoned throws.
    /// </summary>
    public Dictionary<int, UnitController> dictHero = new Dictionary<int, UnitController>();
    ixranex.common.DefaultMode mode;

    /// <summary>
    /// Pooled objects per prefab key: below 1000 a unit, 1000 and up a skill. Inactive entries are
    /// free for getObjPool to reuse.
    /// </summary>
    public Dictionary<int, List<GameObject>> lstPool = new Dictionary<int, List<GameObject>>();

    /// <summary>
    /// Index into lstCard and btnUnit of the selected card, or -1 when none is selected.
    /// </summary>
    public int currentUnit = -1;

    public GameObject[] btnUnit;

    public GameObject areaDrag;

    public Text txtPoint;

    float timeGame = 180;

    /// <summary>
    /// Cards currently in hand, in button order. The list is filled from mode.firstUnit and rotated
    /// each time a card is deployed.
    /// </summary>
    List<int?> lstCard = new List<int?>();

    string logBattle;

    int pointMe = 0;

    public LoadingBattle loadingBattle;

    public bool endGame = false;

	// Use this for initialization
    void Start() {

        // Resource and Database are loaded before preLoadResources, which calls
        // Resource.getHeroEntity.
        Resource.loadResource();
        Database.loadDB();
        preLoadResources();
    }

    /// <summary>
    /// totalRes must equal the number of instances spawned: 2 for key 1 plus 3 each for keys 2..5,
    /// giving 14. If the loop changes, total must change with it or loading never finishes.
    /// </summary>
    public void preLoadResources() {
        int total = 2;
        StartCoroutine(addObjPool(1, 2));
        for (int i = 2; i < 6; i++) {
            HeroEntity hero = Resource.getHeroEntity(i);
            StartCoroutine(addObjPool(i, 3));
            total += 3;
        }
        loadingBattle.totalRes = total;
    }

    public GameObject getCurrentUnit() {
        // Needs a selected card. With currentUnit at -1 the index is out of range and the call
        // throws.
        return getObjPool(lstCard[currentUnit].Value);
    }
    public override void loadAssetComplete(string assetName, object mParam, UnityEngine.Object asset) {
        base.loadAssetComplete(assetName, mParam, asset);
        if (assetName.Equals("loadingUnit")) {
            GameObject loadingUnit = (GameObject)GameObject.Instantiate(asset);
            loadingUnit.SetActive(false);
            // The loading-unit object counts as one loaded resource alongside the pooled
            // instances.
            loadingBattle.cntResLoaded++;
        }

        // The same completion check runs in addObjPool, which sends the battle request once the
        // last batch is spawned, even when this load has already come in.
        if (loadingBattle.cntResLoaded == loadingBattle.totalRes) {
            loadingBattle.gameObject.SetActive(false);
            GGMethod.getInstance().sendNoData(GGMethod.TEST_BATTLE, this);
        }
    }

    public void addHero(bool team1, HeroSummonAction summon) {
        if (!summon.add)
            return;
        // Reuses an inactive pooled instance of the hero's prefab when one exists, otherwise
        // instantiates a new one.
        GameObject hero = this.getObjPool(summon.heroId);
        hero.transform.position = new Vector3(summon.pos.x,summon.pos.y);
        hero.SetActive(true);
        UnitController unitCtrl = hero.GetComponentInChildren<UnitController>();

        // Moves the controller to the scene root so it no longer follows the pooled object's
        // transform. Unity keeps its world position by default.
        unitCtrl.transform.SetParent(null);
        unitCtrl.initData(summon);
        // Dictionary.Add throws if this summon id is already present.
        dictHero.Add(summon.id, unitCtrl);
    }

    public void requestUnit(float x, float y) {
        // Spawns the selected card's unit id, so a slot must have been chosen through selectUnit
        // first.
        this.mode.requestGenUnit(true, lstCard[currentUnit].Value, x, y);
    }

    public void processBattle() {
        // Each call advances one block, and timeGame counts down from 180 by the block length.
        timeGame -= BattleConfig.blockInSecond;
        txtPoint.text = "" + pointMe;
        // The mode returns the next block's actions, grouped by unit id.
        List<HeroAction> lstAction = (List<HeroAction>)this.mode.nextBattleState();
        List<int> callUnit = new List<int>();
        callUnit.Add(2);
        for (int i = 0; i < lstAction.Count; i++) {
            HeroAction action = lstAction[i];
            int unitId = action.id;
            bool me = true;
            // An action with id -2 is treated as the other side. Only the mana update reads this
            // flag.
            if (unitId == -2) {
                me = false;
            }
            for (int j = 0; j < action.aAction.Count; j++) {
                AAction aAction = action.aAction[j];
                switch (aAction.actionId) {
                    case ConstActionId.DEPLOY_CARD:
                        DeployCardAction deployCard = (DeployCardAction)aAction;
                        // List.Remove drops the first matching card and the replacement goes to
                        // the end. A hand of 3,5,2,4 deploying 5 with next 7 becomes 3,2,4,7, and
                        // the buttons are redrawn.
                        this.lstCard.Remove(deployCard.unitId);
                        this.lstCard.Add(deployCard.nextUnitId);
                        showCardBattle();
                        break;
                    case ConstActionId.UPDATE_TEAM_MANA:
                        if (me)
                            pointMe = ((UpdateTeamMana)aAction).mana;
                        break;
                    case ConstActionId.HERO_SUMMON:
                        HeroSummonAction summon = (HeroSummonAction)aAction;
                        if (summon.add)
                            this.addHero(me, summon);
                        else {
                            // Removal calls die on the existing controller, and the entry stays in
                            // dictHero.
                            dictHero[summon.id].die();
                        }
                        break;
                    case ConstActionId.MOVE:
                        MoveAction move = (MoveAction)aAction;
                        // This and the cases below index dictHero by the action's id, so the unit
                        // must have been summoned in an earlier action.
                        this.dictHero[unitId].moveTo(move);
                        break;
                    case ConstActionId.BE_ATTACK:
                        BeAttackAction beAttack = (BeAttackAction)aAction;
                        this.dictHero[unitId].hit(beAttack);
                        break;
                    case ConstActionId.SKILL:
                        SkillAction skill = (SkillAction)aAction;
                        this.dictHero[unitId].doAction(skill);
                        break;
                    case ConstActionId.BUFF_POINT:
                        BuffPointAction buffPoint = (BuffPointAction)aAction;
                        this.dictHero[unitId].buffPoint(buffPoint);
                        break;
                    case ConstActionId.ADD_SKILL_PREFAB:
                        AddSkillPrefabAction addSkill = (AddSkillPrefabAction)aAction;
                        this.dictHero[unitId].addSkill(addSkill);
                        break;
                    case ConstActionId.UPDATE_HERO:
                        UpdateSkillAction updateSkill = (UpdateSkillAction)aAction;
                        break;
                    case ConstActionId.SPECIAL_EFFECT:
                        BeSpecialEffect specialEffect = (BeSpecialEffect)aAction;
                        break;
                    default:
                        break;
                }
            }
        }
        this.logBattle += "\n";
    }
    public void showCardBattle() {
        for (int i = 0; i < btnUnit.Length; i++) {
            // Expects lstCard to hold at least as many cards as there are buttons. Button i shows
            // card i's mana cost and icon.
            HeroEntity hero = Resource.getHeroEntity(lstCard[i].Value);
            btnUnit[i].GetComponentInChildren<Text>().text = "" + hero.point[PointIndex.MANA_COST];
            btnUnit[i].GetComponent<Image>().sprite = Util.createSpriteIconHero(lstCard[i].Value);
        }
    }

    public override void downloadComplete(int actionId, byte[] data) {
        base.downloadComplete(actionId, data);
        if (actionId == GGMethod.TEST_BATTLE) {
            BattleProto battleProto = GGMethod.parse<BattleProto>(data);

            // Setting mode here is what lets Update start calling processBattle.
            mode = BattleClientUtil.GetMode(battleProto);

            lstCard = mode.firstUnit(true);

            showCardBattle();
        }
    }

    public bool canDropUnit() {
        return true;
    }

    public void selectUnit(int slotId) {
        // Lowers any previously selected button before raising the new one to y 30.
        resetUnit();
        areaDrag.SetActive(true);
        currentUnit = slotId;
        RectTransform rect = btnUnit[currentUnit].GetComponent<RectTransform>();
        rect.anchoredPosition = new Vector2(rect.anchoredPosition.x, 30);
    }
    public void resetUnit() {
        // Only a real selection has a button to lower back to y 0.
        if (currentUnit != -1) {
            RectTransform rect = btnUnit[currentUnit].GetComponent<RectTransform>();
            rect.anchoredPosition = new Vector2(rect.anchoredPosition.x, 0);
        }
        currentUnit = -1;
        areaDrag.SetActive(false);
    }

	// Update is called once per frame
    void Update() {
        if (!endGame  && mode != null) {
            // Once the mode reports the end, endGame stops all further processing for the life of
            // the scene.
            if (!mode.endbattle())
                this.processBattle();
            else {
                Debug.Log("mode.blockEnd=" + mode.blockEnd);
                endGame = true;
            }
        }
	}

    public GameObject getObjPool(int key) {
        GameObject go = null;
        string prefabs = this.getPrefabName(key);
        List<GameObject> lstPoolTmp = null;
        if(!this.lstPool.ContainsKey(key)) {
            lstPoolTmp = new List<GameObject>();
            lstPool.Add(key, lstPoolTmp);
        } else
            lstPoolTmp = lstPool[key];

        // Returns the first inactive pooled object after activating it, so an object goes back to
        // the pool simply by being deactivated.
        for(int j = 0; j < lstPoolTmp.Count; j++) {
            if(!lstPoolTmp[j].activeSelf) {
                lstPoolTmp[j].SetActive(true);
                return lstPoolTmp[j];
            }
        }

        // When the pool is exhausted, the prefab is loaded and a new instance is added to the same
        // list, so the pool grows on demand.
        if (go == null) {
            Object resource = Resources.Load(prefabs);
            go = (GameObject)GameObject.Instantiate(resource);
            go.transform.localScale = Vector3.one;
            lstPoolTmp.Add(go);
        }

        return go;
    }

    public string getPrefabName(int key) {
        string prefabs = string.Empty;
        // Example: key 3 gives Prefabs/Unit/Unit3. Key 1007 looks up prefab id 7 in
        // Database.dictPrefabID, and an unknown id leaves the name empty.
        if (key < 1000) {
            prefabs = "Prefabs/Unit/Unit" + key;
        } else {
            key -= 1000;
            if (Database.dictPrefabID.ContainsKey(key))
                prefabs = "Prefabs/BattleScene/Skill/" + Database.dictPrefabID[key];
        }
        return prefabs;
    }

    public IEnumerator addObjPool(int key, int count) {
        // Waiting first lets preLoadResources set totalRes before any batch counts its objects.
        yield return new WaitForSeconds(Time.deltaTime);
        List<GameObject> lstPoolTmp = null;
        string prefabs = this.getPrefabName(key);

        if(!this.lstPool.ContainsKey(key)) {
            lstPoolTmp = new List<GameObject>();
            lstPool.Add(key, lstPoolTmp);
        } else
            lstPoolTmp = lstPool[key];
        // The prefab is loaded once and copied count times. Each copy starts inactive and adds one
        // to the loaded count.
        Object asset = Resources.Load(prefabs);
        for(int i = 0; i < count; i++) {
            GameObject go = (GameObject)GameObject.Instantiate(asset);
            go.transform.localScale = Vector3.one;
            go.SetActive(false);
            lstPoolTmp.Add(go);
            loadingBattle.cntResLoaded++;
        }

        // Whichever batch finishes last sees the count reach the total, hides the loading screen
        // and sends the battle request.
        if (loadingBattle.cntResLoaded >= loadingBattle.totalRes) {
            loadingBattle.gameObject.SetActive(false);
            GGMethod.getInstance().sendNoData(GGMethod.TEST_BATTLE, this);
        }
    }
}
