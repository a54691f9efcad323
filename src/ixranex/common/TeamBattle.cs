/*
 * Runs one side of a battle: its king, the units on the field, the cards it can deploy and its
 * mana, advanced one block of time per call. A deploy starts in requestGenUnit, which queues a
 * GenerateRequest if mana allows. checkGenerateReq then spends the mana and rotates the card list,
 * and after the unit's deploy time clones the template from mUnit into aUnit. The per-block
 * methods pass each call on to every unit in aUnit, and removeDeadHero drops units with no HP.
 * Each step is logged in teamAction or in a unit's own HeroAction; resetState clears these logs
 * and getListHeroAction collects them.
 */
using ixranex.common.objects;
using ixranex.common.request;
using ixranex.common.skills;
using ixranex.common.units;
using ixranex.dependence;
using System;
using System.Collections;
using System.Collections.Generic;
using ixranex.common;

namespace ixranex.common
{
    public class TeamBattle
    {
        /// <summary>
        /// Set through TheKing; enemy units in HeroUnit.move walk toward its position when they
        /// have no living followUnit.
        /// </summary>
        public HeroUnit theKing;

        /// <summary>
        /// Current mana, capped at BattleConfig.MAX_MANA by updateMana.
        /// </summary>
        internal int mana;
        /// <summary>
        /// Block of the last non-bonus mana change; resetState times regeneration from it.
        /// </summary>
        internal int manaUpdateBlock;
        private bool team1;
        private bool isPvP;
        private Simulate simulate;

        public TeamBattle oppTeam;
        /// <summary>
        /// Template units keyed by HeroId and filled by Team; deploys add clones of these to the
        /// field, never the templates themselves.
        /// </summary>
        public Dictionary<int?, HeroUnit> mUnit = new Dictionary<int?, HeroUnit>();
        /// <summary>
        /// Card order; checkGenerateReq moves each deployed card to the end and logs the entry at
        /// index 4 with the deploy.
        /// </summary>
        public List<int?> genUnit = new List<int?>();
        /// <summary>
        /// Pending deploys, each handled in two stages by checkGenerateReq.
        /// </summary>
        public List<GenerateRequest> genReq = new List<GenerateRequest>();

        /// <summary>
        /// Units on the field, including the king once TheKing is set; every per-block method
        /// iterates this list.
        /// </summary>
        internal List<HeroUnit> aUnit = new List<HeroUnit>();
        /// <summary>
        /// mUnit keys whose type 1 skill doSummonSkill runs once before dropping the key.
        /// </summary>
        public List<int?> aHeroSummon = new List<int?>();
        public List<int?> aHeroDead = new List<int?>();

        /// <summary>
        /// Team-wide log for mana updates, card rotation and the king's deploy.
        /// </summary>
        internal HeroAction teamAction;

        public TeamBattle()
        {
        }

        public TeamBattle(bool isTeam1, bool isPvP, Simulate battleSimulate)
        {
            this.team1 = isTeam1;
            this.isPvP = isPvP;
            this.simulate = battleSimulate;
            // Negative ids keep team-level actions apart from hero ids, which
            // RandomUtil.nextHeroId issues from 1 upward.
            this.teamAction = new HeroAction(isTeam1 ? -1 : -2);
        }

        /// <summary>
        /// Needs the three-argument constructor, because it reads simulate. The king gets a fresh
        /// id from the shared RandomUtil, its own action log, the opposing team and this side's
        /// BattleConfig king position through clone(), and then joins aUnit.
        /// </summary>
        public virtual HeroUnit TheKing
        {
            set
            {
                this.theKing = value;
                this.theKing.Id = simulate.ranUtil.nextHeroId();
                this.theKing.HeroAction = new HeroAction(value.Id);
                this.theKing.oppTeam = simulate.getTeam(!team1);
                this.theKing.pos = team1 ? BattleConfig.leftKingPos.clone() : BattleConfig.rightKingPos.clone();
                aUnit.Add(value);
            }
        }

