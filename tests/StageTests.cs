using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Runs past the gameplay tutorial: the stage's end (the baton throw, the robber caught or escaped, the next stage),
/// the continue offer and the difficulty stages.
/// </summary>
public class StageTests : GameTest
{
	/// <summary>A player past the gameplay tutorial (privacy accepted, the tutorial saved as done as cFTUEManager saves it).</summary>
	void PastTheGameplayTutorial()
	{
		Main.SaveDataPlayer.SetFTUEStage(cFTUEManager.eFTUEType.MAIN_GAMEPLAY, cFTUEManager.eFTUEStage.DONE);
	}

	[Fact]
	public void AStageEndsWithTheRobberCaughtThenTheNextStageIsHarderWithTheScoreKept()
	{
		UnityEngine.Random.InitState(5);
		PastTheGameplayTutorial();
		cCharacterController player = Main.CharacterController;
		int caught = Main.SaveDataPlayer.GetRobbersCaught();
		int perRobber = (int)Main.GameManager.m_GameData.m_PointsPerRobberCaught;
		m_Host.Press(cButton.eButton.TITLE_SCREEN_PLAY);
		float speed = player.GetRunningSpeed();
		float distance = player.m_MaxDistance;

		// Past the level end, reached in an outer lane, the chase goes on to the baton throw, the score at least the distance's.
		Assert.True(RunToTheStageEndIn(eLane.LEFT));
		Assert.Equal(cGameManager.eState.HIT_THE_ROBBER, Main.GameManager.m_State);
		Assert.True(Main.UIManager.IsPageActive(cPage.ePage.FIND_THE_ROBBER_SCREEN));
		// Its background, one per area, is the current area's alone.
		Transform backgrounds = Main.FindTheRobberScreen.m_EnvironmentParent;
		Assert.Equal(Main.EnvironmentManager.m_iEnvironmentCount, backgrounds.childCount);
		Assert.Equal(new[] { (int)Main.SaveDataPlayer.GetCurrentEnvironment() }, Enumerable.Range(0, backgrounds.childCount).Where(i => backgrounds.GetChild(i).gameObject.activeSelf));
		int score = player.GetScore();
		Assert.True(score >= distance * Main.GameManager.m_GameData.m_PointsPerYard / Main.GameManager.m_GameData.m_DistancePerYard);

		// The first time, the robber is brought into the throw's lane, the middle one, and the throw offered; the baton fells
		// him, and the camera turns to him.
		Assert.True(WaitUntil(() => Main.FindTheRobberScreen.m_FTUETapToThrowButton.activeSelf, 20f));
		m_Host.Press(cButton.eButton.HIT_THE_ROBBER_CONTINUE);
		Assert.True(WaitUntil(() => Main.FindTheRobberScreen.m_TapToContinueObject.activeSelf, 10f));
		Assert.Equal(cCharacterController.eState.CELEBRATING, player.m_State);
		Assert.Equal(cCameraManager.eState.HIT_THE_ROBBER_CAUGHT, Main.CameraManager.GetState());
		Assert.Equal(caught + 1, Main.SaveDataPlayer.GetRobbersCaught());
		Assert.NotEqual(eLootBagRarity.NOT_SET, Main.LootBagManager.GetLootBag(0).m_Rarity);
		Assert.Equal(score + perRobber, player.GetScore());

		// The next stage: longer and faster, the score kept.
		m_Host.Press(cButton.eButton.FIND_THE_ROBBER_CONTINUE);
		Assert.True(WaitUntil(() => player.m_State == cCharacterController.eState.RUNNING, 10f));
		Assert.Equal(1, Main.GameManager.m_DifficultyData.GetCurrentDifficulty());
		Assert.Equal(2 * distance, player.m_MaxDistance);
		Assert.True(player.GetRunningSpeed() > speed);
		Assert.Equal(score + perRobber, player.GetScore());

		// Felled in it, the continue declined, back to the title, its bag opened as the tutorial asks: a new run's intro is the first stage's alone.
		Assert.True(WaitUntil(() => m_Host.Offers(cButton.eButton.CONTINUE_POPUP_DISMISS), 30f));
		m_Host.Press(cButton.eButton.CONTINUE_POPUP_DISMISS);
		Assert.True(WaitUntil(() => m_Host.Press(cButton.eButton.RESULTS_TITLESCREEN), 10f));
		Assert.True(WaitUntil(() => m_Host.Press(cButton.eButton.OPEN_LOOT_BAG_1), 5f));
		Assert.True(TapThroughResults());
		Assert.True(m_Host.Press(cButton.eButton.TITLE_SCREEN_PLAY));
		m_Host.Wait(1f);
		Assert.Contains("\"STAGE 1\"", m_Host.Screen());
		Assert.DoesNotContain("STAGE 2", m_Host.Screen());
	}

