using System.IO;
using System.Text.Json;
using Xunit;

public class AdsTests : GameTest
{
	const string Location = "LootBagTimerReduce";

	/// <summary>The ad configuration of a location, from the remote data file the game reads.</summary>
	static JsonElement AdLocation(string location)
	{
		string json = File.ReadAllText(Path.Combine(cHost.FindDataFolder(), "server", "remotedata", "adframework.json"));
		return JsonDocument.Parse(json).RootElement.GetProperty("ads").GetProperty("locations").GetProperty(location).Clone();
	}

	static int FallbackTime { get { return AdLocation(Location).GetProperty("fallback").GetProperty("time").GetInt32(); } }
	static int FallbackCost { get { return AdLocation(Location).GetProperty("fallback").GetProperty("cost").GetInt32(); } }
	static float TimerCut { get { return AdLocation(Location).GetProperty("reward").GetInt32(); } }

	/// <summary>
	/// Four bags, given as catching a robber gives them: the tutorial's timers for the first three (the third a
	/// few minutes, shorter than a cut), then the economy's (an hour for a common bag).
	/// </summary>
	void GiveFourLootBags()
	{
		for (int i = 0; i < 4; i++) GiveLootBag();
		// The title shows them as the game starts again (past the bags' tutorial).
		Main.SaveDataPlayer.SetFTUEStage(cFTUEManager.eFTUEType.LOOT_BAGS, cFTUEManager.eFTUEStage.DONE);
		Restart();
	}

	static float Timer(int slot)
	{
		return Main.LootBagManager.GetLootBag(slot).m_Timer;
	}

	/// <summary>The seconds taken off the last bag (an hour's) beyond those that ran, read against the third bag's timer, which still runs.</summary>
	float m_Last, m_Third;

	void MarkTimers()
	{
		m_Last = Timer(3);
		m_Third = Timer(2);
	}

	/// <summary>Within a second: the timers are floats counted down frame by frame.</summary>
	void AssertLastBagCut(float seconds)
	{
		Assert.InRange((m_Last - Timer(3)) - (m_Third - Timer(2)), seconds - 1f, seconds + 1f);
	}

	static bool NoAdPopupShown()
	{
		return Main.UIManager.IsPageActive(cPage.ePage.NO_ADVERTS_SCREEN);
	}

	[Fact]
	public void AVideoWithNoAdFallsBackToTheNoAdPopupWhoseWaitPaysTheReward()
	{
		GiveFourLootBags();
		int coins = Main.Coins.PersistedBalance;
		MarkTimers();

		// A bag still timing offers a video to cut its timer: there is no ad, so the no-ad popup offers its wait.
		m_Host.Press(cButton.eButton.OPEN_LOOT_BAG_4);
		Assert.True(NoAdPopupShown());
		Assert.Contains("m_SkipCost=\"" + FallbackCost + "\"", m_Host.Screen());
		Assert.Equal(cGameManager.eState.SHOWING_POPUP, Main.GameManager.m_State);

		m_Host.Wait(FallbackTime - 1f);
		Assert.True(NoAdPopupShown());
		AssertLastBagCut(0f);
		m_Host.Wait(2f);
		Assert.False(NoAdPopupShown());
		Assert.Equal(cGameManager.eState.TITLE_SCREEN, Main.GameManager.m_State);
		AssertLastBagCut(TimerCut);
		Assert.Equal(coins, Main.Coins.PersistedBalance);

		// Declined with its OK, the popup goes and its wait pays nothing.
		MarkTimers();
		Assert.True(m_Host.Press(cButton.eButton.OPEN_LOOT_BAG_4));
		Assert.True(m_Host.Press(cButton.eButton.NO_ADS_OK));
		Assert.False(NoAdPopupShown());
		m_Host.Wait(FallbackTime + 1f);
		AssertLastBagCut(0f);
	}

	/// <summary>An ad given to the stand-in plays at once and pays one cut, however long after; no coins are taken.</summary>
	[Fact]
	public void AnAdGivenToTheStandInIsWatchedAndPaysTheTimerCutOnce()
	{
		GiveFourLootBags();
		int coins = Main.Coins.PersistedBalance;
		MarkTimers();

		AdFrameworkInterface.TestGivesAd(Location, 1);
		m_Host.Press(cButton.eButton.OPEN_LOOT_BAG_4);
		Assert.False(NoAdPopupShown());
		m_Host.Wait(FallbackTime + 1f);

		AssertLastBagCut(TimerCut);
		Assert.Equal(coins, Main.Coins.PersistedBalance);
	}

	/// <summary>Skipping the wait with coins enough pays one cut for its cost; short, it is refused and the popup's wait, once its refusal is dismissed, still pays.</summary>
	[Theory]
	[InlineData(0)]
	[InlineData(1)]
	public void SkippingTheWaitCostsCoinsOnceAndIsRefusedWhenShort(int coinsShort)
	{
		GiveFourLootBags();
		int coins = FallbackCost - coinsShort;
		Main.Coins.Draw(Main.Coins.PersistedBalance - coins, "test");
		MarkTimers();

		m_Host.Press(cButton.eButton.OPEN_LOOT_BAG_4);
		m_Host.Press(cButton.eButton.NO_ADS_SKIP);
		if (coinsShort == 0)
		{
			Assert.False(NoAdPopupShown());
			AssertLastBagCut(TimerCut);
			coins = 0;
		}
		else
		{
			Assert.True(NoAdPopupShown());
			Assert.True(Main.UIManager.IsPageActive(cPage.ePage.NOT_ENOUGH_COINS_SCREEN));
			AssertLastBagCut(0f);
			m_Host.Press(cButton.eButton.NOT_ENOUGH_COINS_DISMISS);
		}
		m_Host.Wait(FallbackTime + 1f);
		Assert.False(NoAdPopupShown());
		Assert.Equal(coins, Main.Coins.PersistedBalance);
		AssertLastBagCut(TimerCut);
	}
}
