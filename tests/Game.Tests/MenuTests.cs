/*
 * Exercises the level-map scene: level icons and map scrolling, the unit list and its locks, the
 * unit upgrade popup, stamina, the rate prompt, the other buttons and Escape. Open() stores map
 * progress, clears the first levels with one star each, loads LevelScene and steps two frames.
 * Popups land under CanvasPopup/Panel, where the helpers look them up.
 */
using UnityEngine;
using UnityEngine.UI;
using weldarel.util;
using Xunit;

namespace Game.Tests
{
	public class MenuTests : TestBase
	{
		LevelScene Open(int levelMap, int cleared)
		{
			PlayerPrefs.SetInt("LevelMap", levelMap);
			// UserModel.clearLevel(i, 1) records level i as cleared with one star.
			for (int i = 1; i <= cleared; i++) UserModel.clearLevel(i, 1);
			Engine.LoadScene("LevelScene");
			Engine.Step(2);
			return Object.FindObjectOfType<LevelScene>();
		}

		/// <summary>
		/// Finds a level button by number under Canvas/Map.
		/// </summary>
		static LevelItem Level(int n) { return GameObject.Find("Canvas/Map/Level" + n).GetComponent<LevelItem>(); }
		static Transform Popups { get { return GameObject.Find("CanvasPopup/Panel").transform; } }
		static PopupUpLevelHero Popup(LevelScene scene) { return scene.contentUpgrade.GetComponentInChildren<PopupUpLevelHero>(true); }

		[Fact]
		public void OpeningTheMapShowsLevelsUnitsNoticesAndSignsIn()
		{
			UserModel.clearLevel(1, 2);
			PlayerPrefs.SetInt("CountToRate", 24);
			UserModel.newUnit = HeroUnit.WIZARD;
			GGSocial.login = false;
			// With progress 12, levels through 20 exist and 21 does not. Level 13 is the current
			// one, shown enlarged at 1.2. Level 14 has no icon yet.
			LevelScene scene = Open(12, 12);

			Assert.NotNull(GameObject.Find("Canvas/Map/Level20"));
			Assert.Null(GameObject.Find("Canvas/Map/Level21"));
			Assert.Equal("clear", Level(1).icon.sprite.name);
			Assert.Equal("1", Level(1).labelLevel.text);
			// Level 1 was first cleared with 2 stars. The later 1-star clear in Open does not
			// lower it, so the second star is lit and the third is not.
			Assert.True(Level(1).star[1].transform.GetChild(0).gameObject.activeSelf);
			Assert.False(Level(1).star[2].transform.GetChild(0).gameObject.activeSelf);
			Assert.Equal("current", Level(13).icon.sprite.name);
			Assert.Equal(1.2f, Level(13).transform.localScale.x);
			Assert.Null(Level(14).icon.sprite);
			Assert.Equal(new Vector2(-22, 0), scene.content.anchoredPosition);

			UnitSelect[] units = scene.contentUnit.GetComponentsInChildren<UnitSelect>(true);
			Assert.Equal(14, units.Length);
			// Of the first four units, 35 is open at this progress and 11 still shows its lock.
			Assert.Equal(new[] { 2, 3, 35, 11 }, System.Array.ConvertAll(units[..4], u => u.unit.id));
			Assert.False(units[2].imgLock.gameObject.activeSelf);
			Assert.True(units[3].imgLock.gameObject.activeSelf);

			Assert.Equal("你解锁了弓兵", Popups.Find("Unlock(Clone)").GetComponent<UnlockUnit>().txtLabel.text);
			// Showing the unlock notice clears newUnit to -1. A stored rate count of 24 brings up
			// the rate prompt, and a signed-out player gets a login call.
			Assert.Equal(-1, UserModel.newUnit);
			Assert.NotNull(Popups.Find("PanelRate(Clone)"));
			Assert.Contains("call login", Log);
			Assert.True(scene.btnUpgrade.activeSelf);
			Assert.Empty(Engine.Errors);
		}

