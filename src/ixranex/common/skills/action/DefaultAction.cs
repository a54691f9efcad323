/*
 * Base for skill action records: it stores only an action id, and its constants name the action
 * ids, an aura value and the two percent types.
 */
namespace ixranex.common.skills.action
{
    public class DefaultAction
    {

        /// <summary>
        /// Action ids 0 to 15, one for each kind of action.
        /// </summary>
        public const int Non_Action = 0;
        public const int Attack = 1;
        public const int AtkByPercent = 2;
        public const int Suicide = 3;
        public const int SuicideByPercent = 4;
        public const int Reduce = 5;
        public const int ReduceByPercent = 6;
        public const int Buff = 7;
        public const int BuffByPercent = 8;
        public const int Invisible = 9;
        public const int Summon = 10;
        public const int Push = 11;
        public const int Pull = 12;
        public const int Blink = 13;
        public const int BlackKingBar = 14;
        public const int Stun = 15;

        public const int AURA = 1;

        /// <summary>
        /// Both constants are plain ints, matching the int typePercent fields in the percent
        /// actions.
        /// </summary>
        public const int TYPE_PERCENT_ME = 1;
        public const int TYPE_PERCENT_TARGET = 2;
        private int actionId;

        /// <summary>
        /// Leaves actionId at 0, the value named Non_Action.
        /// </summary>
        public DefaultAction()
        {
        }

        public DefaultAction(int actionId)
        {
            this.actionId = actionId;
        }

        public virtual int ActionId
        {
            get
            {
                return actionId;
            }
            set
            {
                this.actionId = value;
            }
        }
    }
}
