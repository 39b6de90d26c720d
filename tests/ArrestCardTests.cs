using Xunit;
using Xunit.Abstractions;

public class ArrestCardTests : GameTest
{
	readonly ITestOutputHelper m_Out;
	public ArrestCardTests(ITestOutputHelper o) { m_Out = o; }

	[Fact]
	public void Explore()
	{
		m_Host.Press(cButton.eButton.ACCEPT_PRIVACY);
		Main.SaveDataPlayer.SetFTUEStage(cFTUEManager.eFTUEType.MAIN_GAMEPLAY, cFTUEManager.eFTUEStage.DONE);
		Main.SaveDataPlayer.SetFTUEStage(cFTUEManager.eFTUEType.FIND_THE_ROBBER, cFTUEManager.eFTUEStage.DONE);
		Main.SaveDataPlayer.SetFTUEStage(cFTUEManager.eFTUEType.LOOT_BAGS, cFTUEManager.eFTUEStage.DONE);
		Main.TimeManager.MarkSaveDirty();
		Restart();
		m_Out.WriteLine(m_Host.Screen());
		m_Host.Press(cButton.eButton.TITLE_SCREEN_PLAY);
		m_Host.Wait(5f);
		m_Out.WriteLine(m_Host.Screen());
		Main.GameManager.StartState(cGameManager.eState.HIT_THE_ROBBER);
		Main.CharacterController.SetState(cCharacterController.eState.HIT_THE_ROBBER);
		m_Host.Wait(1f);
		m_Out.WriteLine("---- hit");
		Main.CharacterController.HitRobber(true);
		m_Host.Wait(5f);
		m_Out.WriteLine(m_Host.Screen());
		m_Out.WriteLine("robbers " + Main.SaveDataPlayer.GetRobbersCaught());
	}
}