		[Fact]
		public void TappingALevelStartsItOffersStaminaOrAsksToFinishTheCurrentOne()
		{
			PlayerPrefs.SetInt("Stamina", 0);
			Open(1, 1);
			// With only level 1 cleared, level 3 is refused as ahead of the current level. Level 2
			// is refused for lack of stamina, and the scene stays put.
			Level(3).levelClicked();
			Assert.Contains("Toast: Complete your current level first", Log);
			Level(2).levelClicked();
			Assert.Contains("Toast: Out of stamina", Log);
			Assert.Equal("LevelScene", Application.loadedLevelName);

			UserModel.stamina = 1;
			// Starting a level spends one stamina and loads the battle scene.
			Level(2).levelClicked();
			Engine.Step();
			Assert.Equal("TestScene", Application.loadedLevelName);
			Assert.Equal(2, UserModel.currentLevel);
			Assert.Equal(0, PlayerPrefs.GetInt("Stamina"));
			// Four cooldowns plus a minute of elapsed time restore 4 stamina. Ten hours fill
			// stamina to MAX_STAMINA.
			UnbiasedTime.Instance.offset = System.TimeSpan.FromSeconds(UserModel.STAMINA_CD * 4 + 60);
			Engine.LoadScene("LevelScene");
			Assert.Equal(4, UserModel.stamina);
			UnbiasedTime.Instance.offset = System.TimeSpan.FromHours(10);
			Engine.LoadScene("LevelScene");
			Assert.Equal(UserModel.MAX_STAMINA, PlayerPrefs.GetInt("Stamina"));
		}

		[Fact]
		public void UnitPopupShowsStatsUnlocksUpgradesAndResetsStars()
		{
			PlayerPrefs.SetInt("Star", 10);
			PlayerPrefs.SetInt("Diamon", 500);
			LevelScene scene = Open(30, 30);
			scene.showUpgrade();
			Engine.Step();
			PopupUpLevelHero p = Popup(scene);
			// The knight starts at level 1 with 80 health and 14 damage. The player has 10 stars,
			// and an upgrade costs 2.
			Assert.Equal("士兵 Lv.1", p.labelName.text);
			Assert.Equal("80", p.labelHealth.text);
			Assert.Equal("14", p.labelDamage.text);
			Assert.Equal("10", p.labelStar.text);
			Assert.Equal("2", p.labelUpgrade.text);

			p.init(HeroUnit.SPELL_HEALER);
			Assert.Equal("总共恢复120 HP", p.labelDesc.text);
			p.init(HeroUnit.DRAGON);
			// A locked unit shows its unlock condition and hides its stat rows.
			Assert.Equal("解锁条件通过关卡53", p.labelDesc.text);
			Assert.False(p.labelHealth.transform.parent.gameObject.activeSelf);

			p.init(HeroUnit.ROBOT);
			Assert.True(p.btnUnlock.activeSelf);
			Assert.Equal("800", p.labelPrice.text);
			// A unit costing 800 with only 500 diamonds opens the shop and takes nothing.
			// MINI_HEALER then costs 400 (500 to 100).
			p.unlockUnit();
			Assert.Equal(500, UserModel.diamon);
			Assert.NotNull(Popups.Find("PopupShop(Clone)"));
			p.init(HeroUnit.MINI_HEALER);
			p.unlockUnit();
			Assert.Equal(100, UserModel.diamon);
			Assert.True(UserModel.isUnlock(HeroUnit.MINI_HEALER));
			Assert.False(p.btnUnlock.activeSelf);

			p.init(HeroUnit.KNIGHT);
			p.levelUp();
			Assert.Equal(2, UserModel.getLvUnit(HeroUnit.KNIGHT));
			// The upgrade spends 2 stars (10 to 8) and raises health from 80 to 96.
			Assert.Equal(8, UserModel.star);
			Assert.Equal("96", p.labelHealth.text);

			UserModel.setBonusStar(4, 1);
			UserModel.setBonusStar(7, 3);
			// After the reset, the balance is 2, matching the two bonus records just set, and the
			// knight is back at level 1.
			p.resetStar();
			Assert.Equal(1, UserModel.getLvUnit(HeroUnit.KNIGHT));
			Assert.Equal(2, UserModel.star);
			Assert.Equal("士兵 Lv.1", p.labelName.text);
		}

