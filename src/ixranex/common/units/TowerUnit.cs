/*
 * A stationary unit: its move step returns false and it has no target position. The full
 * constructor sets id, hero id, position and side, then records a summon action at once, so the
 * tower is in the action log from creation.
 */
using ixranex.common;
using ixranex.common.objects;

namespace ixranex.common.units
{
	public class TowerUnit:HeroUnit
	{
		public TowerUnit()
		{
		}
		
		public TowerUnit(int id, int heroId, int posIndex, float posX, float posY, bool team1)
		{
			heroAction = new HeroAction(id);
			this.id = id;
			this.heroId = heroId;
			this.pos = new Position(posX, posY);
			this.team1 = team1;
			
			heroAction.addAction(new HeroSummonAction(id, heroId, 500, 500, 0,
                                      pos.clone(), team1,
                                      HeroSummonAction.SUMMON));
			
		}
		
		public override bool move(int blockTime)
		{
			return false;
		}
		
		protected internal override Position findTargetPos()
		{
			
			return null;
		}
		
		public override HeroUnit newInstance()
		{
			return new TowerUnit();
		}
		
	}
}