        /// <summary>
        /// Call after TheKing, because it reads theKing's id and position. The deploy record
        /// carries the king's current HP in both HP slots.
        /// </summary>
        public virtual void genKing()
        {
            teamAction.addAction(new HeroSummonAction(theKing.Id, theKing.HeroId, theKing.getCurrentPoint(PointIndex.HP), theKing.getCurrentPoint(PointIndex.HP), teamAction.id, theKing.pos.clone(), team1, HeroSummonAction.DEPLOY));
        }

        /// <summary>
        /// The team log comes first, then one log per unit in aUnit order. Units already taken out
        /// by removeDeadHero add nothing.
        /// </summary>
        public virtual void getListHeroAction(IList<HeroAction> hAction)
        {
            hAction.Add(this.teamAction);
            for (int i = 0; i < aUnit.Count; i++)
            {
                hAction.Add(aUnit[i].HeroAction);
            }
        }

        public virtual void checkHeroOutputSkill(int blockTime)
        {
            foreach (HeroUnit hero in aUnit)
            {
                hero.checkHeroOutputSkill(blockTime);
            }
        }

        /// <summary>
        /// Every unit runs its RL_ATTACK_TIMEINTERVAL skills before any unit moves. HeroUnit.move
        /// returns early for a unit that is still animating or has a living attack target.
        /// </summary>
        public virtual void doYourTurn(int blockTime)
        {
            doSkill(ActiveRequire.RL_ATTACK_TIMEINTERVAL, blockTime, new float[0]);
            foreach (HeroUnit unit in aUnit)
            {
                unit.move(blockTime);
            }
        }

        public virtual void doSkill(int skillType, int blockTime, float[] @params)
        {
            foreach (HeroUnit unit in aUnit)
            {
                unit.doSkill(skillType, blockTime, @params);
            }
        }

        /// <summary>
        /// Empties the queue from the front and runs skill type 1 on the mUnit template for each
        /// key; a key missing from mUnit throws KeyNotFoundException.
        /// </summary>
        public virtual void doSummonSkill(int blockTime)
        {
            while (aHeroSummon.Count > 0)
            {
                HeroUnit unit = mUnit[aHeroSummon[0]];
                unit.doSkill(1, blockTime, new float[0]);
                aHeroSummon.Remove(aHeroSummon[0]);
            }
        }

        /// <summary>
        /// A request is handled once blockTime reaches its GenerateBlock. In WAIT_DEPLOY it pays
        /// the cost, rotates the cards and is rescheduled DEPLOY_TIME later as DEPLOY. On a later
        /// call, a DEPLOY request spawns the unit and is removed.
        /// </summary>
        public virtual void checkGenerateReq(int blockTime)
        {
            // i only advances when nothing was removed, so the request that slides into slot i is
            // still checked.
            int i = 0;
            while (i < genReq.Count)
            {
                GenerateRequest req = genReq[i];
                if (req.GenerateBlock <= blockTime)
                {
                    if (req.Status == GenerateRequest.WAIT_DEPLOY)
                    {
                        HeroUnit deployUnit = mUnit[req.UnitId];
                        // The cost is charged here, when the deploy starts; requestGenUnit only
                        // compared it with mana.
                        this.updateMana(blockTime, -(int)deployUnit.getPoint(PointIndex.MANA_COST), false);

                        // Moves the card to the back. An id missing from genUnit gives IndexOf -1,
                        // and RemoveAt then throws.
                        int index = genUnit.IndexOf(req.UnitId);
                        genUnit.RemoveAt(index);
                        genUnit.Add(req.UnitId);

                        // Reading index 4 needs at least five cards in genUnit.
                        teamAction.addAction(new DeployCardAction(req.UnitId, genUnit[4]));

                        // The delay in blocks is DEPLOY_TIME divided by blockInSecond, truncated:
                        // 1.5 over 0.5 gives a ready block 3 blocks later.
                        req.GenerateBlock = blockTime + (int)(deployUnit.getPoint(PointIndex.DEPLOY_TIME) / BattleConfig.blockInSecond);
                        req.Status = GenerateRequest.DEPLOY;
                    }
                    else
                    {
                        // Each new unit gets a fresh id from the shared RandomUtil. req.Position
                        // is passed as posIndex and stays 0 unless it was set, because the
                        // constructor that requestGenUnit uses does not fill it.
                        aUnit.Add(mUnit[req.UnitId].shadowClone(simulate.ranUtil.nextHeroId(), req.Position, req.PosX, req.PosY, team1, simulate));
                        genReq.RemoveAt(i);
                        // Skips i++ because RemoveAt moved the next request into slot i.
                        continue;
                    }
                }
                i++;
            }
        }

