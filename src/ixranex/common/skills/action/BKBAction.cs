/*
 * Action record holding an int? duration array; the field is internal, and the property returns
 * the same array, not a copy.
 */
namespace ixranex.common.skills.action
{
    public class BKBAction : DefaultAction
    {
        internal int?[] duration;

        public BKBAction(int actionId, int?[] duration) : base(actionId)
        {
            this.duration = duration;
        }

        public virtual int?[] Duration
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
    }
}
