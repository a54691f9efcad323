/*
 * Keeps free-gift mission progress in PlayerPrefs behind a lazily created singleton. MiniModel
 * holds one MissionInvite, one MissionVideo and a flag for the Facebook-login mission. Every
 * setter and counter change writes its key and calls PlayerPrefs.Save at once, and every getter
 * reads the stored value, so the mission objects hold no per-instance data. Remaining cooldowns
 * and tick marks are longs stored as strings, because PlayerPrefs holds only int, float and
 * string.
 */
using UnityEngine;
namespace weldarel.model{
	public class MiniModel {
		static MiniModel instance;
		public MissionInvite missionInvite;
		public MissionVideo missionVideo;
		public MiniModel() {
			missionInvite = new MissionInvite ();
			missionVideo = new MissionVideo ();
		}

		public static MiniModel Instance {
			get {
				if (instance == null) {
					instance = new MiniModel ();
				}
				return instance;
			}
		}

		public bool DoMissionLoginFB {
			get {
				// A missing key reads as 1, so the login mission counts as pending until something
				// sets this to false.
				int tmp = PlayerPrefs.GetInt ("DoMissionLoginFB",1);
				return (tmp==1)?true:false;
			}
			set {
				int tmp = (value == true) ? 1 : 0;
				PlayerPrefs.SetInt ("DoMissionLoginFB", tmp);
				PlayerPrefs.Save ();
			}
		}
	}

	public class MissionInvite {
		public static readonly int MIN_INVITE = 10;
		public static readonly long COUNT_DOWN = 43199;
		public static readonly int GOLD = 40;
		public MissionInvite() {
		}
		public int getNumInvite () {
			return PlayerPrefs.GetInt ("MissionInvite#num",0);
		}

		public void increaseNumInvite (int value,bool reset = false) {
			// When reset is set, the count becomes 0 whatever value is. Otherwise value is added,
			// e.g. a stored 3 plus a value of 2 gives 5.
			int tmp = (reset==true)?0:getNumInvite () + value;
			PlayerPrefs.SetInt ("MissionInvite#num",tmp);
			PlayerPrefs.Save ();
		}

		public long getTime () {
			return long.Parse (PlayerPrefs.GetString ("MissionInvite#time","0"));
		}

		public void minusTime (long value) {
			// The result is clamped at zero so a large elapsed time ends the cooldown instead of
			// going negative, e.g. 100 minus 150 stores 0.
			long tmp = getTime () - value;
			if (tmp <= 0)
				tmp = 0;
			PlayerPrefs.SetString ("MissionInvite#time",tmp+"");
			PlayerPrefs.Save ();
		}

		public void setTime (long value) {
			PlayerPrefs.SetString ("MissionInvite#time",value+"");
			PlayerPrefs.Save ();
		}

		public long lastTicks{
			get {
				return long.Parse (PlayerPrefs.GetString ("MissionInvite#tick", "0"));
			}set {
				PlayerPrefs.SetString("MissionInvite#tick",value+"");
				PlayerPrefs.Save ();
			}
		}
	}

	public class MissionVideo {
		public static readonly long COUNT_DOWN = 43199;
		public static readonly int GOLD = 10;
		public MissionVideo() {
		}
		public long getTime () {
			return long.Parse (PlayerPrefs.GetString ("MissionVideo#time","0"));
		}

		public void minusTime (long value) {
			long tmp = getTime () - value;
			if (tmp <= 0)
				tmp = 0;
			PlayerPrefs.SetString ("MissionVideo#time",tmp+"");
			PlayerPrefs.Save ();
		}

		public void setTime (long value) {
			PlayerPrefs.SetString ("MissionVideo#time",value+"");
			PlayerPrefs.Save ();
		}

		public long lastTicks{
			get {
				return long.Parse (PlayerPrefs.GetString ("MissionVideo", "0"));
			}set {
				PlayerPrefs.SetString("MissionVideo",value+"");
				PlayerPrefs.Save ();
			}
		}
	}
}
