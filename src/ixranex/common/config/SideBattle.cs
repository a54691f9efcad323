namespace ixranex.common.config
{
	/// <summary>
	/// The side of the field a unit fights on. Units hold one but nothing reads it.
	/// </summary>
	public class SideBattle
	{
	}
}
