namespace ixranex.common
{
	/// <summary>
	/// Mode and result codes. A result is seen from the left side (team 1).
	/// </summary>
	public class Constant
	{
		public const int MODE_OFFLINE_EPISODE = DefaultMode.MODE_EPISODE;

		public const int LEFT_LOSE = 0;
		public const int LEFT_WIN = 1;
		public const int DRAW = 2;
	}
}
