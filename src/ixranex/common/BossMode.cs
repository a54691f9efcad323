/*
 * Boss battle mode whose endbattle check always returns false.
 */
using ixranex.common;

namespace ixranex.common
{
    public class BossMode : DefaultMode
    {
        public BossMode(float revivePercent)
        {
            mode = MODE_BOSS;
            // Converts a percent to a fraction: for example, 25 becomes 0.25.
            reivePercent = revivePercent / 100;
            simulate = new Simulate(this);
        }

        public override bool endbattle()
        {
            return false;
        }
    }
}
