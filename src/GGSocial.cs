using UnityEngine;
using System;
using GooglePlayGames;
using GooglePlayGames.BasicApi;

/// <summary>
/// Google Play Games sign-in and leaderboard upload.
/// </summary>
public class GGSocial {
	static System.Action<bool> xm;

	public static bool login=false;
	public static void loginUser(ADownload handler){
		// After a failed sign-in login stays false, so a later call tries again.
		if (!login) {
			Debug.Log("call login ");
			PlayGamesClientConfiguration config = new

				PlayGamesClientConfiguration.Builder().EnableSavedGames().RequireGooglePlus()
				// Builds the configuration.
				.Build();
			PlayGamesPlatform.InitializeInstance (config);
			PlayGamesPlatform.DebugLogEnabled = true;
			// Initialize and activate the platform (required)
			PlayGamesPlatform.Activate ();
			Social.localUser.Authenticate ((bool success) => {
				Debug.Log("call login"+success);
				login=success;
			});
			

		}
			


	}
	/// <summary>
	/// The score sent is the running total kept in PlayerPrefs plus mScore; it is saved before the
	/// report goes out, so a second push before the callback adds to it.
	/// </summary>
	public static void pushScore( int mScore,ADownload handler){
		if(login){
			int pushScore=PlayerPrefs.GetInt("pushScore",0);
			pushScore+=mScore;
			//save
			PlayerPrefs.SetInt("pushScore",pushScore);
			PlayGamesPlatform.Instance.ReportScore(pushScore,
				"YOUR_LEADERBOARD_ID", (bool success) => {
				// handle success or failure
				Debug.Log((success)?"Reported score successfully":"Failed to report score");
				});
		}
	}
}	
