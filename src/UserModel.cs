/*
 * Holds the player's progress and economy as static state and persists it through PlayerPrefs.
 * loadData reads stamina, diamonds, map level and the star total into the static fields and
 * rebuilds the unit catalog, whose diamond-priced entries are added only from map level 30.
 * Per-level, per-unit and bonus-star flags are read and written directly by key rather than
 * cached. Timers for stamina, free gold and ads are kept as UnbiasedTime tick counts stored as
 * strings, and each is seeded with the current time when absent.
 */
using UnityEngine;
using System.Collections.Generic;
using weldarel.util;

public class UserModel {
	public static List<int> lstUnit = new List<int>(){ };
	public static List<int> lstUnitBlock = new List<int> () { };

	public static int MAX_UNIT = 5;
	public static int MAX_STAMINA = 10;
	public static int STAMINA_CD = 900;
	/// <summary>
	/// Six hours expressed in seconds: 60 * 60 * 6 = 21600.
	/// </summary>
	public static int FREE_GOLD_CD = 60*60*6;
	public static bool cheat = false;

	/// <summary>
	/// Growth per level used by Unit.setLevel: a stat is multiplied by 1 + (level - 1) * 0.2, so
	/// level 3 gives 1.4 times the base.
	/// </summary>
	public static float scaleLv = 0.2f;

	public static int minGoldUpgrade = 20;
	public static int priceTime = 30;
	public static int pricePoint = 30;
	public static int priceSlot = 150;
	public static int currentLevel;
	public static int levelMap;
	public static int diamon;
	public static int stamina;
	public static int star = 0;
	public static bool slotAdd = false;
	public static int diamonBonus = 5;
	public static List<UnitModel> lstUnitData = new List<UnitModel> ();
	public static int newUnit = -1;

	public static int[] arrLevelRequire = { 0, 15, 40, 50, 60 };

	/// <summary>
	/// Linear search that returns the first catalog entry with the id, or null when none matches or
	/// loadData has not filled the list.
	/// </summary>
	public static UnitModel getUnit(int id){
		for (int i = 0; i < lstUnitData.Count; i++) {
			if(id == lstUnitData[i].id){
				return lstUnitData [i];
			}
		}
		return null;
	}

	/// <summary>
	/// Returns 1 once clearLevel has marked the level, otherwise 0.
	/// </summary>
	public static int getLevel(int level){
		return PlayerPrefs.GetInt ("Level" + level, 0);
	}

	/// <summary>
	/// An unplayed level reports 1 star, so clearLevel writes a new value only when the result
	/// beats 1 or the stored best.
	/// </summary>
	public static int getLevelStar(int level){
		return PlayerPrefs.GetInt ("LevelStar" + level, 1);
	}

	public static int getBonusStar(int level, int star){
		return PlayerPrefs.GetInt("BonusStar"+level+"_"+star, 0);
	}

	/// <summary>
	/// Sets the flag for this level and star pair and adds one to the star total. This happens on
	/// each call, whatever the flag held before, and the total is saved at once.
	/// </summary>
	public static void setBonusStar(int level, int mStar){
		PlayerPrefs.SetInt ("BonusStar"+level+"_"+mStar, 1);
		star++;
		PlayerPrefs.SetInt("Star", star);
	}

	/// <summary>
	/// Marks the level cleared and keeps the best star count. With 2 stored, a result of 3 writes
	/// 3, and a result of 1 leaves 2.
	/// </summary>
	public static void clearLevel(int level, int star){
		PlayerPrefs.SetInt ("Level" + level, 1);
		if (getLevelStar (level) < star) {
			PlayerPrefs.SetInt ("LevelStar" + level, star);
		}
	}

