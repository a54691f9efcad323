/*
 * Tests the card battle scene and its parts (unit controllers, health bars, flying skill objects,
 * hero animation and the request queue in GGMethod) by driving Unity frame by frame with
 * Engine.Step. The class fixture starts one server process for the whole class. open() writes that
 * server's address, or a port nothing listens on, into a fresh GGMethod singleton before the scene
 * loads, because the scene asks for the battle as it starts. Tests that need no battle open with
 * the server down and add units by hand through summon(), so only the code under test moves them.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using ixranex.common;
using ixranex.common.objects;
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
	/// <summary>The card battle screen, against the game server's stand-in.</summary>
	public class CardBattleTests : TestBase, IClassFixture<GameServer>
	{
		/// <summary>
		/// Built once by xUnit for all tests of this class and disposed after the last one.
		/// </summary>
		readonly GameServer server;
		public CardBattleTests(GameServer server) { this.server = server; }

		/// <summary>Opens the screen with the game pointed at the server stand-in, or at a closed port.</summary>
		BattleScene open(bool serverUp = true)
		{
			// Dropping the singleton makes getInstance build a new GGMethod, so an address or
			// loading flag left by an earlier test cannot leak into this one.
			GGMethod.instance = null;
			GGMethod.getInstance().SERVER_GAME = serverUp ? server.address : closedAddress();
			Engine.LoadScene("BattleScene");
			return UnityEngine.Object.FindObjectOfType<BattleScene>();
		}

		static string closedAddress()
		{
			// Port 0 makes the OS choose a free loopback port. Stopping the listener at once
			// leaves a port with nothing listening, so a request sent there fails to connect.
			TcpListener free = new TcpListener(IPAddress.Loopback, 0);
			free.Start();
			int port = ((IPEndPoint)free.LocalEndpoint).Port;
			free.Stop();
			return "http://127.0.0.1:" + port;
		}

		/// <summary>
		/// Each slot reads as label text, "/", then sprite name. A null sprite adds nothing, so a
		/// slot with empty text and no sprite reads "/", which the tests treat as "not dealt yet".
		/// </summary>
		static string[] cards(BattleScene scene) { return Array.ConvertAll(scene.btnUnit, b => b.GetComponentInChildren<Text>().text + "/" + b.GetComponent<Image>().sprite?.name); }

		static void stepUntil(Func<bool> done, int frames = 500)
		{
			// Polls for at most `frames` frames and stops early once done() holds. The final
			// assert turns a timeout into a failed test rather than a silent pass.
			for (int i = 0; i < frames && !done(); i++) Engine.Step();
			Assert.True(done());
		}

		/// <summary>
		/// Empty text counts as 0 mana, so polling before the first mana update cannot throw from
		/// int.Parse.
		/// </summary>
		static int mana(BattleScene scene) { return scene.txtPoint.text == "" ? 0 : int.Parse(scene.txtPoint.text); }

		/// <summary>A unit of the given hero on the field, shown by the scene (server down, so no battle runs).</summary>
		static UnitController summon(BattleScene scene, int id, int heroId, float x)
		{
			// Goes through the same addHero path that battle actions use. The unit is then read
			// back from dictHero under the id passed in.
			scene.addHero(true, new HeroSummonAction(id, heroId, 200, 200, 1, new Position(x, 0), true, 1));
			return scene.dictHero[id];
		}

		[Fact]
		public void OpeningTheScreenFillsThePoolsAsksForTheBattleAndDealsTheCards()
		{
			BattleScene scene = open();
			Engine.Step();
			// The loading panel expects 14 resources and stays visible until all of them report.
			Assert.Equal(14, scene.loadingBattle.totalRes);
			Assert.True(scene.loadingBattle.gameObject.activeSelf);
			// Waits for dealing, which needs the server's reply, and only then checks the pool
			// sizes and the hand.
			stepUntil(() => cards(scene)[0] != "/");
			Assert.Equal(14, scene.loadingBattle.cntResLoaded);
			Assert.False(scene.loadingBattle.gameObject.activeSelf);
			Assert.Equal(2, scene.lstPool[1].Count);
			Assert.Equal(3, scene.lstPool[5].Count);
			Assert.Equal(new[] { "3/2", "4/3", "6/4", "5/5" }, cards(scene));
			Assert.Empty(Engine.Errors);
		}

		/// <summary>Taps a card, then releases the pointer over the field at a world point.</summary>
		static void play(BattleScene scene, int slot, float x, float y)
		{
			// The tap selects the card and shows the drag area. The single step lets the scene
			// react before the release. The pointer is placed by converting the world point to
			// screen space, so OnPointerUp sees the chosen field point.
			scene.btnUnit[slot].GetComponent<Button>().onClick.Invoke();
			Engine.Step();
			Input.mousePosition = Camera.main.WorldToScreenPoint(new Vector3(x, y));
			scene.areaDrag.GetComponent<AreaDragBattle>().OnPointerUp(new UnityEngine.EventSystems.PointerEventData());
		}

		[Fact]
		public void EachFrameStepsTheBattleAndShowsItUntilItEnds()
		{
			BattleScene scene = open();
			stepUntil(() => cards(scene)[1] != "/");
			play(scene, 1, -4, 0);
			Engine.Step(5);
			// Mana falls below 4 after the play, so the card's cost has been taken.
			Assert.True(mana(scene) < 4);
			Assert.Equal("4/3", cards(scene)[1]);
			// A play deselects the card, which hides the drag area again.
			Assert.False(scene.areaDrag.activeSelf);
			// Four more plays in slot 1, each made once mana reaches 6, at y = 0.6, 0, -0.6 and
			// -1.2.
			for (int k = 0; k < 4; k++)
			{
				stepUntil(() => mana(scene) >= 6, 1000);
				int before = mana(scene);
				play(scene, 1, -4, 0.6f - k * 0.6f);
				Engine.Step(2);
				if (k == 0)
				{
					// Only the first of these plays is checked in detail. If mana was 7 before it,
					// the text must now read "3", and slot 1 must show the next card, "6/4".
					Assert.Equal(new[] { before - 4 + "", "6/4" }, new[] { scene.txtPoint.text, cards(scene)[1] });
					stepUntil(() => scene.dictHero.Count == 3);
					UnitController played = scene.dictHero.Values.Last();
					Assert.Equal("Unit3(Clone)", played.gameObject.name);
					Assert.Equal(-4, played.transform.position.x, 1);
					Assert.Equal(0.6f, played.transform.position.y, 1);
				}
			}
			HashSet<string> seen = new HashSet<string>();
			// Runs up to 3000 frames or until endGame. Each frame records unit animation names,
			// flying objects and animator states, so the assertion below can check that each
			// visual appeared at some point.
			for (int i = 0; i < 3000 && !scene.endGame; i++)
			{
				Engine.Step();
				foreach (UnitController u in scene.dictHero.Values) seen.Add(u.gameObject.name + " " + u.aniUnit.skeletonAnim.AnimationName);
				foreach (GGMoving m in UnityEngine.Object.FindObjectsOfType<GGMoving>()) seen.Add(m.gameObject.name);
				foreach (Animator a in UnityEngine.Object.FindObjectsOfType<Animator>()) seen.Add(a.gameObject.name + " " + a.current);
			}
			Assert.True(scene.endGame);
			Assert.Equal(6, scene.dictHero.Count);
			Assert.Superset(new HashSet<string> { "Unit3(Clone) Run", "Unit3(Clone) Attack", "Unit6(Clone) Skill_1", "Range_Arrow(Clone)", "Magic_WarCry(Clone) 0" }, seen);
			// The unit with id 2 ends at 0 hp. Its bar is named after that id and sits under
			// CanvasPopup/Panel rather than under the unit.
			UnitController king = scene.dictHero[2];
			Assert.Equal(0, king.currentHp);
			Assert.Equal("Health_2", king.healthBar.gameObject.name);
			Assert.Equal(UnityEngine.GameObject.Find("CanvasPopup/Panel").transform, king.healthBar.transform.parent);
			// Once the game has ended, the mana text stays frozen for another 200 frames.
			string shown = scene.txtPoint.text;
			Engine.Step(200);
			Assert.Equal(shown, scene.txtPoint.text);
			Assert.Empty(Engine.Errors);
		}

		[Fact]
		public void SelectingACardRaisesItsButtonUntilReset()
		{
			BattleScene scene = open(false);
			RectTransform first = (RectTransform)scene.btnUnit[0].transform, second = (RectTransform)scene.btnUnit[1].transform;
			scene.btnUnit[0].GetComponent<Button>().onClick.Invoke();
			// The selected button is lifted to y = 30. Selecting another button drops the first
			// back to 0. resetUnit() lowers them all, sets the selection to -1 and hides the drag
			// area.
			Assert.Equal(30, first.anchoredPosition.y);
			Assert.True(scene.areaDrag.activeSelf);
			scene.btnUnit[1].GetComponent<Button>().onClick.Invoke();
			Assert.Equal(0, first.anchoredPosition.y);
			Assert.Equal(30, second.anchoredPosition.y);
			Assert.Equal(1, scene.currentUnit);
			scene.resetUnit();
			Assert.Equal(0, second.anchoredPosition.y);
			Assert.Equal(-1, scene.currentUnit);
			Assert.False(scene.areaDrag.activeSelf);
		}

		[Fact]
		public void WithTheServerDownTheRequestEndsInTheNetworkToast()
		{
			BattleScene scene = open(false);
			// With the port closed, the request ends in a toast in the log. The loading flag is
			// cleared and no card is ever dealt.
			stepUntil(() => Log.Contains("Toast: "));
			Assert.False(GGMethod.getInstance().isLoading);
			Assert.Equal("/", cards(scene)[0]);
			Assert.Empty(Engine.Errors);
		}

		[Fact]
		public void LoadingAssetReportsTheLoadedResourceToTheSceneAndTheBattleIsStillAskedFor()
		{
			BattleScene scene = open();
			int units = UnityEngine.Object.FindObjectsOfType<UnitController>().Length;
			// An extra load reports to the scene: the counter goes to 1 and no new unit appears.
			// After the scene's own 14 resources the counter reads 15.
			new LoadingAsset().load("loadingUnit", "Prefabs/Unit/Unit2", null, scene);
			Engine.Step();
			Assert.Equal(1, scene.loadingBattle.cntResLoaded);
			Assert.Equal(units, UnityEngine.Object.FindObjectsOfType<UnitController>().Length);
			stepUntil(() => cards(scene)[0] != "/");
			Assert.Equal(15, scene.loadingBattle.cntResLoaded);
		}

		[Fact]
		public void ThePoolReusesIdleObjectsAndNamesPrefabsByKey()
		{
			BattleScene scene = open(false);
			Engine.Step(3);
			List<GameObject> pool = scene.lstPool[2];
			// getObjPool(2) hands out the first idle object and activates it. The first three
			// calls use the three objects already pooled, so the count stays 3. The fourth call
			// grows the pool to 4. Deactivating an object makes it the next one handed out.
			GameObject first = scene.getObjPool(2);
			Assert.Same(pool[0], first);
			Assert.True(first.activeSelf);
			scene.getObjPool(2);
			scene.getObjPool(2);
			Assert.Equal(3, pool.Count);
			Assert.NotSame(first, scene.getObjPool(2));
			Assert.Equal(4, pool.Count);
			first.SetActive(false);
			Assert.Same(first, scene.getObjPool(2));
			// Key 1001 maps to the arrow prefab path. An unknown key like 1099 gives an empty
			// string.
			Assert.Equal("Prefabs/BattleScene/Skill/Range_Arrow", scene.getPrefabName(1001));
			Assert.Equal("", scene.getPrefabName(1099));
		}

		[Fact]
		public void SkillPrefabsArePlacedByTheirName()
		{
			BattleScene scene = open(false);
			Engine.Step(3);
			UnitController unit = summon(scene, 10, 3, 0);
			// The unit is turned toward x = 5 before casting. Skills 1, 3 and 6 land in pools
			// 1001, 1003 and 1006.
			unit.rotationHero(5);
			unit.addSkill(new AddSkillPrefabAction(1, new Position(4, 0.6f), 10));
			GameObject arrow = scene.lstPool[1001][0];
			// The arrow starts at the unit's "Range" child. Within 11 frames it reaches (4, 0.6)
			// and hides. Skill 3 appears at its target point, mirrored, with animator state "0".
			// Skill 6 is parented to the unit.
			Assert.Equal(unit.transform.Find("Range").position, arrow.transform.position);
			Engine.Step(11);
			Assert.Equal(new Vector3(4, 0.6f), arrow.transform.position);
			Assert.False(arrow.activeSelf);
			unit.addSkill(new AddSkillPrefabAction(3, new Position(2, 1), 0));
			GameObject hit = scene.lstPool[1003][0];
			Assert.Equal(new Vector3(2, 1), hit.transform.position);
			Assert.Equal(-1, hit.transform.localScale.x);
			Assert.Equal("0", hit.GetComponent<Animator>().current);
			unit.addSkill(new AddSkillPrefabAction(6, new Position(2, 1), 0));
			Assert.Same(unit.transform, scene.lstPool[1006][0].transform.parent);
		}

		[Fact]
		public void AUnitFacesItsTargetAndPlaysItsMoves()
		{
			BattleScene scene = open(false);
			Engine.Step(3);
			UnitController unit = summon(scene, 10, 2, 1);
			SkeletonAnimation skeleton = unit.aniUnit.skeletonAnim;
			// Facing follows the target's x. From x = 1, a target at x = 2 gives scale x -1 and
			// one at x = 0 gives 1. Skill 0 plays "Attack" and skill 2 plays "Skill_2". An action
			// with skill -1, or a turn toward the unit's own x, changes neither facing nor
			// animation.
			unit.moveTo(new MoveAction(new Position(2, 0)));
			Assert.Equal(-1, unit.transform.localScale.x);
			Assert.Equal("Run", skeleton.AnimationName);
			unit.doAction(new SkillAction(0, 1, new Position(0, 0)));
			Assert.Equal(1, unit.transform.localScale.x);
			Assert.Equal("Attack", skeleton.AnimationName);
			unit.doAction(new SkillAction(2, 1, new Position(4, 0)));
			Assert.Equal(-1, unit.transform.localScale.x);
			Assert.Equal("Skill_2", skeleton.AnimationName);
			unit.doAction(new SkillAction(-1, 1, new Position(0, 0)));
			unit.rotationHero(unit.transform.position.x);
			Assert.Equal(-1, unit.transform.localScale.x);
			Assert.Equal("Skill_2", skeleton.AnimationName);
		}

		[Fact]
		public void HitsAndBuffsSetTheHealthBarAndADeadUnitIsCleared()
		{
			BattleScene scene = open(false);
			Engine.Step(3);
			UnitController unit = summon(scene, 10, 2, 1);
			// The bar stays hidden while the unit is whole. The hit shows 0.25, that is 50 of the
			// 200 the unit was summoned with, and moves the bar to the PosHPBar child. After the
			// two buffs the bar shows 0.5.
			unit.addSkill(new AddSkillPrefabAction(6, new Position(0, 0), 0));
			Engine.Step();
			Assert.False(unit.healthBar.gameObject.activeSelf);
			unit.hit(new BeAttackAction(50, 150, false, 0, 0));
			Engine.Step();
			Assert.Equal(0.25f, unit.healthBar.processHpUI.transform.localScale.x);
			Assert.Equal(unit.transform.Find("PosHPBar").position, unit.healthBar.transform.position);
			unit.buffPoint(new BuffPointAction(1, 200, 100, 50, 0, true));
			unit.buffPoint(new BuffPointAction(3, 200, 70, 50, 0, true));
			Engine.Step();
			Assert.Equal(0.5f, unit.healthBar.processHpUI.transform.localScale.x);
			GameObject buff = scene.lstPool[1006][0], bar = unit.healthBar.gameObject;
			// On death the "Die" animation plays, the buff is unparented and deactivated so it
			// returns to its pool, and "Body" hides. After 151 frames both the unit and its bar
			// are destroyed, so Unity's == null holds.
			unit.die();
			Assert.Equal("Die", unit.aniUnit.skeletonAnim.AnimationName);
			Assert.Null(buff.transform.parent);
			Assert.False(buff.activeSelf);
			Assert.False(unit.transform.Find("Body").gameObject.activeSelf);
			Engine.Step(151);
			Assert.True(unit == null && bar == null);
		}

		[Fact]
		public void OnlyOneRequestIsInFlightUnlessMultiRequest()
		{
			GGMethod.instance = null;
			GGMethod.getInstance().SERVER_GAME = server.address;
			Catcher handler = new GameObject("Handler").AddComponent<Catcher>();
			// The second send on the shared instance comes while the first is in flight. The
			// multi-request instance sends on its own. Of the four sends, three are logged as
			// sent. The handler records two completions, both with id 154, and the last payload
			// parses as a BattleProto with two aTeam entries.
			GGMethod.getInstance().sendNoData(GGMethod.TEST_BATTLE, handler);
			GGMethod.getInstance().sendNoData(GGMethod.TEST_VERIFY_BATTLE, handler);
			GGMethod.getMutilRequest().sendNoData(GGMethod.TEST_BATTLE, handler);
			stepUntil(() => handler.got.Count == 2);
			Assert.False(GGMethod.getInstance().isLoading);
			GGMethod.getInstance().sendNoData(GGMethod.TEST_VERIFY_BATTLE, handler);
			Engine.Step(20);
			Assert.Equal(new[] { 154, 154 }, handler.got);
			Assert.Equal(2, GGMethod.parse<pbmethod.BattleProto>(handler.data).aTeam.Count);
			Assert.Equal(3, Log.Split("send action").Length - 1);
		}

		/// <summary>
		/// Records every completed action id in order and keeps only the last payload.
		/// </summary>
		class Catcher : ADownload
		{
			public List<int> got = new List<int>();
			public byte[] data;
			public override void downloadComplete(int actionId, byte[] data) { got.Add(actionId); this.data = data; }
		}

		[Fact]
		public void SkillFlightMovesToItsTargetTiltedAndThenHides()
		{
			GameObject arrow = new GameObject("Arrow");
			GGMoving move = arrow.AddComponent<GGMoving>();
			// The flight goes from the origin to (-2, 2) over 0.2 s. Moving left mirrors the
			// object (scale x -1) and tilts it to 315 degrees. It is halfway (x = -1) after 5
			// frames, and at the target and hidden after 11. Moving right-down to (2, -2) gives
			// scale 1 with the same 315 degrees.
			move.initData(Vector3.zero, new Vector3(-2, 2), 0.2f);
			Assert.Equal(-1, arrow.transform.localScale.x);
			// eulerAngles.z lies in [0, 360), so subtracting 360 turns 315 into -45.
			Assert.Equal(-45, arrow.transform.localRotation.eulerAngles.z - 360, 3);
			Engine.Step(5);
			Assert.Equal(-1, arrow.transform.position.x, 3);
			Engine.Step(6);
			Assert.Equal(new Vector3(-2, 2), arrow.transform.position);
			Assert.False(arrow.activeSelf);
			move.initData(Vector3.zero, new Vector3(2, -2), 0.2f);
			Assert.Equal(1, arrow.transform.localScale.x);
			Assert.Equal(315, arrow.transform.localRotation.eulerAngles.z, 3);
		}

		[Fact]
		public void HealthBarMirrorsWithTheUnitAndShowsTheRatio()
		{
			GameObject bar = new GameObject("Health");
			GameObject fill = new GameObject("Fill");
			fill.transform.SetParent(bar.transform);
			HealthBar health = bar.AddComponent<HealthBar>();
			health.processHpUI = fill.AddComponent<SpriteRenderer>();
			// initData(false) selects the "health1" sprite.
			health.initData(false);
			Assert.Equal("health1", health.processHpUI.sprite.name);
			bar.SetActive(false);
			// Updating re-activates a hidden bar. It copies the sign of the unit's x scale and
			// sets the fill width to the ratio. A ratio of 0 hides the bar.
			health.updateProcessHP(new Vector3(1, 1, 1), 0.25f);
			Assert.True(bar.activeSelf);
			Assert.Equal(1, bar.transform.localScale.x);
			Assert.Equal(0.25f, fill.transform.localScale.x);
			health.updateProcessHP(new Vector3(-1, 1, 1), 0.25f);
			Assert.Equal(-1, bar.transform.localScale.x);
			health.updateProcessHP(new Vector3(-1, 1, 1), 0);
			Assert.False(bar.activeSelf);
		}

		[Fact]
		public void OneShotAnimationsFallBackToIdleAndDieHidesTheHero()
		{
			GameObject hero = new GameObject("Hero");
			HeroAnimController anim = hero.AddComponent<HeroAnimController>();
			anim.meshRender = hero.AddComponent<MeshRenderer>();
			SkeletonAnimation skeleton = anim.skeletonAnim = hero.AddComponent<SkeletonAnimation>();
			// The first frame starts a looping "Idle". A speed argument of 0.05 appears as
			// timeScale 0.1. A one-shot "Attack" falls back to looping Idle within 51 frames.
			// "Run" passed with true keeps looping. "Die" stays and drops the skeleton's alpha to
			// 0.
			Engine.Step();
			Assert.Equal("Idle", skeleton.AnimationName);
			anim.AnimationName("Attack", 0.05f);
			Assert.Equal(0.1f, skeleton.timeScale);
			anim.AnimationName("Attack");
			Engine.Step(51);
			Assert.Equal("Idle", skeleton.AnimationName);
			Assert.True(skeleton.loop);
			anim.AnimationNameNew("Run", true);
			Engine.Step(51);
			Assert.Equal("Run", skeleton.AnimationName);
			anim.AnimationNameNew("Die");
			Engine.Step(51);
			Assert.Equal("Die", skeleton.AnimationName);
			Assert.Equal(0, skeleton.skeleton.A);
		}
	}

	/// <summary>The game server's stand-in, started for the tests on a free port of 127.0.0.1 and stopped after them.</summary>
	public class GameServer : IDisposable
	{
		readonly Process process;
		public readonly string address;

		public GameServer()
		{
			// The server binary is run from the test output folder. Standard input is redirected
			// so the process is started with its stdin held by the tests.
			ProcessStartInfo start = new ProcessStartInfo("dotnet", "server.dll 0 --stdin") { WorkingDirectory = AppContext.BaseDirectory, RedirectStandardInput = true, RedirectStandardOutput = true };
			process = Process.Start(start);
			// ReadLine blocks until the server prints its first line, so the constructor returns
			// only once the address is known. Everything from "http" onward is kept.
			string line = process.StandardOutput.ReadLine();
			address = line.Substring(line.IndexOf("http"));
		}

		/// <summary>
		/// Kills the process and waits, so it does not outlive the test run.
		/// </summary>
		public void Dispose() { process.Kill(); process.WaitForExit(); }
	}
}
