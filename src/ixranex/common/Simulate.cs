/*
 * Runs a two-team battle in discrete blocks. Each nextBattleState call advances the block counter
 * by one, runs a fixed sequence of steps on both teams with the current block, and returns the
 * actions collected from both. Skill outputs wait in aSkillOutput until their block arrives. They
 * are then dispatched by effect kind to damage, buff or special handling aimed at one hero or at a
 * team's area. The supplied mode decides when the battle ends and records the end block.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ixranex.common.objects;
using ixranex.common.units;
using ixranex.common.request;
using ixranex.common.skills;

namespace ixranex.common
{
	public class Simulate
	{
	    /// <summary>
	    /// Indices into the team array; team 1 is handled before team 2 in every step.
	    /// </summary>
	    public const int TEAM1 = 0;
	    public const int TEAM2 = 1;

	    /// <summary>
	    /// RandomCrit and nextRandom both draw from this one RandomUtil.
	    /// </summary>
	    public RandomUtil ranUtil = new RandomUtil();
        /// <summary>
        /// Pending skill outputs; each is removed and applied in the first block where its
        /// NextBlockTime is at or below blockTime.
        /// </summary>
        public List<SkillOutput> aSkillOutput = new List<SkillOutput>();
	    private long timeStart = 0;
		private TeamBattle[] team;
		private int indexEffect = 0;
	    private int nextGenerateBlock = 1;
		private List<GenerateRequest> team1Request = new List<GenerateRequest>();
		private List<GenerateRequest> team2Request = new List<GenerateRequest>();
        internal GenerateRequest cacheReq;
        internal int cacheHeroId;
		private List<ActiveSkillsRequest> activeSkillReq = new List<ActiveSkillsRequest>();
		private List<ActiveSkillsRequest> saveActiveSkillReq = new List<ActiveSkillsRequest>();
		/// <summary>
		/// checkActiveSkill only runs requests whose hero id is found in this map.
		/// </summary>
		private Dictionary<int?, HeroUnit> mapHero = new Dictionary<int?, HeroUnit>();
		private int blockTime = 0;
		private bool isEnd = false;
		private bool isPvP = false;
		public int blockEnd = 0;

		/// <summary>
		/// nextBattleState calls endbattle on this every block from block 2, so it must not be
		/// null.
		/// </summary>
		private DefaultMode mode = null;		

		public Simulate(DefaultMode mode)
		{
			team = new TeamBattle[2];
			// isPvP still holds its initial false here, so both teams are built with false.
			this.team[TEAM1] = new TeamBattle(true, this.isPvP, this);
			this.team[TEAM2] = new TeamBattle(false, this.isPvP, this);
			// Each team holds the other as its opponent, which area effects use through oppTeam.
			this.team[TEAM1].oppTeam = team[TEAM2];
			this.team[TEAM2].oppTeam = team[TEAM1];
			this.indexEffect = 0;
			this.team1Request = new List<GenerateRequest>();
			this.team2Request = new List<GenerateRequest>();
			this.activeSkillReq = new List<ActiveSkillsRequest>();
			this.saveActiveSkillReq = new List<ActiveSkillsRequest>();
			this.mapHero = new Dictionary<int?, HeroUnit>();
			this.isEnd = false;
			this.mode = mode;
		}

		 

		

		public virtual IList<HeroAction> nextBattleState()
		{
			// The counter starts at 0, so the first call runs as block 1.
			this.blockTime += 1;

			// Per-block state is reset before anything is generated or acted on.
			this.resetState();
			// 1. generate nhung unit can sinh ra
			this.checkGenerateReq();

			// 2. check & update target sau moi so block nhat dinh
			if (this.blockTime % 10 == 0) {
				this.updateTarget();
			}

			// block dau update thong tin de 2 ben gen king, cac block sau sinh ra
			if (this.blockTime == 1) {
				this.team[TEAM1].genKing();
				this.team[TEAM2].genKing();
			}
			// from block 2
			else {
				// 4. remove dead unit
				this.removeDeadHero();
				// hero buff dot dame --> 2 turn
				this.checkBattleEffect();
				// chay bang block time, xu ly voi bo bien xa
				this.checkBattleOutputSkill();
				// 5. check output skill cua unit --> do something at anystate
				// bat dau tu block time 2, tinh tu thoi diem block 1 ket thuc
				this.checkHeroOutputSkill();
				// 6. Update status & Make battle Action
				this.doYourTurn();
				// Checked after turns. Each block where it returns true writes the current block
				// to the mode's BlockEnd, not to this class's blockEnd field.
				if (this.mode.endbattle())
				{
				    this.mode.BlockEnd = blockTime;
				}
			}

		    // A new list is built on every call, with team 1's actions first.
		    return this.HeroAction;
		}

		/******************
		 * START SKILL ZONE *
		 * 1. Check hero & battle skill
		 * 2. Exec
		 */
		/**
         * check buff hoac debuff, hoac dam y xa
         */
		internal virtual void checkBattleEffect()
		{
			team[TEAM1].checkBattleEffect(blockTime);
			team[TEAM2].checkBattleEffect(blockTime);
		}

		/**
		 * hien tai xu ly doi tuong dam y xa
		 */
		internal virtual void checkBattleOutputSkill()
		{
			int i = 0;
			// The index only advances when an output is kept, because removing one shifts the next
			// into slot i. With [A due, B not due], A is removed, B moves to 0 and is checked, and
			// then i becomes 1.
			while (i < this.aSkillOutput.Count)
			{
			    SkillOutput output = this.aSkillOutput[i];
			    if (output.NextBlockTime <= this.blockTime)
			    {
			        // xoa khi het thoi gian
			        this.aSkillOutput.Remove(output);
			        // xu ly hieu ung
			        for (int j = 0; j < output.getaEffect().Count; j++)
			        {
			            this.processSkillEffect(output, output.getaEffect()[j]);
			        }
			    }
			    else
			    {
			        i++;
			    }
			}
		}

		internal virtual void processSkillEffect(SkillOutput output, SkillEffect effect)
		{
			// Effect ids other than these three do nothing.
			switch (effect.EffectId)
			{
				case SkillEffect.EFFECT_DAMAGE:
					this.processDamageEffect(output, effect);
					break;
				case SkillEffect.EFFECT_POINT:
					this.processBuffEffect(output, effect);
					break;
				case SkillEffect.EFFECT_SPECIAL:
					this.processSpecialEffect(output, effect);
					break;
			}
		}

		internal virtual void processSpecialEffect(SkillOutput output, SkillEffect effect)
		{
		    // Special effects need a target hero even for area effects, and only the enemy area
		    // target is handled.
		    if (output.ToHero != null)
		    {
		        if (effect.Area.hasEffect)
		        {
		            switch (effect.Area.target)
		            {
		                case SkillEffect.TARGET_ENEMY:
		                    output.FromHero.oppTeam.processSpecialAreaEffect(output, effect, blockTime);
		                    break;
		            }
		        }
		        else
		        {
		            output.ToHero.beSpecialEffect(output, effect, blockTime, output.Params);
		        }
		    }
		}

		internal virtual void processDamageEffect(SkillOutput output, SkillEffect effect)
		{
		    // A positive damage radius on the caster makes the hit an area hit on the opposing
		    // team, whether or not ToHero is set.
		    if (output.FromHero.getPoint(PointIndex.DAMAGE_RADIUS) > 0)
		    {
		        output.FromHero.oppTeam.processDamageAreaEffect(output, effect, blockTime);
		    }
		    else if (output.ToHero != null)
		    {
		        output.ToHero.beAttack(output.FromHero, output.SkillIndex, output.getEffectValue(effect), effect.Type,
		            effect.BloodSteal, effect.HitPrefab, blockTime);
		    }
		}

		internal virtual void processBuffEffect(SkillOutput output, SkillEffect effect)
		{
		    if (output.ToHero != null)
		    {
		        if (effect.Area.hasEffect)
		        {
		            switch (effect.Area.target)
		            {
		                // mang ve team dich
		                case SkillEffect.TARGET_ENEMY:
		                    output.FromHero.oppTeam.processBuffAreaEffect(output, effect, blockTime);
		                    break;
		                // mang ve ban than
                        case SkillEffect.TARGET_ALLY:
		                    output.FromHero.myTeam.processBuffAreaEffect(output, effect, blockTime);
		                    break;
		            }
		        }
		        else
		        {
		            // A single-target buff lasts until blockTime plus the duration for the
		            // output's level, e.g. block 40 with duration 5 expires at 45.
		            output.ToHero.beBuff(effect.Type, output.getEffectValue(effect),
		                (blockTime + effect.Duration[output.Level]), true, effect.HitPrefab);
		        }
		    }
		}

		internal virtual void updateTarget()
		{
			team[TEAM1].updateTarget(blockTime);
			team[TEAM2].updateTarget(blockTime);
		}

		internal virtual void checkGenerateReq()
		{
			team[TEAM1].checkGenerateReq(blockTime);
			team[TEAM2].checkGenerateReq(blockTime);
		}

		internal virtual void removeDeadHero()
		{
			team[TEAM1].removeDeadHero(blockTime);
			team[TEAM2].removeDeadHero(blockTime);
		}

		internal virtual void checkHeroOutputSkill()
		{
			team[TEAM1].checkHeroOutputSkill(blockTime);
			team[TEAM2].checkHeroOutputSkill(blockTime);
		}

		internal virtual void doHeroSummon()
		{
            this.team[TEAM1].doSummonSkill(this.blockTime);
            this.team[TEAM2].doSummonSkill(this.blockTime);			
		}

		/**
		 * Check hero neo dap xem den luot khong
		 */
		internal virtual void doYourTurn()
		{
			team[TEAM1].doYourTurn(blockTime);
			team[TEAM2].doYourTurn(blockTime);
		}

		/******************
		 * END SKILL ZONE **
		 */
		internal virtual IList<HeroAction> HeroAction
		{
			get
			{
				IList<HeroAction> aHeroAction = new List<HeroAction>();
				team[TEAM1].getListHeroAction(aHeroAction);
				team[TEAM2].getListHeroAction(aHeroAction);
				return aHeroAction;
			}
		}

		internal virtual void resetState()
		{
			team[TEAM1].resetState(blockTime);
			team[TEAM2].resetState(blockTime);
		}

		internal virtual void updateBattleInfor()
		{
			team[TEAM1].updateBattleInfor(blockTime);
		}

		internal virtual void generateKing()
		{
            team[TEAM1].generateKing(blockTime, ixranex.common.objects.HeroSummonAction.DEPLOY);
            team[TEAM2].generateKing(blockTime, ixranex.common.objects.HeroSummonAction.DEPLOY);            
		}

		/// <summary>
		/// The request is stamped with the current block.
		/// </summary>
		public virtual void requestGenUnit(bool team1, int unitId, float posX, float posY)
		{
            this.getTeam(team1).requestGenUnit(blockTime, unitId, posX, posY);
		}

		internal virtual void checkActiveSkill()
		{
			// Only runs outside PvP.
			if (!this.isPvP)
			    {
			        int i = 0;
			        while (i < this.activeSkillReq.Count)
			        {
			            ActiveSkillsRequest req = this.activeSkillReq[i];
			            // Strictly earlier blocks only, so a request for block 12 runs on block
			            // 13.
			            if (req.BlockRequest < this.blockTime)
			            {
			                // remove khi da thuc hien
			                this.activeSkillReq.Remove(req);
			                // kiem tra hero nay co ton tai ko?
			                if (this.mapHero.ContainsKey(req.IdHero))
			                {
                                // Runs skill index 3 on the hero with the request's parameters.
                                // Requests whose hero is not in mapHero are dropped without being
                                // saved.
                                this.mapHero[req.IdHero].doSkill(3, blockTime, req.Params);
			                    // save req active skill
			                    this.saveActiveSkillReq.Add(req);
			                }
			            }
			            else
			            {
			                i++;
			            }
			        }
			    }
		}

		public virtual long TimeStart {
            get {return this.timeStart;}
		    set { this.timeStart = value; }
		}

	    /// <summary>
	    /// True selects team 1, false team 2.
	    /// </summary>
	    public virtual TeamBattle getTeam (bool team1) { return this.team[team1 ? TEAM1 : TEAM2]; }

		public virtual TeamBattle Team1 { get { return team[TEAM1]; } }

		public virtual TeamBattle Team2 { get { return team[TEAM2]; } }

		public virtual List<GenerateRequest> Team1Request {
            get { return team1Request; }
            set { this.team1Request = value; }
		}

		public virtual List<GenerateRequest> Team2Request {
            get { return this.team2Request; }
		    set { this.team2Request = value; }
		}

		public virtual int BlockTime {
            get { return this.blockTime; }
		    set { this.blockTime = value; }
		}

		/// <summary>
		/// Read-only; the End property is its write-only counterpart.
		/// </summary>
		public virtual bool IsEnd {
            get { return this.isEnd; }
		}

	    public virtual bool End { set {this.isEnd = value;} }

		/**
		 * ve he thong chien dau
		 */
		public virtual int RandomCrit { get { return ranUtil.nextRandom(); } }

	    public virtual DefaultMode Mode { get { return this.mode; } set { this.mode = value; } }

		/**
		 * DEBUG
		 */
		internal virtual void debug(String msg)
		{
			Console.WriteLine(msg);
		}

		public virtual List<ActiveSkillsRequest> ActiveSkillReq
		{
			get { return this.activeSkillReq; }
			set { this.activeSkillReq = value; }
		}

		public virtual List<ActiveSkillsRequest> SaveActiveSkillReq
		{
			get { return this.saveActiveSkillReq; }
			set { this.saveActiveSkillReq = value; }
		}

		public virtual int nextRandom() { return this.ranUtil.nextRandom(); }

	}
}
