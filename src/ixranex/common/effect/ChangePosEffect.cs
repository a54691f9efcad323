/*
 * Effect record that adds durationEffect, speed and angle to DefaultEffect's name, skill, type,
 * start and duration.
 */
namespace ixranex.common.effect
{
    public class ChangePosEffect : DefaultEffect
    {
        /// <summary>
        /// Kept apart from the inherited Duration; the two can hold different values.
        /// </summary>
        private int durationEffect;
        private float speed;
        private float angle;

        /// <summary>
        /// speed arrives as float? and is unwrapped with .Value, so a null speed throws
        /// InvalidOperationException and no object is created.
        /// </summary>
        public ChangePosEffect(string effectName, int skillId, int typeEffect, long start, int duration, int durationEffect, float? speed, float angle) : base(effectName, skillId, typeEffect, start, duration)
        {
            this.angle = angle;
            this.durationEffect = durationEffect;
            this.speed = speed.Value;
        }

        public virtual int DurationEffect
        {
            get
            {
                return durationEffect;
            }
            set
            {
                this.durationEffect = value;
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


        public virtual float Angle
        {
            get
            {
                return angle;
            }
            set
            {
                this.angle = value;
            }
        }
    }
}
