/*
 * Plain data record for an effect placed in a battle: ids, name, start, duration, position, radius
 * and direction, each read and written through a virtual property with no checks.
 */
using ixranex.common;

namespace ixranex.common.effect
{
    public class BattleEffect
    {
        private int effectId;
        private string effectName;
        private long start;
        private int duration;
        private float posX;
        private float radius;
        private float posY;
        /// <summary>
        /// Unlike the other fields these two are internal, so code in the same assembly can bypass
        /// the properties.
        /// </summary>
        internal int skillId;
        internal int direction;

        /// <summary>
        /// Argument order differs from field order: skillId and direction come second and third,
        /// and posY precedes radius, so positional calls are easy to swap.
        /// </summary>
        public BattleEffect(int effectId, int skillId, int direction, string effectName, long start, int duration, float posX, float posY, float radius)
        {
            this.effectId = effectId;
            this.effectName = effectName;
            this.start = start;
            this.duration = duration;
            this.posX = posX;
            this.posY = posY;
            this.radius = radius;
            this.skillId = skillId;
            this.direction = direction;
        }

        /// <summary>
        /// Virtual, so a subclass can override how the id is read or written.
        /// </summary>
        public virtual int EffectId
        {
            get
            {
                return effectId;
            }
            set
            {
                this.effectId = value;
            }
        }



        public virtual string EffectName
        {
            get
            {
                return effectName;
            }
            set
            {
                this.effectName = value;
            }
        }


        /// <summary>
        /// Start is a long while Duration is an int; this class fixes no unit for either.
        /// </summary>
        public virtual long Start
        {
            get
            {
                return start;
            }
            set
            {
                this.start = value;
            }
        }


        public virtual int Duration
        {
            get
            {
                return duration;
            }
            set
            {
                this.duration = value;
            }
        }


        public virtual float PosX
        {
            get
            {
                return posX;
            }
            set
            {
                this.posX = value;
            }
        }


        /// <summary>
        /// Radius is kept exactly as given, with no sign or minimum check.
        /// </summary>
        public virtual float Radius
        {
            get
            {
                return radius;
            }
            set
            {
                this.radius = value;
            }
        }


        public virtual float PosY
        {
            get
            {
                return posY;
            }
            set
            {
                this.posY = value;
            }
        }


        public virtual int SkillId
        {
            get
            {
                return skillId;
            }
            set
            {
                this.skillId = value;
            }
        }


        public virtual int Direction
        {
            get
            {
                return direction;
            }
            set
            {
                this.direction = value;
            }
        }
    }
}
