/*
 * Builds the campaign battle scene as a tree of plain objects and registers every prefab the
 * battle loads by id under "Prefabs/TestScene/". Build registers the prefabs first, because the
 * map places ids 101 and 107 by loading them. The Game object stays inactive until all of
 * BattleGame's fields are set. BattleGame's Start then finds the map's units and blocks and the
 * troop content already in place. The prefab helpers are layered: MakeUnit gives each unit shared
 * defaults and registers it, and Troop, Spell, Tower and Trap then override stats and add their
 * own children. The ids here must match those of UserModel.loadData and the pools.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Spine.Unity;

namespace Host
{
	/// <summary>"TestScene", a campaign level: the camera, the popup canvas, "Game" with BattleGame, its map (an
	/// archer tower, a trap and a rock) and its UI (deploy bar, troop panel, points, clock, drag area, range, ping,
	/// unit card, popups, end panel); and the prefabs the battle pools by id under "Prefabs/TestScene/".</summary>
	public static class TestSceneBuilder
	{
		public static void Build()
		{
			// This must come before Place, which loads ids 101 and 107.
			RegisterPrefabs();
			Scenes.MainCamera();
			Scenes.UI(new GameObject("CanvasPopup", typeof(RectTransform)), "Panel");

			GameObject game = new GameObject("Game");
			// Game stays inactive until the end of Build, so BattleGame wakes only after
			// everything below is assigned.
			game.SetActive(false);
			BattleGame b = game.AddComponent<BattleGame>();
			b.map = Scenes.Child(game, "Map").transform;
			// The map holds a Tower (id 101) at (5, 0) and a Trap (id 107) at (2, -2).
			Place(b.map, 101, new Vector3(5, 0));
			Place(b.map, 107, new Vector3(2, -2));
			GameObject rock = Scenes.Child(b.map.gameObject, "Rock");
			rock.transform.position = new Vector3(0, 1);
			// The rock is a 1 x 2 box. BattleGame.Start calls createColider on every ObjectBlock
			// under the map, and that includes this one.
			rock.AddComponent<BoxCollider2D>().size = new Vector2(1, 2);
			rock.AddComponent<ObjectBlock>();
			b.ping = Scenes.Child(game, "Ping");
			b.ping.SetActive(false);
			b.rangeObj = Scenes.Child(game, "Range");
			b.rangeObj.SetActive(false);

			GameObject canvas = new GameObject("Canvas", typeof(RectTransform));
			canvas.transform.SetParent(game.transform);
			// There is one slot more than MAX_UNIT. showBar locks or unlocks that extra slot by
			// UserModel.slotAdd.
			b.lstItem = new UnitItem[UserModel.MAX_UNIT + 1];
			GameObject bar = Scenes.UI(canvas, "Bar");
			for (int i = 0; i < b.lstItem.Length; i++)
			{
				GameObject slot = Scenes.UI(bar, "Slot" + i);
				UnitItem item = b.lstItem[i] = slot.AddComponent<UnitItem>();
				item.icon = Scenes.UI(slot, "Icon").AddComponent<Image>();
				item.imgCountDown = Scenes.UI(slot, "CountDown").AddComponent<Image>();
				item.objPoint = Scenes.UI(slot, "Point");
				item.labelCount = Scenes.UI(item.objPoint, "Label").AddComponent<Text>();
			}
			b.panelChose = Scenes.UI(canvas, "PanelChose");
			b.panelTroop = Scenes.UI(b.panelChose, "Troop");
			// BattleGame.Start adds a UnitSelect item here for each unit in UserModel.lstUnitData.
			b.contentUnit = Scenes.UI(b.panelTroop, "Content").transform;
			// This is the same unit popup that LevelSceneBuilder puts on the upgrade panel.
			LevelSceneBuilder.Popup(b.panelTroop);
			b.panelTroop.SetActive(false);
			GameObject point = Scenes.UI(canvas, "Point");
			point.AddComponent<Animator>();
			b.txtPoint = Scenes.UI(point, "Text").AddComponent<Text>();
			b.txtTime = Scenes.UI(canvas, "Time").AddComponent<Text>();
			Scenes.UI(canvas, "Area").AddComponent<AreaDrag>();
			GameObject desc = Scenes.UI(canvas, "UnitDesc");
			b.unitDesc = desc.AddComponent<UnitDesc>();
			b.unitDesc.labelName = Scenes.UI(desc, "Name").AddComponent<Text>();
			b.unitDesc.labelLevel = Scenes.UI(desc, "Level").AddComponent<Text>();
			b.unitDesc.labelHealth = Scenes.UI(desc, "Health").AddComponent<Text>();
			b.unitDesc.labelDamage = Scenes.UI(desc, "Damage").AddComponent<Text>();
			desc.SetActive(false);

			GameObject timeUp = Scenes.UI(canvas, "PanelTimeUp");
			b.panelTimeUp = timeUp.AddComponent<PanelTimeUp>();
			b.panelTimeUp.ani = timeUp.AddComponent<Animator>();
			b.panelTimeUp.labelPrice = Scenes.UI(timeUp, "Price").AddComponent<Text>();
			timeUp.SetActive(false);
			GameObject buyPoint = Scenes.UI(canvas, "PopupBuyPoint");
			b.popupBuyPoint = buyPoint.AddComponent<PopupBuyPoint>();
			b.popupBuyPoint.labelPrice = Scenes.UI(buyPoint, "Price").AddComponent<Text>();
			buyPoint.SetActive(false);
			GameObject buySlot = Scenes.UI(canvas, "PopupBuyslot");
			b.popupBuySlot = buySlot.AddComponent<PopupBuyslot>();
			b.popupBuySlot.labelPrice = Scenes.UI(buySlot, "Price").AddComponent<Text>();
			buySlot.SetActive(false);

			GameObject end = Scenes.UI(canvas, "PopupEndGame");
			PopupEndGame p = b.popupEndGame = end.AddComponent<PopupEndGame>();
			p.objWin = Scenes.UI(end, "Win");
			p.objLose = Scenes.UI(end, "Lose");
			p.contentUse = Scenes.UI(p.objWin, "Used");
			p.goBonus = Scenes.UI(p.objWin, "Bonus");
			p.labelBonus = Scenes.UI(p.goBonus, "Label").AddComponent<Text>();
			p.bgBonus = p.goBonus.AddComponent<Image>();
			p.goBtnAccept = Scenes.UI(end, "BtnAccept");
			p.aniGold = p.goBonus.AddComponent<Animator>();
			p.star = new Image[3];
			for (int i = 0; i < 3; i++)
			{
				p.star[i] = Scenes.UI(p.objWin, "Star" + i).AddComponent<Image>();
				// The star images start black.
				p.star[i].color = Color.black;
			}
			end.SetActive(false);
			game.SetActive(true);
		}

		/// <summary>
		/// Instantiates the registered prefab under map, then sets its world position.
		/// </summary>
		static void Place(Transform map, int id, Vector3 pos)
		{
			((GameObject)Object.Instantiate(Resources.Load("Prefabs/TestScene/" + id), map)).transform.position = pos;
		}

		static void RegisterPrefabs()
		{
			GameObject mana = Engine.UIPrefab("ManaFly");
			mana.AddComponent<ManaFly>().rectTransform = (RectTransform)mana.transform;
			Resources.Register("Prefabs/BattleScene/ManaFly", mana);
			GameObject use = Engine.UIPrefab("UnitUse");
			Scenes.UI(use, "Count").AddComponent<Text>();
			use.AddComponent<Image>();
			Resources.Register("Prefabs/BattleScene/UnitUse", use);
			GameObject reset = Engine.UIPrefab("PopupResetGame");
			reset.AddComponent<PopupResetGame>();
			Resources.Register("Prefabs/Panel/PopupResetGame", reset);
			// Each tutorial prefab gets a ToolTip child with ToolTipChild, an Animator and a
			// TutorialScript.
			foreach (string name in new[] { "Tut1", "Tut1_1", "Tut1_2", "Tut1_3", "Tut2", "Tut3", "Tut4", "Tut5", "Tut5_1", "TutorialHand", "TutorialHand1", "TutorialHand2" })
			{
				GameObject tut = Engine.UIPrefab(name);
				Scenes.UI(tut, "ToolTip").AddComponent<ToolTipChild>();
				tut.AddComponent<Animator>();
				tut.AddComponent<TutorialScript>();
				Resources.Register("Prefabs/Tutorial/" + name, tut);
			}

			GameObject arrow = Engine.Prefab("Arrow");
			arrow.AddComponent<Animator>();
			arrow.AddComponent<GGArrow>();
			// This arrow is id 201, the rangeId of the Archer, Tower, TowerLighting and
			// TowerPrison.
			Resources.Register("Prefabs/TestScene/201", arrow);

			// the player's troops and spells, by the ids of UserModel.loadData
			Troop(2, "Soldier", 100, 10, 0.3f);
			// The Archer has 60 hp, 8 damage and range 3, and fires the pooled 201.
			Troop(3, "Archer", 60, 8, 3).rangeId = 201;
			// The bomber targets only buildings, dies after its attack, and deals 20 in radius 1
			// on death.
			Soldier bomber = Troop(13, "Bomber", 50, 30, 0.3f);
			bomber.unitTarget = Unit.TargetUnit.Building;
			bomber.deathAfterAtk = true;
			bomber.deathDamage = 20;
			bomber.deathDamageRadius = 1;
			// The healer flies and targets troops.
			Soldier healer = Troop(33, "Healer", 60, 10, 1);
			healer.isHealer = true;
			healer.unitType = Unit.TypeUnit.Air;
			healer.unitTarget = Unit.TargetUnit.Troop;
			Troop(11, "Knight", 200, 20, 0.5f).sizeUnit = 2;
			Troop(14, "Destroyer", 150, 25, 0.3f);
			Troop(9, "Ballista", 120, 20, 4).sizeUnit = 2;
			Troop(10, "Dragon", 150, 20, 1.5f).unitType = Unit.TypeUnit.Air;
			Troop(24, "Balloon", 120, 30, 0.3f).unitType = Unit.TypeUnit.Air;
			Troop(37, "Golem", 300, 15, 0.3f).sizeUnit = 2;
			Troop(39, "Shadow", 80, 15, 0.3f);
			// Fireball is the only one of these spells given direct damage, 30. Freeze lasts 2.
			Spell<Spell>(6, "Fireball", false, Effect.EffectType.None).damage = 30;
			Spell<Spell>(20, "Freeze", false, Effect.EffectType.Freeze).timeEffect = 2;
			Spell<SpellHeal>(12, "Heal", true, Effect.EffectType.RemovePoison).damage = 20;
			// Rage and Haste get the same boosts and differ only in effect.
			foreach (SpellRage rage in new[] { Spell<SpellRage>(21, "Rage", true, Effect.EffectType.Rage), Spell<SpellRage>(22, "Haste", true, Effect.EffectType.Haste) })
			{
				rage.percentAtk = 50; rage.percentSpeedAtk = 50; rage.percentSpeed = 2; rage.timeBoots = 2;
			}
			Spell<Spell>(30, "Immortal", true, Effect.EffectType.Immortal).timeEffect = 2;
			Spell<Spell>(36, "ShadowDust", true, Effect.EffectType.Invisible);
			Spell<SpellCharm>(34, "Charm", false, Effect.EffectType.None).unitTarget = Unit.TargetUnit.Troop;
			Spell<SpellAttackTarget>(35, "AttackTarget", false, Effect.EffectType.None);
			// Zombie summons the Soldier, id 2, at two spots half a unit to the left and right.
			SpellSoldier zombie = Spell<SpellSoldier>(32, "Zombie", true, Effect.EffectType.None);
			zombie.unitID = 2;
			zombie.pos = new[] { Child(zombie, "Pos0", new Vector3(-0.5f, 0)), Child(zombie, "Pos1", new Vector3(0.5f, 0)) };

			// the enemy's buildings and traps
			Tower<Tower>(101, "Tower").rangeId = 201;
			TowerFire fire = Tower<TowerFire>(102, "TowerFire");
			fire.fire = Child(fire, "Fire", Vector3.zero);
			fire.audiAtk = fire.gameObject.AddComponent<AudioSource>();
			// Fire hits in radius 0.5.
			fire.damageRadius = 0.5f;
			TowerLaser laser = Tower<TowerLaser>(103, "TowerLaser");
			laser.laser = Child(laser, "Laser", Vector3.zero).AddComponent<Laser>();
			laser.laser.end = Child(laser.laser, "End", Vector3.zero);
			laser.audiAtk = laser.gameObject.AddComponent<AudioSource>();
			// damages and times pair by index over three steps: 2 at 0, 4 at 1, 8 at 2.
			laser.damages = new float[] { 2, 4, 8 };
			laser.times = new float[] { 0, 1, 2 };
			TowerLighting lighting = Tower<TowerLighting>(104, "TowerLighting");
			lighting.rangeId = 201;
			lighting.disLink = 2;
			// There are three lightning bolts, each with Start, Mid and End children. disLink is
			// 2.
			lighting.laser = new Lighting[3];
			for (int i = 0; i < 3; i++)
			{
				Lighting l = lighting.laser[i] = Child(lighting, "Light" + i, Vector3.zero).AddComponent<Lighting>();
				l.start = Child(l, "Start", Vector3.zero); l.mid = Child(l, "Mid", Vector3.zero); l.end = Child(l, "End", Vector3.zero);
			}
			TowerPrison prison = Tower<TowerPrison>(105, "TowerPrison");
			prison.rangeId = 201;
			prison.lstPrison = new[] { Child(prison, "Prison", Vector3.zero).AddComponent<SkeletonAnimation>() };
			TowerSoldier barracks = Tower<TowerSoldier>(106, "TowerSoldier");
			// The barracks sends out two Soldiers (id 2), first after 1 and then every 3, from
			// Summon, with Def0 and Def1 as defence spots.
			barracks.heroId = 2; barracks.count = 2; barracks.timeDeployed = 3; barracks.timeDeployedFirst = 1;
			barracks.summonPos = Child(barracks, "Summon", new Vector3(-1, 0)).transform;
			barracks.defPos = new[] { Child(barracks, "Def0", new Vector3(-1, 1)).transform, Child(barracks, "Def1", new Vector3(-1, -1)).transform };
			GameObject progress = Child(barracks, "Progress", Vector3.zero);
			SpriteRenderer sr = Child(progress, "Fill", Vector3.zero).AddComponent<SpriteRenderer>();
			(barracks.progessSummon = progress.AddComponent<HealthBar>()).processHpUI = sr;
			Trap(107, "Trap", Effect.EffectType.None);
			Trap(108, "PoisonTrap", Effect.EffectType.Poison);
		}

		/// <summary>
		/// Makes a named child of the component's object at a local position.
		/// </summary>
		static GameObject Child(Component parent, string name, Vector3 pos)
		{
			GameObject go = Scenes.Child(parent.gameObject, name);
			go.transform.localPosition = pos;
			return go;
		}

		static GameObject Child(GameObject parent, string name, Vector3 pos)
		{
			// Forwards through the transform to the Component overload.
			return Child(parent.transform, name, pos);
		}

		/// <summary>A unit prefab: its health bar (PosHPBar), hit point, sorting, stats and silent sounds.</summary>
		static T MakeUnit<T>(int id, string name, string tag, Unit.TypeUnit type, Unit.TargetUnit target) where T : Unit
		{
			// The tag sets the unit's kind: Unit, Spell or Building.
			GameObject go = Engine.Prefab(name);
			go.tag = tag;
			GameObject bar = Child(go, "PosHPBar", new Vector3(0, 1));
			SpriteRenderer fill = Child(bar, "health", Vector3.zero).AddComponent<SpriteRenderer>();
			bar.AddComponent<HealthBar>().processHpUI = fill;
			// The health bar starts hidden.
			bar.SetActive(false);
			GameObject hit = Child(go, "Hit", new Vector3(0, 0.3f));
			go.AddComponent<GGSorting>();
			T u = go.AddComponent<T>();
			u.id = id; u.UnitName = name; u.unitType = type; u.unitTarget = target;
			// These shared defaults are overwritten by the calling helpers where they differ.
			u.maxHp = 100; u.damage = 10; u.rangeFocus = 3; u.rangeBody = 0.3f; u.time = 1; u.waitAttack = 0.2f; u.timeAni = 0.2f; u.speed = 2; u.height = 1; u.point = 5;
			u.hitObj = new[] { hit };
			// The sound names are empty, so each unit's sounds are silent.
			u.sound_atk = u.sound_death = u.sound_appear = "";
			// The unit is registered under its id, which getObjPool loads.
			Resources.Register("Prefabs/TestScene/" + id, go);
			return u;
		}

		static Soldier Troop(int id, string name, float hp, float damage, float range)
		{
			// Troops start as ground units targeting ground. The stats passed in then replace the
			// defaults, for example the Knight's 200 hp, 20 damage and range 0.5.
			Soldier s = MakeUnit<Soldier>(id, name, "Unit", Unit.TypeUnit.Ground, Unit.TargetUnit.Ground);
			s.maxHp = hp; s.damage = damage; s.rangeFocus = range;
			GameObject skeleton = Child(s, "Skeleton", Vector3.zero);
			HeroAnimController ani = s.gameObject.AddComponent<HeroAnimController>();
			ani.skeletonAnim = skeleton.AddComponent<SkeletonAnimation>();
			ani.meshRender = skeleton.AddComponent<MeshRenderer>();
			ani.meshRender.sortingLayerName = "陆军";
			s.gameObject.AddComponent<GGPathfinding>();
			s.gameObject.AddComponent<GGAvatarSpine>();
			s.shot = Child(s, "Shot", new Vector3(0, 0.5f));
			// The event arrays are empty, not null.
			s.eventDie = new UnityEvent[0]; s.eventAppear = new UnityEvent[0]; s.eventRun = new UnityEvent[0];
			return s;
		}

		static T Spell<T>(int id, string name, bool team1, Effect.EffectType effect) where T : Spell
		{
			// Spells target GroundAir, which checkTarget's default branch treats as any troop or
			// building.
			T s = MakeUnit<T>(id, name, "Spell", Unit.TypeUnit.Ground, Unit.TargetUnit.GroundAir);
			s.gameObject.AddComponent<Animator>();
			// Spells start with no damage, range 1, no wait and a single repeat. Callers set
			// damage or time where needed.
			s.team1 = team1; s.effectId = effect; s.damage = 0; s.rangeFocus = 1; s.waitAttack = 0; s.countRepeat = 1;
			return s;
		}

		static T Tower<T>(int id, string name) where T : Tower
		{
			// Towers are buildings that target troops, with a body radius of 0.6.
			T t = MakeUnit<T>(id, name, "Building", Unit.TypeUnit.Building, Unit.TargetUnit.Troop);
			t.rangeBody = 0.6f;
			t.ani = Child(t, "Body", Vector3.zero).AddComponent<SkeletonAnimation>();
			// The destroyed look starts hidden.
			Child(t, "Building_destroyed", Vector3.zero).SetActive(false);
			t.shot = Child(t, "Shot", new Vector3(0, 1));
			t.gameObject.AddComponent<BoxCollider2D>();
			// The block carries the tower's id.
			t.gameObject.AddComponent<ObjectBlock>().unitId = id;
			t.eventHit = new UnityEvent[0]; t.eventDie = new UnityEvent[0];
			return t;
		}

		static void Trap(int id, string name, Effect.EffectType effect)
		{
			// Traps are of type Trap and target ground units.
			Trap t = MakeUnit<Trap>(id, name, "Building", Unit.TypeUnit.Trap, Unit.TargetUnit.Ground);
			t.ani = Child(t, "Body", Vector3.zero).AddComponent<SkeletonAnimation>();
			Child(t, "Building_destroyed", Vector3.zero).SetActive(false);
			// Every trap deals 20 in radius 1 within range 1, waits 0.5 and repeats twice. Only
			// the effect differs between traps.
			t.damage = 20; t.damageRadius = 1; t.rangeFocus = 1; t.waitAttack = 0.5f; t.repeat = 2; t.effectId = effect;
		}
	}
}