	[Fact]
	public void ABatonThrownWithTheRobberAsideMissesAndTheRobberEscapesThenTheNextStageComes()
	{
		UnityEngine.Random.InitState(5);
		PastTheGameplayTutorial();
		Main.SaveDataPlayer.SetFTUEStage(cFTUEManager.eFTUEType.FIND_THE_ROBBER, cFTUEManager.eFTUEStage.DONE);
		cCharacterController player = Main.CharacterController;
		m_Host.Press(cButton.eButton.TITLE_SCREEN_PLAY);

		Assert.True(RunToTheStageEndIn(eLane.MID));
		int score = player.GetScore();

		// The throw, offered once the camera has come round, made while the robber sways aside, misses: he gets away with nothing caught.
		Assert.True(ThrowToMiss());
		Assert.True(WaitUntil(() => player.m_State == cCharacterController.eState.LOST_THE_ROBBER, 10f));
		Assert.True(Main.LevelManager.GetRobber().RobberEscaped());
		Assert.Equal(0, Main.SaveDataPlayer.GetRobbersCaught());
		Assert.Equal(eLootBagRarity.NOT_SET, Main.LootBagManager.GetLootBag(0).m_Rarity);
		Assert.Equal(score, player.GetScore());

		m_Host.Press(cButton.eButton.HIT_THE_ROBBER_FINISH);
		Assert.True(WaitUntil(() => player.m_State == cCharacterController.eState.RUNNING, 10f));
		Assert.Equal(1, Main.GameManager.m_DifficultyData.GetCurrentDifficulty());
		Assert.Equal(score, player.GetScore());
	}

	static int Tally()
	{
		return Main.UIManager.TryGetPage(cPage.ePage.RESULTS_SCREEN).GetComponentInChildren<cTallyUp>().GetCurrentValue();
	}

	[Fact]
	public void TheContinueIsOfferedOnceInARunWithScoreEnoughAndAVideoResumesTheRun()
	{
		UnityEngine.Random.InitState(5);
		PastTheGameplayTutorial();
		cCharacterController player = Main.CharacterController;
		Func<bool> felled = () => player.m_State == cCharacterController.eState.FALLING;
		Func<bool> results = () => Main.GameManager.m_State == cGameManager.eState.RESULTS_SCREEN;
		Func<bool> offered = () => Main.UIManager.IsPageActive(cPage.ePage.CONTINUE_SCREEN);
		int coins = Main.Coins.PersistedBalance;

		// Felled before the score reaches 10: no offer; the results tally the score and the coins banked; back to the title.
		m_Host.Press(cButton.eButton.TITLE_SCREEN_PLAY);
		Assert.True(WaitUntil(felled, 20f));
		int score = player.GetScore();
		Assert.True(score < 10);
		Assert.True(WaitUntil(results, 5f));
		Assert.False(offered());
		m_Host.Wait(3f);
		Assert.Equal(score, Tally());
		Assert.Contains("\"+ " + (Main.Coins.PersistedBalance - coins) + "\"", m_Host.Screen());
		m_Host.Press(cButton.eButton.RESULTS_TITLESCREEN);
		Assert.True(WaitUntil(() => Main.GameManager.m_State == cGameManager.eState.TITLE_SCREEN && Main.UIManager.IsPageActive(cPage.ePage.TITLE_SCREEN), 3f));

		// Felled with score enough: the offer; a video resumes the run where it stopped, the score kept.
		m_Host.Press(cButton.eButton.TITLE_SCREEN_PLAY);
		Assert.True(Dodge(() => player.GetScore() >= 10, 30f));
		Assert.True(WaitUntil(felled, 30f));
		Assert.True(WaitUntil(offered, 5f));
		score = player.GetScore();
		float z = player.m_Movement.m_CurrentZPosition;
		AdFrameworkInterface.TestGivesAd("Continue", 1);
		m_Host.Press(cButton.eButton.CONTINUE_POP_VIDEO);
		Assert.True(WaitUntil(() => player.m_State == cCharacterController.eState.RUNNING, 10f));
		Assert.False(offered());
		Assert.True(player.GetScore() >= score);
		Assert.Equal(z, player.m_Movement.m_CurrentZPosition, 1f);

		// Felled again: no second offer, the results.
		Assert.True(WaitUntil(felled, 30f));
		Assert.True(WaitUntil(results, 5f));
		Assert.False(offered());
	}

