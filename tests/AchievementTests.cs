/*
 * Drives the achievement screen through the test host: a crime lord is caught in the first area,
 * the achievements page is opened, and the rows, the collection of a reward and the progress
 * handed out are checked. Some checks are run again after Restart starts a later session. The
 * helpers find a row by the achievement's integer index under the list that holds the screen's
 * item template. They then find a named child transform of that row and read its text or its
 * active flag.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using ElneRex.SaveData;
using eAchievements = ElneRex.SaveData.cSaveDataComponent_Achievements.cAchievements.eAchievements;

public class AchievementTests : GameTest
{
	static float Progress(eAchievements achievement)
	{
		return Main.SaveDataAchievements.m_AchievementProgressData[(int)achievement];
	}

	/// <summary>A crime lord caught in the first area, as the identity parade hands it on.</summary>
	static void CatchCrimeLord()
	{
		// The save is marked dirty right after the catch. The tests that Restart later find this
		// catch's progress kept: a second catch reads 40%, not 20%.
		Main.EnvironmentManager.CrimeLordCaught(eEnvironment.ENVIRONMENT_1, false);
		Main.TimeManager.MarkSaveDirty();
	}

	static cAchievementItem Row(eAchievements achievement)
	{
		// Row i shows achievement i (cAchievementScreen.OnAwake), in order under the list.
		Transform list = Main.UIManager.TryGetPage(cPage.ePage.ACHIEVEMENT_SCREEN).GetComponentInChildren<cAchievementScreen>(true).m_AchievementItemTemplate.transform.parent;
		return list.GetChild((int)achievement).GetComponent<cAchievementItem>();
	}

	/// <summary>The row's part of that name (its prefab's holders and button).</summary>
	static Transform Part(cAchievementItem row, string name)
	{
		// Inactive children are searched too, which the hidden holders need. Single throws when no
		// part, or more than one part, has the name, so a renamed or doubled part fails here
		// rather than reading the wrong object.
		return row.GetComponentsInChildren<Transform>(true).Single(t => t.name == name);
	}

	static string Text(cAchievementItem row, string part)
	{
		return Part(row, part).GetComponent<TMPro.TextMeshProUGUI>().text;
	}

	static bool Shown(cAchievementItem row, string part)
	{
		// The check reads the part's own flag, not activeInHierarchy, so the answer holds even
		// while the page itself is inactive.
		return Part(row, part).gameObject.activeSelf;
	}

	[Fact]
	public void TheScreenShowsARowPerAchievementWithItsProgress()
	{
		CatchCrimeLord();
		m_Host.Press(cButton.eButton.VIEW_ACHIEVEMENTS);
		m_Host.Wait(1f);

		string screen = m_Host.Screen();
		// After one catch, exactly one of the 24 achievements is complete, and the counter shows
		// 1/24. The row count includes inactive rows.
		Assert.Contains("m_OverallProgressText=\"1/24\"", screen);
		Assert.Equal(24, Row(eAchievements.CATCH_1_ROBBER_ROOKIE).transform.parent.GetComponentsInChildren<cAchievementItem>(true).Length);
		cAchievementItem done = Row(eAchievements.IDENTIFY_1_CRIME_LORD_DEPUTY);
		Assert.True(Shown(done, "m_CompletedHolder"));
		Assert.False(Shown(done, "m_IncompleteHolder"));
		Assert.True(Shown(done, "m_RewardCollectHolder"));
		// One lord of five is 1/5, shown as 20%. The partly done row shows its incomplete holder
		// and offers no collect.
		cAchievementItem partly = Row(eAchievements.IDENTIFY_5_CRIME_LORDS_MAJOR);
		Assert.False(Shown(partly, "m_CompletedHolder"));
		Assert.True(Shown(partly, "m_IncompleteHolder"));
		Assert.False(Shown(partly, "m_RewardCollectHolder"));

		Assert.Equal(new[] { "Deputy", "You identified a crime lord." }, new[] { Text(done, "Title"), Text(done, "Description") });
		Assert.Equal(new[] { "Major", "Identify 5 crime lords.", "20%" }, new[] { Text(partly, "Title"), Text(partly, "Description"), Text(partly, "m_ProgressText") });
		// An achievement with no progress at all reads Incomplete rather than 0%.
		cAchievementItem robber = Row(eAchievements.CATCH_1_ROBBER_ROOKIE);
		Assert.Equal(new[] { "Rookie", "Catch a robber.", "Incomplete" }, new[] { Text(robber, "Title"), Text(robber, "Description"), Text(robber, "m_ProgressText") });
	}

	[Fact]
	public void ACompletedRowsRewardIsCollectedOnce()
	{
		int reward = Main.GameManager.m_EconomyData.GetAchievementRewardValue();
		// The reward must be positive, so the balance check below cannot pass with a reward of
		// zero.
		Assert.True(reward > 0);
		CatchCrimeLord();
		m_Host.Press(cButton.eButton.VIEW_ACHIEVEMENTS);
		m_Host.Wait(1f);
		// The balance is read after the screen is open and before the press, so only the collect
		// press can move it.
		int coins = Main.Coins.PersistedBalance;

		cAchievementItem row = Row(eAchievements.IDENTIFY_1_CRIME_LORD_DEPUTY);
		// The host's press must succeed, so the test fails here if the collect button could not be
		// pressed.
		Assert.True(m_Host.Press(Part(row, "Collect").GetComponent<Button>()));
		m_Host.Wait(1f);
		Assert.Equal(coins + reward, Main.Coins.PersistedBalance);
		Assert.False(Shown(row, "m_RewardCollectHolder"));

		// Back in a later session the reward stays collected: the row offers nothing more.
		Restart();
		// After Restart the balance still equals coins plus one reward: the collection was kept,
		// and nothing is paid again on load.
		Assert.Equal(coins + reward, Main.Coins.PersistedBalance);
		m_Host.Press(cButton.eButton.VIEW_ACHIEVEMENTS);
		m_Host.Wait(1f);
		Assert.True(Shown(Row(eAchievements.IDENTIFY_1_CRIME_LORD_DEPUTY), "m_CompletedHolder"));
		Assert.False(Shown(Row(eAchievements.IDENTIFY_1_CRIME_LORD_DEPUTY), "m_RewardCollectHolder"));
	}

	[Fact]
	public void OnlyAchievementsWhoseProgressChangedAreHandedToTheSignInService()
	{
		string id = cSaveDataComponent_Achievements.cAchievements.achievementIDs[(int)eAchievements.IDENTIFY_1_CRIME_LORD_DEPUTY];
		string major = cSaveDataComponent_Achievements.cAchievements.achievementIDs[(int)eAchievements.IDENTIFY_5_CRIME_LORDS_MAJOR];
		// One host step runs inside the logged action, so whatever the game hands on during that
		// step is in the captured text.
		string log = Logged(() => { CatchCrimeLord(); m_Host.Step(); });
		Assert.Contains("achievement " + id + " at 100%", log);
		Assert.Contains("achievement " + major + " at 20%", log);
		// The untouched achievement's id must not appear in the log at any percentage.
		Assert.DoesNotContain(cSaveDataComponent_Achievements.cAchievements.achievementIDs[(int)eAchievements.CATCH_1_ROBBER_ROOKIE], log);

		// In a later session a second catch moves the kept progress on; the one already complete is not handed again.
		Restart();
		log = Logged(() => { CatchCrimeLord(); m_Host.Step(); });
		// Two catches of five make 40%.
		Assert.Contains("achievement " + major + " at 40%", log);
		// The completed achievement's id is absent from the log altogether, so it is not sent a
		// second time.
		Assert.DoesNotContain(id, log);
	}
}