        /// <summary>
        /// Units whose current HP (stat 1) has dropped to 0 or below are removed, and a
        /// removal action is recorded for each.
        /// </summary>
        public virtual void removeDeadHero(int blockTime)
        {
            int i = 0;
            for (; i < aUnit.Count; i++)
            {
                HeroUnit unit = aUnit[i];
                if (unit.getCurrentPoint(PointIndex.HP) <= 0)
                {
                    // i-- cancels the loop's i++, so the unit shifted into this slot is checked as
                    // well.
                    aUnit.RemoveAt(i--);
                    teamAction.addAction(new HeroSummonAction(unit.Id, unit.Team1));
                }
            }
        }

        public virtual void checkBattleEffect(int blockTime)
        {
            foreach (HeroUnit unit in aUnit)
            {
                unit.checkBattleEffect(false, blockTime);
            }
        }

        /// <summary>
        /// Hits each unit of this team within the attacker's DAMAGE_RADIUS of TargetPos.
        /// HeroUnit.beAttack recomputes the damage itself, so the 0 passed in does not set the hit.
        /// </summary>
        public virtual void processDamageAreaEffect(SkillOutput output, SkillEffect effect, int blockTime)
        {
            HeroUnit fromHero = output.FromHero;
            Position targetPos = output.TargetPos;
            float damage = 0;
            foreach (HeroUnit unit in aUnit)
            {
                if (BattleMath.distance(targetPos, unit.pos) <= fromHero.getPoint(PointIndex.DAMAGE_RADIUS))
                {
                    unit.beAttack(output.FromHero, output.SkillIndex, damage, effect.Type, effect.BloodSteal, effect.HitPrefab, blockTime);
                }
            }
        }

        /// <summary>
        /// Range is measured from ToHero's position, not from TargetPos, against
        /// effect.Area.radius.
        /// </summary>
        public virtual void processSpecialAreaEffect(SkillOutput output, SkillEffect effect, int blockTime)
        {
            Position heroPos = output.ToHero.pos;
            foreach (HeroUnit unit in aUnit)
            {
                if (BattleMath.distance(heroPos, unit.pos) <= effect.Area.radius)
                {
                    unit.beSpecialEffect(output, effect, blockTime, output.Params);
                }
            }
        }

        /// <summary>
        /// Every unit in range gets the same value, and the buff ends Duration[Level] blocks after
        /// blockTime: at block 100 with a duration of 30 it ends at 130.
        /// </summary>
        public virtual void processBuffAreaEffect(SkillOutput output, SkillEffect effect, int blockTime)
        {
            Position heroPos = output.ToHero.pos;
            float value = output.getEffectValue(effect);
            foreach (HeroUnit unit in aUnit)
            {
                if (BattleMath.distance(heroPos, unit.pos) <= effect.Area.radius)
                {
                    unit.beBuff(effect.Type, value, blockTime + effect.Duration[output.Level], true, effect.HitPrefab);
                }
            }
        }

        /// <summary>
        /// Adds a TowerUnit built with this side's fixed id, 1000 for team1 or 2000 otherwise, at
        /// the BattleConfig king position. It does not set theKing.
        /// </summary>
        public virtual void generateKing(long blockTime, int addType)
        {
            int unitId = team1 ? 1000 : 2000;
            Position kingPos = team1 ? BattleConfig.leftKingPos : BattleConfig.rightKingPos;
            TowerUnit tower = new TowerUnit(unitId, 2, unitId, kingPos.x, kingPos.y, team1);

            aUnit.Add(tower);
        }

        public virtual bool IsTeam1
        {
            get
            {
                return team1;
            }
        }

        public virtual bool Team1
        {
            set
            {
                this.team1 = value;
            }
        }

