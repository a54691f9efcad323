/// <summary>
/// Air unit.
/// </summary>
namespace ixranex.common.units
{
	public class AirUnit:HeroUnit
	{
		public AirUnit():base()
		{
		}
		
		/// <summary>
		/// Runs the base movement step but returns false whatever the base reports.
		/// </summary>
		public override bool move(int blockTime)
		{
			if (base.move(blockTime))
			{
			}
			return false;
		}
		
		
		/// <summary>
		/// Gives no target position.
		/// </summary>
		protected internal override Position findTargetPos()
		{
			return null;
		}
		
		public override HeroUnit newInstance()
		{
			return new AirUnit();
		}
	}
}
