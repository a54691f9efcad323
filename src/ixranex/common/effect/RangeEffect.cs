/*
 * Public-field record of two hero ids, an effect id, blockStart and blockEnd, a target point, a
 * float duration and a target code.
 */
namespace ixranex.common.effect
{
    public class RangeEffect
    {
        public int idHero;
        public int heroId;
        public int idHeroEffect;
        public int target;
        public long blockStart;
        public long blockEnd;
        public float duration;
        public float targetX;
        public float targetY;
        public float posX;
        public float posY;

        /// <summary>
        /// Sets every field except posX and posY, which stay 0 until assigned; targetX and targetY
        /// come before duration and target.
        /// </summary>
        public RangeEffect(int idHero, int heroId, int idHeroEffect, long blockStart, long blockEnd, float targetX, float targetY, float duration, int target)
        {
            this.idHero = idHero;
            this.heroId = heroId;
            this.idHeroEffect = idHeroEffect;
            this.blockStart = blockStart;
            this.blockEnd = blockEnd;
            this.targetX = targetX;
            this.targetY = targetY;
            this.duration = duration;
            this.target = target;
        }


    }
}
