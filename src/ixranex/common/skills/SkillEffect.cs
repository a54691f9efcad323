/*
 * One parsed skill effect: a type code plus arrays that GroundUnit indexes by skill level, such as
 * point and duration, an index list, life-steal values and an area description. The EFFECT_ and
 * SPECIAL_ groups share numbers, e.g. EFFECT_DAMAGE and SPECIAL_STUN are both 1, so what Type
 * means depends on which switch reads it.
 */
using ixranex.common.battleeffect;
using System;

using ixranex.dependence;
using ixranex.common.units;
using ixranex.common.objects;

namespace ixranex.common.skills
{
	[Serializable]
	public class SkillEffect
	{
		
		/// <summary>
		/// Names indexed by the SPECIAL_ codes.
		/// </summary>
		public static readonly String[] SPECIAL_NAME = { string.Empty, "STUN", "SILENT", "BLOCK_EFFECT", "REMOVE_EFFECT", "REVIVE", "SUMMON"};
		
		public const int EFFECT_DAMAGE = 1;
		public const int EFFECT_POINT = 2;
		public const int EFFECT_SPECIAL = 3;


		public const int SPECIAL_STUN = 1;
		public const int SPECIAL_SILENT = 2;
		public const int SPECIAL_BLOCK_EFFECT = 3;
		public const int SPECIAL_REMOVE_EFFECT = 4;
		public const int SPECIAL_REVIVE = 5;
		public const int SPECIAL_SUMMON = 6;
		
		public const int TARGET_ALL = 1;
		public const int TARGET_ALLY = 2; // ally
		public const int TARGET_ENEMY = 3; // enemy
		
		internal int effectId;
		internal int[] index;
		internal int type;
		internal float[] point;
		internal float[] bloodSteal;
		internal AreaEffect area;
		internal int[] duration;
		internal int hitPrefab;

		public virtual int Type
		{
			get
			{
				return type;
			}
			
			set
			{
				type = value;
			}
			
		}
		
		
		
		public virtual int[] Index
		{
			get
			{
				return index;
			}
			
			set
			{
				index = value;
			}
			
		}
		
		
		public virtual float[] Point
		{
			get
			{
				return point;
			}
			
			set
			{
				point = value;
			}
			
		}
		
		/// <summary>
		/// Area has no setter; it is only replaced through areaEffect.
		/// </summary>
		public virtual AreaEffect Area
		{
			get
			{
				return area;
			}
		}
		
		/// <summary>
		/// Builds the area from [flag, radius, target]: the flag counts only when exactly 1, and
		/// the target is truncated to an int. Example: [1, 2.5, 3] gives an area that applies,
		/// radius 2.5, target 3, matching TARGET_ENEMY. Fewer than three entries throws
		/// IndexOutOfRangeException.
		/// </summary>
		public virtual void areaEffect(float[] area)
		{
			this.area = new AreaEffect(this, area [0] == 1, area [1], (int)area [2]);
		}
		
		
		public virtual int EffectId
		{
			get
			{
				return effectId;
			}
			
			set
			{
				effectId = value;
			}
		}
		
		public virtual int HitPrefab
		{
			get
			{
				return hitPrefab;
			}
			
			set
			{
				hitPrefab = value;
			}
		}
		
		
		public virtual float[] BloodSteal
		{
			get
			{
				return bloodSteal;
			}

			set
			{
				bloodSteal = value;
			}
		}
		
		
		public virtual int[] Duration
		{
			get
			{
				return duration;
			}
			
			set
			{
				duration = value;
			}
			
		}
		
		[Serializable]
		public class AreaEffect
		{
			private readonly SkillEffect outerInstance;

			public AreaEffect(SkillEffect outerInstance, bool hasEffect, float radius, int target)
			{
				this.outerInstance = outerInstance;
				this.hasEffect = hasEffect;
				this.radius = radius;
				this.target = target;
			}
			
			public bool hasEffect;
			public float radius;
			public int target;
		}
	}
}
