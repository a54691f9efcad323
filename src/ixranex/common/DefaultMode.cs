/*
 * Abstract base for battle modes that wrap a Simulate instance. Teams, kings, unit-generation
 * requests and random values go into the simulation through these methods. nextBattleState then
 * advances it and returns lists of actions per hero, and subclasses decide when the battle ends
 * through endbattle. validate replays a battle without display, printing non-move actions until
 * blockEnd is non-zero, and returns result. The constructor does not create simulate, so it must
 * be assigned before any of these calls.
 */
using System;
using System.Collections.Generic;
using ixranex.common.units;
using ixranex.common.request;
using ixranex.common.skills;
using ixranex.common.data;
using ixranex.common.objects;
using ixranex.common.random;

namespace ixranex.common
{
	public abstract class DefaultMode
	{
		public const int MODE_EPISODE = 0;
		public const int MODE_PVP = 1;
		public const int MODE_REPLAY = 2;
		public const int MODE_GOD_TOWER = 3;
		public const int MODE_BOSS = 4;

		/// <summary>
		/// Compared against the MODE_ constants; modeBoss checks it against MODE_BOSS.
		/// </summary>
		internal int mode;
		internal float reivePercent;
		internal long totalDamage;
		internal Simulate simulate;
		internal int blockEnd;//thoi gian ket thuc tran dau
		internal List<int?> listBanHero = new List<int?> ();

		//ket qua tran dau 1: team1 win, 0, team1 2
		internal int result = -1;

		internal DefaultMode ()
		{
			listBanHero = new List<int?> ();
		}

		/// <summary>
		/// Delegates straight to the simulation; each call returns that step's actions, grouped per
		/// hero.
		/// </summary>
		public virtual IList<HeroAction> nextBattleState ()
		{
			return simulate.nextBattleState ();
		}

		public abstract bool endbattle ();

		/// <summary>
		/// Base answer is always true; subclasses may override.
		/// </summary>
		protected internal virtual bool test ()
		{
			return true;
		}


		/// <summary>
		/// Assigns both kings at once; simulate and both teams must already exist.
		/// </summary>
		public virtual void setKing (HeroUnit team1King, HeroUnit team2King)
		{	
			simulate.Team1.TheKing = team1King;
			simulate.Team2.TheKing = team2King;
		}

		/// <summary>
		/// Sets the team. Không sử dụng nữa , shim
		/// </summary>
		/// <param name="aUnit">A unit.</param>
		/// <param name="team1">If set to <c>true</c> team1.</param>
		public virtual void setTeam (List<HeroUnit> aUnit, bool team1)
		{
			if (team1) {
				simulate.Team1.Team = aUnit;
			} else {
				simulate.Team2.Team = aUnit;
			}
		}

		/// <summary>
		/// Sets the team.
		/// </summary>
		/// <param name="aUnit">A unit.</param>
		/// <param name="aGenReq">A gen req.</param>
		/// <param name="team1">If set to <c>true</c> team1.</param>
		public virtual void setTeam (List<HeroUnit> aUnit, List<GenerateRequest> aGenReq, bool team1)
		{
			if (team1) {
				simulate.Team1.Team = aUnit;
				simulate.Team1.GenUnit = aGenReq;
			} else {
				simulate.Team2.Team = aUnit;
				simulate.Team2.GenUnit = aGenReq;
			}
		}

		/// <summary>
		/// Appends rather than replaces, so passing the same requests twice queues them twice. Each
		/// request's position is logged first through debug.
		/// </summary>
		public virtual void setTeamByRequest (IList<GenerateRequest> aRequset, bool team1)
		{
			foreach (GenerateRequest greq in aRequset) {
				debug (greq.Position + " " + greq.PosX + " " + greq.PosY);
			}
			if (team1) {
				simulate.Team1Request.AddRange (aRequset);
			} else {
				simulate.Team2Request.AddRange (aRequset);
			}
		}


		public virtual int CurrentBlock {
			get { return simulate.BlockTime;}
		}

		public virtual int BlockEnd {
			get{ return blockEnd;}
			set{ blockEnd = value;}
		}

		public virtual int Result {
			get{ return result;}
			set{ result = value;}
		}

		public virtual void addRandomValue (int value)
		{
			simulate.ranUtil.addRandom (value);
		}

		public virtual List<ActiveSkillsRequest> SaveActiveReq {
			get { return simulate.SaveActiveSkillReq; }
		}

		/// <summary>
		/// The base mode has no hero list and returns null.
		/// </summary>
		public virtual IList<HeroUnit> getAHero (bool isTeam1)
		{
			return null;
		}

		public virtual void debug (String msg)
		{
			Console.WriteLine (msg);
		}

		/// <summary>
		/// Loops on nextBattleState while blockEnd is 0. Each iteration prints every action except
		/// MOVE, prefixed with the current block and hero id, then returns result, which is -1 if
		/// never set.
		/// </summary>
		public virtual int validate ()
		{
			int count = 0;
			while (blockEnd == 0) {
				IList<HeroAction> heroStates = simulate.nextBattleState ();
				foreach (HeroAction heroEvent in heroStates) {
					foreach (AAction action in heroEvent.aAction) {
						if (action.actionId != AAction.MOVE) {
							Console.WriteLine (CurrentBlock + ": heroId " + heroEvent.id + " -> " + action.ToString ());
						}
					}
				}
			}
			return result;
		}

		protected internal virtual bool modeBoss ()
		{
			return mode == MODE_BOSS;
		}

		public virtual long TotalDamage {
			get{ return totalDamage;}
		}

		/// <summary>
		/// Stamps the request with the current block so the team can schedule it at that time.
		/// </summary>
		public virtual void requestGenUnit (bool team1, int unitId, float posX, float posY)
		{
			simulate.getTeam (team1).requestGenUnit (CurrentBlock, unitId, posX, posY);
		}

		/// <summary>
		/// Copies the first five generated unit ids, nulls included; a team with fewer than five
		/// throws ArgumentOutOfRangeException.
		/// </summary>
		public virtual List<int?> firstUnit (bool team1)
		{
			List<int?> result = new List<int?> ();
			List<int?> src = simulate.getTeam (team1).genUnit;
			for (int i = 0; i < 5; i++) {
				result.Add (src [i]);
			}
			return result;
		}
	}
}
