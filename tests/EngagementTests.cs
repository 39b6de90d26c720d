using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using ElneRex;
using ElneRex.UI;
using eAchievements = ElneRex.SaveData.cSaveDataComponent_Achievements.cAchievements.eAchievements;

public class EngagementTests : GameTest
{
	/// <summary>A returning player: privacy answered and the gameplay tutorial done, then the game started again.</summary>
	void ReturningPlayer()
	{
		Main.SaveDataPlayer.SetFTUEStage(cFTUEManager.eFTUEType.MAIN_GAMEPLAY, cFTUEManager.eFTUEStage.DONE);
		Main.TimeManager.MarkSaveDirty();
		Restart();
	}

	/// <summary>A run started from the title and left with the pause button while the player runs, back to the title.</summary>
	void Run()
	{
		m_Host.Press(cButton.eButton.TITLE_SCREEN_PLAY);
		WaitUntil(() => Main.CharacterController.m_State == cCharacterController.eState.RUNNING, 10f);
		m_Host.Wait(0.5f);
		m_Host.Press(cButton.eButton.GAMEPLAY_PAUSE);
		m_Host.Wait(3f);
	}

	/// <summary>
	/// Runs until the page shows, at most that many; returns the number of runs it took, 0 if it did not show. A
	/// return from a run by the pause button tries the title's idle ad, whose next visit leaves out the title's
	/// extras (rate-me, the publisher message): they come at every other return.
	/// </summary>
	int RunsUntilShown(cPage.ePage page, int most)
	{
		for (int i = 1; i <= most; i++)
		{
			Run();
			if (PageShown(page)) return i;
		}
		return 0;
	}

	static bool PageShown(cPage.ePage page)
	{
		return Main.UIManager.IsPageActive(page);
	}

	/// <summary>A new character, which passes rate-me's own condition as the store's unlock event does.</summary>
	static void NewCharacter()
	{
		cCharacterData character = Main.CharacterManager.m_Characters.First(c => !c.m_Unlocked);
		Main.CharacterManager.GiveCharacterForFree(character.m_SoomlaID, "Test", false);
	}

	static string Log(Action action)
	{
		StringWriter log = new StringWriter();
		TextWriter console = Console.Out;
		Console.SetOut(log);
		try
		{
			action();
		}
		finally
		{
			Console.SetOut(console);
		}
		return log.ToString();
	}

	//=============================================================================================
	// Rate me
	//=============================================================================================

	[Fact]
	public void RateMeIsAskedOnTheTitleOnceItsConditionsAreMetAndARatingIsKept()
	{
		ReturningPlayer();
		NewCharacter();
		int runs = Main.TweakablesManager.m_NumberOfRunsForRateMe;
		int asked = RunsUntilShown(cPage.ePage.RATE_ME_SCREEN, runs + 2);
		Assert.InRange(asked, runs, runs + 2);

		string log = Log(() => m_Host.Press(cButton.eButton.RATE_ME_SCREEN_OK));
		m_Host.Wait(1f);
		Assert.False(PageShown(cPage.ePage.RATE_ME_SCREEN));
		Assert.Contains("OpenURL: market://details?id=", log);
		Assert.Equal(100f, Main.SaveDataAchievements.m_AchievementProgressData[(int)eAchievements.RATE_THE_GAME_JUDGE]);
		Assert.True(Main.RateMeManager.HasRatingBeenGiven());
	}

	/// <summary>After a rating rate-me never asks again; after "later" it waits m_SessionsBetweenRequests sessions.</summary>
	[Theory]
	[InlineData(cButton.eButton.RATE_ME_SCREEN_OK)]
	[InlineData(cButton.eButton.RATE_ME_SCREEN_LATER)]
	public void RateMeIsNotAskedAgainAfterAnAnswer(cButton.eButton answer)
	{
		ReturningPlayer();
		NewCharacter();
		int runs = Main.TweakablesManager.m_NumberOfRunsForRateMe;
		Assert.NotEqual(0, RunsUntilShown(cPage.ePage.RATE_ME_SCREEN, runs + 2));
		m_Host.Press(answer);
		m_Host.Wait(1f);

		int wait = Main.RateMeManager.m_SessionsBetweenRequests;
		for (int session = 0; session <= wait; session++)
		{
			if (session > 0) Restart();
			NewCharacter();
			bool asked = answer == cButton.eButton.RATE_ME_SCREEN_LATER && session == wait;
			Assert.True(asked == (RunsUntilShown(cPage.ePage.RATE_ME_SCREEN, runs + 2) != 0), "session +" + session);
		}
	}

