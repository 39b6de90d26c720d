using System.Linq;
using UnityEngine;
using Xunit;

public class NotificationTests : GameTest
{
	[Fact]
	public void ALootBagsReadyNotificationIsScheduledForItsRemainingTimeWhenTheGameGoesToTheBackground()
	{
		for (cFTUEManager.eFTUEType type = cFTUEManager.eFTUEType.MAIN_GAMEPLAY; type <= cFTUEManager.eFTUEType.ENVIRONMENTS; type++)
			Main.SaveDataPlayer.SetFTUEStage(type, cFTUEManager.eFTUEStage.DONE);
		// Two bags as catching robbers gives them: the tutorial's first is ready at once, the second times; on the title
		// as the game starts again.
		for (int i = 0; i < 2; i++)
		{
			GiveLootBag();
		}
		Restart();
		Assert.True(Main.LootBagManager.GetLootBag(1).m_Timer > 0f);

		// Not allowed yet: nothing is scheduled.
		Assert.DoesNotContain("Notification scheduled", Logged(() => m_Host.Command("pause")));
		m_Host.Command("resume");

		// The first bag of the day opened, the request comes: allowed.
		m_Host.Press(cButton.eButton.OPEN_LOOT_BAG_1);
		Assert.True(TapThroughResults());
		Assert.True(m_Host.Press(cButton.eButton.ALLOW_NOTIFICATIONS_OK));
		string[] scheduled = Logged(() => m_Host.Command("pause")).Split('\n').Where(l => l.StartsWith("Notification scheduled in ")).ToArray();
		Assert.Single(scheduled);
		// "Notification scheduled in Ns: title - body", the body telling the bag's rarity.
		Assert.StartsWith("Notification scheduled in " + (int)Main.LootBagManager.GetLootBag(1).m_Timer + "s: ", scheduled[0]);
		Assert.Contains("Common", scheduled[0]);
		Assert.DoesNotContain("[rarity]", scheduled[0]);
		Assert.DoesNotContain("s:  - ", scheduled[0]);
	}
}
