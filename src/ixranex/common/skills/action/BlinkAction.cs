/*
 * Action record holding a float? distance array, kept and returned by reference, so its entries
 * may be null.
 */
namespace ixranex.common.skills.action
{
    public class BlinkAction : DefaultAction
    {
        private float?[] distance;

        public BlinkAction(int actionId, float?[] distance) : base(actionId)
        {
            this.distance = distance;
        }

        public virtual float?[] Distance
        {
            get
            {
                return distance;
            }
            set
            {
                this.distance = value;
            }
        }
    }
}
