using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class EnvironmentTests : GameTest
{
	/// <summary>Leaves the environment screen and presses Play: returns whether a run starts in that environment.</summary>
	bool PlayIn(eEnvironment environment)
	{
		m_Host.Press(cButton.eButton.EXIT_ENVIRONENT_SCREEN);
		m_Host.Wait(1f);
		m_Host.Press(cButton.eButton.TITLE_SCREEN_PLAY);
		return WaitUntil(() => Main.UIManager.IsPageActive(cPage.ePage.GAMEPLAY_SCREEN), 5f) && Main.EnvironmentManager.GetCurrentEnvironmentData().m_EnvironmentType == environment;
	}

	[Fact]
	public void BrowsingAndPickingAnEnvironmentIsKeptAcrossARestartAndPlayedIn()
	{
		// New York unlocked and moved to in an earlier session (the unlock itself is ParadeTests').
		Main.SaveDataPlayer.SetEnvironmentUnlocked(eEnvironment.ENVIRONMENT_2, true);
		Main.SaveDataPlayer.SetCurrentEnvironment(eEnvironment.ENVIRONMENT_2);
		Main.TimeManager.MarkSaveDirty();
		Restart();
		m_Host.Press(cButton.eButton.ENTER_ENVIRONMENT_SCREEN);
		m_Host.Wait(1f);
		Assert.Contains("\"New York\"", m_Host.Screen());
		m_Host.Swipe(Vector2.right);
		Assert.Contains("\"London\"", m_Host.Screen());
		m_Host.Press(cButton.eButton.PICK_ENVIRONMENT);
		Assert.Equal(eEnvironment.ENVIRONMENT_1, Main.SaveDataPlayer.GetCurrentEnvironment());
		Assert.True(PlayIn(eEnvironment.ENVIRONMENT_1));

		Restart();
		Assert.Equal(eEnvironment.ENVIRONMENT_1, Main.SaveDataPlayer.GetCurrentEnvironment());
		m_Host.Press(cButton.eButton.ENTER_ENVIRONMENT_SCREEN);
		m_Host.Wait(1f);
		Assert.Contains("\"London\"", m_Host.Screen());
	}

	[Fact]
	public void AnUnlockQueuedForTheAreaInViewPlaysAndLetsThePlayerLeave()
	{
		// The player looked at New York, still locked, and left; then New York is unlocked with its unlock queued for the screen.
		m_Host.Press(cButton.eButton.ENTER_ENVIRONMENT_SCREEN);
		m_Host.Wait(1f);
		m_Host.Swipe(Left);
		Assert.Contains("\"New York\"", m_Host.Screen());
		m_Host.Press(cButton.eButton.EXIT_ENVIRONENT_SCREEN);
		m_Host.Wait(1f);
		Main.EnvironmentManager.UnlockEnvironment(eEnvironment.ENVIRONMENT_2, true);

		// Back on the screen the unlock plays once its wait is over, and the screen answers again.
		m_Host.Press(cButton.eButton.ENTER_ENVIRONMENT_SCREEN);
		m_Host.Wait(3f);
		Assert.False(Main.EnvironmentScreen.IsBlockingInput());
		m_Host.Press(cButton.eButton.EXIT_ENVIRONENT_SCREEN);
		Assert.True(WaitUntil(() => Main.GameManager.m_State == cGameManager.eState.TITLE_SCREEN, 2f));
	}

	[Fact]
	public void RobberNamesDoNotRepeatWhileUnusedNamesRemain()
	{
		cEnvironmentData london = Main.EnvironmentManager.GetEnvironmentData(eEnvironment.ENVIRONMENT_1);
		int count = Mathf.Min(london.GetRobberNamesCount(eRobberNameType.FIRST), london.GetRobberNamesCount(eRobberNameType.LAST));
		List<string> names = new List<string>();
		for (int i = 0; i < count / 2; i++) names.Add(Main.RobberNameGenerator.GetRandomRobberName());
		// The names used are saved: after a restart the rest come first.
		Restart();
		for (int i = count / 2; i < count; i++) names.Add(Main.RobberNameGenerator.GetRandomRobberName());

		Assert.Equal(count, names.Select(n => n.Split(' ')[0]).Distinct().Count());
		Assert.Equal(count, names.Select(n => n.Split(' ')[1]).Distinct().Count());
	}
}
