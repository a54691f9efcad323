/*
 * Tests the campaign battle: units placed with initPlayer, spells taken from the object pool,
 * damage queued in lstAction, timed effects, target queries, and path finding on a bare grid.
 * Field() clears UserModel's static unit list and slot flag, because they outlive a scene. It then
 * loads the scene and steps once so setup has run before lstUnit2 is read; after that, index 0 is
 * the map's tower and index 1 its trap. Most tests pin units with run = false, advance frames, and
 * check health, gold (point) and pool reuse, using level-1 soldiers with 100 hp, 10 damage and
 * speed 2.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using Xunit;

namespace Game.Tests
{
	/// <summary>The campaign field ("TestScene"): its map holds an archer tower at (5, 0), a trap at (2, -2) and a
	/// rock over x -0.5..0.5, y 0..2.</summary>
	public class FieldTests : TestBase
	{
		internal static BattleGame Field()
		{
			UserModel.lstUnit.Clear();
			UserModel.slotAdd = false;
			Engine.LoadScene("TestScene");
			Engine.Step();
			return Object.FindObjectOfType<BattleGame>();
		}

		/// <summary>
		/// Places a unit at level 1 and casts it to T. A positive hp overrides both max and current
		/// health; 0 keeps the prefab's values.
		/// </summary>
		internal static T Put<T>(BattleGame g, bool team1, int id, float x, float y, float hp = 0) where T : Unit
		{
			T u = (T)g.initPlayer(team1, id, new Vector3(x, y), 1);
			if (hp > 0) u.maxHp = u.health = hp;
			return u;
		}

		internal static Spell Cast(BattleGame g, int id, float x, float y)
		{
			// Takes a spell from the pool, moves it, and sets level 1. Clearing isDone arms it, so
			// it acts over the next frames.
			Spell s = g.getObjPool(id).GetComponent<Spell>();
			s.transform.position = new Vector3(x, y);
			s.setLevel(1);
			s.isDone = false;
			return s;
		}

		[Fact]
		public void SoldierWalksAroundTheRockKillsTheNearestEnemyAndTakesTheNext()
		{
			BattleGame g = Field();
			Unit tower = g.lstUnit2[0];
			// The soldier starts at (-3, 0) and must pass the rock to reach the tower at (5, 0).
			// The lowest y recorded while |x| < 0.5 shows that it went under the rock.
			Soldier s = Put<Soldier>(g, true, 2, -3, 0, 1000);
			s.damage = 50;
			float lowest = 0;
			for (int i = 0; i < 300 && tower.health > 0; i++)
			{
				Engine.Step();
				if (Mathf.Abs(s.transform.position.x) < 0.5f) lowest = Mathf.Min(lowest, s.transform.position.y);
			}
			Assert.True(lowest < 0);
			Assert.Equal(0, tower.health);
			Assert.True(tower.transform.Find("Building_destroyed").gameObject.activeSelf);
			// Destroying the tower pays 25 and sends a mana pickup flying.
			Assert.Equal(25, g.point);
			Assert.NotNull(Object.FindObjectOfType<ManaFly>());
			Unit next = Put<Soldier>(g, false, 2, 3, -1);
			Engine.Step(200);
			Assert.Equal(0, next.health);
			// After the soldier kills the second enemy, only the trap is left on that side.
			Assert.IsType<Trap>(Assert.Single(g.lstUnit2));
			Assert.Empty(Engine.Errors);
		}

		[Fact]
		public void ArcherShootsArrowsBomberHitsAnAreaAndDiesAndHealerHealsTheHurt()
		{
			BattleGame g = Field();
			Unit tower = g.lstUnit2[0];
			// The tower is pinned like the soldiers, so the arrow's hit can be timed.
			tower.run = false;
			Soldier archer = Put<Soldier>(g, true, 3, 1.5f, 0.3f);
			Engine.Step(30);
			GGArrow arrow = Object.FindObjectOfType<GGArrow>();
			Assert.NotNull(arrow);
			Assert.Equal(100, tower.health);
			// Waits for the arrow's flight time in frames, plus 2. Health drops from 100 to 92, so
			// one arrow deals 8.
			Engine.Step((int)(arrow.time / Time.frameTime) + 2);
			Assert.Equal(92, tower.health);
			archer.die();

			Soldier e1 = Put<Soldier>(g, false, 2, -4, -3), e2 = Put<Soldier>(g, false, 2, -4, -3.5f);
			e1.run = e2.run = false;
			// The bomber, aimed at troops with radius 1, dies when it attacks. Both enemies, 0.5
			// apart, drop from 100 to 70.
			Soldier bomber = Put<Soldier>(g, true, 13, -4.5f, -3.2f);
			bomber.unitTarget = Unit.TargetUnit.Troop;
			bomber.damageRadius = 1;
			Engine.Step(40);
			Assert.Equal(0, bomber.health);
			Assert.Equal(70, e1.health);
			Assert.Equal(70, e2.health);

			Soldier hurt = Put<Soldier>(g, true, 2, -6, 3), healer = Put<Soldier>(g, true, 33, -7, 3);
			hurt.run = false;
			hurt.health = 40;
			Engine.Step(60);
			Assert.True(hurt.health > 40);
			healer.die();

			// A healer with radius 1 heals its wounded ally, while the enemy 0.3 away stays at 40.
			Soldier hurt2 = Put<Soldier>(g, true, 2, 6, 5), near = Put<Soldier>(g, false, 2, 6.3f, 5);
			hurt2.run = near.run = false;
			hurt2.health = near.health = 40;
			Put<Soldier>(g, true, 33, 5, 5).damageRadius = 1;
			Engine.Step(60);
			Assert.True(hurt2.health > 40);
			Assert.Equal(40, near.health);
			Assert.Empty(Engine.Errors);
		}

		[Fact]
		public void TowersShootInRangeFireBurnsLaserRampsAndLightningChains()
		{
			BattleGame g = Field();
			TowerFire fire = Put<TowerFire>(g, false, 102, -6, -3);
			// The soldier stands 1.5 below the fire tower and is burned. The flame shows while the
			// tower has a target and is hidden 2 frames after that target dies.
			Soldier a = Put<Soldier>(g, true, 2, -6, -1.5f);
			a.run = false;
			Engine.Step(60);
			Assert.True(a.health < 100);
			Assert.True(fire.fire.activeSelf);
			a.die();
			Engine.Step(2);
			Assert.False(fire.fire.activeSelf);

			TowerLaser laser = Put<TowerLaser>(g, false, 103, -6, 3);
			Soldier b = Put<Soldier>(g, true, 2, -6, 1.5f, 10000);
			b.run = false;
			Engine.Step(40);
			// Laser damage ramps from 2 after 40 frames to 8 after 120, and the beam hides once
			// the target dies.
			Assert.Equal(2, laser.damage);
			Assert.True(laser.laser.gameObject.activeSelf);
			Engine.Step(80);
			Assert.Equal(8, laser.damage);
			b.die();
			Engine.Step(2);
			Assert.False(laser.laser.gameObject.activeSelf);

			TowerPrison prison = (TowerPrison)g.initPlayer(false, 105, new Vector3(8, -4), 2);
			// A prison built at level 2 uses the "Lvl2" skin.
			Assert.Equal("Lvl2", prison.lstPrison[0].skeleton.skinName);
			TowerLighting lighting = Put<TowerLighting>(g, false, 104, 3, 3.5f);
			List<Soldier> chain = new List<Soldier>();
			for (int i = 0; i < 4; i++) chain.Add(Put<Soldier>(g, true, 2, 3 - i * 1.5f, 2.5f));
			foreach (Soldier s in chain) s.run = false;
			Engine.Step(30);
			// The soldiers stand 1.5 apart in a line. The first three each take 10 and the fourth
			// stays at 100, so the chain reaches three targets.
			Assert.Equal(new float[] { 90, 90, 90, 100 }, chain.ConvertAll(s => s.health).ToArray());
			Engine.Step(60);
			Lighting light = lighting.laser[0];
			Assert.True(chain[0].health < 90);
			// The bolt's middle piece is stretched to the distance of its end point.
			Assert.Equal(light.end.transform.localPosition.magnitude, light.mid.transform.localScale.x, 3);
			Assert.Empty(Engine.Errors);
		}

		[Fact]
		public void BarracksSummonsToItsPostsReplacesTheDeadAndItsRuinPaysGold()
		{
			BattleGame g = Field();
			TowerSoldier barracks = Put<TowerSoldier>(g, false, 106, -5, 2);
			Engine.Step(60);
			// Subtracting the tower and the trap leaves one guard summoned within 60 frames.
			Assert.Equal(1, g.lstUnit2.Count - 2);
			Soldier enemy = Put<Soldier>(g, true, 2, -8, -4, 10000);
			enemy.run = false;
			Engine.Step(55);
			List<Unit> guards = g.lstUnit2.FindAll(u => u is Soldier);
			// With an enemy present, two guards stand at different posts. Killing one brings a
			// replacement within 160 frames.
			Assert.Equal(2, guards.Count);
			Assert.True(((Soldier)guards[0]).defensePos);
			Assert.NotEqual(((Soldier)guards[0]).posDefense, ((Soldier)guards[1]).posDefense);
			guards[0].hit(1000);
			Engine.Step(160);
			Assert.Equal(2, g.lstUnit2.FindAll(u => u is Soldier && u.health > 0).Count);
			barracks.hit(1000);
			Assert.True(barracks.transform.Find("Building_destroyed").gameObject.activeSelf);
			Assert.False(barracks.ani.gameObject.activeSelf);
			// The ruined barracks shows its destroyed model, hides its animation and pays 30.
			Assert.Equal(30, g.point);
			Assert.Empty(Engine.Errors);
		}

		[Fact]
		public void TrapStrikesRepeatTimesThenExpiresAndAPoisonTrapPoisons()
		{
			BattleGame g = Field();
			Trap trap = (Trap)g.lstUnit2[1];
			Soldier s = Put<Soldier>(g, true, 2, 2, -2.3f, 1000);
			s.run = false;
			Engine.Step(150);
			// With 1000 hp, the soldier loses 40 in total before the trap runs out of strikes. The
			// trap drops to 0, shows its ruin and leaves lstUnit2.
			Assert.Equal(960, s.health);
			Assert.Equal(0, trap.health);
			Assert.True(trap.transform.Find("Building_destroyed").gameObject.activeSelf);
			Assert.DoesNotContain(trap, g.lstUnit2);

			// Trap 108 poisons: the flag is set after 30 frames and health keeps falling.
			Put<Trap>(g, false, 108, -6, -3);
			Soldier p = Put<Soldier>(g, true, 2, -6, -3.2f, 1000);
			p.run = false;
			Engine.Step(30);
			Assert.True(p.poison);
			float h = p.health;
			Engine.Step(30);
			Assert.True(p.health < h);
			Assert.Empty(Engine.Errors);
		}

		[Fact]
		public void SpellsBurnFreezeHealAndCleanseRageAndHaste()
		{
			BattleGame g = Field();
			Soldier e = Put<Soldier>(g, false, 2, -6, -3);
			e.run = false;
			// Spell 6 deals 30 (100 to 70) and spell 20 freezes.
			Cast(g, 6, -6, -3);
			Engine.Step(2);
			Assert.Equal(70, e.health);
			Cast(g, 20, -6, -3);
			Engine.Step(2);
			Assert.True(e.freeze);

			Soldier a = Put<Soldier>(g, true, 2, -6, 3);
			a.run = false;
			a.health = 50;
			a.addEffect(new EffectPoison { damage = 1, timePer = 1 });
			// Spell 12 heals from 50 to 70 and clears the poison. Rage (21) and haste (22) raise
			// damage from 10 to 15 and speed from 2 to 4.
			Cast(g, 12, -6, 3);
			Engine.Step(2);
			Assert.Equal(70, a.health);
			Assert.False(a.poison);
			Cast(g, 21, -6, 3);
			Cast(g, 22, -6, 3);
			Engine.Step(2);
			Assert.True(a.rage && a.haste);
			Assert.Equal(15, a.damage);
			Assert.Equal(4, a.speed);
			Assert.Empty(Engine.Errors);
		}

		[Fact]
		public void SpellsMakeImmortalAndInvisibleCharmEnemiesTurnEveryoneOnOneTargetAndSummon()
		{
			BattleGame g = Field();
			Soldier a = Put<Soldier>(g, true, 2, -6, 3);
			a.run = false;
			// Spells 30 and 36 make the ally immortal and invisible. A hit of 500 leaves it at
			// 100, and canAtk refuses it as a target.
			Cast(g, 30, -6, 3);
			Cast(g, 36, -6, 3);
			Engine.Step(2);
			a.hit(500);
			Assert.Equal(100, a.health);
			Assert.True(a.invisible);
			Assert.False(g.canAtk(a));

			Soldier e = Put<Soldier>(g, false, 2, -6, -3);
			e.run = false;
			// Spell 34 moves the enemy into team 1 and its list.
			Cast(g, 34, -6, -3);
			Engine.Step(2);
			Assert.True(e.team1);
			Assert.Contains(e, g.lstUnit1);
			Assert.DoesNotContain(e, g.lstUnit2);

			// Card 35 is played at the tower's spot, so allies lock on to that target and point
			// ends at 17.
			UserModel.lstUnit.Add(35);
			g.selectUnit(0);
			g.requestUnit(5, 0);
			Engine.Step(2);
			Assert.Equal(g.lstUnit2[0], a.unitNear);
			Assert.True(a.lockTarget);
			Assert.Equal(17, g.point);
			// Targeting an empty spot or an invisible enemy costs nothing and keeps the earlier
			// lock.
			g.requestUnit(-8, -4);
			Engine.Step(2);
			Assert.Equal(17, g.point);
			Put<Soldier>(g, false, 2, -8, 4).setInvisible();
			g.requestUnit(-8, 4);
			Engine.Step(2);
			Assert.Equal(17, g.point);
			Assert.Equal(g.lstUnit2[0], a.unitNear);

			int before = g.lstUnit1.Count;
			// Spell 32 adds two units to team 1.
			Cast(g, 32, -3, -3);
			Engine.Step(2);
			Assert.Equal(before + 2, g.lstUnit1.Count);
			Assert.Empty(Engine.Errors);
		}

		[Fact]
		public void EffectsRunOutAndRestoreLevelsScaleAndTheDeadPayAndGoBackToThePool()
		{
			BattleGame g = Field();
			// Level 3 gives 140 hp and 14 damage, against 100 and 10 at level 1.
			Soldier s = (Soldier)g.initPlayer(true, 2, new Vector3(-3, -3), 3);
			Assert.Equal(140, s.maxHp);
			Assert.Equal(14, s.damage);
			SpellRage rage = (SpellRage)Cast(g, 21, 6, 6);
			float atk = rage.percentAtk;
			// Setting level 3 twice still gives 1.4 times the level-1 percent, so levels do not
			// compound.
			rage.setLevel(3);
			rage.setLevel(3);
			Assert.Equal(atk * 1.4f, rage.percentAtk, 3);
			// A one-second freeze holds the unit still for 40 frames. By 60 frames it has lifted
			// and the unit has moved.
			s.addEffect(new EffectFreeze { timeFreeze = 1 });
			Vector3 at = s.transform.position;
			Engine.Step(40);
			Assert.Equal(at, s.transform.position);
			Engine.Step(20);
			Assert.False(s.freeze);
			Assert.NotEqual(at, s.transform.position);
			// Rage +100% doubles damage from 14 to 28, and haste doubles speed from 2 to 4. Both
			// end within 60 frames and restore 14 and 2.
			s.addEffect(new EffectRage { timeRage = 1, percentDamage = 100, percentSpeedAtk = 50 });
			s.addEffect(new EffectRage { effectId = Effect.EffectType.Haste, timeRage = 1, percentSpeedMove = 2 });
			Assert.Equal(28, s.damage);
			Assert.Equal(4, s.speed);
			Engine.Step(60);
			Assert.Equal(14, s.damage);
			Assert.Equal(2, s.speed);
			Assert.Equal(1, s.time);

			Soldier e = Put<Soldier>(g, false, 2, -8, 4);
			Engine.Step();
			e.hit(500);
			// A dead enemy pays 25 and leaves lstUnit2 at once. Its object turns inactive within
			// 210 frames, and initPlayer then hands back that same object with level-1 stats
			// reset.
			Assert.Equal(25, g.point);
			Assert.DoesNotContain(e, g.lstUnit2);
			Engine.Step(210);
			Assert.False(e.gameObject.activeSelf);
			Unit again = g.initPlayer(false, 2, new Vector3(-8, 4), 1);
			Assert.Same(e, again);
			Assert.Equal(100, again.maxHp);
			Assert.Equal(100, again.health);
			Assert.Empty(Engine.Errors);
		}

		[Fact]
		public void UnitEventsTurnInvisibleSummonAndCountGoldAndSoundsPlayThroughTheManager()
		{
			BattleGame g = Field();
			GGSoundManagerEditor sound = Host.SoundBuilder.Build();
			// The listeners go on the pooled object. Deactivating it makes it idle, and Put then
			// reuses it, so the listeners fire for the placed unit.
			GameObject pooled = g.getObjPool(2);
			Soldier proto = pooled.GetComponent<Soldier>();
			EventEffect hide = pooled.AddComponent<EventEffect>();
			hide.effectId = Effect.EffectType.Invisible;
			EventSummon summon = pooled.AddComponent<EventSummon>();
			summon.unitId = 2;
			summon.team1 = true;
			summon.posSummon = new[] { proto.shot.transform };
			proto.eventAppear = new[] { new UnityEvent() };
			proto.eventAppear[0].AddListener(hide.run);
			proto.eventDie = new[] { new UnityEvent() };
			proto.eventDie[0].AddListener(summon.run);
			proto.sound_appear = "appear";
			pooled.SetActive(false);
			Soldier s = Put<Soldier>(g, true, 2, -6, -3);
			// Appearing turns the unit invisible and creates the "GGClip_appear" child under the
			// sound manager.
			Assert.True(s.invisible);
			Assert.NotNull(sound.transform.Find("GGClip_appear"));
			int count = g.lstUnit1.Count;
			Engine.Step();
			s.hit(500);
			// The death summons one replacement, so the team-1 count is unchanged and its last
			// unit is alive.
			Assert.Equal(count, g.lstUnit1.Count);
			Assert.True(g.lstUnit1[count - 1].health > 0);

			Unit tower = g.lstUnit2[0];
			EventGoldHit gold = tower.gameObject.AddComponent<EventGoldHit>();
			gold.mUnit = tower;
			gold.point = 4;
			((Tower)tower).eventHit = new[] { new UnityEvent() };
			((Tower)tower).eventHit[0].AddListener(gold.run);
			tower.hit(30);
			// A 30-point hit with point 4 logs 1.2.
			Assert.Contains("1.2", Log);
			Assert.Empty(Engine.Errors);
		}

		[Fact]
		public void TargetsFollowTheKindAttackersMayHitTheNearestVisibleAndTheRange()
		{
			BattleGame g = Field();
			// Ground attackers may hit buildings but not air units. Troop attackers skip
			// buildings, and nothing matches traps.
			Assert.True(g.checkTarget(Unit.TargetUnit.Ground, Unit.TypeUnit.Building));
			Assert.False(g.checkTarget(Unit.TargetUnit.Ground, Unit.TypeUnit.Air));
			Assert.False(g.checkTarget(Unit.TargetUnit.Troop, Unit.TypeUnit.Building));
			Assert.False(g.checkTarget(Unit.TargetUnit.GroundAir, Unit.TypeUnit.Trap));
			Soldier me = Put<Soldier>(g, true, 2, -6, 0);
			Soldier near = Put<Soldier>(g, false, 2, -5, 0), far = Put<Soldier>(g, false, 2, -2, 0), flyer = Put<Soldier>(g, false, 33, -6, 0.5f);
			// Invisible units are skipped, so `far` becomes the nearest. Passing the flyer as the
			// third argument still returns `far`.
			Assert.Same(near, g.getUnitNearest(false, me, null));
			near.setInvisible();
			Assert.Same(far, g.getUnitNearest(false, me, null));
			Assert.Same(far, g.getUnitNearest(false, me, flyer));

			Tower tower = (Tower)g.lstUnit2[0];
			Soldier close = Put<Soldier>(g, true, 2, 4, 0), away = Put<Soldier>(g, true, 2, 9, 4);
			// `close` stands 1 from the tower at (5, 0). A minimum range of 1.5 excludes it, and
			// `away` at (9, 4) does not qualify, so the result is null.
			Assert.Same(close, g.getUnitCanAtk(true, tower));
			tower.minRange = 1.5f;
			Assert.Null(g.getUnitCanAtk(true, tower));
			Assert.Empty(Engine.Errors);
		}

		[Fact]
		public void QueuedDamageLandsAfterItsTimeHealsNoHigherThanFullAndAreasHitTheOtherSideApart()
		{
			BattleGame g = Field();
			Soldier a = Put<Soldier>(g, false, 2, -6, 0), b = Put<Soldier>(g, false, 2, -6, 0.3f), mine = Put<Soldier>(g, true, 2, -6, -0.3f);
			a.run = b.run = mine.run = false;
			// Damage queued with time 0.5 lands between frames 24 and 26. Negative damage heals,
			// capped at the 100 maximum.
			g.lstAction.Add(new GGDamageTarget { data = a, damage = 30, time = 0.5f });
			Engine.Step(24);
			Assert.Equal(100, a.health);
			Engine.Step(2);
			Assert.Equal(70, a.health);
			g.lstAction.Add(new GGDamageTarget { data = a, damage = -50 });
			Engine.Step();
			Assert.Equal(100, a.health);

			EffectPoison poison = new EffectPoison { damage = 1, timePer = 0.5f };
			// Areas cast by team 1 hit only team 2. The ground area hits a and b, 0.3 apart, but
			// not `mine`, and the air area hits no one. Each victim gets its own poison, which
			// ticks 1 within 26 frames.
			g.lstAction.Add(new GGDamageRadius { team1 = true, pos = a.transform.position, damgeRadius = 0.5f, damage = 10, unitTarget = Unit.TargetUnit.Ground, effect = poison });
			g.lstAction.Add(new GGDamageRadius { team1 = true, pos = a.transform.position, damgeRadius = 0.5f, damage = 10, unitTarget = Unit.TargetUnit.Air });
			Engine.Step();
			Assert.Equal(90, a.health);
			Assert.Equal(90, b.health);
			Assert.Equal(100, mine.health);
			Assert.NotSame(a.lstEffect[Effect.EffectType.Poison], b.lstEffect[Effect.EffectType.Poison]);
			Engine.Step(26);
			Assert.Equal(89, a.health);
			Assert.Equal(89, b.health);
			Assert.Empty(Engine.Errors);
		}

		[Fact]
		public void EffectsDoNotStackASecondRageRestartsItsClock()
		{
			BattleGame g = Field();
			Soldier s = Put<Soldier>(g, true, 2, -6, 0);
			s.run = false;
			// A second freeze leaves the first in place. The second rage, added at frame 40,
			// restarts the clock instead of stacking, so damage stays 20. At frame 70 the freeze
			// has ended but rage still runs; by frame 95 it has ended and damage is back to 10.
			EffectFreeze first = new EffectFreeze { timeFreeze = 1 };
			s.addEffect(first);
			s.addEffect(new EffectFreeze { timeFreeze = 5 });
			Assert.Same(first, s.lstEffect[Effect.EffectType.Freeze]);
			s.addEffect(new EffectRage { timeRage = 1, percentDamage = 100 });
			Engine.Step(40);
			s.addEffect(new EffectRage { timeRage = 1, percentDamage = 100 });
			Assert.Equal(20, s.damage);
			Engine.Step(30);
			Assert.False(s.freeze);
			Assert.True(s.rage);
			Assert.Equal(20, s.damage);
			Engine.Step(25);
			Assert.Equal(10, s.damage);
			Assert.Empty(Engine.Errors);
		}

		[Fact]
		public void PathsGoAroundBlockedNodesAndWithNoWayTowardsTheNearestReachable()
		{
			GGGrid grid = new GGGrid(Vector3.zero, 2, 2, 0.25f);
			// Column 4 is blocked except at row 7. From (3, 3) to (6, 3) the next step is (3, 4),
			// heading up toward the gap. Excluding (3, 4) gives (2, 4). Closing the gap leaves no
			// way through, and the result is (2, 3).
			for (int y = 0; y < 7; y++) grid.setNode(4, y, false);
			GGPathfinding path = new GameObject("Path").AddComponent<GGPathfinding>();
			Node next = path.findNode(grid, grid.nodes[3, 3], grid.nodes[6, 3], new List<Node>());
			Assert.Equal(new[] { 3, 4 }, new[] { next.gridX, next.gridY });
			Node locked = path.findNode(grid, grid.nodes[3, 3], grid.nodes[6, 3], new List<Node> { grid.nodes[3, 4] });
			Assert.Equal(new[] { 2, 4 }, new[] { locked.gridX, locked.gridY });
			grid.setNode(4, 7, false);
			Node stuck = path.findNode(grid, grid.nodes[1, 3], grid.nodes[6, 3], new List<Node>());
			Assert.Equal(new[] { 2, 3 }, new[] { stuck.gridX, stuck.gridY });
		}
	}
}