	/// <summary>
	/// Missing keys fall back to full stamina and zeros.
	/// </summary>
	public static void loadData(){
		stamina = PlayerPrefs.GetInt ("Stamina", MAX_STAMINA);
		diamon = PlayerPrefs.GetInt ("Diamon", 0);
		levelMap = PlayerPrefs.GetInt ("LevelMap", 0);
		star = PlayerPrefs.GetInt ("Star", 0);

		// The catalog is rebuilt from scratch, so calling loadData again does not add duplicate
		// entries.
		lstUnitData.Clear ();
		lstUnitData.Add (new UnitModel("Soldier", 2, new UnlockType(UnlockType.TYPE.LEVEL, 0), 1, true, false, 3, 0, true, new float[]{0, 2, 4, 8, 16}));
		lstUnitData.Add (new UnitModel("弓兵", 3, new UnlockType(UnlockType.TYPE.LEVEL, 10), 1, true, false, 3, 0, true, new float[]{0, 2, 4, 8, 16}));
		lstUnitData.Add (new UnitModel("集火", 35, new UnlockType(UnlockType.TYPE.LEVEL, 12), 1, false, false, 3, 2, false, new float[]{0, 2, 4, 6, 8}));
		lstUnitData.Add (new UnitModel("骑士", 11, new UnlockType(UnlockType.TYPE.LEVEL, 20), 2, true, false, 10, 0, true, new float[]{0, 3, 6, 12, 24}));
		lstUnitData.Add (new UnitModel("火球", 6, new UnlockType(UnlockType.TYPE.LEVEL, 24), 1, false, false, 5, 2, true, new float[]{0, 4, 8, 16, 32}));
		lstUnitData.Add (new UnitModel("Heal", 12, new UnlockType(UnlockType.TYPE.LEVEL, 30), 1, false, false, 8, 2, true, new float[]{0, 3, 6, 12, 24}));
		lstUnitData.Add (new UnitModel("冰冻", 20, new UnlockType(UnlockType.TYPE.LEVEL, 34), 1, false, false, 5, 2, true, new float[]{0, 3, 6, 12, 24}));
		lstUnitData.Add (new UnitModel("炸弹人", 13, new UnlockType(UnlockType.TYPE.LEVEL, 40), 1, true, false, 5, 0, true, new float[]{0, 3, 6, 12, 24}));
		lstUnitData.Add (new UnitModel("毁灭者", 14, new UnlockType(UnlockType.TYPE.LEVEL, 43), 1, true, false, 4, 0, true, new float[]{0, 4, 8, 16, 32}));
		lstUnitData.Add (new UnitModel("弩炮", 9, new UnlockType(UnlockType.TYPE.LEVEL, 48), 2, true, false, 10, 0, true, new float[]{0, 4, 8, 16, 32}));
		lstUnitData.Add (new UnitModel("狂化", 21, new UnlockType(UnlockType.TYPE.LEVEL, 50), 1, false, false, 5, 2, false, new float[]{0, 2, 4, 6, 8}));
		lstUnitData.Add (new UnitModel("巨龙", 10, new UnlockType(UnlockType.TYPE.LEVEL, 53), 1, true, true, 10, 0, true, new float[]{0, 3, 6, 12, 24}));
		lstUnitData.Add (new UnitModel("急速", 22, new UnlockType(UnlockType.TYPE.LEVEL, 58), 1, false, false, 5, 2, true, new float[]{0, 3, 6, 12, 24}));
		lstUnitData.Add (new UnitModel("气球", 24, new UnlockType(UnlockType.TYPE.LEVEL, 60), 1, true, true, 10, 0, true, new float[]{0, 4, 8, 16, 32}));

		// These entries depend on levelMap as read just above, so the catalog changes only on a
		// later loadData.
		if(levelMap >= 30){
			lstUnitData.Add(new UnitModel("Immortal", 30, new UnlockType(UnlockType.TYPE.DIAMON, 450), 1, false, false, 5, 2, true, new float[]{0, 4, 8, 16, 32}));
			lstUnitData.Add(new UnitModel("Zombie", 32, new UnlockType(UnlockType.TYPE.DIAMON, 350), 1, false, false, 5, 2, true, new float[]{0, 3, 6, 12, 24}));
			lstUnitData.Add(new UnitModel("Healer", 33, new UnlockType(UnlockType.TYPE.DIAMON, 400), 1, true, true, 10, 0, true, new float[]{0, 4, 8, 16, 32}));
			lstUnitData.Add(new UnitModel("Charm", 34, new UnlockType(UnlockType.TYPE.DIAMON, 600), 1, false, false, 10, 2, false, new float[]{0, 4, 8, 16, 32}));
			lstUnitData.Add(new UnitModel("Shadow Dust", 36, new UnlockType(UnlockType.TYPE.DIAMON, 550), 1, false, false, 5, 2, false, new float[]{0, 4, 8, 16, 32}));
			lstUnitData.Add(new UnitModel("Golem", 37, new UnlockType(UnlockType.TYPE.DIAMON, 800), 2, true, false, 10, 0, true, new float[]{0, 5, 10, 20, 40}));
			lstUnitData.Add(new UnitModel("Shadow", 39, new UnlockType(UnlockType.TYPE.DIAMON, 640), 1, true, false, 5, 0, true, new float[]{0, 4, 8, 16, 32}));

		}
	}

