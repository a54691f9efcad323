/*
 * Drives one row of a free-gift list. fillData binds the row to a mission id, sets its icon, label
 * and visibility, and stores the click callback. Update then calls showTime every frame. For the
 * invite and video missions, showTime reads the remaining cooldown from the MiniModel singleton,
 * deducts the time passed since the saved tick mark, and moves the mark forward. It then either
 * hides the button and shows a countdown, or shows the button with the reward text. onClick passes
 * the stored id back to the callback.
 */
using UnityEngine;
using UnityEngine.UI;
using weldarel.model;
using weldarel.util;
public class CellFreeGift : MonoBehaviour {
	public int id;
	public Sprite[] sprIcon;
	public Text txtName;
	public Text txtTime;
	public Text txtBtn;
	public Image imgIcon;
	public delegate void CallBack(System.Object data);
	CallBack mClickCB;

	public void fillData (int id,CallBack clickCB) {
		this.id = id;
		// The id is also an index into sprIcon, so every mission constant must be a valid index
		// into that array.
		imgIcon.sprite = sprIcon [id];
		switch (id) {
		case PanelFreeGift.MISSION_LOGIN_FB:
			txtName.text = "登录Facebook";
			txtBtn.text = "登录";
			txtTime.text = Util.StringColor("你将获得","#4f3d2a")+Util.StringColor("50金币", "yellow")+Util.StringColor("作为礼物","#4f3d2a");
			if (MiniModel.Instance.DoMissionLoginFB) {
				gameObject.SetActive (true);
			} else {
				gameObject.SetActive (false);
			}
			break;
		case PanelFreeGift.MISSION_INVITE:
			txtName.text = "Invite "+MissionInvite.MIN_INVITE+" friends";
			// The invite row is shown only when the Facebook-login mission is no longer pending,
			// which is the reverse of the login row above.
			if (MiniModel.Instance.DoMissionLoginFB) {
				gameObject.SetActive (false);
			} else {
				gameObject.SetActive (true);
			}
			break;

		case PanelFreeGift.MISSION_VIDEO:
			txtName.text = "观看视频";
			break;
		}
		mClickCB = clickCB;

		showTime (id);
	}

	public void onClick () {
		if (mClickCB != null) {
			mClickCB (id);
		}
	}

	void showTime (int id) {
		switch (id) {
		case PanelFreeGift.MISSION_INVITE:
			if (MiniModel.Instance.missionInvite.getTime () > 0) {
				txtBtn.transform.parent.gameObject.SetActive (false);
				// showTime runs every frame, so it deducts the elapsed time and then resets
				// lastTicks to now, which makes each interval count once. lastTicks moves only
				// when something was deducted, so intervals too short to register keep adding up
				// against the old mark.
				long miss = Util.calculatingTimePass (new System.DateTime (MiniModel.Instance.missionInvite.lastTicks));
				if (miss > 0) {
					MiniModel.Instance.missionInvite.minusTime (miss);
					MiniModel.Instance.missionInvite.lastTicks = UnbiasedTime.Instance.Now().Ticks;
				}
				txtTime.text = Util.StringColor("经过如下时间之后再来","#4f3d2a")+Util.StringColor(Util.calculatingTimeDisplay (MiniModel.Instance.missionInvite.getTime (),"hh/mm","h","m","s"),"#a3262e")+Util.StringColor(" 做这个任务","#4f3d2a");
			} else {
				txtBtn.text = MiniModel.Instance.missionInvite.getNumInvite()+"/"+MissionInvite.MIN_INVITE;
				txtBtn.transform.parent.gameObject.SetActive (true);
				txtTime.text = Util.StringColor("你将获得 ","#4f3d2a")+Util.StringColor(MissionInvite.GOLD.ToString()+" 金币", "yellow")+Util.StringColor("的礼物","#4f3d2a");
			}

			break;

		case PanelFreeGift.MISSION_VIDEO:
			if (MiniModel.Instance.missionVideo.getTime () > 0) {
				txtBtn.transform.parent.gameObject.SetActive (false);
				long miss = Util.calculatingTimePass (new System.DateTime (MiniModel.Instance.missionVideo.lastTicks));
				if (miss > 0) {
					MiniModel.Instance.missionVideo.minusTime (miss);
					MiniModel.Instance.missionVideo.lastTicks = UnbiasedTime.Instance.Now().Ticks;
				}
				txtTime.text = Util.StringColor("经过如下时间之后再来","#4f3d2a")+Util.StringColor(Util.calculatingTimeDisplay (MiniModel.Instance.missionVideo.getTime (),"hh/mm","h","m","s"),"#a3262e")+Util.StringColor("做这个任务","#4f3d2a");
			} else {
				txtBtn.text = "观看";
				txtBtn.transform.parent.gameObject.SetActive (true);
				txtTime.text = Util.StringColor("你将获得","#4f3d2a")+Util.StringColor(MissionVideo.GOLD.ToString()+" 金币", "yellow")+Util.StringColor("的礼物","#4f3d2a");
			}

			break;
		}
	}

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		showTime (id);
	}
}
