using System.IO;
using System.Text.Json;
using ElneRex.Store;
using Soomla.Store;
using UnityEngine;
using Xunit;

/// <summary>
/// The places that offer a video other than the loot bag timer (AdsTests), the interstitials, banners and the
/// disable-ads offer, and the ads test screen.
/// </summary>
public class AdvertTests : GameTest
{
	/// <summary>The reward of a location, from the remote data file the game reads.</summary>
	static int Reward(string location)
	{
		string json = File.ReadAllText(Path.Combine(cHost.FindDataFolder(), "server", "remotedata", "adframework.json"));
		return JsonDocument.Parse(json).RootElement.GetProperty("ads").GetProperty("locations").GetProperty(location).GetProperty("reward").GetInt32();
	}

	static int RunThreshold { get { return Main.TweakablesManager.m_nNumberOfRunsBeforeFirstInterstitial; } }

	static bool Shown(cPage.ePage page)
	{
		return Main.UIManager.IsPageActive(page);
	}

	/// <summary>
	/// A new player's first run, played as the gameplay tutorial asks (its swipe or its continue button), until an
	/// obstacle fells him past the score that offers a continue. The seed fixes the obstacle rows.
	/// </summary>
	void RunToTheContinuePopup()
	{
		UnityEngine.Random.InitState(11);
		m_Host.Press(cButton.eButton.TITLE_SCREEN_PLAY);
		PlayUntil(() => Shown(cPage.ePage.CONTINUE_SCREEN), 60f);
		Assert.True(Shown(cPage.ePage.CONTINUE_SCREEN));
	}

	/// <summary>
	/// A first stage, played to its end by a player past the throw's tutorial (which brings the robber into his lane):
	/// the gameplay tutorial as it asks, past it dodging the obstacles, ending in the left lane, beyond the robber's
	/// sway. The seed fixes the obstacle rows.
	/// </summary>
	void RunToTheRobber()
	{
		UnityEngine.Random.InitState(2);
		Main.SaveDataPlayer.SetFTUEStage(cFTUEManager.eFTUEType.FIND_THE_ROBBER, cFTUEManager.eFTUEStage.DONE);
		m_Host.Press(cButton.eButton.TITLE_SCREEN_PLAY);
		RunToTheStageEndIn(eLane.LEFT);
		Assert.Equal(cGameManager.eState.HIT_THE_ROBBER, Main.GameManager.m_State);
	}

	/// <summary>A returning player, past the tutorials, with that many runs completed.</summary>
	void Returning(int runs)
	{
		for (cFTUEManager.eFTUEType type = cFTUEManager.eFTUEType.MAIN_GAMEPLAY; type <= cFTUEManager.eFTUEType.ENVIRONMENTS; type++)
			Main.SaveDataPlayer.SetFTUEStage(type, cFTUEManager.eFTUEStage.DONE);
		Main.SaveDataStats.SetNumberOfCompletedRuns(runs);
	}

	/// <summary>To the store and back to the title screen, where an idle ad may come.</summary>
	void StoreTrip()
	{
		m_Host.Press(cButton.eButton.ENTER_STORE_SCREEN);
		m_Host.Wait(1f);
		m_Host.Press(cButton.eButton.EXIT_STORE_SCREEN);
		m_Host.Wait(1f);
	}

	/// <summary>
	/// Title visits until the idle ad past its skip: the first visit's request is skipped (the location's skip), the
	/// next visit shows nothing after an ad visit, the third asks for the ad.
	/// </summary>
	void VisitsToTheIdleAd()
	{
		for (int i = 0; i < 3; i++) StoreTrip();
	}

	void BuyNoAds()
	{
		m_Host.Press(cButton.eButton.ENTER_STORE_SCREEN);
		m_Host.Wait(1f);
		SoomlaStore.TestPaysNextMarketPurchase = true;
		Assert.True(m_Host.Press(FatStore.REMOVE_ADVERTS_01_ITEM_ID));
		m_Host.Wait(1f);
		Assert.True(Main.NoAds.Owned);
		m_Host.Press(cButton.eButton.EXIT_STORE_SCREEN);
		m_Host.Wait(1f);
	}

