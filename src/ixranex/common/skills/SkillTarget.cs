/*
 * Carries two int codes for the code that picks a skill's target: the side the skill aims at and
 * which hero it prefers there.
 */
namespace ixranex.common.skills
{
	/// <summary>
	/// Which side a skill aims at (Type) and whom it prefers there (TargetPrior).
	/// </summary>
	public class SkillTarget
	{
		public const int TARGET_ALLY = 2;

		public const int PRIOR_SELF_HERO = 1;
		public const int PRIOR_NEAREST_HERO = 2;
		public const int PRIOR_FAREST_HERO = 3;
		public const int PRIOR_MAX_ATTACK_RANGE_HERO = 4;
		public const int PRIOR_MAX_CURRENT_HP_HERO = 5;
		public const int PRIOR_MIN_CURRENT_HP_HERO = 6;
		public const int PRIOR_MIN_CURRENT_MANA_HERO = 7;
		public const int PRIOR_OTHER_1 = 8;

		internal int type;
		internal int targetPrior;

		/// <summary>
		/// Both codes are stored as given, with no check against the constants above, so any int
		/// passes through to Type and TargetPrior.
		/// </summary>
		public SkillTarget(int type, int targetPrior)
		{
			this.type = type;
			this.targetPrior = targetPrior;
		}

		public virtual int Type
		{
			get
			{
				return type;
			}
		}

		public virtual int TargetPrior
		{
			get
			{
				return targetPrior;
			}
		}
	}
}
