using System.Collections.Generic;
using ixranex.common.units;

namespace ixranex.common.skills
{
	/// <summary>
	/// One cast in flight. It waits Time.AddPrefab blocks for the strike (STEP_ADD_PREFAB), then
	/// Time.StartEffect blocks while its prefab flies (STEP_EFFECT); then the battle applies its effects.
	/// </summary>
	public class SkillOutput
	{
		public const int STEP_ADD_PREFAB = 0;
		public const int STEP_EFFECT = 1;

		internal HeroSkillBattle skill;
		internal HeroUnit fromHero;
		internal HeroUnit toHero;
		internal Position targetPos;
		internal float[] @params;
		internal int stepId = STEP_ADD_PREFAB;
		internal int nextBlockTime;

		public SkillOutput(HeroSkillBattle skill, HeroUnit fromHero, HeroUnit toHero, Position targetPos, int blockTime, float[] @params)
		{
			this.skill = skill;
			this.fromHero = fromHero;
			this.toHero = toHero;
			this.targetPos = targetPos;
			this.@params = @params;
			this.nextBlockTime = blockTime + Time.AddPrefab;
		}

		/// <summary>
		/// The strike: from here the effect lands Time.StartEffect blocks later.
		/// </summary>
		public virtual void initNextState()
		{
			stepId = STEP_EFFECT;
			nextBlockTime += Time.StartEffect;
		}

		/// <summary>
		/// The effect's value at the skill's level.
		/// </summary>
		public virtual float getEffectValue(SkillEffect effect)
		{
			return effect.Point[Level];
		}

		public virtual List<SkillEffect> getaEffect()
		{
			return skill.skill.getaEffect();
		}

		public virtual int NextBlockTime
		{
			get
			{
				return nextBlockTime;
			}
		}

		public virtual int StepId
		{
			get
			{
				return stepId;
			}
		}

		public virtual HeroUnit FromHero
		{
			get
			{
				return fromHero;
			}
		}

		public virtual HeroUnit ToHero
		{
			get
			{
				return toHero;
			}
		}

		public virtual Position TargetPos
		{
			get
			{
				return targetPos;
			}
		}

		public virtual float[] Params
		{
			get
			{
				return @params;
			}
		}

		public virtual int Level
		{
			get
			{
				return skill.Level;
			}
		}

		public virtual int SkillIndex
		{
			get
			{
				return skill.SkillIndex;
			}
		}

		public virtual TimeAnimation Time
		{
			get
			{
				return skill.skill.time;
			}
		}

		public virtual int AddPrefab
		{
			get
			{
				return skill.skill.addPrefab;
			}
		}

		public virtual int AnimationIndex
		{
			get
			{
				return skill.AnimationIndex;
			}
		}
	}
}
