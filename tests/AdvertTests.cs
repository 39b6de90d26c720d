using System;
using System.IO;
using System.Linq;
using System.Text.Json;
using ElneRex.Store;
using Soomla.Store;
using UnityEngine;
using UnityEngine.UI;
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
		m_Host.Press(cButton.eButton.ACCEPT_PRIVACY);
		Main.SaveDataPlayer.SetFTUEStage(cFTUEManager.eFTUEType.FIND_THE_ROBBER, cFTUEManager.eFTUEStage.DONE);
		m_Host.Press(cButton.eButton.TITLE_SCREEN_PLAY);
		RunToTheStageEndIn(eLane.LEFT);
		Assert.Equal(cGameManager.eState.HIT_THE_ROBBER, Main.GameManager.m_State);
	}

	/// <summary>A returning player, past the tutorials, with that many runs completed.</summary>
	void Returning(int runs)
	{
		m_Host.Press(cButton.eButton.ACCEPT_PRIVACY);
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

	[Fact]
	public void AContinueVideoGivenByTheFrameworkContinuesTheRun()
	{
		RunToTheContinuePopup();
		int score = Main.CharacterController.GetScore();

		AdFrameworkInterface.TestGivesAd("Continue", Reward("Continue"));
		m_Host.Press(cButton.eButton.CONTINUE_POP_VIDEO);
		m_Host.Wait(1f);
		Assert.False(Shown(cPage.ePage.CONTINUE_SCREEN));
		Assert.Equal(cGameManager.eState.PLAYING, Main.GameManager.m_State);

		// The continue's countdown, then the run goes on from the score it had.
		WaitUntil(() => Main.CharacterController.m_State == cCharacterController.eState.RUNNING, 6f);
		Assert.Equal(cCharacterController.eState.RUNNING, Main.CharacterController.m_State);
		Assert.Equal(score, Main.CharacterController.GetScore());
	}

	/// <summary>No ad for the continue: the fallback's popup comes over the offer; skipped with coins or waited out, the run goes on from its score; declined, the offer is back and, dismissed, the run ends.</summary>
	[Theory]
	[InlineData("skip")]
	[InlineData("wait")]
	[InlineData("decline")]
	public void AContinueVideoWithNoAdIsPaidByTheFallbackOrDeclined(string answer)
	{
		RunToTheContinuePopup();
		int score = Main.CharacterController.GetScore();
		m_Host.Press(cButton.eButton.CONTINUE_POP_VIDEO);
		m_Host.Wait(1f);
		Assert.True(Shown(cPage.ePage.NO_ADVERTS_SCREEN));
		Assert.True(Shown(cPage.ePage.CONTINUE_SCREEN));

		if (answer == "decline")
		{
			m_Host.Press(cButton.eButton.NO_ADS_OK);
			m_Host.Wait(1f);
			Assert.True(Shown(cPage.ePage.CONTINUE_SCREEN));
			m_Host.Press(cButton.eButton.CONTINUE_POPUP_DISMISS);
			m_Host.Wait(1f);
			Assert.Equal(cGameManager.eState.RESULTS_SCREEN, Main.GameManager.m_State);
			return;
		}
		if (answer == "skip") m_Host.Press(cButton.eButton.NO_ADS_SKIP);
		else m_Host.Wait(Main.AdFrameworkManager.m_FallbackTime);
		Assert.True(WaitUntil(() => Main.CharacterController.m_State == cCharacterController.eState.RUNNING, 6f));
		Assert.False(Shown(cPage.ePage.CONTINUE_SCREEN));
		Assert.Equal(score, Main.CharacterController.GetScore());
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

	[Fact]
	public void AFindTheRobberVideoAfterAMissGivesAnotherThrow()
	{
		RunToTheRobber();
		Assert.True(WaitUntil(() => m_Host.Offers(cButton.eButton.HIT_THE_ROBBER_CONTINUE), 20f));
		m_Host.Press(cButton.eButton.HIT_THE_ROBBER_CONTINUE);
		m_Host.Wait(2f);
		Assert.Equal(cCharacterController.eState.LOST_THE_ROBBER, Main.CharacterController.m_State);
		Assert.True(Main.FindTheRobberScreen.m_WatchVideoObject.activeSelf);

		AdFrameworkInterface.TestGivesAd("FindTheRobber", Reward("FindTheRobber"));
		m_Host.Press(cButton.eButton.FIND_THE_ROBBER_WATCH_VIDEO);
		m_Host.Wait(1f);

		Assert.Equal(cGameManager.eState.HIT_THE_ROBBER, Main.GameManager.m_State);
		Assert.Equal(cCharacterController.eState.HIT_THE_ROBBER, Main.CharacterController.m_State);
		Assert.False(Main.FindTheRobberScreen.m_WatchVideoObject.activeSelf);

		// The retry is offered once a visit: a second miss offers no video.
		Assert.True(WaitUntil(() => m_Host.Offers(cButton.eButton.HIT_THE_ROBBER_CONTINUE), 20f));
		m_Host.Press(cButton.eButton.HIT_THE_ROBBER_CONTINUE);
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

	[Fact]
	public void TheMenusBannerShowsOnlyPastTheRunThresholdAndGoesWithNoAds()
	{
		Returning(RunThreshold - 1);
		AdFrameworkInterface.TestGivesAd("Menus", 1);
		StoreTrip();
		Assert.False(Main.UIManager.m_AdBannerOpen);

		Main.SaveDataStats.SetNumberOfCompletedRuns(RunThreshold);
		StoreTrip();
		Assert.True(Main.UIManager.m_AdBannerOpen);

		BuyNoAds();
		Assert.False(Main.UIManager.m_AdBannerOpen);
		AdFrameworkInterface.TestGivesAd("Menus", 1);
		StoreTrip();
		Assert.False(Main.UIManager.m_AdBannerOpen);
	}

	/// <summary>With NoAds owned, neither the boot interstitial (which needs no popup first) nor the idle ad comes, whatever the framework holds.</summary>
	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void NoInterstitialAfterNoAds(bool noAds)
	{
		Returning(RunThreshold);
		if (noAds) BuyNoAds();
		Main.TimeManager.MarkSaveDirty();
		m_Host.Shutdown();
		AdFrameworkInterface.TestGivesAd("On_Boot_Int", 1);
		m_Host.Boot(cHost.FindDataFolder(), m_SaveDir);

		Assert.Equal(!noAds, Main.GameManager.ShouldShowAdverts());
		Assert.Equal(noAds ? 1 : 0, InterstitialsLeft("On_Boot_Int"));
		AdFrameworkInterface.TestGivesAd("Title_Idle_Int", 1);
		int left = InterstitialsLeft("Title_Idle_Int");
		VisitsToTheIdleAd();
		Assert.Equal(!noAds, Shown(cPage.ePage.DISABLE_ADS_SCREEN));
		if (noAds)
		{
			Assert.Equal(0, Main.UIManager.GetPageShownCount(cPage.ePage.DISABLE_ADS_SCREEN));
			Assert.Equal(left, InterstitialsLeft("Title_Idle_Int"));
		}
	}

	//=============================================================================================
	// The ads test screen
	//=============================================================================================

	[Fact]
	public void TheAdsTestScreenShowsTheFrameworksReadouts()
	{
		Returning(0);
		AdFrameworkInterface.TestGivesAd("Continue", 1);
		m_Host.Press(cButton.eButton.TEST_ADS_SCREEN_ENTER);
		m_Host.Wait(1.5f);
		string screen = m_Host.Screen();
		Assert.True(Shown(cPage.ePage.ADVERTS_TEST_SCREEN));
		Assert.Contains("m_StatInfo_Videos=\"Can show: true\\nAvailable time: 0\\nRemaining: 1 Cached: true\"", screen);
		Assert.Contains("m_StatInfo_Interstitial=\"Payment blocked: false\\n", screen);

		// The payment toggle: the configuration's "noadspaid" makes a payment block interstitials and banners.
		m_Host.Press(cButton.eButton.TEST_ADS_TOGGLE_PAYMENT);
		m_Host.Wait(1.5f);
		screen = m_Host.Screen();
		Assert.Contains("m_StatInfo_Interstitial=\"Payment blocked: true\\n", screen);
		Assert.Contains("m_StatInfo_Banners=\"Payment blocked: true\\nBlock time: 0\"", screen);
	}
}
