/*
 * Base for a battle unit with two stat arrays, base values in point and live values in
 * currentPoint, both indexed by PointIndex constants. initSkills fills a template unit.
 * shadowClone turns the template into a field unit through newInstance and init, which copies
 * stats, clones skills, files them by activation type in mSkills and logs the deploy. Each block
 * the team calls updateTarget and move, and beAttack lowers current HP, which
 * TeamBattle.removeDeadHero checks. Changes are logged in the unit's HeroAction.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using ixranex.common;
using ixranex.common.battleeffect;
using ixranex.common.config;
using ixranex.common.objects;
using ixranex.common.skills;
using ixranex.dependence;

namespace ixranex.common.units
{
    public abstract class HeroUnit : PointIndex
    {
        /// <summary>
        /// Status codes; alive() only tests for the first.
        /// </summary>
        public const int HERO_STATUS_ALIVE = 0;
        public const int HERO_STATUS_WAIT_REMOVE = 1;
        public const int HERO_STATUS_REMOVE = 2;

        /// <summary>
        /// Damage type codes; beAttack passes typeDamage on to the logged BeAttackAction.
        /// </summary>
        public const int TYPE_DAMAGE_PHYSICAL = 1;
        public const int TYPE_DAMAGE_MAGICAL = 2;
        public const int TYPE_DAMAGE_CRIT_PHYSICAL = 3;
        public const int TYPE_DAMAGE_CRIT_MAGICAL = 4;

        /// <summary>
        /// Matches the length of lockDirect, which init fills with BattleConfig.MinLastSkills.
        /// </summary>
        protected internal readonly int DIRECT_SIZE = 8;

        protected internal HeroAction heroAction;
        protected internal long[] lockDirect = new long[8];
        protected internal int lastDirect = 1;

        /// <summary>
        /// id is unique per battle and comes from RandomUtil.nextHeroId; heroId names the template,
        /// and TeamBattle.mUnit is keyed by it.
        /// </summary>
        internal int id;
        internal int heroId;
        internal int posIndex;
        internal int pointCall;
        /// <summary>
        /// Unit kind, compared in updateTarget with PointIndex.UNIT_AIR and UNIT_TOWER.
        /// </summary>
        internal int tunit;
        internal int level;
        internal int status;

        public Position pos;
        internal bool team1;
        internal SideBattle side;
        internal List<Position> path;
        internal Position targetPos;
        /// <summary>
        /// Defaults to 3; init raises it to the attack range when that is larger.
        /// </summary>
        internal float followRange = 3;
        /// <summary>
        /// Both are set by updateTarget. move heads for a living followUnit and stops while atkUnit
        /// has HP.
        /// </summary>
        public HeroUnit followUnit;
        public HeroUnit atkUnit;
        internal float atkRange;
        
        /// <summary>
        /// Base and live stats of the same size. getAnimationSpeed takes their ratio, and
        /// increaseHp caps live HP at the base value.
        /// </summary>
        internal float[] point = new float[POINT_SIZE];
        internal float[] currentPoint = new float[POINT_SIZE];
        /// <summary>
        /// Created in init, so it stays null on a template unit.
        /// </summary>
        internal List<AEffect> aEffect;

        internal Simulate simulate;
        public TeamBattle myTeam;
        public TeamBattle oppTeam;

        internal bool stun;
        internal bool silent;
        internal bool blockEffect;
        
        protected internal float sizeBody;
        protected internal float yOffset;
        /// <summary>
        /// move does nothing up to and including this block.
        /// </summary>
        protected internal long timeEndAnimation;

        internal List<SkillOutput> aSkillOutput = new List<SkillOutput>();

        /// <summary>
        /// All skills in slot order; init sets each SkillIndex from this order.
        /// </summary>
        internal List<HeroSkillBattle> aSkills = new List<HeroSkillBattle>();
        /// <summary>
        /// Skills grouped by activation type; init gives each key in ActiveRequire.SKILL_TYPE its
        /// own list.
        /// </summary>
        internal Dictionary<int?, List<HeroSkillBattle>> mSkills = new Dictionary<int?, List<HeroSkillBattle>>();
        /// <summary>
        /// After init, the interval skill with the lowest first point requirement.
        /// </summary>
        internal HeroSkillBattle normalSkill;

        internal HeroUnit summonUnit;
        internal string strLevelSkills;

        public HeroUnit()
        {
        }

        /// <summary>
        /// The subclass supplies a blank object through newInstance, and init copies this template
        /// into it, so the template itself never goes on the field.
        /// </summary>
        public virtual HeroUnit shadowClone(int id, int posIndex, float posX, float posY, bool team1, Simulate simulate)
        {
            HeroUnit tUnit = newInstance();
            tUnit.init(id, this, posIndex, posX, posY, team1, simulate);
            return tUnit;
        }

        /// <summary>
        /// Needs simulate to return both teams. Order matters: mSkills gets its lists before skills
        /// are filed, and point is copied before atkRange reads RANGE.
        /// </summary>
        public virtual void init(int id, HeroUnit hUnit, int posIndex, float posX, float posY, bool team1, Simulate simulate)
        {
            this.heroAction = new HeroAction(id);
            this.oppTeam = simulate.getTeam(!team1);
            this.myTeam = simulate.getTeam(team1);
            this.id = id;
            this.heroId = hUnit.HeroId;
            this.pos = new Position(posX, posY);
            this.team1 = team1;
            this.aEffect = new List<AEffect>();
            this.simulate = simulate;

            // Live stats start at full base values: a base HP of 500 gives 500 current HP.
            for (int i = 0; i < hUnit.point.Length; i++)
            {
                point[i] = hUnit.point[i];
                currentPoint[i] = hUnit.point[i];
            }

            foreach (int? i in ActiveRequire.SKILL_TYPE)
            {
                mSkills[i] = new List<HeroSkillBattle>();
            }
            foreach (HeroSkillBattle heroSkillBattle in hUnit.aSkills)
            {
                aSkills.Add((HeroSkillBattle)heroSkillBattle.clone());
            }

            for (int i = 0; i < aSkills.Count; i++)
            {
                HeroSkillBattle heroSkillBattle = aSkills[i];

                // A skill with a negative level stays in aSkills but gets no SkillIndex and no
                // mSkills entry.
                if (heroSkillBattle.Level < 0)
                {
                    continue;
                }
                heroSkillBattle.SkillIndex = i;
                // Interval skills are kept in descending order of Point[0]. A new skill goes
                // before the first one with an equal or lower value, so among equal values the
                // newest comes first. With values 5 and 2, a new 3 gives 5, 3, 2, and the last
                // one, 2, becomes normalSkill.
                if (heroSkillBattle.ActiveRequire.Type == ActiveRequire.RL_ATTACK_TIMEINTERVAL)
                {
                    List<HeroSkillBattle> list = mSkills[ActiveRequire.RL_ATTACK_TIMEINTERVAL];

                    bool added = false;
                    for (int j = 0; j < list.Count; j++)
                    {
                        var hsk = list[j];
                        if (heroSkillBattle.ActiveRequire.Point[0] >= hsk.ActiveRequire.Point[0])
                        {
                            added = true;
                            list.Insert(j, heroSkillBattle);
                            break;
                        }
                    }
                    if (!added)
                    {
                        list.Add(heroSkillBattle);
                    }
                    // This is reassigned each time a type 10 skill is added, and the earlier pick
                    // loses its NormalSkill flag, so only one skill ends up flagged.
                    if (normalSkill != null)
                        normalSkill.NormalSkill = false;
                    normalSkill = list[list.Count - 1];
                    normalSkill.NormalSkill = true;
                }
                else
                {
                    // RealType must be a key from SKILL_TYPE, otherwise the lookup throws.
                    mSkills[heroSkillBattle.ActiveRequire.RealType].Add(heroSkillBattle);
                }
            }

            // Each of the 8 entries starts at BattleConfig.MinLastSkills.
            for (int i = 0; i < lockDirect.Length; i++)
            {
                lockDirect[i] = BattleConfig.MinLastSkills;
            }

            float skillRange = 0;
            float skillStackRequire = 0;
            int skillStack = 0;
            // Only the first type 3 skill gets setLastSkillInfor(1, 0). Key 3 must exist in
            // mSkills, or this lookup throws.
            if (mSkills[3].Count > 0)
            {
                HeroSkillBattle heroSkillBattle = mSkills[3][0];
                heroSkillBattle.setLastSkillInfor(1, 0);
                skillStackRequire = heroSkillBattle.ActiveRequire.Point[0];
                skillStack = (int)heroSkillBattle.ActiveRequire.Value1;
                skillRange = heroSkillBattle.Range;
            }

            // atkRange takes the base RANGE stat, not the live one. RANGE 5 gives followRange 5,
            // while RANGE 1 leaves followRange at 3.
            this.atkRange = point[PointIndex.RANGE];
            this.followRange = atkRange < followRange ? followRange : atkRange;

            // The deploy record repeats current HP and carries the move-speed ratio, which is 1
            // here because the live stats equal the base ones.
            heroAction.addAction(new HeroSummonAction(id, heroId, currentPoint[PointIndex.HP], currentPoint[PointIndex.HP], getAnimationSpeed(PointIndex.MOVE_SPEED), pos.clone(), team1, HeroSummonAction.DEPLOY));
        }

        /// <summary>
        /// Ratio of live to base stat: base 2 and current 3 give 1.5. A base of 0 or below returns
        /// 1, so there is no division by zero.
        /// </summary>
        protected internal virtual float getAnimationSpeed(int index)
        {
            if (point[index] > 0)
                return currentPoint[index] / point[index];
            return 1;
        }

        /// <summary>
        /// Returns false without moving while animating or while the attack target has HP.
        /// Otherwise the unit steps a fixed 0.02 toward a living followUnit, or else toward the
        /// enemy king, and logs the new position. The step does not depend on any stat.
        /// </summary>
        public virtual bool move(int blockTime)
        {
            if (blockTime <= timeEndAnimation)
            {
                return false;
            }

            if (atkUnit != null && atkUnit.getCurrentPoint(PointIndex.HP) > 0)
            {
                return false;
            }

            // oppTeam.theKing must be set, because it is read even when followUnit is used.
            Position pos = oppTeam.theKing.pos;
            if (followUnit != null && followUnit.getCurrentPoint(PointIndex.HP) > 0)
            {
                pos = followUnit.pos;
            }
            float angle = BattleMath.getAngle(this.pos, pos);
            this.pos.x += 0.02f * BattleMath.cos(angle);
            this.pos.y += 0.02f * BattleMath.sin(angle);
            heroAction.addAction(new MoveAction(this.pos.clone()));
            return true;
        }

        /// <summary>
        /// Pairs each non-null skill with the level at the same index, so levelSkills must be at
        /// least as long as tmpSkills. Null slots are skipped, which moves later skills to lower
        /// indexes in aSkills.
        /// </summary>
        public virtual void initSkills(Skills[] tmpSkills, string strLevelSkills, int[] levelSkills)
        {
            this.strLevelSkills = strLevelSkills;
            for (int i = 0; i < tmpSkills.Length; i++)
            {
                if (tmpSkills[i] != null)
                {
                    aSkills.Add(new HeroSkillBattle(tmpSkills[i], levelSkills[i]));
                }
            }
        }

        public virtual string StrLevelSkills
        {
            get
            {
                return strLevelSkills;
            }
            set
            {
                this.strLevelSkills = value;
            }
        }


        /// <summary>
        /// Clears only this unit's log; stats and targets carry over.
        /// </summary>
        public virtual void resetState()
        {
            heroAction.aAction.Clear();
        }

        /// <summary>
        /// Each subclass decides the position through findTargetPos.
        /// </summary>
        public virtual void updateBattleInfor()
        {
            targetPos = findTargetPos();
        }

        protected internal abstract Position findTargetPos();

        public abstract HeroUnit newInstance();

        public virtual HeroAction HeroAction
        {
            get
            {
                return heroAction;
            }
            set
            {
                this.heroAction = value;
            }
        }

        /// <summary>
        /// Slot 0 counts as the normal skill and slot 1 as the active skill; subclasses can
        /// override both tests.
        /// </summary>
        protected internal virtual bool isNormalSkill(int index)
        {
            return index == 0;
        }

        protected internal virtual bool isActiveSkill(int index)
        {
            return index == 1;
        }

        /// <summary>
        /// Gets and sets the array itself; assigning replaces all live stats at once.
        /// </summary>
        public virtual float[] CurrentPoint
        {
            get
            {
                return currentPoint;
            }
            set
            {
                this.currentPoint = value;
            }
        }

        /// <summary>
        /// Linear search; null entries never match, because comparing a null int? with a value is
        /// false.
        /// </summary>
        public virtual bool containInt(IList<int?> arr, int value)
        {
            foreach (int? i in arr)
            {
                if (i == value)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Indexes aSkills directly; an index past the end throws.
        /// </summary>
        public virtual HeroSkillBattle getSkills(int index)
        {
            return aSkills[index];
        }

        public virtual float getCurrentPoint(int index)
        {
            return currentPoint[index];
        }

        public virtual int Id
        {
            get
            {
                return this.id;
            }
            set
            {
                this.id = value;
            }
        }

        public virtual int HeroId
        {
            get
            {
                return this.heroId;
            }
            set
            {
                this.heroId = value;
            }
        }

        public virtual int PointCall
        {
            get
            {
                return this.pointCall;
            }
            set
            {
                this.pointCall = value;
            }
        }

        public virtual float SizeBody
        {
            get
            {
                return this.sizeBody;
            }
            set
            {
                this.sizeBody = value;
            }
        }

        /// <summary>
        /// Returns the array itself. Changes made through it or setPoint alter base stats, which
        /// shadowClone copies into units made later.
        /// </summary>
        public virtual float[] Point
        {
            get
            {
                return this.point;
            }
            set
            {
                this.point = value;
            }
        }

        public virtual float getPoint(int index)
        {
            return point[index];
        }

        public virtual void setPoint(int index, float value)
        {
            this.point[index] = value;
        }

        public virtual bool Team1
        {
            get
            {
                return this.team1;
            }
            set
            {
                this.team1 = value;
            }
        }

        public virtual float getyOffset()
        {
            return yOffset;
        }

        public virtual void setyOffset(float yOffset)
        {
            this.yOffset = yOffset;
        }

        public virtual int Level
        {
            get
            {
                return this.level;
            }
            set
            {
                this.level = value;
            }
        }

        public virtual HeroAction Action
        {
            get
            {
                return this.heroAction;
            }
        }

        public virtual int Tunit
        {
            get
            {
                return tunit;
            }
            set
            {
                this.tunit = value;
            }
        }

        public virtual int Status
        {
            get
            {
                return this.status;
            }
            set
            {
                this.status = value;
            }
        }

        public virtual long TimeEndAnimation
        {
            get
            {
                return timeEndAnimation;
            }
        }

        /// <summary>
        /// Only status counts, not HP; beAttack checks this, while TeamBattle checks HP.
        /// </summary>
        public virtual bool alive()
        {
            return status == HERO_STATUS_ALIVE;
        }

        /// <summary>
        /// TeamBattle calls checkBattleEffect, beSpecialEffect, beBuff and checkHeroOutputSkill,
        /// which all do nothing in this class.
        /// </summary>
        public virtual void checkBattleEffect(bool forceRemove, int blockTime)
        {
        }

        public virtual void beSpecialEffect(SkillOutput skillOutput, SkillEffect effect, int blockTime, float[] @params)
        {
        }

        public virtual void beBuff(int pointIndex, float value, int endBlock, bool add, int hitPrefab)
        {
        }

        public virtual void checkHeroOutputSkill(int blockTime)
        {
        }

        public virtual void debug(String msg)
        {
        }

        public virtual HeroUnit SummonUnit
        {
            get
            {
                return summonUnit;
            }
            set
            {
                summonUnit = value;
            }
        }

        /// <summary>
        /// The damage argument is ignored. Damage is recomputed from the attacker's current stat 4 when
        /// this hero's id is 1, and from its stat 3 otherwise. HP is clamped at 0.
        /// </summary>
        public virtual void beAttack(HeroUnit atkHero, int skillIndex, float damage, int typeDamage, float[] bloodSteal, int hitPrefab, int blockTime)
        {
            if (this.alive())
            {
                damage = heroId == 1 ? atkHero.getCurrentPoint(PointIndex.DAMAGE_KING) : atkHero.getCurrentPoint(PointIndex.DAMAGE_UNIT);
                // HP 30 hit for 50 ends at 0, and the team removes the unit at its next
                // removeDeadHero.
                this.currentPoint[PointIndex.HP] = currentPoint[PointIndex.HP] > damage ? currentPoint[PointIndex.HP] - damage : 0;
                // Logs the HP after the hit and the damage computed here.
                this.heroAction.addAction(new BeAttackAction(this.currentPoint[PointIndex.HP], damage, false, typeDamage, hitPrefab));
            }
        }

        /// <summary>
        /// Heals up to the base HP: 80 of 100 plus 30 gives 100, but the log records the full 30
        /// requested. A negative value lowers HP with no floor.
        /// </summary>
        public virtual void increaseHp(float value)
        {
            currentPoint[PointIndex.HP] = currentPoint[PointIndex.HP] + value > point[PointIndex.HP] ? point[PointIndex.HP]
                : currentPoint[PointIndex.HP] + value;
            heroAction.addAction(new BuffPointAction(PointIndex.HP, point[PointIndex.HP], currentPoint[PointIndex.HP], value, 0, false));
        }

        /// <summary>
        /// Empty hook; TeamBattle passes every skill trigger through this method.
        /// </summary>
        public virtual void doSkill(int activeType, int blockTime, float[] @params)
        {
        }

        internal virtual void addMana(float value)
        {
        }

        /// <summary>
        /// Stat 6 picks which targets
        /// count: 1 means any unit, 2 means any unit whose Tunit is not 2, and 3 means only units
        /// whose Tunit is 3.
        /// </summary>
        public virtual void updateTarget(int blockTime)
        {
            // Keeps the nearest matching enemy that still has HP. The starting cutoff of 1000
            // excludes enemies that far or farther, and on a tie the first one found is kept.
            List<HeroUnit> enemyUnits = oppTeam.getaUnit();
            HeroUnit heroUnit = null;
            float nearestDistance = 1000f;
            foreach (HeroUnit h in enemyUnits)
            {
                if (h.getCurrentPoint(PointIndex.HP) > 0)
                {
                    if (point[PointIndex.TARGET] == PointIndex.TARGET_ALL
                        || (point[PointIndex.TARGET] == PointIndex.TARGET_GROUND && h.Tunit != PointIndex.UNIT_AIR)
                        || (point[PointIndex.TARGET] == PointIndex.TARGET_TOWER && h.Tunit == PointIndex.UNIT_TOWER))
                    {
                        float tmpDistance = BattleMath.distance(h.pos, pos);
                        if (tmpDistance < nearestDistance)
                        {
                            nearestDistance = tmpDistance;
                            heroUnit = h;
                        }
                    }
                }
            }

            // One search feeds both ranges. With the nearest enemy at 4, atkRange 2 and
            // followRange 5, the unit follows that enemy but has no attack target. With no match,
            // heroUnit is null and both are cleared.
            atkUnit = atkRange >= nearestDistance ? heroUnit : null;
            followUnit = followRange >= nearestDistance ? heroUnit : null;
        }
    }
}
