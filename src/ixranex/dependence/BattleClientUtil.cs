/*
 * Builds battle modes and hero units from a BattleProto message, and packs active-skill requests
 * back into a BattleProto. Heroes are created from Resource.mapHero templates, using stats from
 * the proto or from the template or parent. Kings and summons get all six skills at level 1.
 * Before teams are set, every random value from the proto is added to the mode.
 */
using System;
using System.Collections.Generic;
using ixranex.common;
using MiniJSON;
using ixranex.common.request;
using ixranex.common.units;
using pbmethod;

namespace ixranex.dependence
{
	public class BattleClientUtil
	{
		public BattleClientUtil ()
		{
		}

		/** Dung de play review */
		public static DefaultMode GetMode (BattleProto battleProto)
		{
			// Only episode mode is built; any other mode returns null. Team entries 0 and 1 become
			// team 1 and team 2, so at least two are needed.
			if (battleProto.mode == DefaultMode.MODE_EPISODE) {
				EpisodeMode mode = new EpisodeMode ();
				addModeRandom (mode, battleProto.random);
				mode.setTeam (getListAUnit (battleProto.aTeam [0].aHero), true);
				mode.setTeam (getListAUnit (battleProto.aTeam [1].aHero), false);
				mode.setKing (getKing (battleProto.aTeam [0].uLevel), getKing (battleProto.aTeam [1].uLevel));
				return mode;
			}
			return null;
		}

		public static HeroUnit getKing (int uLevel)
		{
			// The king always comes from hero template 1. Only its level comes from the team, and
			// its template stats fill both point and currentPoint.
			HeroEntity king = Resource.mapHero [1];
			HeroUnit kingUnit = king.unit.newInstance ();
			kingUnit.HeroId = king.id;
			kingUnit.Tunit = king.tunit;
			kingUnit.Level = uLevel;
			kingUnit.SizeBody = king.sizeBody;
			kingUnit.setyOffset (king.yOffset);
			for (int i = 0; i < kingUnit.point.Length; i++) {
				kingUnit.point [i] = king.getPoint (i);
				kingUnit.currentPoint [i] = king.getPoint (i);
			}
			String skillLevel = "[1,1,1,1,1,1]";
			kingUnit.initSkills (king.aSkill, skillLevel, JsonUtil.arrToInt (skillLevel));
			return kingUnit;
		}

		/// <summary>
		/// Output order follows the proto's hero order.
		/// </summary>
		public static List<HeroUnit> getListAUnit (List<PbHero> aHero)
		{
			List<HeroUnit> units = new List<HeroUnit> ();
			foreach (PbHero hero in aHero) {
				units.Add (getHeroUnit (hero));
			}
			return units;
		}


		/** Dung de play replay */
		public static DefaultMode getReplayMode (BattleProto battleProto)
		{
			EpisodeMode mode = new EpisodeMode ();
			addModeRandom (mode, battleProto.random);
			for (int team = 0; team < 2; team++) {
				// Unlike GetMode, the side is taken from each proto team's team1 flag rather than
				// its index.
				mode.setTeamByRequest (getListGenerateRequest (battleProto.aTeam [team].aRequestGen, battleProto.aTeam [team].aHero), battleProto.aTeam [team].team1);
			}
			return mode;
		}

		/** Dung de play replay */
		public static List<ActiveSkillsRequest> getListActiveSkill (List<RequestActive> listActive)
		{
			List<ActiveSkillsRequest> activeSkillsRequests = new List<ActiveSkillsRequest> ();
			for (int i = 0; i < listActive.Count; i++) {
				RequestActive requestActive = listActive [i];
				float[] param = new float[requestActive.param.Count];
				for (int j = 0; j < requestActive.param.Count; j++) {
					param [j] = requestActive.param [j];
				}
				activeSkillsRequests.Add (new ActiveSkillsRequest (requestActive.id, requestActive.block, param));
			}
			return activeSkillsRequests;
		}

		public static void addModeRandom (DefaultMode mode, List<long> aRandom)
		{
			for (int i = 0; i < aRandom.Count; i++) {
				// The cast keeps only the low 32 bits of the long in an unchecked context.
				mode.addRandomValue ((int)aRandom [i]);
			}
		}