	static int InterstitialsLeft(string location)
	{
		return Main.AdFrameworkInterface.GetInterstitialsRemaining(location);
	}

	//=============================================================================================
	// Rewarded videos
	//=============================================================================================

	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void AContinueVideoWithNoAdIsPaidByTheFallbackOrDeclined(bool skip)
	{
		RunToTheContinuePopup();
		int score = Main.CharacterController.GetScore();
		m_Host.Press(cButton.eButton.CONTINUE_POP_VIDEO);
		m_Host.Wait(1f);
		// The no-ad popup over the offer, which stays up beneath it.
		Assert.True(Shown(cPage.ePage.NO_ADVERTS_SCREEN));
		Assert.True(Shown(cPage.ePage.CONTINUE_SCREEN));
		if (skip)
		{
			Assert.True(m_Host.Press(cButton.eButton.NO_ADS_SKIP));
			Assert.True(WaitUntil(() => Main.CharacterController.m_State == cCharacterController.eState.RUNNING, 6f));
			Assert.False(Shown(cPage.ePage.CONTINUE_SCREEN));
			Assert.Equal(score, Main.CharacterController.GetScore());
			return;
		}
		Assert.True(m_Host.Press(cButton.eButton.NO_ADS_OK));
		m_Host.Wait(1f);
		Assert.True(m_Host.Press(cButton.eButton.CONTINUE_POPUP_DISMISS));
		Assert.True(WaitUntil(() => Main.GameManager.m_State == cGameManager.eState.RESULTS_SCREEN, 3f));
	}

	[Fact]
	public void ADoubleCoinsVideoOnTheResultsPaysTheRunsCoinsAgain()
	{
		int banked = Main.Coins.PersistedBalance;
		RunToTheContinuePopup();
		m_Host.Press(cButton.eButton.CONTINUE_POPUP_DISMISS);
		m_Host.Wait(1f);
		Assert.True(Shown(cPage.ePage.RESULTS_SCREEN));
		int collected = Main.Coins.PersistedBalance - banked;
		Assert.True(collected > 0);

		AdFrameworkInterface.TestGivesAd("ResultsDoubleReward", Reward("ResultsDoubleReward"));
		m_Host.Press(cButton.eButton.RESULTS_DOUBLE_COINS);
		m_Host.Wait(2f);

		Assert.Equal(banked + 2 * collected, Main.Coins.PersistedBalance);
		Assert.Equal(cGameManager.eState.RESULTS_SCREEN, Main.GameManager.m_State);
		Assert.True(Shown(cPage.ePage.RESULTS_SCREEN));
	}

	/// <summary>
	/// A video whose page is hidden for the view (a call the game's pages can make) but which the network serves nothing
	/// for, at a place with no fallback: the page comes back under the no-ad popup.
	/// </summary>
	[Fact]
	public void AVideoServedNoAdShowsItsHiddenPageAgainUnderTheNoAdPopup()
	{
		RunToTheContinuePopup();
		m_Host.Press(cButton.eButton.CONTINUE_POPUP_DISMISS);
		m_Host.Wait(1f);
		AdFrameworkInterface.TestGivesAd("ResultsDoubleReward", 0, 1);
		Main.VideoAdsManager.AttemptToWatchVideo(cVideoAdsManager.eAdType.RESULTS_DOUBLE_REWARD, cGameManager.eState.NONE, cPage.ePage.RESULTS_SCREEN);
		m_Host.Wait(1f);

		Assert.True(Shown(cPage.ePage.NO_ADVERTS_SCREEN));
		Assert.True(Shown(cPage.ePage.RESULTS_SCREEN));
		Assert.True(m_Host.Press(cButton.eButton.NO_ADS_OK));
		m_Host.Wait(1f);
		Assert.True(m_Host.Offers(cButton.eButton.RESULTS_TITLESCREEN));
	}

