using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The request to allow notifications (cLocalNotificationRules, cUserNotificationManager) and the free gift
/// reminders. The loot-bag-ready notification is NotificationTests'.
/// </summary>
public class NotificationPermissionTests : GameTest
{
	/// <summary>A returning player: privacy answered and the tutorials done in an earlier session.</summary>
	void ReturningPlayer()
	{
		m_Host.Press(cButton.eButton.ACCEPT_PRIVACY);
		for (cFTUEManager.eFTUEType type = cFTUEManager.eFTUEType.MAIN_GAMEPLAY; type <= cFTUEManager.eFTUEType.ENVIRONMENTS; type++)
			Main.SaveDataPlayer.SetFTUEStage(type, cFTUEManager.eFTUEStage.DONE);
		Main.TimeManager.MarkSaveDirty();
		Restart();
	}

	static bool Shown(cPage.ePage page)
	{
		return Main.UIManager.IsPageActive(page);
	}

	/// <summary>
	/// A bag won from finding the robber, as cFindTheRobberScreen gives it, made ready as a watched video makes it,
	/// then opened and its results tapped through; returns whether the request to allow notifications came after.
	/// </summary>
	bool OpenABag()
	{
		int slot = Main.LootBagManager.AttemptToGiveLootBag(eEnvironment.ENVIRONMENT_1, eLootBagRarity.COMMON);
		Main.SaveDataPlayer.IncrementLootBagRarityReceived(eLootBagRarity.COMMON);
		Main.SaveDataPlayer.IncrementLootBagsReceived();
		m_Host.Step();
		if (Main.LootBagManager.GetLootBag(slot).m_Timer > 0f) Main.LootBagManager.VideoWatched(slot);
		// Shown on the title as the game starts again.
		Restart();
		Assert.True(Main.LootBagManager.GetLootBag(slot).m_Timer <= 0f);

		m_Host.Press(cButton.eButton.OPEN_LOOT_BAG_1 + slot);
		Assert.True(Shown(cPage.ePage.LOOT_BAG_RESULTS_SCREEN));
		for (int i = 0; i < 10 && Shown(cPage.ePage.LOOT_BAG_RESULTS_SCREEN); i++)
		{
			m_Host.Wait(1f);
			if (m_Host.Offers(cButton.eButton.CONTINUE_LOOT_BAG_RESULTS)) m_Host.Press(cButton.eButton.CONTINUE_LOOT_BAG_RESULTS);
		}
		m_Host.Wait(1f);
		Assert.False(Shown(cPage.ePage.LOOT_BAG_RESULTS_SCREEN));
		return Shown(cPage.ePage.ALLOW_NOTIFICATIONS_SCREEN);
	}

	[Fact]
	public void TheFirstBagOfTheDayAsksToAllowNotificationsAndTheAnswerIsKept()
	{
		ReturningPlayer();
		Assert.True(OpenABag());

		m_Host.Press(cButton.eButton.ALLOW_NOTIFICATIONS_OK);
		m_Host.Wait(1f);
		Assert.False(Shown(cPage.ePage.ALLOW_NOTIFICATIONS_SCREEN));

		// Allowed, and kept: the game's notifications are scheduled when it goes to the background in a later session.
		Restart();
		FillTheArrestCard();
		Assert.Contains("Notification scheduled", Logged(() => m_Host.Command("pause")));
	}

	/// <summary>The robbers caught that a full arrest card needs, added to the save.</summary>
	static void FillTheArrestCard()
	{
		for (int i = 0; i < Main.GameManager.m_EconomyData.GetCaughtRobbersForLootBag(); i++) Main.SaveDataPlayer.IncrementRobbersCaught();
	}

	/// <summary>The rules ask once a day at most: after "later" a second bag the same day, even after a restart, asks nothing.</summary>
	[Fact]
	public void ItIsAskedOnceADayAtMost()
	{
		ReturningPlayer();
		Assert.True(OpenABag());
		m_Host.Press(cButton.eButton.ALLOW_NOTIFICATIONS_LATER);
		m_Host.Wait(1f);
		Assert.False(Shown(cPage.ePage.ALLOW_NOTIFICATIONS_SCREEN));

		Assert.False(OpenABag());
		Restart();
		Assert.False(OpenABag());

		// Refused, and kept: nothing is scheduled, a full arrest card's reminders neither.
		FillTheArrestCard();
		Assert.DoesNotContain("Notification scheduled", Logged(() => m_Host.Command("pause")));
	}

	/// <summary>The answer comes from the request alone: pressed with no request on the screen, it runs nothing.</summary>
	[Fact]
	public void AnAllowPressedWithNoRequestOnTheScreenRunsNothing()
	{
		m_Host.Press(cButton.eButton.ACCEPT_PRIVACY);
		Assert.Equal("no such button on the screen: ALLOW_NOTIFICATIONS_OK", m_Host.Command("press allow_notifications_ok"));
		FillTheArrestCard();
		Assert.DoesNotContain("Notification scheduled", Logged(() => m_Host.Command("pause")));
	}

	[Fact]
	public void AFullArrestCardIsRemindedTwiceWhenTheGameGoesToTheBackground()
	{
		ReturningPlayer();
		Assert.True(OpenABag());
		Assert.True(m_Host.Press(cButton.eButton.ALLOW_NOTIFICATIONS_OK));
		int needed = Main.GameManager.m_EconomyData.GetCaughtRobbersForLootBag();
		for (int i = 1; i < needed; i++) Main.SaveDataPlayer.IncrementRobbersCaught();
		Assert.DoesNotContain("Notification scheduled", Logged(() => m_Host.Command("pause")));
		m_Host.Command("resume");

		Main.SaveDataPlayer.IncrementRobbersCaught();
		string log = Logged(() => m_Host.Command("pause"));
		Assert.Contains("Notification scheduled in " + Main.GameManager.m_FirstFreeGiftNotification + "s: ", log);
		Assert.Contains("Notification scheduled in " + Main.GameManager.m_SecondFreeGiftNotification + "s: ", log);
		Assert.Contains(Main.GameManager.m_FreeGiftNotifications, c => log.Contains(I2.Loc.ScriptLocalization.Get(c.m_NotificationTitle) + " - " + I2.Loc.ScriptLocalization.Get(c.m_NotificationBody)));
	}
}
