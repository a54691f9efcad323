/*
 * Action record for a stun: an int duration array, a radius and an int aura code.
 */
namespace ixranex.common.skills.action
{
    public class StunAction : DefaultAction
    {

        /// <summary>
        /// Internal, so code in the same assembly can change it without the property.
        /// </summary>
        internal int[] duration;
        private float radius;
        private int aura;

        /// <summary>
        /// The arguments take aura before radius, while the fields list radius first; the duration
        /// array is stored by reference.
        /// </summary>
        public StunAction(int actionId, int[] duration, int aura, float radius) : base(actionId)
        {
            this.duration = duration;
            this.aura = aura;
            this.radius = radius;
        }

        public virtual int[] Duration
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
    }
}
