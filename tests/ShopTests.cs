using System;
using GoogleMobileAds.Api;
using Soomla.Store;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ShopTests
{
	static string Message()
	{
		return GameObject.Find("message").GetComponent<Text>().text;
	}

	static string Row(int index, string field)
	{
		// The text of one field in the given row of the ranking grid.
		return GameObject.Find("grid").transform.GetChild(index).Find(field).GetComponent<Text>().text;
	}

	static AdsManager ads { get { return AdsManager.instance; } }

	[Fact]
	public void TheLeaderboardShowsTheReportedBestOnlineAndSignedIn()
	{
		Play.Start();
		Play.Do("tap");
		Play.CrossUntouched();
		Play.Do("click btnRanking");
		Assert.True(Play.Shows("RankingView"));
		// The best score of the round just played, 2, is shown first, under the signed-in user's
		// name.
		Assert.Equal(Social.localUser.userName, Row(0, "name"));
		Assert.Equal("2", Row(0, "score"));
		Assert.Equal("1.", Row(0, "rank"));
		Play.Do("click btnBack", "net off", "click btnRanking");
		Assert.Equal("No internet connection!", Message());
		Play.Start();
		// Being offline at start makes sign-in fail, so once back online the ranking button asks
		// for a login instead of showing rows.
		Play.Do("net off", "wait 0.1", "net on", "click btnRanking");
		Assert.Equal("You must login to Google Play to access Leaderboard.", Message());
	}

	[Fact]
	public void TestDataFillsTwentyRowsAndLongNamesAreCut()
	{
		Play.Start();
		GameCenterManager.instance.usingTestData = true;
		Play.Do("wait 0.1");
		// The outer spaces are dropped and the name is cut to its first 13 characters plus "...".
		GameCenterManager.instance.rankingData[0].userName = "  a rather long player name ";
		Play.Do("click btnRanking");
		Assert.Equal(20, GameObject.Find("grid").transform.childCount);
		Assert.Equal("a rather long...", Row(0, "name"));
		Assert.Equal("testUser 19", Row(19, "name"));
		Assert.Equal("-3", Row(19, "score"));
	}

	[Fact]
	public void RemoveAdsIsAnsweredUnpaidUnlessATestPays()
	{
		Play.Start();
		// Without paidByTest the store answers unpaid: nothing changes, and no loading indicator
		// or message is left on screen.
		Play.Do("wait 0.1", "click btnRemoveAds");
		Assert.False(Play.data.RemoveAds);
		Assert.False(Play.game.IsLoading);
		Assert.True(Play.Shows("btnRemoveAds"));
		Assert.False(Play.Shows("message"));
		Play.Do("net off", "click btnRemoveAds");
		Assert.Equal("No internet connection!", Message());
		// From the menu during a round, an unpaid purchase also changes nothing.
		Play.Do("click btnOK", "net on", "tap", "click btnMenu", "click btnRemoveAds");
		Assert.False(Play.data.RemoveAds || Play.game.IsLoading);
		Play.Do("click btnMenu", "click btnBack");
		SoomlaStore.paidByTest = true;
		// A paid purchase plays the success sound, sets RemoveAds and hides the button.
		Assert.Contains("sound purchaseSuccess", Play.Output("click btnRemoveAds"));
		Assert.True(Play.data.RemoveAds);
		Assert.False(Play.Shows("btnRemoveAds"));
		// btnMoreGame moves to x = -240 + 80 × scaleFactor.
		Assert.Equal(-240 + 80 * Play.game.scaleFactor, ((RectTransform)GameObject.Find("btnMoreGame").transform).anchoredPosition.x, 2);
		Play.Do("tap", "wait 1");
		Assert.False(AdScreen.bannerVisible);
		Assert.False(Play.Shows("btnRemoveAds"));
	}

	[Fact]
	public void RestoreFailsWithNothingBoughtAndRemovesTheAdsOnceBought()
	{
		Play.Start();
		Play.Do("wait 0.1", "click btnRestore");
		Assert.Equal("Restore IAP failed!", Message());
		Play.Do("click btnOK");
		SoomlaStore.paidByTest = true;
		// Buying through the store alone does not set RemoveAds; the restore below does.
		StoreInventory.BuyItem(IAPAssets.NO_ADS_PRODUCT_ID);
		Assert.False(Play.data.RemoveAds);
		Play.Do("click btnRestore");
		Assert.True(Play.data.RemoveAds);
		Assert.False(Play.Shows("btnRestore") || Play.Shows("btnRemoveAds") || Play.Shows("message"));
	}

	[Fact]
	public void AnAdEndsTheSixthReplaysRoundAndClosingItStartsANewRound()
	{
		Play.Start();
		Play.Do("tap");
		Assert.True(AdScreen.bannerVisible);
		Play.CrossUntouched();
		Assert.False(AdScreen.bannerVisible);
		Assert.Null(AdScreen.onScreen);
		// With the count at 5, the next replay is the sixth. That round ends with a video ad 0.3 s
		// after the game over view appears.
		Play.data.replayCount = 5;
		Play.Do("click btnReplay");
		Assert.True(AdScreen.bannerVisible);
		Play.CrossUntouched();
		Play.Do("wait 0.3");
		Assert.Equal("video", AdScreen.onScreen);
		Assert.True(Play.Shows("GameOverView"));
		// Closing the ad starts a new round: after 1.1 s there are the base pet and a flying one.
		Play.Do("closead", "wait 1.1");
		Assert.False(Play.Shows("GameOverView"));
		Assert.Equal(2, Play.game.mainBoard.childCount);
	}

	[Fact]
	public void ABannerThatFailedToLoadOfflineIsRequestedAgainOnline()
	{
		Play.Start();
		// The banner fails to load offline. Once back online, the replay requests it again.
		Play.Do("net off", "tap");
		Assert.False(AdScreen.bannerVisible);
		Play.Do("net on");
		Play.CrossUntouched();
		Play.Do("click btnReplay");
		Assert.True(AdScreen.bannerVisible);
	}

	[Fact]
	public void OnlyEveryThirdReplayFromTheSixthShowsAnAdAndNeverWithAdsRemovedOrOff()
	{
		Play.Start();
		Play.Do("wait 0.1");
		for (int count = 4; count <= 9; count++)
		{
			Play.data.replayCount = count;
			// Of the counts 4 to 9, only 6 and 9 show an ad. AdScreen.Close clears each ad before
			// the next count is tried.
			Assert.Equal(count == 6 || count == 9, ads.ShowAds());
			AdScreen.Close();
		}
		// NotShowAds or RemoveAds stops the ad even at a count that would show one.
		ads.NotShowAds = true;
		Assert.False(ads.ShowAds());
		ads.NotShowAds = false;
		Play.data.RemoveAds = true;
		Assert.False(ads.ShowAds());
		Play.Start();
		ads.NotShowAds = true;
		// With NotShowAds set from the start, a round shows no banner and the ads controller's
		// object stays inactive.
		Play.Do("tap", "wait 1");
		Assert.False(AdScreen.bannerVisible);
		Assert.False(ads.adsController.gameObject.activeSelf);
	}

	[Fact]
	public void AfterASceneReloadClosingTheAdStartsOneRound()
	{
		Play.Start();
		// A best of 10 makes the miss end in the game over view, and a count of 6 makes that end
		// show an ad. The menu's back reloads the scene before the round is played.
		Play.data.BestScore = 10;
		Play.data.replayCount = 6;
		Play.Do("tap", "wait 1", "click btnMenu", "click btnBack", "tap");
		Play.CrossUntouched();
		Play.Do("wait 0.3", "closead", "wait 1.1");
		// Only one round starts: the base pet and one flying pet.
		Assert.Equal(2, Play.game.mainBoard.childCount);
	}

	[Fact]
	public void BuyingAnUnknownItemFails()
	{
		Play.Start();
		Play.Do("wait 0.1");
		bool? paid = null;
		IAPManager.instance.BuyProduct("no.such.item", success => paid = success);
		// The callback has run with false by the time BuyProduct returns.
		Assert.False(paid);
	}
}
