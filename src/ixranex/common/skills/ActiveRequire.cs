namespace ixranex.common.skills
{
	/// <summary>
	/// When a skill fires: its trigger type, two values and the trigger's arguments. For the attack
	/// interval trigger Point[0] is the interval in blocks; for an active skill Point[0] is the stack it
	/// needs and Value1 the stack it has.
	/// </summary>
	public class ActiveRequire
	{
		public const int RL_ATTACK_TIMEINTERVAL = 10;
		public const int RL_ATTACK_TIMEINTERVAL_BEATTACK = 11;

		/// <summary>
		/// Every trigger a unit keeps a skill list for: 1 summon, 3 active (asked for), the attack intervals.
		/// </summary>
		public static readonly int?[] SKILL_TYPE = { 1, 3, RL_ATTACK_TIMEINTERVAL, RL_ATTACK_TIMEINTERVAL_BEATTACK };

		internal int type;
		internal float value1;
		internal float[] point;

		public ActiveRequire(int type, float value1, float value2, float[] point)
		{
			this.type = type;
			this.value1 = value1;
			this.point = point;
		}

		public virtual int Type
		{
			get
			{
				return type;
			}
		}

		/// <summary>
		/// The trigger list the skill is filed under; the same code as Type.
		/// </summary>
		public virtual int RealType
		{
			get
			{
				return type;
			}
		}

		public virtual float[] Point
		{
			get
			{
				return point;
			}
		}

		public virtual float Value1
		{
			get
			{
				return value1;
			}
		}
	}
}
