/*
 * Base effect record holding an effect name, owning skill id, a type code, start and duration, all
 * exposed through virtual properties that subclasses extend; the TYPE_ constants name effect-type
 * values.
 */
namespace ixranex.common.effect
{

    public class DefaultEffect
    {
        /// <summary>
        /// Effect-type codes; typeEffect holds one as a plain int, so nothing here rejects other
        /// values.
        /// </summary>
        public const int TYPE_DAMAGE = 1;
        public const int TYPE_DECREASE = 3;
        public const int TYPE_DECREASE_BY_PERCENT = 4;
        public const int TYPE_BUFF = 5;
        public const int TYPE_BUFF_BY_PERCENT = 6;
        public const int TYPE_INVISIBLE = 7;
        public const int TYPE_CHANGE_POS = 8;
        public const int TYPE_BKB = 9;
        public const int TYPE_STUN = 10;
        private string effectName;
        private int skillId;
        private int typeEffect;
        private long start;
        private int duration;

        /// <summary>
        /// duration is int? but is stored as int through .Value: a null duration throws
        /// InvalidOperationException, while an int passed by a subclass always converts.
        /// </summary>
        public DefaultEffect(string effectName, int skillId, int typeEffect, long start, int? duration)
        {
            this.effectName = effectName;
            this.skillId = skillId;
            this.typeEffect = typeEffect;
            this.start = start;
            this.duration = duration.Value;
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
        /// The setter accepts any int, including codes outside the TYPE_ list.
        /// </summary>
        public virtual int TypeEffect
        {
            get
            {
                return typeEffect;
            }
            set
            {
                this.typeEffect = value;
            }
        }


        /// <summary>
        /// Start is a long and Duration an int; both are kept without checks.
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
    }
}
