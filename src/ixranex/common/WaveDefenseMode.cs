/*
 * Wave-defense battle mode holding a wave counter that starts at 0, waveData and lastGen; validate
 * returns 0 and endbattle returns false.
 */
using System.Collections.Generic;
using ixranex.common.data;

namespace ixranex.common
{
    public class WaveDefenseMode : DefaultMode
    {
        internal int currentWave;
        internal WaveData waveData;
        internal long lastGen;
        public WaveDefenseMode(int wave, List<int?> listHero)
        {
            currentWave = 0;
        }

        public override int validate()
        {
            return 0;
        }

        public override bool endbattle()
        {
            return false;
        }
    }
}
