/*
 * Action record for a push: an effect duration, an int aura code, radius and speed, exposed
 * through virtual properties.
 */
namespace ixranex.common.skills.action
{
    public class PushAction : DefaultAction
    {
        private int durationEffect;
        /// <summary>
        /// An int aura code; DefaultAction.AURA names 1, while the attack and buff actions use a
        /// bool.
        /// </summary>
        private int aura;
        private float radius;
        private float speed;

        /// <summary>
        /// radius comes before speed, and both are floats, so a swapped call still compiles.
        /// </summary>
        public PushAction(int actionId, int durationEffect, int aura, float radius, float speed) : base(actionId)
        {
            this.durationEffect = durationEffect;
            this.aura = aura;
            this.radius = radius;
            this.speed = speed;
        }

        /// <summary>
        /// DurationEffect is the only duration here; there is no sDuration.
        /// </summary>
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


        public virtual int Aura
        {
            get
            {
                return aura;
            }
            set
            {
                this.aura = value;
            }
        }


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
    }
}
