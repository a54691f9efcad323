namespace ixranex.common.units
{
	/// <summary>
	/// One hero placed on a map or in a wave. Map and wave data hold lists of them but nothing reads them.
	/// </summary>
	public class HeroMapData
	{
	}
}
