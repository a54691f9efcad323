// Stand-in for the UnbiasedTime plugin (a clock that the device's time setting can't move): here the
// system clock plus an offset that a test may move forward.
using System;

public class UnbiasedTime {
	static UnbiasedTime instance;
	public TimeSpan offset = TimeSpan.Zero;

	public static UnbiasedTime Instance {
		get {
			if (instance == null) {
				instance = new UnbiasedTime ();
			}
			return instance;
		}
	}

	public DateTime Now () {
		return DateTime.Now + offset;
	}
}
