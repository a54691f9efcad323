/*
 * Covers the free-gift panel's three rows: sign-in, invite and rewarded video. Facebook, the ad
 * service and the clock are driven through test-side state such as FB.friends,
 * Advertisement.loaded, viewerEnds and UnbiasedTime.offset. open() builds and inits the panel from
 * its prefab and steps one frame so the rows lay out.
 */
using System;
using Facebook.Unity;
using UnityEngine;
using UnityEngine.Advertisements;
using weldarel.model;
using Xunit;

namespace Game.Tests
{
	public class FreeGiftTests : TestBase
	{
		CellFreeGift[] cells;
		PanelFreeGift panel;

		void open()
		{
			panel = ((GameObject)UnityEngine.Object.Instantiate(Resources.Load("Prefabs/Panel/PanelFreeGift"))).GetComponent<PanelFreeGift>();
			panel.init();
			// The rows are the sign-in row, the invite row and the video row, in that order.
			// Inactive ones are included so their visibility can be checked.
			cells = panel.GetComponentsInChildren<CellFreeGift>(true);
			Engine.Step();
		}

		[Fact]
		public void SigningInPaysAndShowsTheInviteRowWhichPaysAtTenInviteesThenCountsDown()
		{
			FB.LogOut();
			FB.account = "me";
			FB.friends.Clear();
			FB.friends.AddRange(new[] { "f1", "f2", "f3", "f4", "f5", "f6" });
			UserModel.diamon = 0;
			open();
			// Before sign-in, the invite row is hidden. Signing in pays 50 diamonds, hides its own
			// row and shows the invite row.
			Assert.Equal(new[] { true, false, true }, Array.ConvertAll(cells, c => c.gameObject.activeSelf));
			cells[0].onClick();
			Assert.Equal(50, PlayerPrefs.GetInt("Diamon"));
			Assert.Equal(new[] { false, true, true }, Array.ConvertAll(cells, c => c.gameObject.activeSelf));
			Engine.Step();
			Assert.Equal("0/10", cells[1].txtBtn.text);

			cells[1].onClick();
			Engine.Step();
			// One invite click counts the six stubbed friends, which gives 6/10.
			Assert.Equal("6/10", cells[1].txtBtn.text);
			cells[1].onClick();
			cells[1].onClick();
			// The next clicks pass ten invitees, which pays 40 more (50 to 90) and resets the
			// counter to 0.
			Assert.Equal(90, UserModel.diamon);
			Assert.Equal(0, MiniModel.Instance.missionInvite.getNumInvite());
			UnbiasedTime.Instance.offset = TimeSpan.FromHours(1);
			Engine.Step();
			// One hour into the countdown it reads 10h59m, so the countdown runs for 12 hours. The
			// button is hidden while it runs.
			Assert.Contains(">10h59m<", cells[1].txtTime.text);
			Assert.False(cells[1].txtBtn.transform.parent.gameObject.activeSelf);
			Engine.LoadScene("LevelScene");
			Assert.Equal(90, UserModel.diamon);
			Assert.Empty(Engine.Errors);
		}

		[Fact]
		public void AWatchedVideoPaysOncePerCountdownAndOtherEndingsSaySo()
		{
			UserModel.diamon = 0;
			// The video row reports four failure endings in turn: offline, no ad loaded, skipped
			// and failed. Each is shown as a toast and none pays.
			Advertisement.loaded.Clear();
			open();
			Application.internetReachability = NetworkReachability.NotReachable;
			cells[2].onClick();
			Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
			cells[2].onClick();
			Advertisement.viewerEnds = ShowResult.Skipped;
			Advertisement.loaded.Add("rewardedVideo");
			cells[2].onClick();
			Advertisement.viewerEnds = ShowResult.Failed;
			Advertisement.loaded.Add("rewardedVideo");
			cells[2].onClick();
			Assert.Contains("Toast: Your device is not connected! Connect to a network and try again!\nToast: Advertisement is not ready to be shown!\nToast: The ad was skipped before reaching the end.\nToast: The ad failed to be shown.", Log.Replace("\r", ""));

			Advertisement.viewerEnds = ShowResult.Finished;
			Advertisement.loaded.Add("rewardedVideo");
			cells[2].onClick();
			// A second finished video during the countdown pays nothing, so the balance stays at
			// one MissionVideo.GOLD.
			Advertisement.loaded.Add("rewardedVideo");
			cells[2].onClick();
			Assert.Equal(MissionVideo.GOLD, PlayerPrefs.GetInt("Diamon"));
			Engine.Step();
			Assert.Contains(">11h59m<", cells[2].txtTime.text);
			// Starting a drag on the panel turns off the scroll view's vertical scrolling.
			panel.OnBeginDrag();
			Assert.False(panel.GetComponentInChildren<UnityEngine.UI.ScrollRect>().vertical);
		}
	}
}
