using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class EnvironmentTests : GameTest
{
	static cJailCell[] Cells()
	{
		return Main.EnvironmentScreen.GetComponentsInChildren<cJailCell>(true).OrderBy(c => c.name).ToArray();
	}

	static bool Occupied(cJailCell cell)
	{
		return cell.m_CriminalHolder.GetComponentsInChildren<cCrimeLord>(true).Any(c => c.gameObject.activeSelf);
	}

	[Fact]
	public void TheCrimeLordFoundScreenAndTheJailCellsShowThoseCaught()
	{
		// The parade's success, as cIdentityParadeScreen.Success makes it: the catch, its colours, then the found screen.
		Main.EnvironmentManager.CrimeLordCaught(eEnvironment.ENVIRONMENT_1, true);
		Main.SaveDataPlayer.SetCrimeLordSkinColour(eEnvironment.ENVIRONMENT_1, 0, 2);
		Main.SaveDataPlayer.SetCrimeLordHairColour(eEnvironment.ENVIRONMENT_1, 0, 4);
		Main.CrimeLordFoundScreen.SetEnvironment(eEnvironment.ENVIRONMENT_1);
		Main.PopupManager.TryShowPopup(cPopupManager.ePopup.IDENTITY_SUCCESS, true);
		m_Host.Wait(1f);

		Assert.Contains("\"Lady Pinch\"", m_Host.Screen());
		Assert.Contains("\"LONDON\"", m_Host.Screen());
		Material skin = Main.CrimeLordFoundScreen.GetComponentInChildren<cCrimeLord>().GetComponent<MeshRenderer>().sharedMaterial;
		Assert.Equal(Main.GameManager.m_SuspectData.GetSuspectColour(2), skin.GetColor(cGameManager.m_SkinColourStringHash));
		Assert.Equal(Main.GameManager.m_SuspectData.GetSuspectColour(4), skin.GetColor(cGameManager.m_HairColourStringHash));

		m_Host.Press(cButton.eButton.EXIT_IDENTITY_PARADE);
		m_Host.Wait(1f);
		Assert.Equal(cGameManager.eState.ENVIRONMENT_SCREEN, Main.GameManager.m_State);
		Assert.Contains("\"1/3\"", m_Host.Screen());
		Assert.Equal(new[] { true, false, false }, Cells().Take(3).Select(Occupied).ToArray());
	}

	[Fact]
	public void CatchingTheCrimeLordsOfAnEnvironmentUnlocksTheNext()
	{
		int needed = Main.EnvironmentManager.GetEnvironmentData(eEnvironment.ENVIRONMENT_1).CrimeLordsToUnlockNext;
		for (int i = 0; i < needed - 1; i++) Main.EnvironmentManager.CrimeLordCaught(eEnvironment.ENVIRONMENT_1, true);
		Assert.False(Main.SaveDataPlayer.IsEnvironmentUnlocked(eEnvironment.ENVIRONMENT_2));

		Main.EnvironmentManager.CrimeLordCaught(eEnvironment.ENVIRONMENT_1, true);
		Assert.True(Main.SaveDataPlayer.IsEnvironmentUnlocked(eEnvironment.ENVIRONMENT_2));
		Assert.False(Main.SaveDataPlayer.IsEnvironmentUnlocked(eEnvironment.ENVIRONMENT_3));
		Assert.Equal(eEnvironment.ENVIRONMENT_2, Main.SaveDataPlayer.GetCurrentEnvironment());
		Assert.Equal(eEnvironment.ENVIRONMENT_2, Main.EnvironmentManager.GetLastUnlockedEnvironment().m_EnvironmentType);
	}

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
		int needed = Main.EnvironmentManager.GetEnvironmentData(eEnvironment.ENVIRONMENT_1).CrimeLordsToUnlockNext;
		for (int i = 0; i < needed; i++) Main.EnvironmentManager.CrimeLordCaught(eEnvironment.ENVIRONMENT_1, true);
		// The environment screen plays the queued unlock: it moves on to the new environment, where the next run goes.
		m_Host.Press(cButton.eButton.ENTER_ENVIRONMENT_SCREEN);
		m_Host.Wait(3f);
		Assert.Contains("\"New York\"", m_Host.Screen());
		Assert.True(PlayIn(eEnvironment.ENVIRONMENT_2));

		Restart();
		m_Host.Press(cButton.eButton.ENTER_ENVIRONMENT_SCREEN);
		m_Host.Wait(1f);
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
