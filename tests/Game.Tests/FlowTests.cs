/*
 * Drives a campaign level the way a player does, calling the tap handlers, the drag area's pointer
 * events and the popups' buttons directly, then checks points, diamonds, timers, stars and scene
 * changes. Each test builds a fresh field through FieldTests.Field and seeds saved values first
 * through PlayerPrefs or UserModel. Time moves only through Engine.Step, and the pointer moves
 * only through Input.mousePosition. Every test ends by checking that Engine.Errors stayed empty.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

namespace Game.Tests
{
	/// <summary>A campaign level's flow, through the handlers the taps and the drag call.</summary>
	public class FlowTests : TestBase
	{
		/// <summary>
		/// Fills the troop bar with the given unit ids before choseUnit, then btnAttack starts the
		/// fight. lstItem[i] then holds the i-th id given.
		/// </summary>
		static BattleGame Start(params int[] troops)
		{
			BattleGame g = FieldTests.Field();
			UserModel.lstUnit.AddRange(troops);
			g.choseUnit();
			g.btnAttack();
			return g;
		}

		/// <summary>
		/// The drag area reads the pointer from Input.mousePosition and not from the event data, so
		/// tests move it here before each pointer call.
		/// </summary>
		static void Pointer(float x, float y) { Input.mousePosition = new Vector3(x, y); }

		[Fact]
		public void DraggedTroopLandsWherePointsAllowSpellsShowTheirRangeAndOffFieldOrBottomCancels()
		{
			// Troop 11 fills slot 0 and troop 6 fills slot 1. The second one acts as a spell later
			// in this test.
			BattleGame g = Start(11, 6);
			AreaDrag area = Object.FindObjectOfType<AreaDrag>();
			PointerEventData e = new PointerEventData();
			g.lstItem[0].unitClick();
			Pointer(300, 300);
			area.OnPointerDown(e);
			Pointer(340, 320);
			area.OnDrag(e);
			area.OnPointerUp(e);
			Soldier s = (Soldier)Assert.Single(g.lstUnit1);
			// The soldier stands on the world point under the pointer at release (340, 320), not
			// where the press began (300, 300).
			Assert.Equal(Camera.main.ScreenToWorldPoint(new Vector3(340, 320)), s.transform.position);
			Assert.True(s.run && s.team1);
			// The first placement leaves 10 points. The spell later takes this to 5, so here it
			// costs 5.
			Assert.Equal(10, g.point);
			Assert.Equal(1, g.lstUnitUse[11]);

			area.OnPointerDown(e);
			// A release low on the screen (y 50) drops the selection, so currentUnit goes back to
			// -1 and no unit is spawned.
			Pointer(340, 50);
			area.OnDrag(e);
			area.OnPointerUp(e);
			Assert.Equal(-1, g.currentUnit);
			g.lstItem[0].unitClick();
			Pointer(340, 320);
			area.OnPointerDown(e);
			// A release off the left edge of the screen spawns nothing and leaves the point total
			// alone.
			Pointer(-300, 320);
			area.OnDrag(e);
			area.OnPointerUp(e);
			Assert.Single(g.lstUnit1);
			Assert.Equal(10, g.point);

			g.lstItem[1].unitClick();
			Pointer(640, 360);
			area.OnPointerDown(e);
			// A spell shows its range marker while the pointer is held down and hides it on
			// release.
			Assert.True(g.rangeObj.activeSelf);
			area.OnPointerUp(e);
			Assert.False(g.rangeObj.activeSelf);
			Assert.False(Object.FindObjectOfType<Spell>().isDone);
			Assert.Equal(5, g.point);
			// With only 2 points left, troop 11 is refused. No unit is added and the points stay
			// at 2.
			g.point = 2;
			g.lstItem[0].unitClick();
			area.OnPointerDown(e);
			area.OnPointerUp(e);
			Assert.Single(g.lstUnit1);
			Assert.Equal(2, g.point);
			Assert.Empty(Engine.Errors);
		}

		[Fact]
		public void PointsSlotAndTimeAreBoughtWithDiamondsTooFewOpenTheShopAndDecliningLoses()
		{
			// With 200 diamonds, buying points costs 30 (200 to 170), the extra slot costs 150
			// (170 to 20), and time costs 30 (100 to 70).
			PlayerPrefs.SetInt("Diamon", 200);
			BattleGame g = Start(2);
			// At zero points, one frame opens the buy-points popup.
			g.point = 0;
			Engine.Step();
			Assert.True(g.popupBuyPoint.gameObject.activeSelf);
			g.popupBuyPoint.buy();
			Assert.Equal(20, g.point);
			Assert.Equal(170, UserModel.diamon);
			Assert.False(g.popupBuyPoint.gameObject.activeSelf);

			// The item just past MAX_UNIT is the locked extra slot. Once slotAdd is set, tapping
			// it again opens no popup.
			g.lstItem[UserModel.MAX_UNIT].unitClick();
			g.popupBuySlot.buy();
			Assert.True(UserModel.slotAdd);
			Assert.Equal(20, UserModel.diamon);
			g.lstItem[UserModel.MAX_UNIT].unitClick();
			Assert.False(g.popupBuySlot.gameObject.activeSelf);

			g.timeGame = 0.01f;
			Engine.Step();
			Assert.True(g.panelTimeUp.gameObject.activeSelf);
			// With only 20 diamonds, buying time opens the shop and leaves the time-up panel up.
			g.panelTimeUp.buyTime();
			Assert.NotNull(Object.FindObjectOfType<PopupShop>());
			Engine.Step();
			Assert.True(g.panelTimeUp.gameObject.activeSelf);
			UserModel.diamon = 100;
			g.panelTimeUp.buyTime();
			Assert.Equal(70, UserModel.diamon);
			// A paid extension sets the clock to 60 seconds. The third argument gives the
			// precision of the comparison.
			Assert.Equal(60, g.timeGame, 1);
			g.timeGame = 0.01f;
			Engine.Step();
			// Hiding the time-up panel without buying ends the level as a loss.
			g.panelTimeUp.hide();
			Assert.True(g.popupEndGame.objLose.activeSelf);
			Assert.False(g.popupEndGame.objWin.activeSelf);
			Assert.Empty(Engine.Errors);
		}

		[Fact]
		public void WinGivesStarsByTimeLeftFirstTimeBonusUnitsUsedAndMovesTheMapOn()
		{
			// Level 10 cleared for the first time pays 15 diamonds, 3 stars, map progress 10 and
			// unlocks unit 3. The used-units list shows the one troop that was spawned.
			UserModel.currentLevel = 10;
			BattleGame g = Start(2);
			g.selectUnit(0);
			// The troop is spawned at (-6, 0) and the enemy's first unit takes 1000 damage. Sixty
			// frames then let the win play out.
			g.requestUnit(-6, 0);
			g.lstUnit2[0].hit(1000);
			Engine.Step(60);
			Assert.True(g.isEnd && g.popupEndGame.objWin.activeSelf);
			Assert.All(g.popupEndGame.star, s => Assert.Equal(Color.white, s.color));
			Assert.Equal(15, UserModel.diamon);
			Assert.Equal(3, UserModel.getLevelStar(10));
			Assert.Equal(10, UserModel.levelMap);
			Assert.Equal(3, UserModel.newUnit);
			Transform used = g.popupEndGame.contentUse.transform.GetChild(0);
			Assert.Equal("1", used.GetComponentInChildren<UnityEngine.UI.Text>().text);

			// On the replay, the troop bar is empty and 70 seconds remain, which earns only two
			// stars. The diamonds stay at 15 because the first-clear bonus is not paid again.
			g.popupEndGame.reset();
			Engine.Step();
			g = Object.FindObjectOfType<BattleGame>();
			// The list is cleared because the reset left the selection screen up. The test skips
			// it by setting isStart directly.
			UserModel.lstUnit.Clear();
			g.isStart = true;
			g.timeGame = 70;
			g.lstUnit2[0].hit(1000);
			Engine.Step(60);
			Assert.Equal(Color.white, g.popupEndGame.star[1].color);
			Assert.Equal(Color.black, g.popupEndGame.star[2].color);
			Assert.Equal(15, UserModel.diamon);
			g.popupEndGame.quit();
			Engine.Step();
			Assert.Equal("LevelScene", Application.loadedLevelName);
			Assert.Empty(Engine.Errors);
		}

		[Fact]
		public void PausePopupGivesUpOrQuitsAndTheNextLevelStartsUnpaused()
		{
			BattleGame g = Start(2);
			g.showPause();
			PopupResetGame popup = Object.FindObjectOfType<PopupResetGame>();
			// Giving up from the pause popup shows the loss with the game still frozen (timeScale
			// 0). The next level's reset must bring timeScale back to 1.
			popup.resetGame();
			Assert.Equal(0, Time.timeScale);
			Assert.True(g.popupEndGame.objLose.activeSelf);
			g.popupEndGame.reset();
			Engine.Step();
			Assert.Equal(1, Time.timeScale);
			Object.FindObjectOfType<BattleGame>().showPause();
			Object.FindObjectOfType<PopupResetGame>().quitGame();
			Engine.Step();
			Assert.Equal("LevelScene", Application.loadedLevelName);
			Assert.Empty(Engine.Errors);
		}

		[Fact]
		public void TroopsArePickedIntoTheBarUpToItsSlotsBlockedOnesRefusedAndTheFightNeedsSome()
		{
			// Map progress 60 opens enough units to overfill the bar, and 150 diamonds buy exactly
			// one extra slot.
			PlayerPrefs.SetInt("LevelMap", 60);
			PlayerPrefs.SetInt("Diamon", 150);
			BattleGame g = FieldTests.Field();
			// Attacking with an empty bar does not start the fight.
			g.btnAttack();
			Assert.False(g.isStart);
			g.showTroop();
			UnitSelect[] list = g.contentUnit.GetComponentsInChildren<UnitSelect>();
			// Blocking list[1] and re-running init marks it as refused, so tapping every entry
			// adds only the first five allowed ids.
			UserModel.lstUnitBlock.Add(list[1].unit.id);
			list[1].init(list[1].unit);
			foreach (UnitSelect item in list) item.unitSelect();
			UserModel.lstUnitBlock.Clear();
			// Five ids fill the five slots. Slot 4's icon shows, and slot 5 still shows the lock
			// sprite.
			Assert.Equal(new[] { 2, 35, 11, 6, 12 }, UserModel.lstUnit.ToArray());
			Assert.True(g.lstItem[4].icon.gameObject.activeSelf);
			Assert.Equal("lock", g.lstItem[5].icon.sprite.name);
			g.lstItem[5].unitClick();
			g.popupBuySlot.buy();
			// After the slot purchase, two more taps add only one unit, because the bar stops at
			// six.
			list[7].unitSelect();
			list[8].unitSelect();
			Assert.Equal(6, UserModel.lstUnit.Count);
			Assert.True(g.lstItem[5].icon.gameObject.activeSelf);
			g.btnAttack();
			Assert.True(g.isStart);
			Assert.False(g.panelChose.activeSelf);
			Assert.Empty(Engine.Errors);
		}

		[Fact]
		public void TutorialStepsActOnceAndRemoveThemselves()
		{
			// Level 1 runs a chain of tutorial prefabs. Each step calls a game action, and each
			// prefab is destroyed once done, some only on the next frame.
			UserModel.currentLevel = 1;
			BattleGame g = FieldTests.Field();
			// Tut1_2 is not spawned yet. It only appears after the earlier steps run.
			Assert.Null(GameObject.Find("Tut1_2(Clone)"));
			GameObject.Find("Tut1(Clone)").GetComponent<TutorialScript>().showTroop();
			Engine.Step();
			Assert.True(g.panelTroop.activeSelf);
			Assert.Null(GameObject.Find("Tut1(Clone)"));
			GameObject.Find("Tut1_1(Clone)").GetComponent<TutorialScript>().choseTroop(2);
			GameObject.Find("Tut1_2(Clone)").GetComponent<TutorialScript>().battle();
			Assert.True(g.isStart);
			TutorialScript hand = GameObject.Find("TutorialHand(Clone)").GetComponent<TutorialScript>();
			hand.viewEnemy();
			// viewEnemy selects the enemy tower, which shows its range marker and its description
			// panel.
			Assert.True(g.rangeObj.activeSelf && g.unitDesc.gameObject.activeSelf);
			Assert.Equal("Tower", g.unitDesc.labelName.text);
			TutorialScript step = GameObject.Find("Tut1_3(Clone)").GetComponent<TutorialScript>();
			step.pauseGame();
			Assert.Equal(0, Time.timeScale);
			g.selectUnit(0);
			Pointer(300, 300);
			// This step spawns the selected troop at the pointer, unpauses the game and moves its
			// own animator to the next state.
			step.requestTroopLv4_1();
			Assert.Equal(1, Time.timeScale);
			Assert.Single(g.lstUnit1);
			Assert.Equal("Tut4_Step2", step.GetComponent<Animator>().current);
			Engine.Step();
			Assert.NotNull(GameObject.Find("Tut1_3(Clone)"));
			Assert.Null(GameObject.Find("TutorialHand(Clone)"));
			// The last step waits for touchDestroy plus a mouse press before it removes itself.
			step.touchDestroy = true;
			Input.mouseButtonsDown.Add(0);
			Engine.Step();
			Assert.Null(GameObject.Find("Tut1_3(Clone)"));
			// A rebuilt level-1 field does not spawn the first tutorial again, so the chain runs
			// only once.
			FieldTests.Field();
			Assert.Null(GameObject.Find("Tut1(Clone)"));
			Assert.Empty(Engine.Errors);
		}
	}
}