	/// <summary>The video button after a miss, of either value the scene may give it (the find-the-robber or the hit-the-robber screen's).</summary>
	[Theory]
	[InlineData(cButton.eButton.FIND_THE_ROBBER_WATCH_VIDEO)]
	[InlineData(cButton.eButton.HIT_THE_ROBBER_VIDEO)]
	public void AFindTheRobberVideoAfterAMissGivesAnotherThrow(cButton.eButton video)
	{
		foreach (cButton button in Main.FindTheRobberScreen.m_WatchVideoObject.GetComponentsInChildren<cButton>(true))
			if (button.m_Button == cButton.eButton.FIND_THE_ROBBER_WATCH_VIDEO) button.m_Button = video;
		RunToTheRobber();
		Assert.True(ThrowToMiss());
		m_Host.Wait(2f);
		Assert.Equal(cCharacterController.eState.LOST_THE_ROBBER, Main.CharacterController.m_State);
		Assert.True(Main.FindTheRobberScreen.m_WatchVideoObject.activeSelf);
		Assert.Contains("m_FailureText=\"" + I2.Loc.ScriptLocalization.UI_FindTheRobber.FailureCommon + "\"", m_Host.Screen());

		AdFrameworkInterface.TestGivesAd("FindTheRobber", Reward("FindTheRobber"));
		Assert.True(m_Host.Press(video));
		m_Host.Wait(1f);

		Assert.Equal(cGameManager.eState.HIT_THE_ROBBER, Main.GameManager.m_State);
		Assert.Equal(cCharacterController.eState.HIT_THE_ROBBER, Main.CharacterController.m_State);
		Assert.False(Main.FindTheRobberScreen.m_WatchVideoObject.activeSelf);

		// The retry is offered once a visit: a second miss offers no video.
		Assert.True(ThrowToMiss());
		m_Host.Wait(2f);
		Assert.Equal(cCharacterController.eState.LOST_THE_ROBBER, Main.CharacterController.m_State);
		Assert.False(Main.FindTheRobberScreen.m_WatchVideoObject.activeSelf);
	}

	[Fact]
	public void TheDisableAdsVideoBlocksAdsForItsMinutesAndGoesOn()
	{
		Returning(RunThreshold);
		VisitsToTheIdleAd();
		Assert.Equal(cGameManager.eState.SHOWING_ADS, Main.GameManager.m_State);
		Assert.True(Shown(cPage.ePage.DISABLE_ADS_SCREEN));

		int minutes = Reward("DisableVideoAdsPopUp");
		AdFrameworkInterface.TestGivesAd("DisableVideoAdsPopUp", minutes);
		m_Host.Press(cButton.eButton.ADS_WATCH_AD);
		m_Host.Wait(1f);

		Assert.False(Shown(cPage.ePage.DISABLE_ADS_SCREEN));
		Assert.Equal(cGameManager.eState.TITLE_SCREEN, Main.GameManager.m_State);
		Assert.InRange(Main.AdFrameworkInterface.GetInterstitialBlockTime(), minutes * 60 - 2, minutes * 60);
		Assert.InRange(Main.AdFrameworkInterface.GetBannerBlockTime(), minutes * 60 - 2, minutes * 60);
		Assert.False(Main.GameManager.ShouldShowAdverts());
	}

	//=============================================================================================
	// Interstitials and banners
	//=============================================================================================

	/// <summary>Past the threshold the idle ad offers the disable-ads popup; declined, the interstitial shows. Short of it, nothing.</summary>
	[Theory]
	[InlineData(0)]
	[InlineData(1)]
	public void TheIdleInterstitialComesOnlyPastTheRunThreshold(int runsShort)
	{
		Returning(RunThreshold - runsShort);
		AdFrameworkInterface.TestGivesAd("Title_Idle_Int", 1);
		int left = InterstitialsLeft("Title_Idle_Int");
		VisitsToTheIdleAd();

		if (runsShort == 0)
		{
			Assert.True(Shown(cPage.ePage.DISABLE_ADS_SCREEN));
			m_Host.Press(cButton.eButton.ADS_NO_THANKS);
			m_Host.Wait(1f);
			Assert.Equal(left - 1, InterstitialsLeft("Title_Idle_Int"));
		}
		else
		{
			Assert.Equal(0, Main.UIManager.GetPageShownCount(cPage.ePage.DISABLE_ADS_SCREEN));
			Assert.Equal(left, InterstitialsLeft("Title_Idle_Int"));
		}
		Assert.False(Shown(cPage.ePage.DISABLE_ADS_SCREEN));
		Assert.Equal(cGameManager.eState.TITLE_SCREEN, Main.GameManager.m_State);
	}

