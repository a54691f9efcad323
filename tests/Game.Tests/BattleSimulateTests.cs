/*
 * Exercises the battle simulation through helpers that work together. Battle builds a server-style
 * BattleProto, Fight turns it into a DefaultMode, steps it 100 blocks and queues deploys, and Step
 * pumps nextBattleState and records each action with its block and unit id. Hits then pulls the HP
 * lost by one unit out of that record. The tests check table loading, message round trips, mana
 * and deploy timing, targeting, skill timing, buffs, stuns, battle results and the removal of
 * fallen units.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ixranex.common;
using ixranex.common.objects;
using ixranex.common.request;
using ixranex.dependence;
using pbmethod;
using weldarel.database;
using Xunit;

namespace Game.Tests
{
	public class BattleSimulateTests : TestBase
	{
		/// <summary>A battle as the server sends it: both sides hold heroes 2 to 7 at level 1.</summary>
		static BattleProto Battle(params long[] random)
		{
			// The tables must be loaded before Resource.mapHero is read for the hero points below.
			Resource.loadResource();
			BattleProto battle = new BattleProto();
			// With no values given, the stream holds a single 50, so it is never empty.
			battle.random.AddRange(random.Length > 0 ? random : new long[] { 50 });
			for (int t = 0; t < 2; t++) {
				TeamBattleProto team = new TeamBattleProto { uLevel = 1, team1 = t == 0 };
				for (int id = 2; id <= 7; id++) {
					PbHero hero = new PbHero { heroId = id, level = 1, levelSkill = "[1,1]" };
					hero.point.AddRange(Resource.mapHero[id].point);
					team.aHero.Add(hero);
				}
				battle.aTeam.Add(team);
			}
			return battle;
		}

		/// <summary>Steps the battle (to its end at most) and returns what happened: block, unit id, action.</summary>
		static List<(int block, int id, AAction a)> Step(DefaultMode mode, int blocks)
		{
			var seen = new List<(int, int, AAction)>();
			// The loop stops early once BlockEnd is set, so asking for more blocks than remain is
			// harmless. CurrentBlock is read after each nextBattleState, which stamps every action
			// with the block that produced it.
			for (int i = 0; i < blocks && mode.BlockEnd == 0; i++)
				foreach (HeroAction h in mode.nextBattleState())
					foreach (AAction a in h.aAction) seen.Add((mode.CurrentBlock, h.id, a));
			return seen;
		}

		/// <summary>Mana is full at block 100; each side deploys the given heroes there, side by side.</summary>
		static DefaultMode Fight(int[] left, int[] right, params long[] random)
		{
			DefaultMode mode = BattleClientUtil.GetMode(Battle(random));
			Step(mode, 100);
			// With i = 0 the lateral value is 0.3 and with i = 1 it is -0.3, so two units stand
			// side by side. Left deploys pass -1 and right deploys pass 1 as the third argument.
			for (int i = 0; i < left.Length; i++) mode.requestGenUnit(true, left[i], -1, 0.3f - 0.6f * i);
			for (int i = 0; i < right.Length; i++) mode.requestGenUnit(false, right[i], 1, 0.3f - 0.6f * i);
			return mode;
		}

		static int[] Hits(List<(int block, int id, AAction a)> acts, int id)
		{
			// Returns the looseHp of every BeAttackAction on the unit in the order seen; an empty
			// array means the unit was never hit.
			return acts.Where(x => x.id == id && x.a is BeAttackAction).Select(x => ((BeAttackAction)x.a).looseHp).ToArray();
		}

		[Fact]
		public void GameDataLoadsHeroesSkillsPrefabsAndTables()
		{
			Resource.loadResource();
			Database.loadDB();
			HeroEntity knight = Resource.getHeroEntity(7);
			Assert.Equal("Knight", knight.name);
			Assert.Equal(500, knight.getPoint(PointIndex.HP));
			Assert.Equal(new[] { 1, 3 }, knight.aSkill.Select(s => s.Id));
			Assert.Equal(200, Resource.mapSkills[3].ActiveRequire.Point[0]);
			Assert.Equal("Range_Arrow", Database.dictPrefabID[1]);
			Assert.Equal(250, GXMLParser.ParseUserExp()[2]);
			Assert.Equal(120, GXMLParser.ParseUserExpHero()[2]);
			Assert.Equal(50, GXMLParser.parseCostExchange()["DiamondSpinHero"]);
			// A duration of 1.5 comes back as 75, which is 50 per unit of the input.
			Assert.Equal(new[] { 75 }, GXMLParser.parseEffectDuration(SimpleJSON.JSON.Parse("[1.5]").AsArray));
		}

		[Fact]
		public void UnitsFightAndTheFallOfAKingEndsTheBattle()
		{
			DefaultMode mode = Fight(new[] { 4, 2 }, new[] { 2 });
			// validate runs the battle to its end before giving the result.
			Assert.Equal(Constant.LEFT_WIN, mode.validate());
			Assert.Contains("summon: team=False, addType=PREPARED_DEPLOY,heroId=0, hp=0, moveSpeed=0, x=, y=", Log);
			Assert.Contains("heroId 2 -> damage: hp=0, looseHP=120", Log);
			// Once validate returns, the current block has reached the end block.
			Assert.Equal(mode.CurrentBlock, mode.BlockEnd);
		}

		[Fact]
		public void MessagesAndReplayHelpersRoundTrip()
		{
			PbMethodSerializer serializer = new PbMethodSerializer();
			MemoryStream stream = new MemoryStream();
			serializer.Serialize(stream, Battle(7, 8));
			BattleProto read = (BattleProto)serializer.Deserialize(new MemoryStream(stream.ToArray()), null, typeof(BattleProto));
			Assert.Equal(new long[] { 7, 8 }, read.random);
			// Heroes are added from id 2 upward, so index 2 is hero 4; its point[1] survives the
			// round trip as 800.
			Assert.Equal(800, read.aTeam[1].aHero[2].point[1]);
			// Only the first five of the six heroes, 2 to 6, are returned.
			Assert.Equal(new int?[] { 2, 3, 4, 5, 6 }, BattleClientUtil.GetMode(read).firstUnit(false));

			var active = BattleClientUtil.getListActiveSkill(new List<RequestActive> { new RequestActive { id = 3, block = 40, param = { 1.5f } } });
			stream = new MemoryStream();
			serializer.Serialize(stream, BattleClientUtil.getVerifyBattleProto(active, Constant.LEFT_WIN, 900));
			BattleProto verify = (BattleProto)serializer.Deserialize(new MemoryStream(stream.ToArray()), null, typeof(BattleProto));
			Assert.Equal(Constant.LEFT_WIN, verify.result);
			Assert.Equal(900, verify.moreInfor.aLong[0]);
			RequestActive sent = verify.aTeam[0].aRequestActive.Single();
			Assert.Equal((3, 40, 1.5f), (sent.id, sent.block, sent.param[0]));

			Assert.IsType<EpisodeMode>(BattleClientUtil.getReplayMode(read));
			var hero = BattleClientUtil.getHeroUnit(read.aTeam[0].aHero[2]);
			hero.CurrentPoint[PointIndex.HP] -= 100;
			// Only CurrentPoint changes; Point keeps the base HP, so the two differ after damage.
			Assert.Equal((800, 700), (hero.Point[PointIndex.HP], hero.CurrentPoint[PointIndex.HP]));

			GenerateRequest gen = BattleClientUtil.getListGenerateRequest(new List<RequestGen> { new RequestGen { heroId = 5, position = 10 } }, read.aTeam[0].aHero).Single();
			// Position 10 is looked up in BattleConfig.posX and posY.
			Assert.Equal((5, BattleConfig.posX[10], BattleConfig.posY[10]), (gen.UnitId, gen.PosX, gen.PosY));
		}

		[Fact]
		public void DeploysNeedManaAreChargedWhenDueAndLandAfterTheirDeployTime()
		{
			DefaultMode mode = BattleClientUtil.GetMode(Battle());
			Step(mode, 1);
			mode.requestGenUnit(true, 2, -1, 0);
			var acts = Step(mode, 98);
			// Through block 99 the deploy is neither charged nor placed and no mana update is
			// sent.
			Assert.DoesNotContain(acts, x => x.a is DeployCardAction || x.a is UpdateTeamMana);

			acts = Step(mode, 1);
			// Id -1 carries team-wide actions such as this mana update, which shows 10 at block
			// 100.
			Assert.Equal(10, ((UpdateTeamMana)acts.Single(x => x.id == -1).a).mana);
			mode.requestGenUnit(true, 4, -1, 0);
			acts = Step(mode, 201);
			Assert.Equal(101, acts.Single(x => x.a is DeployCardAction).block);
			Assert.Equal(new int?[] { 2, 3, 5, 6, 7 }, mode.firstUnit(true));
			// Deploying hero 4 leaves 4 mana at block 101, which is 6 less than 10; mana is back
			// at 10 by block 201.
			Assert.Equal(new[] { (101, 4), (201, 10) }, acts.Where(x => x.a is UpdateTeamMana && x.id == -1).Select(x => (x.block, ((UpdateTeamMana)x.a).mana)));
			// The unit lands at block 201, 100 blocks after its card was played.
			Assert.Equal(201, acts.Single(x => x.a is HeroSummonAction s && s.heroId == 4).block);
		}

		[Fact]
		public void GiantsWalkPastSoldiersToTheKingWhileSoldiersHitTheNearestAndWalkOnWhenItFalls()
		{
			DefaultMode mode = Fight(new[] { 4 }, new[] { 2 });
			var acts = Step(mode, 600);
			// Every skill of unit 4 aims at the same x, 5.37.
			Assert.All(acts.Where(x => x.id == 4 && x.a is SkillAction), x => Assert.Equal(5.37f, ((SkillAction)x.a).pos.x));
			Assert.Contains(120, Hits(acts, 2));
			Assert.Contains(40, Hits(acts, 4));
			Assert.Empty(Hits(acts, 3));

			acts = Step(Fight(new[] { 3, 3 }, new[] { 2 }), 600);
			int fall = acts.First(x => x.id == 5 && x.a is BeAttackAction b && b.currentHp == 0).block;
			// In the second fight, unit 4 starts moving in the same block that unit 5 drops to 0
			// HP.
			Assert.Contains(acts, x => x.id == 4 && x.a is MoveAction && x.block == fall);
		}

		[Fact]
		public void SkillsStrikeAfterTheirWindUpAndRangedOnesLandAfterTheFlight()
		{
			var acts = Step(Fight(new[] { 2 }, new[] { 3 }), 300);
			var arrow = acts.First(x => x.id == 4 && x.a is SkillAction);
			int strike = ((SkillAction)arrow.a).blockEffect;
			// The skill strikes 15 blocks after it is cast.
			Assert.Equal(arrow.block + 15, strike);
			AddSkillPrefabAction flight = (AddSkillPrefabAction)acts.Single(x => x.block == strike && x.a is AddSkillPrefabAction).a;
			Assert.Equal((1, 20), (flight.effectId, flight.blockEffect));
			// The projectile, effect 1, flies for 20 blocks, so the first hit on unit 3 lands 20
			// blocks after the strike.
			Assert.Equal(strike + 20, acts.First(x => x.id == 3 && x.a is BeAttackAction).block);

			acts = Step(Fight(new[] { 5 }, new[] { 2, 2 }), 300);
			Assert.Equal(50, Hits(acts, 4).First());
			// A single skill hits both enemy units for 50 each.
			Assert.Equal(50, Hits(acts, 5).First());
		}

		[Fact]
		public void WarCryRaisesAlliesDamageUntilItRunsOut()
		{
			var acts = Step(Fight(new[] { 6 }, new[] { 2 }), 400);
			var buffs = acts.Where(x => x.id == 3 && x.a is BuffPointAction).Select(x => (x.block, (BuffPointAction)x.a)).ToList();
			Assert.Equal((PointIndex.DAMAGE_UNIT, 50f, true), (buffs[0].Item2.pointIndex, buffs[0].Item2.currentPoint, buffs[0].Item2.add));
			Assert.Equal((buffs[0].block + 150, 35f, false), (buffs[1].block, buffs[1].Item2.currentPoint, buffs[1].Item2.add));
			// Hits of 35 rise to 50 while the buff lasts, then fall back to 35 once it is removed.
			Assert.Equal(new[] { 35, 35, 50, 50, 50, 35 }, Hits(acts, 4).Take(6));
		}

		[Fact]
		public void StompStunsByChanceAndAStunnedUnitCastsNothingUntilItEnds()
		{
			var acts = Step(Fight(new[] { 7 }, new[] { 2 }, 10), 500);
			var stun = acts.Where(x => x.id == 4 && x.a is BeSpecialEffect).ToList();
			Assert.Equal((true, false), (((BeSpecialEffect)stun[0].a).add, ((BeSpecialEffect)stun[1].a).add));
			// The stun lasts 100 blocks.
			Assert.Equal(stun[0].block + 100, stun[1].block);
			Assert.DoesNotContain(acts, x => x.id == 4 && x.a is SkillAction && x.block > stun[0].block && x.block < stun[1].block);
			Assert.Contains(acts, x => x.id == 4 && x.a is SkillAction && x.block > stun[1].block);

			// With 90 as the random value instead of 10, no stun happens.
			acts = Step(Fight(new[] { 7 }, new[] { 2 }, 90), 500);
			Assert.DoesNotContain(acts, x => x.a is BeSpecialEffect);
		}

		[Fact]
		public void ABattleWithNoFallenKingIsADrawAtTheTimeLimitAndALeftKingFallingIsALoss()
		{
			DefaultMode mode = BattleClientUtil.GetMode(Battle());
			Assert.Equal(Constant.DRAW, mode.validate());
			// With no deploys, no king falls, so the battle runs to BattleConfig.BattleTime and
			// ends in a draw.
			Assert.Equal(BattleConfig.BattleTime, mode.BlockEnd);

			Assert.Equal(Constant.LEFT_LOSE, Fight(new int[0], new[] { 4 }).validate());
		}
	
		[Fact]
		public void UnitsFallingInOneBlockAreAllRemovedInIt()
		{
			DefaultMode mode = Fight(new int[0], new[] { 2, 3 });
			Step(mode, 150);
			// The private simulate field is read by reflection to reach the right team's units.
			var team = ((Simulate)typeof(DefaultMode).GetField("simulate", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(mode)).getTeam(false);
			var units = team.getaUnit().Where(u => u != team.theKing).ToList();
			Assert.Equal(2, units.Count);
			foreach (var unit in units) unit.CurrentPoint[PointIndex.HP] = 0;
			var acts = Step(mode, 1);
			// Both units zeroed in the same block are removed in the next step, which sends one
			// removal summon for each.
			Assert.Equal(2, acts.Count(x => x.a is HeroSummonAction s && !s.add));
			Assert.Equal(new[] { team.theKing }, team.getaUnit());
		}
	}
}
