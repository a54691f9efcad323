using ixranex.common.units;

namespace ixranex.common.skills
{
	/// <summary>
	/// A skill as one unit has it: the skill, its level, its place in the unit's list and the block
	/// it was last cast in.
	/// </summary>
	public class HeroSkillBattle
	{
		internal Skills skill;
		internal int level;
		internal int skillIndex;
		internal bool normalSkill;
		internal float speed = 1;
		internal int lastSkillBlock;

		public HeroSkillBattle(Skills skill, int level)
		{
			this.skill = skill;
			this.level = level;
		}

		/// <summary>
		/// A copy for a new unit; the skill definition stays shared.
		/// </summary>
		public virtual object clone()
		{
			return MemberwiseClone();
		}

		/// <summary>
		/// Nothing fires while the unit's animation runs (blockTime up to timeEndAnimation). An attack
		/// interval skill needs a living attack target and Point[0] blocks since its last cast; the other
		/// triggers fire whenever they are asked.
		/// </summary>
		public virtual bool canSkill(HeroUnit unit, int blockTime, long timeEndAnimation)
		{
			if (blockTime <= timeEndAnimation)
			{
				return false;
			}
			if (ActiveRequire.Type == ActiveRequire.RL_ATTACK_TIMEINTERVAL)
			{
				return unit.atkUnit != null && unit.atkUnit.getCurrentPoint(PointIndex.HP) > 0
					&& blockTime - lastSkillBlock >= ActiveRequire.Point[0];
			}
			return true;
		}

		/// <summary>
		/// Marks the block of the last cast; the count is not kept.
		/// </summary>
		public virtual void setLastSkillInfor(int block, int count)
		{
			this.lastSkillBlock = block;
		}

		public virtual Skills Skill
		{
			get
			{
				return skill;
			}
		}

		public virtual int Level
		{
			get
			{
				return level;
			}
		}

		public virtual int SkillIndex
		{
			get
			{
				return skillIndex;
			}
			set
			{
				this.skillIndex = value;
			}
		}

		public virtual bool NormalSkill
		{
			set
			{
				this.normalSkill = value;
			}
		}

		public virtual float Speed
		{
			get
			{
				return speed;
			}
			set
			{
				this.speed = value;
			}
		}

		public virtual ActiveRequire ActiveRequire
		{
			get
			{
				return skill.activeRequire;
			}
		}

		public virtual float Range
		{
			get
			{
				return skill.range;
			}
		}

		public virtual SkillTarget Target
		{
			get
			{
				return skill.target;
			}
		}

		public virtual int AnimationIndex
		{
			get
			{
				return skill.animationIndex;
			}
		}

		public virtual System.Collections.Generic.List<PointRequire> PointRequire
		{
			get
			{
				return skill.pointRequire;
			}
		}
	}
}
