/*
 * Action record for a pull: an effect duration, an int aura code, radius and newDistance, all set
 * in the constructor and exposed through virtual properties.
 */
namespace ixranex.common.skills.action
{
    public class PullAction : DefaultAction
    {
        private int durationEffect;
        /// <summary>
        /// An int, not a bool as in the attack and buff actions; DefaultAction.AURA names the value
        /// 1.
        /// </summary>
        private int aura;
        private float radius;
        private float newDistance;

        /// <summary>
        /// Argument order is durationEffect, aura, radius, newDistance; radius and newDistance are
        /// both floats, so a swapped call still compiles.
        /// </summary>
        public PullAction(int actionId, int durationEffect, int aura, float radius, float newDistance) : base(actionId)
        {
            this.durationEffect = durationEffect;
            this.aura = aura;
            this.radius = radius;
            this.newDistance = newDistance;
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


        public virtual float NewDistance
        {
            get
            {
                return newDistance;
            }
            set
            {
                this.newDistance = value;
            }
        }
    }
}