		[Fact]
		public void PanelsButtonsResetAndEscape()
		{
			PlayerPrefs.SetInt("CountToRate", 30);
			UserModel.newUnit = HeroUnit.WIZARD;
			LevelScene scene = Open(12, 0);
			Popups.Find("Unlock(Clone)").GetComponent<UnlockUnit>().accept();
			// Answering 1 on the rate prompt sets the counter to 0. The next opening then shows no
			// prompt.
			Popups.Find("PanelRate(Clone)").GetComponent<PanelRate>().onClick(1);
			Engine.Step();
			Assert.Equal(0, Popups.childCount);
			Assert.Equal(0, UserModel.getCountToRate());
			Engine.LoadScene("LevelScene");
			Engine.Step();
			Assert.Null(Popups.Find("PanelRate(Clone)"));

			PlayerPrefs.SetInt("CountToRate", 24);
			Engine.LoadScene("LevelScene");
			Engine.Step();
			// Answering 0 opens the store page and sets the counter to -1. After that,
			// setCountToRate(0, false) leaves it at -1.
			Popups.Find("PanelRate(Clone)").GetComponent<PanelRate>().onClick(0);
			Assert.Equal(UserModel.RATE_APP_ANDROID, Application.openedURL);
			Assert.Equal(-1, UserModel.getCountToRate());
			UserModel.setCountToRate(0, false);
			Assert.Equal(-1, UserModel.getCountToRate());

			scene = Object.FindObjectOfType<LevelScene>();
			scene.showSetting();
			scene.showUpgrade();
			Assert.True(scene.popupSetting.activeSelf && scene.contentUpgrade.activeSelf);
			scene.showFreeGift();
			Assert.NotNull(Popups.Find("PanelFreeGift(Clone)"));
			scene.moreGame();
			Assert.Equal(UserModel.MORE_GAME_ANDROID, Application.openedURL);

			UserModel.stamina = 0;
			UserModel.lstUnit.Add(2);
			// Reset clears the troop bar and map progress, refills stamina and leaves the rate
			// counter at 1.
			scene.reset();
			Engine.Step();
			Assert.Empty(UserModel.lstUnit);
			Assert.Equal(0, UserModel.levelMap);
			Assert.Equal(UserModel.MAX_STAMINA, UserModel.stamina);
			Assert.Equal(1, UserModel.getCountToRate());

			Application.quitRequested = false;
			// Escape on the map scene asks the application to quit.
			Input.keysDown.Add(KeyCode.Escape);
			Engine.Step();
			Assert.True(Application.quitRequested);
		}

		[Fact]
		public void RatePromptComesOnTheTwentyFifthOpening()
		{
			// The counter goes up by one on each opening, and the prompt shows when it reaches 25.
			// A stored 23 shows nothing on the first opening but shows the prompt on the second.
			PlayerPrefs.SetInt("CountToRate", 23);
			Open(0, 0);
			Assert.Null(Popups.Find("PanelRate(Clone)"));
			Engine.LoadScene("LevelScene");
			Engine.Step();
			Assert.NotNull(Popups.Find("PanelRate(Clone)"));
		}

		[Fact]
		public void CanvasMatchesHeightOnWideScreensAndWidthOnNarrowOnes()
		{
			Engine.LoadScene("LevelScene");
			Assert.Equal(1, GameObject.Find("Canvas").GetComponent<CanvasScaler>().matchWidthOrHeight);
			// The scaler's match value is set when the scene loads. The screen size is restored
			// before the assert and does not change the value.
			Screen.width = 1024; Screen.height = 768;
			Engine.LoadScene("LevelScene");
			Screen.width = 1280; Screen.height = 720;
			Assert.Equal(0, GameObject.Find("Canvas").GetComponent<CanvasScaler>().matchWidthOrHeight);
		}

		[Fact]
		public void LevelsAreRevealedByBlocksOfTenAndTheFocusStaysInsideTheMap()
		{
			// Progress 9 reveals only up to level 10, progress 23 up to level 30, and progress 60
			// reaches past level 60.
			Open(9, 0);
			Assert.NotNull(GameObject.Find("Canvas/Map/Level10"));
			Assert.Null(GameObject.Find("Canvas/Map/Level11"));
			LevelScene scene = Open(23, 0);
			Assert.NotNull(GameObject.Find("Canvas/Map/Level30"));
			Assert.Null(GameObject.Find("Canvas/Map/Level31"));
			Assert.Equal(new Vector2(0, 0), scene.content.anchoredPosition);
			scene = Open(60, 60);
			Assert.NotNull(GameObject.Find("Canvas/Map/Level61"));
			// At progress 60, the map content scrolls to y -640.
			Assert.Equal(new Vector2(0, -640), scene.content.anchoredPosition);
			Assert.Empty(Engine.Errors);
		}