	public static void useStamina(){
		// A use takes one stamina; the first use from full starts the refill timer saved in TickLast.
		stamina--;

		if (stamina == MAX_STAMINA - 1) {
			PlayerPrefs.SetString("TickLast", UnbiasedTime.Instance.Now().Ticks + string.Empty);
		}
		PlayerPrefs.SetInt ("Stamina", stamina);
	}

	/// <summary>
	/// Amounts of zero or less change nothing. With validate, the sum is clamped to 0..MAX_STAMINA:
	/// 8 + 5 gives 10. Without it, 8 + 5 gives 13. Either way the refill timer restarts now.
	/// </summary>
	public static void addStaminaTime(int mStamina, bool validate){
		if (mStamina > 0) {
			if (validate) {
				stamina = stamina + mStamina;
				if (stamina > MAX_STAMINA) {
					stamina = MAX_STAMINA;
				}
				if (stamina < 0) {
					stamina = 0;
				}
			} else {
				stamina = stamina + mStamina;
			}
				PlayerPrefs.SetString ("TickLast", UnbiasedTime.Instance.Now().Ticks + string.Empty);
				PlayerPrefs.SetInt ("Stamina", stamina);
		}
	}

	/// <summary>
	/// Unit increase level
	/// </summary>
	/// <param name="unitID"></param>
	/// <param name="level"></param>
	public static void setLvUnit(int unitID, int level){
		// The unit's level is stored under its id. getLvUnit reads it back and falls back to 1
		// when nothing is stored.
		PlayerPrefs.SetInt ("Unit" + unitID, level);
	}

	public static int getLvUnit(int unitId){
		return PlayerPrefs.GetInt ("Unit" + unitId, 1);
	}

	/// <summary>
	/// True when the value from Util.calculatingTimePass since the stored tick exceeds 60 * time,
	/// for example 1200 for showAd's 20. A missing or unparsable key is first stored as now, so the
	/// check starts a fresh interval.
	/// </summary>
	public static bool canShowAd(string key, int time){
		long tick = 0;
		long.TryParse (PlayerPrefs.GetString (key, "0"), out tick);
		if (tick == 0) {
			PlayerPrefs.SetString (key, UnbiasedTime.Instance.Now().Ticks + string.Empty);
			long.TryParse (PlayerPrefs.GetString (key, "0"), out tick);
		}
		System.DateTime lastTick = new System.DateTime(tick);
		long timePass = Util.calculatingTimePass (lastTick);
		if ((int)timePass > 60 * time) {
			return true;
		}
		return false;
	}

	public static void saveShowAd(string key){
		PlayerPrefs.SetString (key, UnbiasedTime.Instance.Now().Ticks + string.Empty);
	}

	/// <summary>
	/// A true result also restarts the interval, so the next true needs another full interval.
	/// </summary>
	public static bool showAd(){
		if (canShowAd ("TickLastAd", 20)) {
			saveShowAd ("TickLastAd");
			return true;
		}
		return false;
	}