	/// <summary>Closed, the disable-ads popup is not offered again within its cooldown: the idle ad goes straight to the interstitial.</summary>
	[Fact]
	public void TheDisableAdsOfferWaitsItsCooldown()
	{
		Returning(RunThreshold);
		VisitsToTheIdleAd();
		m_Host.Press(cButton.eButton.ADS_NO_THANKS);
		m_Host.Wait(1f);
		Assert.Equal(1, Main.UIManager.GetPageShownCount(cPage.ePage.DISABLE_ADS_SCREEN));

		AdFrameworkInterface.TestGivesAd("Title_Idle_Int", 1);
		int left = InterstitialsLeft("Title_Idle_Int");
		// The visit after an ad visit shows none; the next asks again.
		StoreTrip();
		StoreTrip();

		Assert.Equal(1, Main.UIManager.GetPageShownCount(cPage.ePage.DISABLE_ADS_SCREEN));
		Assert.Equal(left - 1, InterstitialsLeft("Title_Idle_Int"));
		Assert.Equal(cGameManager.eState.TITLE_SCREEN, Main.GameManager.m_State);
	}

	/// <summary>The game closed and started again, the framework holding a boot interstitial (which needs no popup first).</summary>
	void RestartWithABootAd()
	{
		Main.TimeManager.MarkSaveDirty();
		m_Host.Shutdown();
		AdFrameworkInterface.TestGivesAd("On_Boot_Int", 1);
		m_Host.Boot(cHost.FindDataFolder(), m_SaveDir);
	}

	/// <summary>
	/// Past the run threshold, not short of it, the menus' banner shows and the boot interstitial comes. Paid no-ads is
	/// not sold again; from the next start neither interstitial nor the banner comes.
	/// </summary>
	[Fact]
	public void PaidNoAdsEndsTheBannerAndTheInterstitialsForGood()
	{
		Returning(RunThreshold - 1);
		AdFrameworkInterface.TestGivesAd("Menus", 1);
		StoreTrip();
		Assert.False(Main.UIManager.m_AdBannerOpen);
		Main.SaveDataStats.SetNumberOfCompletedRuns(RunThreshold);
		StoreTrip();
		Assert.True(Main.UIManager.m_AdBannerOpen);
		RestartWithABootAd();
		Assert.Equal(0, InterstitialsLeft("On_Boot_Int"));

		BuyNoAds();
		m_Host.Press(cButton.eButton.ENTER_STORE_SCREEN);
		m_Host.Wait(1f);
		Assert.True(m_Host.Press(FatStore.REMOVE_ADVERTS_01_ITEM_ID));
		Assert.Empty(Main.InAppPurchasing.KnownToBeInProgress);
		Assert.False(Shown(cPage.ePage.PURCHASE_IN_PROGRESS_SCREEN));
		Assert.Equal(1, Main.FatStoreManager.GetItemBalance(FatStore.REMOVE_ADVERTS_01_ITEM_ID));
		m_Host.Press(cButton.eButton.EXIT_STORE_SCREEN);

		RestartWithABootAd();
		Assert.Equal(1, InterstitialsLeft("On_Boot_Int"));
		AdFrameworkInterface.TestGivesAd("Title_Idle_Int", 1);
		AdFrameworkInterface.TestGivesAd("Menus", 1);
		int left = InterstitialsLeft("Title_Idle_Int");
		VisitsToTheIdleAd();
		Assert.Equal(0, Main.UIManager.GetPageShownCount(cPage.ePage.DISABLE_ADS_SCREEN));
		Assert.Equal(left, InterstitialsLeft("Title_Idle_Int"));
		Assert.False(Main.UIManager.m_AdBannerOpen);
	}
}