		[Fact]
		public void UnitsLockByLevelDiamondsOrBlockList()
		{
			LevelScene scene = Open(30, 0);
			UnitSelect[] units = scene.contentUnit.GetComponentsInChildren<UnitSelect>(true);
			UnitSelect healer = System.Array.Find(units, u => u.unit.id == HeroUnit.MINI_HEALER);
			// At progress 30, MINI_HEALER is blocked by its diamond price and DRAGON by its level
			// requirement. HORSE is open.
			Assert.True(healer.blockUnit);
			Assert.False(System.Array.Find(units, u => u.unit.id == HeroUnit.HORSE).blockUnit);
			Assert.True(System.Array.Find(units, u => u.unit.id == HeroUnit.DRAGON).blockUnit);
			scene.showUpgrade();
			UserModel.unlockUnit(HeroUnit.MINI_HEALER);
			// Unlocking while the upgrade panel is open refreshes the existing list entry after
			// one frame.
			Engine.Step();
			Assert.False(healer.blockUnit);
			Assert.False(healer.imgLock.gameObject.activeSelf);

			// A unit on lstUnitBlock is blocked no matter how it is unlocked.
			UserModel.lstUnitBlock.Add(HeroUnit.HORSE);
			healer.init(UserModel.getUnit(HeroUnit.HORSE));
			Assert.True(healer.blockUnit);

			BattleGame g = FieldTests.Field();
			g.showTroop();
			System.Array.Find(g.contentUnit.GetComponentsInChildren<UnitSelect>(), u => u.unit.id == HeroUnit.HORSE).unitSelect();
			UserModel.lstUnitBlock.Clear();
			// In battle, tapping a blocked unit shows the block message and adds nothing to the
			// bar.
			Assert.Equal("Unit blocked this level.", GameObject.Find("PopupUpLevelHero").GetComponent<PopupUpLevelHero>().labelDesc.text);
			Assert.Empty(UserModel.lstUnit);
		}

		[Fact]
		public void UpgradesNeedStarsTheMapRequirementAndStopAtLevelFive()
		{
			PlayerPrefs.SetInt("Star", 1);
			LevelScene scene = Open(15, 0);
			// The upgrade tutorial opens the upgrade panel and then removes itself. It is not
			// shown again on the next load.
			Popups.Find("TutUpgrade(Clone)").GetComponent<TutorialScript>().showUpgrade();
			Engine.Step();
			Assert.True(scene.contentUpgrade.activeSelf);
			Assert.Null(Popups.Find("TutUpgrade(Clone)"));
			PopupUpLevelHero p = Popup(scene);
			// One star is short of the 2-star cost. The upgrade is refused with a toast, and the
			// knight stays at level 1.
			p.levelUp();
			Assert.Contains("Toast: 星星不足", Log);
			Assert.Equal(1, UserModel.getLvUnit(HeroUnit.KNIGHT));

			UserModel.star = 100;
			p.levelUp();
			Assert.Equal(98, UserModel.star);
			// From level 2 on, the knight needs map progress 40. Both the note and a refused toast
			// say so, and no stars are spent.
			Assert.False(p.canUpgrade());
			Assert.Equal("通过关卡40 来升级这个单位", p.labelNote.text);
			p.levelUp();
			Assert.Contains("Toast: 通关等级40以升级该单位", Log);
			Assert.Equal(98, UserModel.star);

			Engine.LoadScene("LevelScene");
			Engine.Step();
			Assert.Null(Popups.Find("TutUpgrade(Clone)"));
			p = Popup(Object.FindObjectOfType<LevelScene>());
			UserModel.levelMap = 60;
			UserModel.setLvUnit(HeroUnit.KNIGHT, 4);
			p.init(HeroUnit.KNIGHT);
			// Level 4 to 5 costs 16 stars (98 to 82), after which the popup shows the maximum and
			// refuses further upgrades.
			p.levelUp();
			Assert.Equal(82, UserModel.star);
			Assert.Equal("最大", p.labelUpgrade.text);
			Assert.Equal("士兵 Lv.5", p.labelName.text);
			p.levelUp();
			Assert.Contains("Toast: 已满级", Log);
		}
	}
}
