using System.Linq;
using UnityEngine;
using Xunit;

public class NotificationTests : GameTest
{
	[Fact]
	public void ALootBagsReadyNotificationIsScheduledForItsRemainingTimeWhenTheGameGoesToTheBackground()
	{
		m_Host.Press(cButton.eButton.ACCEPT_PRIVACY);
		// Two bags as catching robbers gives them: the tutorial's first is ready at once, the second times.
		for (int i = 0; i < 2; i++)
		{
			Main.LootBagManager.AttemptToGiveLootBag(eEnvironment.ENVIRONMENT_1, eLootBagRarity.COMMON);
			Main.SaveDataPlayer.IncrementLootBagRarityReceived(eLootBagRarity.COMMON);
			Main.SaveDataPlayer.IncrementLootBagsReceived();
		}
		m_Host.Wait(1f);
		float remaining = Main.LootBagManager.GetLootBag(1).m_Timer;
		Assert.True(remaining > 0f);

		// Not allowed yet: nothing is scheduled.
		m_Host.Command("pause");
		Assert.Empty(Main.UserNotificationManager.GetScheduledNotifications());
		m_Host.Command("resume");

		m_Host.Press(cButton.eButton.ALLOW_NOTIFICATIONS_OK);
		m_Host.Command("pause");
		var scheduled = Main.UserNotificationManager.GetScheduledNotifications();
		Assert.Single(scheduled);
		Assert.Equal((int)Main.LootBagManager.GetLootBag(1).m_Timer, scheduled[0].m_DelaySeconds);
		Assert.Contains("Common", scheduled[0].m_Body);
		Assert.DoesNotContain("[rarity]", scheduled[0].m_Body);
		Assert.False(string.IsNullOrEmpty(scheduled[0].m_Title));
	}
}
