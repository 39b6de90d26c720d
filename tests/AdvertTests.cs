using System;
using Xunit;
using Xunit.Abstractions;

public class AdvertTests : GameTest
{
	readonly ITestOutputHelper m_Out;
	public AdvertTests(ITestOutputHelper output) { m_Out = output; }

	void Returning()
	{
		m_Host.Press(cButton.eButton.ACCEPT_PRIVACY);
		for (cFTUEManager.eFTUEType type = cFTUEManager.eFTUEType.MAIN_GAMEPLAY; type <= cFTUEManager.eFTUEType.ENVIRONMENTS; type++)
			Main.SaveDataPlayer.SetFTUEStage(type, cFTUEManager.eFTUEStage.DONE);
		Main.SaveDataStats.SetNumberOfCompletedRuns(3);
	}

	void StoreTrip()
	{
		m_Host.Press(cButton.eButton.ENTER_STORE_SCREEN);
		m_Host.Wait(1f);
		m_Host.Press(cButton.eButton.EXIT_STORE_SCREEN);
		m_Host.Wait(1f);
	}

	[Fact]
	public void ExploreDisable()
	{
		Returning();
		StoreTrip(); StoreTrip(); StoreTrip();
		m_Out.WriteLine("---3\n" + m_Host.Screen());
		AdFrameworkInterface.TestGivesAd("DisableVideoAdsPopUp", 30);
		m_Host.Press(cButton.eButton.ADS_WATCH_AD);
		m_Out.WriteLine("---w\n" + m_Host.Screen());
		m_Host.Wait(1f);
		m_Out.WriteLine("---w1\n" + m_Host.Screen() + "\n" + Main.AdFrameworkInterface.GetInterstitialBlockTime());
	}

	[Fact]
	public void ExploreTest()
	{
		Returning();
		m_Host.Press(cButton.eButton.TEST_ADS_SCREEN_ENTER);
		m_Host.Wait(1.5f);
		m_Out.WriteLine("---t\n" + m_Host.Screen());
	}

	[Fact]
	public void ExploreContinue()
	{
		Returning();
		m_Host.Press(cButton.eButton.TITLE_SCREEN_PLAY);
		for (int i = 0; i < 60 * 30 && !Main.UIManager.IsPageActive(cPage.ePage.CONTINUE_SCREEN); i++) m_Host.Step();
		m_Out.WriteLine("---c\n" + m_Host.Screen() + "\n" + Main.CharacterController.m_State);
		AdFrameworkInterface.TestGivesAd("Continue", 1);
		m_Host.Press(cButton.eButton.CONTINUE_POP_VIDEO);
		m_Out.WriteLine("---c1\n" + m_Host.Screen() + "\n" + Main.CharacterController.m_State);
		m_Host.Wait(3f);
		m_Out.WriteLine("---c2\n" + m_Host.Screen() + "\n" + Main.CharacterController.m_State);
	}
}
