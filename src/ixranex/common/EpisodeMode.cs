/*
 * Offline episode mode that builds its Simulate around itself and decides the outcome from king HP
 * and elapsed blocks.
 */
using ixranex.common;
using ixranex.common.units;

namespace ixranex.common {
	/// <summary>
	/// Episode mode.
	/// </summary>
	public class EpisodeMode:DefaultMode {

		public EpisodeMode () : base ()
		{
			mode = Constant.MODE_OFFLINE_EPISODE;
			simulate = new Simulate (this);
		}
		
		public override bool endbattle ()
		{
			// Checks run in order, so if both kings reach 0 HP together the left side loses.
			if (simulate.Team1.theKing.getCurrentPoint(PointIndex.HP) == 0)
			{
				result = Constant.LEFT_LOSE;
			}
			else if (simulate.Team2.theKing.getCurrentPoint(PointIndex.HP) == 0)
			{
				result = Constant.LEFT_WIN;
			}
			else if (simulate.BlockTime >= BattleConfig.BattleTime)
			{
				result = Constant.DRAW;
			}
			return result >= 0;
		}
	}
}
