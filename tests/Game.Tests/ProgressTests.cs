/*
 * Checks UserModel and MiniModel bookkeeping directly, with no scene: level stars, bonus stars,
 * the unit roster, clamping of saved values, stamina, the ad gap, free gold, the rate counter and
 * mission counters.
 */
using System;
using UnityEngine;
using weldarel.model;
using Xunit;

namespace Game.Tests
{
	public class ProgressTests : TestBase
	{
		[Fact]
		public void ClearedLevelsKeepTheBestStars()
		{
			// A cleared level keeps its best star count. A later 1-star clear leaves 2, a 3-star
			// clear raises it, and an uncleared level reads 0.
			UserModel.clearLevel(3, 2);
			UserModel.clearLevel(3, 1);
			Assert.Equal(1, UserModel.getLevel(3));
			Assert.Equal(2, UserModel.getLevelStar(3));
			UserModel.clearLevel(3, 3);
			Assert.Equal(3, UserModel.getLevelStar(3));
			Assert.Equal(0, UserModel.getLevel(4));
		}

		[Fact]
		public void BonusStarIsRecordedAndCounted()
		{
			UserModel.loadData();
			// A bonus star is recorded per level and star slot, and it adds 1 to the saved Star
			// total.
			UserModel.setBonusStar(3, 2);
			Assert.Equal(1, UserModel.getBonusStar(3, 2));
			Assert.Equal(0, UserModel.getBonusStar(3, 3));
			Assert.Equal(1, PlayerPrefs.GetInt("Star"));
		}

		[Fact]
		public void RosterGrowsWithTheMapAndSavedValuesAreClamped()
		{
			UserModel.loadData();
			Assert.Equal(UserModel.MAX_STAMINA, UserModel.stamina);
			// Unit 30 is not in the roster until map progress reaches 30. At that point it is
			// listed with a diamond unlock of 450.
			Assert.Null(UserModel.getUnit(30));
			Assert.Equal(3, UserModel.getUnit(2).pointUnit);
			Assert.Equal(UnlockType.TYPE.LEVEL, UserModel.getUnit(3).unlock.mType);

			UserModel.levelMap = 30;
			// Negative diamond and stamina values are saved as set and come back as 0 after
			// loadData.
			UserModel.diamon = -5;
			UserModel.stamina = -1;
			UserModel.saveData();
			UserModel.loadData();
			Assert.Equal(0, UserModel.diamon);
			Assert.Equal(0, UserModel.stamina);
			Assert.Equal(450, UserModel.getUnit(30).unlock.data);
			Assert.Equal(UnlockType.TYPE.DIAMON, UserModel.getUnit(30).unlock.mType);
		}

		[Fact]
		public void StaminaGrantsClampOnlyWhenValidated()
		{
			UserModel.loadData();
			UserModel.stamina = 8;
			// With validation, 8 + 5 is capped at MAX_STAMINA. Without it, 5 more are added above
			// the cap, and the time of the grant is saved under TickLast.
			UserModel.addStaminaTime(5, true);
			Assert.Equal(UserModel.MAX_STAMINA, PlayerPrefs.GetInt("Stamina"));
			UserModel.addStaminaTime(5, false);
			Assert.Equal(UserModel.MAX_STAMINA + 5, UserModel.stamina);
			Assert.NotEqual("0", PlayerPrefs.GetString("TickLast", "0"));
		}

		[Fact]
		public void AdsWaitTwentyMinutesBetweenShows()
		{
			// The first call is refused. After 21 minutes one ad is allowed, and the next call is
			// refused again.
			Assert.False(UserModel.showAd());
			UnbiasedTime.Instance.offset = TimeSpan.FromMinutes(21);
			Assert.True(UserModel.showAd());
			Assert.False(UserModel.showAd());
		}

		[Fact]
		public void FreeGoldPaysFiveToNineDiamondsAndStartsItsTimer()
		{
			UserModel.loadData();
			Assert.Equal(0, UserModel.getBonusFree());
			UserModel.setBonusFree();
			Assert.Equal(1, UserModel.getBonusFree());
			Assert.InRange(PlayerPrefs.GetInt("Diamon"), 5, 9);
			Assert.True(UserModel.getLastTickFreeGold() > 0);
		}

		[Fact]
		public void RateCounterCountsUntilItIsStopped()
		{
			// Calls add up: 1 + 3 = 4. After -1 is written with false, further additions leave it
			// at -1.
			UserModel.setCountToRate();
			UserModel.setCountToRate(3);
			Assert.Equal(4, UserModel.getCountToRate());
			UserModel.setCountToRate(-1, false);
			UserModel.setCountToRate(5);
			Assert.Equal(-1, UserModel.getCountToRate());
		}

		[Fact]
		public void MissionCountersAndCountdowns()
		{
			MissionInvite invite = MiniModel.Instance.missionInvite;
			Assert.True(MiniModel.Instance.DoMissionLoginFB);
			// Invites add up (3 + 2 = 5). Passing true resets the count to 0.
			invite.increaseNumInvite(3);
			invite.increaseNumInvite(2);
			Assert.Equal(5, invite.getNumInvite());
			invite.increaseNumInvite(7, true);
			Assert.Equal(0, invite.getNumInvite());

			MissionVideo video = MiniModel.Instance.missionVideo;
			video.setTime(100);
			video.minusTime(30);
			Assert.Equal(70, video.getTime());
			// Subtracting more time than remains stops at 0 instead of going negative.
			video.minusTime(150);
			Assert.Equal(0, video.getTime());
		}
	}
}
