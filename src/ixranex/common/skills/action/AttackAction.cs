/*
 * Action record for a flat attack: point values, Duration and sDuration, damage type, radius, an
 * aura flag and bloodSteal, all set in the constructor and exposed through virtual accessors.
 */
namespace ixranex.common.skills.action
{
    public class AttackAction : DefaultAction
    {
        /// <summary>
        /// A float[] rather than float?[], so its entries cannot be null, unlike the base arrays of
        /// the percent actions.
        /// </summary>
        private float[] point;
        private int duration;
        private int sDuration;
        private int typeDamage;
        private float radius;
        private bool aura;
        private float bloodSteal;

        /// <summary>
        /// The point array is kept by reference, so changes the caller makes to it afterward are
        /// visible here.
        /// </summary>
        public AttackAction(int actionId, float[] point, int duration, int sDuration, int typeDamage, float radius, bool aura, float bloodSteal) : base(actionId)
        {
            this.point = point;
            this.duration = duration;
            this.sDuration = sDuration;
            this.typeDamage = typeDamage;
            this.radius = radius;
            this.aura = aura;
            this.bloodSteal = bloodSteal;
        }

        public virtual float[] Point
        {
            get
            {
                return point;
            }
            set
            {
                this.point = value;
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
        /// <summary>
        /// sDuration is reached through methods, not a property, and is separate from Duration.
        /// </summary>
        public virtual int getsDuration()
        {
            return sDuration;
        }

        public virtual void setsDuration(int sDuration)
        {
            this.sDuration = sDuration;
        }

        public virtual int TypeDamage
        {
            get
            {
                return typeDamage;
            }
            set
            {
                this.typeDamage = value;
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


        /// <summary>
        /// A bool flag, unlike the int aura of PullAction, PushAction and StunAction.
        /// </summary>
        public virtual bool Aura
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


        public virtual float BloodSteal
        {
            get
            {
                return bloodSteal;
            }
            set
            {
                this.bloodSteal = value;
            }
        }
    }
}
