/*
 * A free-gift panel offering three missions that pay diamonds: Facebook login, inviting friends
 * and watching a rewarded video. init builds one cell per mission, and each cell reports clicks to
 * IClickCB, which dispatches by mission id. Invite and video results arrive in IInviteCB and
 * HandleShowResult, which pay out, save and start that mission's countdown. init must run before
 * any click, because it creates fbUtilities.
 */
using UnityEngine;
using weldarel.util;
using weldarel.model;
using SimpleJSON;
using Facebook.Unity;
using UnityEngine.UI;
using UnityEngine.Advertisements;
public class PanelFreeGift : ADownload {

	public const int MISSION_LOGIN_FB = 0;
	public const int MISSION_INVITE = 1;
	public const int MISSION_VIDEO = 2;

	private static readonly int[] MISSIONS = { MISSION_LOGIN_FB, MISSION_INVITE, MISSION_VIDEO };

	private FBUtilities fbUtilities;

	public GameObject lGoup;
	public PanelFreeGift ()
	{
	}

	public void init(){
		Object prefab = Util.createPrefab ("Prefabs/Panel/CellFreeGift");
		foreach (int id in MISSIONS) {
			GameObject obj = (GameObject)Instantiate (prefab);
			obj.transform.SetParent (lGoup.transform);
			obj.transform.localScale = Vector3.one;
			obj.GetComponent<CellFreeGift> ().fillData (id, IClickCB);
		}
		fbUtilities = new FBUtilities ();
	}

	private void IClickCB(object data){
		int id = (int)data;
		switch (id) {
		case MISSION_INVITE:
			// Invites and videos are offered only once that mission's countdown has reached zero.
			if (MiniModel.Instance.missionInvite.getTime () <= 0) {
				fbUtilities.DoAppRequestFB ("Let's play this game together!", fbUtilities.friends, null, null, 10, string.Empty, "Kingdom Reborn", IInviteCB);
			}
			break;
		case MISSION_LOGIN_FB:

			fbUtilities.DoInitFB ((object input) => {
				// In the init callback the flag is cleared and every cell is refilled, so the
				// cells redraw with the new mission state before the 50 diamonds are saved.
				MiniModel.Instance.DoMissionLoginFB = false;
				foreach (Transform child in lGoup.transform) {
					CellFreeGift cell = child.GetComponent<CellFreeGift> ();
					cell.fillData (cell.id, IClickCB);
				}
				UserModel.diamon += 50;
				UserModel.saveData ();
			});
			break;
		case MISSION_VIDEO:
			if (MiniModel.Instance.missionVideo.getTime () <= 0) {
				if (!Util.CheckForInternetConnection()) {
					toastMsg ("Your device is not connected! Connect to a network and try again!", 2f);
				} else if (Advertisement.IsReady ("rewardedVideo")) {
					var options = new ShowOptions { resultCallback = HandleShowResult };
					Advertisement.Show ("rewardedVideo", options);
				}else{
					toastMsg ("Advertisement is not ready to be shown!", 2f);
				}

			}
			break;
		}
	}

	void IInviteCB (IAppRequestResult result){
		if (result.Cancelled || !string.IsNullOrEmpty (result.Error)) {
			toastMsg("Invite Error: " + result.Error, 1);
		}else{
			JSONNode json = JSON.Parse (result.RawResult);
			// The response's "to" field lists the invited ids separated by commas, so "a,b,c"
			// counts as three invites.
			string to = json["to"].Value;
			string[] friends = to.Split (new char[]{ ',' });
			MiniModel.Instance.missionInvite.increaseNumInvite (friends.Length, false);
			// Once the running count reaches MissionInvite.MIN_INVITE, the reward is paid and the
			// countdown restarts from the current unbiased time.
			if (MiniModel.Instance.missionInvite.getNumInvite () >= MissionInvite.MIN_INVITE) {
				UserModel.diamon += MissionInvite.GOLD;
				UserModel.saveData ();
				MiniModel.Instance.missionInvite.increaseNumInvite (0, true);
				MiniModel.Instance.missionInvite.setTime (MissionInvite.COUNT_DOWN);
				MiniModel.Instance.missionInvite.lastTicks = UnbiasedTime.Instance.Now ().Ticks;
			}
		}
	}
	void HandleShowResult (ShowResult result)
	{
		switch (result)
		{
		case ShowResult.Finished:
			UserModel.diamon += MissionVideo.GOLD;
			UserModel.saveData ();
			MiniModel.Instance.missionVideo.setTime (MissionVideo.COUNT_DOWN);
			MiniModel.Instance.missionVideo.lastTicks = UnbiasedTime.Instance.Now ().Ticks;
			break;
		case ShowResult.Skipped:
			toastMsg ("The ad was skipped before reaching the end.", 1);
			break;
		case ShowResult.Failed:
			toastMsg ("The ad failed to be shown.", 1);
			break;
		}
	}

	public void onClose(){
		Destroy (gameObject);
	}

	public void OnBeginDrag(){
		CancelDragIfFits();
	}

	void CancelDragIfFits(){
		// Vertical scrolling stays on only while the content is taller than the viewport: 400 of
		// content in a 600 viewport turns it off.
		lGoup.GetComponentInParent<ScrollRect>().vertical = lGoup.GetComponentInParent<ScrollRect>().content.rect.height > lGoup.GetComponentInParent<ScrollRect>().viewport.rect.height ? true:false;
	}
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