	/// <summary>
	/// Returns the stamina timer written by useStamina and addStaminaTime, seeding it with the
	/// current time when it is absent.
	/// </summary>
	public static long getLastTick(){
		long tick = 0;
		long.TryParse (PlayerPrefs.GetString ("TickLast", "0"), out tick);
		if (tick == 0) {
			PlayerPrefs.SetString ("TickLast", UnbiasedTime.Instance.Now().Ticks + string.Empty);
			long.TryParse (PlayerPrefs.GetString ("TickLast", "0"), out tick);
		}
		return tick;
	}

	/// <summary>
	/// Counterpart for the free-gold timer, which setBonusFree restarts.
	/// </summary>
	public static long getLastTickFreeGold(){
		long tick = 0;
		long.TryParse (PlayerPrefs.GetString ("TickLastFreeGold", "0"), out tick);
		if (tick == 0) {
			PlayerPrefs.SetString ("TickLastFreeGold", UnbiasedTime.Instance.Now().Ticks + string.Empty);
			long.TryParse (PlayerPrefs.GetString ("TickLastFreeGold", "0"), out tick);
		}
		return tick;
	}

	public static int getBonusFree(){
		return PlayerPrefs.GetInt ("FreeGold", 0);
	}

	/// <summary>
	/// Restarts the free-gold timer, sets the FreeGold flag and grants 5 to 9 diamonds, because the
	/// integer Random.Range excludes its maximum. saveData then persists the new total.
	/// </summary>
	public static void setBonusFree(){
		PlayerPrefs.SetString ("TickLastFreeGold", UnbiasedTime.Instance.Now().Ticks + string.Empty);
		PlayerPrefs.SetInt ("FreeGold", 1);
		diamon += UnityEngine.Random.Range(5, 10);
		saveData ();
	}

	public static void unlockUnit(int unitId){
		PlayerPrefs.SetInt ("UnlockUnit" + unitId, 1);
	}
	/// <summary>
	/// Only a stored value of exactly 1 counts as unlocked.
	/// </summary>
	public static bool isUnlock(int unitId){
		int unlocked = PlayerPrefs.GetInt ("UnlockUnit" + unitId, 0);
		if (unlocked == 1) {
			return true;
		}
		return false;
	}

	/// <summary>
	/// Negative diamonds or stamina are clamped to zero before writing. Unlike setCountToRate, this
	/// does not call PlayerPrefs.Save.
	/// </summary>
	public static void saveData(){
		if (diamon < 0) {
			diamon = 0;
		}
		if (stamina < 0) {
			stamina = 0;
		}
		PlayerPrefs.SetInt ("Diamon", diamon);
		PlayerPrefs.SetInt ("LevelMap", levelMap);
		PlayerPrefs.SetInt ("Stamina", stamina);
		PlayerPrefs.SetInt("Star", star);
	}

	public static int getCountToRate(){
		return PlayerPrefs.GetInt ("CountToRate", 0);
	}

	/// <summary>
	/// A negative stored count is final: once it is stored, every later call returns without
	/// changing it. By default the count grows by value, so 2 becomes 3. With increate false it is
	/// replaced, so a value of -1 stops all further counting.
	/// </summary>
	public static void setCountToRate(int value = 1, bool increate = true){
		int count = getCountToRate ();

		if (count < 0) {
			return;
		}

		if (increate) {
			count = count + value;
		} else {
			count = value;
		}

		PlayerPrefs.SetInt ("CountToRate", count);
		// Flushes to disk right away instead of waiting for Unity's own write.
		PlayerPrefs.Save ();
	}

	public static string MORE_GAME_ANDROID = "market://search?q=WeldaRel+Inc";
	public static string MORE_GAME_IOS = "https://itunes.apple.com/us/developer/sample-studio/id724253954";
	/// <summary>
	/// Built from the app's bundle identifier when the class's static fields are first initialized.
	/// </summary>
	public static string RATE_APP_ANDROID = "market://details?id=" + Application.bundleIdentifier;
	public static string RATE_APP_IOS = "https://itunes.apple.com/us/app/kingdom-reborn-art-of-war/id1139725536";
}
