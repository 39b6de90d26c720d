/*
 * Checks that a fresh boot ends on the title screen with the managers registered on Main and 100
 * coins shown, and that pressing play moves the game to PLAYING.
 */
using Xunit;

public class StartTests : GameTest
{
	[Fact]
	public void BootReachesTheTitleWithTheManagersRegistered()
	{
		Assert.Equal(cGameManager.eState.TITLE_SCREEN, Main.GameManager.m_State);
		Assert.NotNull(Main.SaveDataManager);
		Assert.NotNull(Main.TimeManager);
		Assert.NotNull(Main.FatStoreManager);
		Assert.NotNull(Main.LootBagManager);
		Assert.NotNull(Main.FTUEManager);
		Assert.Contains("TITLE_SCREEN", m_Host.Screen());
		Assert.Contains("coins: 100", m_Host.Screen());

		m_Host.Press(cButton.eButton.TITLE_SCREEN_PLAY);
		m_Host.Wait(1f);
		Assert.Equal(cGameManager.eState.PLAYING, Main.GameManager.m_State);
	}
}
