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
		for (cFTUEManager.eFTUEType type = cFTUEManager.eFTUEType.MAIN_GAMEPLAY; type <= cFTUEManager.eFTUEType.ENVIRONMENTS; type++)
			Main.SaveDataPlayer.SetFTUEStage(type, cFTUEManager.eFTUEStage.DONE);
		Main.TimeManager.MarkSaveDirty();
		Restart();
	}

	static bool Shown(cPage.ePage page)
	{
		return Main.UIManager.IsPageActive(page);
	}

	/// <summary>A ready bag opened; returns whether the request to allow notifications came after its results.</summary>
	bool OpenABag()
	{
		OpenAReadyBag();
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