	/// <summary>A popup queued behind rate-me (as the bag results queue theirs) comes after its answer, though a popup not shown was closed meanwhile.</summary>
	[Fact]
	public void APopupQueuedBehindRateMeOutlivesTheCloseOfOneNotShown()
	{
		Main.PopupManager.TryShowPopup(cPopupManager.ePopup.RATE_ME_SCREEN_TITLE);
		Main.PopupManager.TryShowPopup(cPopupManager.ePopup.ALLOW_NOTIFICATIONS_SCREEN, true);
		Main.PopupManager.HidePopup(cPopupManager.ePopup.CONTINUE);
		m_Host.Wait(1f);
		Assert.True(m_Host.Press(cButton.eButton.RATE_ME_SCREEN_LATER));
		m_Host.Wait(1f);
		Assert.True(PageShown(cPage.ePage.ALLOW_NOTIFICATIONS_SCREEN));
	}

	//=============================================================================================
	// The publisher message and more games
	//=============================================================================================

	[Fact]
	public void ThePublisherMessageShowsOnceAfterEnoughSessionsAndRuns()
	{
		ReturningPlayer();
		// The sessions counted from the first start; the message needs m_NumberOfSessionsBeforeFFMessage of them.
		while (Main.FFMessageManager.GetSessionCount() < Main.TweakablesManager.m_NumberOfSessionsBeforeFFMessage) Restart();
		int runs = Main.TweakablesManager.m_NumberOfRunsBeforeFFMessage;
		Assert.InRange(RunsUntilShown(cPage.ePage.ELNEREX_MESSAGE_SCREEN, runs + 2), runs, runs + 2);
		Assert.Contains("Thanks for playing!", m_Host.Screen());
		Assert.Contains("Catch the robbers, find the crime lords and fill the jail.", m_Host.Screen());

		m_Host.Press(cButton.eButton.FF_MESSAGE_OK);
		m_Host.Wait(1f);
		Assert.False(PageShown(cPage.ePage.ELNEREX_MESSAGE_SCREEN));
		Assert.Equal(cGameManager.eState.TITLE_SCREEN, Main.GameManager.m_State);

		// Seen: not again, this session or the next.
		Assert.Equal(0, RunsUntilShown(cPage.ePage.ELNEREX_MESSAGE_SCREEN, 2));
		Restart();
		Assert.Equal(0, RunsUntilShown(cPage.ePage.ELNEREX_MESSAGE_SCREEN, runs + 2));
	}

	[Fact]
	public void MoreGamesIsDarkenedWithoutTheAdFrameworksMessageAndCannotBePressed()
	{
		m_Host.Press(cButton.eButton.SETTINGS_SCREEN_ENTER);
		m_Host.Wait(1.5f);
		cFFMessageButton moreGames = UnityEngine.Object.FindObjectsOfType<cFFMessageButton>().Single();
		Button button = moreGames.GetComponent<Button>();
		Assert.False(button.interactable);
		Assert.Equal(moreGames.m_DarkenTrigger, button.animationTriggers.normalTrigger);

		// Darkened, the screen doesn't offer it.
		Assert.False(m_Host.Offers(cButton.eButton.FF_MESSAGE_SHOW));
	}

	//=============================================================================================
	// Call-to-action badges
	//=============================================================================================

	static cCTANotification Badge(cCTAManager.eCTAType type)
	{
		cPage.ePage[] pages = { cPage.ePage.STORE_SCREEN, cPage.ePage.BOTTOM_BAR_SCREEN, cPage.ePage.TITLE_SCREEN };
		return pages.SelectMany(p => Main.UIManager.TryGetPage(p).GetComponentsInChildren<cCTANotification>(true)).Single(b => b.m_Type == type);
	}

	/// <summary>The badge's image, and its text when shown.</summary>
	static string Showing(cCTAManager.eCTAType type)
	{
		Transform image = Badge(type).transform.GetChild(0);
		return image.gameObject.activeSelf ? image.GetComponentInChildren<TMPro.TextMeshProUGUI>(true).text : null;
	}

