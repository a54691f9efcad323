/*
 * Action record for a summon: a hero id, a level and sLevel, the last reached through getsLevel
 * and setsLevel rather than a property.
 */
namespace ixranex.common.skills.action
{
    public class SummonAction : DefaultAction
    {
        /// <summary>
        /// Internal fields, so code in the same assembly can also read and write them directly.
        /// </summary>
        internal int heroId;
        internal int level;
        internal int sLevel;

        /// <summary>
        /// level and sLevel are separate ints; nothing here ties one to the other.
        /// </summary>
        public SummonAction(int actionId, int heroId, int level, int sLevel) : base(actionId)
        {
            this.heroId = heroId;
            this.level = level;
            this.sLevel = sLevel;
        }

        public virtual int HeroId
        {
            get
            {
                return heroId;
            }
            set
            {
                this.heroId = value;
            }
        }


        public virtual int Level
        {
            get
            {
                return level;
            }
            set
            {
                this.level = value;
            }
        }
        public virtual int getsLevel()
        {
            return sLevel;
        }

        public virtual void setsLevel(int sLevel)
        {
            this.sLevel = sLevel;
        }
    }
}