        /// <summary>
        /// Clears all logs. It adds 10 mana when mana is below the cap and the gap since
        /// manaUpdateBlock is a multiple of MANA_REGEN_SPEED, a gap of 0 included. With speed 20
        /// and a last update at block 40, blocks 60 and 80 regenerate. The difference is zero or
        /// negative, but C#'s remainder is still 0 on exact multiples.
        /// </summary>
        public virtual void resetState(int blockTime)
        {
            teamAction.aAction.Clear();
            if (mana < BattleConfig.MAX_MANA && (manaUpdateBlock - blockTime) % BattleConfig.MANA_REGEN_SPEED == 0)
            {
                this.updateMana(blockTime, 10, false);
            }

            for (int i = 0; i < aUnit.Count; i++)
            {
                aUnit[i].resetState();
            }
        }

        /// <summary>
        /// Each unit recomputes its targetPos through its own findTargetPos.
        /// </summary>
        public virtual void updateBattleInfor(int blockTime)
        {
            for (int i = 0; i < aUnit.Count; i++)
            {
                aUnit[i].updateBattleInfor();
            }
        }

        /// <summary>
        /// Returns the live list itself; HeroUnit.updateTarget iterates it to scan enemies.
        /// </summary>
        public virtual List<HeroUnit> getaUnit()
        {
            return aUnit;
        }

        /// <summary>
        /// Registers templates by HeroId. A repeated HeroId replaces the mUnit entry but adds a
        /// second genUnit entry.
        /// </summary>
        public virtual List<HeroUnit> Team
        {
            set
            {
                foreach (HeroUnit hUnit in value)
                {
                    mUnit[hUnit.HeroId] = hUnit;
                    genUnit.Add(hUnit.HeroId);
                }
            }

        }
        /// <summary>
        /// Replaces the whole pending list, dropping any queued requests.
        /// </summary>
        public virtual List<GenerateRequest> GenUnit
        {
            set
            {
                this.genReq = value;
            }
        }

        /// <summary>
        /// Only compares MANA_COST with current mana. Mana is taken later in checkGenerateReq, so
        /// several requests in a row can pass against the same mana. An unknown unitId throws.
        /// </summary>
        public virtual void requestGenUnit(int blockTime, int unitId, float posX, float posY)
        {
            HeroUnit deployUnit = mUnit[unitId];
            if (deployUnit.getPoint(PointIndex.MANA_COST) <= mana)
                genReq.Add(new GenerateRequest(blockTime, unitId, deployUnit.Level, posX, posY));
        }

        /// <summary>
        /// Gains are dropped at the cap. A spend from a full pool restarts the regen timer. Any
        /// other change is added and clamped at MAX_MANA, and the timer restarts unless bonus is
        /// true: 95 plus 10 with a cap of 100 gives 100. Spends have no floor at 0.
        /// </summary>
        internal virtual void updateMana(int blockTime, int value, bool bonus)
        {
            if (value > 0 && mana == BattleConfig.MAX_MANA)
            {
                return;
            }
            if (mana == BattleConfig.MAX_MANA && value < 0)
            {
                mana += value;
                manaUpdateBlock = blockTime;
            }
            else
            {
                mana += value;
                mana = (mana >= BattleConfig.MAX_MANA) ? BattleConfig.MAX_MANA : mana;
                manaUpdateBlock = bonus ? manaUpdateBlock : blockTime;
            }

            // Every change that gets past the first check is logged with the resulting mana and
            // timer block.
            teamAction.addAction(new UpdateTeamMana(mana, manaUpdateBlock));
        }

        /// <summary>
        /// A unit keeps its current target while that target has HP and is within the unit's RANGE;
        /// only otherwise does HeroUnit.updateTarget search again.
        /// </summary>
        public virtual void updateTarget(int blockTime)
        {
            foreach (HeroUnit unit in aUnit)
            {
                if (unit.atkUnit != null && unit.atkUnit.getCurrentPoint(PointIndex.HP) > 0 && BattleMath.distance(unit.pos, unit.atkUnit.pos) <= unit.getPoint(PointIndex.RANGE))
                    continue;
                else
                    unit.updateTarget(blockTime);
            }
        }
    }
}
