using System.Reflection;
using GooglePlayGames;
using Host;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

namespace Game.Tests
{
	public class ServicesTests : TestBase
	{
		[Fact]
		public void ShopShowsThePacksOnceTheStoreAnswersAndCreditsOnlyAPaidPurchase()
		{
			// Clearing IAPStore's private static instance makes this test start without a store
			// left over from earlier tests.
			typeof(IAPStore).GetField("instance", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
			StoreListing.products.Clear();
			UserModel.diamon = 5;
			new GameObject("Menu").AddComponent<ADownload>().showShop();
			PopupShop shop = Object.FindObjectOfType<PopupShop>();
			// With no products listed, the shop hides its packs and logs the store's failure
			// reason.
			Engine.Step(2);
			Assert.False(shop.lstProduct[0].gameObject.activeSelf);
			Assert.Contains("Store not ready: NoProductsAvailable", Log);

			// ServicesBuilder.Register lists the products. After one frame, pack 1 shows its
			// title, price and amount.
			ServicesBuilder.Register();
			Engine.Step();
			DiamonProduct pack = shop.lstProduct[1];
			Assert.True(pack.gameObject.activeSelf);
			Assert.Equal(new[] { "550 Diamonds", "$4.99", "550" }, new[] { pack.labelTitle.text, pack.labelPrice.text, pack.labelDiamon.text });
			// An unpaid purchase logs a decline and leaves the balance at 5. Once paid is set, the
			// same pack credits 550 (5 to 555).
			pack.onClick();
			Assert.Equal(5, UserModel.diamon);
			Assert.Contains("Purchase failed: diamon_550 PaymentDeclined", Log);
			UnityPurchasing.paid = true;
			pack.onClick();
			Assert.Equal(555, PlayerPrefs.GetInt("Diamon"));
			Assert.Empty(Engine.Errors);
		}

		[Fact]
		public void LeaderboardSignsInOnceAndPushesTheRunningTotal()
		{
			GGSocial.login = false;
			PlayGamesPlatform.leaderboards.Clear();
			PlayGamesPlatform.account = null;
			// With no account, sign-in fails and the score push reaches no leaderboard.
			GGSocial.loginUser(null);
			GGSocial.pushScore(7, null);
			Assert.Empty(PlayGamesPlatform.leaderboards);

			PlayGamesPlatform.account = "player@example.com";
			GGSocial.loginUser(null);
			GGSocial.loginUser(null);
			GGSocial.pushScore(10, null);
			GGSocial.pushScore(5, null);
			// The log splits into 3 pieces, so "call login " appears twice across the three
			// sign-in calls.
			Assert.Equal(3, Log.Split("call login ").Length);
			// The pushes add up to a running total (10 + 5 = 15), which is sent to the board and
			// saved under pushScore.
			Assert.Equal(15, PlayGamesPlatform.leaderboards["YOUR_LEADERBOARD_ID"]);
			Assert.Equal(15, PlayerPrefs.GetInt("pushScore"));
		}
	}
}