	[Fact]
	public void TheBadgesCallToAffordableBagsNewAchievementsAndTheShop()
	{
		cEconomyData economy = Main.GameManager.m_EconomyData;
		int common = economy.GetBlindBagCost(eLootBagRarity.COMMON);
		int rare = economy.GetBlindBagCost(eLootBagRarity.RARE);

		// The store works out the next bag to save for; coins enough for it light the shop badge outside the store.
		m_Host.Press(cButton.eButton.ENTER_STORE_SCREEN);
		m_Host.Wait(1f);
		int balance = Main.Coins.BalanceToReport;
		Assert.True(balance < common);
		Assert.Null(Showing(cCTAManager.eCTAType.LOOT_BAG_COMMON));
		m_Host.Press(cButton.eButton.EXIT_STORE_SCREEN);
		m_Host.Wait(1f);
		Assert.Null(Showing(cCTAManager.eCTAType.SHOP));
		Main.Coins.DepositReward(2 * common - balance, "Test");
		m_Host.Wait(0.5f);
		Assert.Equal("!", Showing(cCTAManager.eCTAType.SHOP));

		// In the store: how many bags of each kind the coins buy.
		m_Host.Press(cButton.eButton.ENTER_STORE_SCREEN);
		m_Host.Wait(1f);
		Assert.Null(Showing(cCTAManager.eCTAType.SHOP));
		Assert.Equal("2", Showing(cCTAManager.eCTAType.LOOT_BAG_COMMON));
		Assert.Equal(2 * common >= rare ? (2 * common / rare).ToString() : null, Showing(cCTAManager.eCTAType.LOOT_BAG_RARE));
		m_Host.Press(cButton.eButton.EXIT_STORE_SCREEN);
		m_Host.Wait(1f);

		// An achievement completed in the save shows until the achievements are looked at.
		Assert.Null(Showing(cCTAManager.eCTAType.ACHIEVEMENTS));
		Main.SaveDataComponentAchievements.SetAchievementProgress(eAchievements.RATE_THE_GAME_JUDGE);
		Main.TimeManager.MarkSaveDirty();
		Restart();
		Assert.Equal("1", Showing(cCTAManager.eCTAType.ACHIEVEMENTS));
		m_Host.Press(cButton.eButton.VIEW_ACHIEVEMENTS);
		m_Host.Wait(1f);
		m_Host.Press(cButton.eButton.ACHIEVEMENTS_LEAVE);
		m_Host.Wait(1f);
		Assert.Null(Showing(cCTAManager.eCTAType.ACHIEVEMENTS));
		Restart();
		Assert.Null(Showing(cCTAManager.eCTAType.ACHIEVEMENTS));
	}

	//=============================================================================================
	// Sign-in
	//=============================================================================================

	/// <summary>The settings keep the sign-in buttons of this Android build's service (Google Play, not Game Center); with nobody signed in, each sign-in button starts a log-in, not a log-out.</summary>
	[Fact]
	public void SignInButtonsOfTheBuildsServiceStartALogIn()
	{
		m_Host.Press(cButton.eButton.SETTINGS_SCREEN_ENTER);
		m_Host.Wait(1.5f);

		cDisableWithoutNativeSocial[] buttons = Main.UIManager.TryGetPage(cPage.ePage.SETTINGS_SCREEN).GetComponentsInChildren<cDisableWithoutNativeSocial>(true);
		Assert.True(buttons.Single(b => b.m_DisableWithoutGooglePlay).gameObject.activeSelf);
		Assert.False(buttons.Single(b => b.m_DisableWithoutGameCenter).gameObject.activeSelf);
		Assert.True(buttons.Single(b => b.m_DisableWithoutAny).gameObject.activeSelf);

		string log = Log(() =>
		{
			m_Host.Press(cButton.eButton.NATIVE_SERVICE_LOGIN);
			m_Host.Press(cButton.eButton.SHOW_LEADERBOARDS);
			m_Host.Press("Facebook");
		});
		Assert.Contains("GoogleServicesManager: log-in failed", log);
		Assert.Contains("leaderboard Main cannot be shown", log);
		Assert.Contains("Facebook: log-in failed", log);
		Assert.Equal(cGameManager.eState.SETTINGS_SCREEN, Main.GameManager.m_State);
	}
}