		public static List<GenerateRequest> getListGenerateRequest (List<RequestGen> teamHero, List<PbHero> ahero)
		{
			List<GenerateRequest> units = new List<GenerateRequest> ();
			for (int i = 0; i < teamHero.Count; i++) {
				GenerateRequest unit = new GenerateRequest ();
				unit.UnitId = teamHero [i].heroId;
				// The proto's position is an index into BattleConfig's coordinate tables, and
				// every request generates at block 1.
				unit.PosX = BattleConfig.posX [teamHero [i].position];
				unit.PosY = BattleConfig.posY [teamHero [i].position];
				unit.Position = teamHero [i].position;
				unit.GenerateBlock = 1;
				units.Add (unit);
			}
			return units;
		}

		public static HeroUnit getHeroUnit (PbHero pbHero)
		{
			// init vs nhung cai ko thay den khi tao unit
			HeroEntity hero = Resource.mapHero [pbHero.heroId];
			HeroUnit heroUnit = hero.unit.newInstance ();
			heroUnit.HeroId = pbHero.heroId;
			heroUnit.Tunit = hero.tunit;
			heroUnit.Level = pbHero.level;
			heroUnit.SizeBody = hero.sizeBody;
			heroUnit.setyOffset (hero.yOffset);
			// Proto stats beyond the unit's Point length are ignored. Unit stats beyond the
			// proto's count keep whatever newInstance gave them.
			for (int i = 0; i < pbHero.point.Count; i++) {
				if (i < heroUnit.Point.Length)
					heroUnit.Point [i] = pbHero.point [i];
			}
			// CurrentPoint starts as a copy of Point, so changes to current stats leave the base alone.
			heroUnit.CurrentPoint = (float[])heroUnit.Point.Clone ();
			// The skill level string is passed both raw and parsed to an int array.
			heroUnit.initSkills (hero.aSkill, pbHero.levelSkill, JsonUtil.arrToInt (pbHero.levelSkill));
			// A summon unit is only attached when the template names a summon id above 0.
			if (hero.summonHeroId > 0) {
				heroUnit.SummonUnit = getSummonHero (heroUnit, hero.summonHeroId);
			}
			return heroUnit;
		}

		/// <summary>
		/// A summon takes its level and every stat from the summoning hero, not from its own
		/// template.
		/// </summary>
		public static HeroUnit getSummonHero (HeroUnit father, int summonHeroId)
		{
			// init nhung cai ko thay den khi tao unit
			HeroEntity hero = Resource.mapHero [summonHeroId];
			HeroUnit heroUnit = hero.unit.newInstance ();
			heroUnit.HeroId = summonHeroId;
			heroUnit.Tunit = hero.tunit;
			heroUnit.Level = father.Level;
			heroUnit.SizeBody = hero.sizeBody;
			heroUnit.setyOffset (hero.yOffset);
			for (int i = 0; i < heroUnit.point.Length; i++) {
				heroUnit.point [i] = father.getPoint (i);
				heroUnit.currentPoint [i] = father.getPoint (i);
			}
			String skillLevel = "[1,1,1,1,1,1]";
			heroUnit.initSkills (hero.aSkill, skillLevel, JsonUtil.arrToInt (skillLevel));
			return heroUnit;
		}

		/// <summary>
		/// All requests go into one TeamBattleProto. blockEnd is stored as the first long of
		/// moreInfor.
		/// </summary>
		public static BattleProto getVerifyBattleProto (List<ActiveSkillsRequest> aReq, int result, int blockEnd)
		{
			BattleProto battleProto = new BattleProto ();
			battleProto.result = result;
			CommonVector commonVector = new CommonVector ();
			commonVector.aLong.Add (blockEnd);
			battleProto.moreInfor = commonVector;
			TeamBattleProto teamBattleProto = new TeamBattleProto ();
			foreach (ActiveSkillsRequest item in aReq) {
				RequestActive requestActive = new RequestActive ();
				requestActive.id = item.idHero;
				requestActive.block = item.BlockRequest;
				foreach (float p in item.Params) {
					requestActive.param.Add (p);
				}
				teamBattleProto.aRequestActive.Add (requestActive);
			}
			battleProto.aTeam.Add (teamBattleProto);
			return battleProto;
		}
	}
}