	/// <summary>In the first results of a session, a new best counts up from the best saved before: its effect comes as the tally passes it.</summary>
	[Fact]
	public void ANewBestInASessionsFirstResultsCountsUpFromTheSavedBest()
	{
		PastTheGameplayTutorial();
		Main.SaveDataPlayer.TrySetHighScore(3);
		Main.TimeManager.MarkSaveDirty();
		Restart();
		UnityEngine.Random.InitState(5);
		cCharacterController player = Main.CharacterController;
		m_Host.Press(cButton.eButton.TITLE_SCREEN_PLAY);
		Assert.True(Dodge(() => player.GetScore() > 3, 30f));
		Assert.True(WaitUntil(() => Main.GameManager.m_State == cGameManager.eState.RESULTS_SCREEN || m_Host.Press(cButton.eButton.CONTINUE_POPUP_DISMISS), 30f));
		Assert.True(WaitUntil(() => Main.GameManager.m_State == cGameManager.eState.RESULTS_SCREEN, 5f));

		Assert.Contains("\"BEST: 3\"", m_Host.Screen());
		GameObject effect = Main.ResultsScreen.GetComponentsInChildren<Transform>(true).Single(t => t.name == "m_HighScorePFX").gameObject;
		Assert.True(WaitUntil(() => effect.activeSelf, 5f));
		Assert.True(Tally() > 3);
	}

	[Fact]
	public void TheRowsOfObstaclesFollowTheDifficultyStageOfEachStretchOfTheRun()
	{
		UnityEngine.Random.InitState(5);
		PastTheGameplayTutorial();
		cCharacterController player = Main.CharacterController;
		cDifficultyData difficulty = Main.GameManager.m_DifficultyData;
		int stretch = (int)Main.GameManager.m_GameData.m_DistancePerDifficultyStage;

		// The obstacles put out, by row (3 apart from 10 on), as they come alive: new, or back from the pool further on.
		Dictionary<int, int> rows = new Dictionary<int, int>();
		int officers = 0;
		Dictionary<cObstacle, float> alive = new Dictionary<cObstacle, float>();
		Action watch = () =>
		{
			Dictionary<cObstacle, float> now = UnityEngine.Object.FindObjectsOfType<cObstacle>().Where(o => o.GetComponent<cPooledObstacle>().m_bAlive).ToDictionary(o => o, o => o.transform.position.z);
			foreach (KeyValuePair<cObstacle, float> o in now)
			{
				if (alive.TryGetValue(o.Key, out float z) && o.Value < z + 1f) continue;
				int row = Mathf.RoundToInt((o.Value + 0.5f - 10f) / 3f);
				rows[row] = rows.TryGetValue(row, out int n) ? n + 1 : 1;
				if (o.Key.m_Obstacle == eObstacle.OFFICER) officers++;
			}
			alive = now;
		};
		m_Host.Press(cButton.eButton.TITLE_SCREEN_PLAY);
		Assert.True(Dodge(() => player.m_State == cCharacterController.eState.HIT_THE_ROBBER, 60f, watch));

		// A stage for each stretch run, each with rows; rows of two only in the stretches whose stage (of the first
		// difficulty) gives more than one a row.
		int[] stages = difficulty.m_Difficulties[0].m_Stages;
		Func<int, int> stretchOf = row => row * 3 / stretch;
		int last = stretchOf(rows.Keys.Max());
		Assert.Equal(last, Main.ObstacleSpawner.GetCurrentDifficultyStage());
		for (int k = 0; k <= last; k++) Assert.Contains(rows.Keys, row => stretchOf(row) == k);
		Assert.Equal(2, rows.Values.Max());
		foreach (int row in rows.Keys.Where(row => rows[row] == 2))
			Assert.True(difficulty.m_DifficultyStages[stages[stretchOf(row) % stages.Length]].m_ObstaclesPerRow > 1f);

		// The officers' pool grows, so officers keep coming beyond its starting number.
		Assert.True(officers > Main.EnvironmentManager.GetCurrentEnvironmentData().m_Officers.m_StartingCapacity);
	}
}
