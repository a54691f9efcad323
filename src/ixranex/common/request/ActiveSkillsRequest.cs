/*
 * Carries a request to fire a hero's skill: the hero id, the block it was made at and a float
 * parameter array. The constructor sets all three, and the properties can change them.
 */
namespace ixranex.common.request
{
    public class ActiveSkillsRequest
    {
        internal int idHero;
        internal int blockRequest;
        internal float[] @params;

        public ActiveSkillsRequest(int idHero, int blockRequest, float[] @params)
        {
            this.idHero = idHero;
            this.blockRequest = blockRequest;
            this.@params = @params;
        }

        public virtual int IdHero
        {
            get
            {
                return idHero;
            }
            set
            {
                this.idHero = value;
            }
        }

        public virtual int BlockRequest
        {
            get
            {
                return blockRequest;
            }
            set
            {
                this.blockRequest = value;
            }
        }

        /// <summary>
        /// Stores and returns the array itself, so this object and the caller share it.
        /// </summary>
        public virtual float[] Params
        {
            get
            {
                return @params;
            }
            set
            {
                this.@params = value;
            }
        }
    }
}
