using System;
using UnityEngine;
using Xunit;

/// <summary>
/// Runs past the gameplay tutorial: the stage's end (the baton throw, the robber caught or escaped, the next stage),
/// the continue offer and the difficulty stages.
/// </summary>
public class StageTests : GameTest
{
	static readonly Vector2 Left = new Vector2(-1f, 0f);
	static readonly Vector2 Right = new Vector2(1f, 0f);

	/// <summary>A player past the gameplay tutorial (privacy accepted, the tutorial saved as done as cFTUEManager saves it).</summary>
	void PastTheGameplayTutorial()
	{
		m_Host.Press(cButton.eButton.ACCEPT_PRIVACY);
		Main.SaveDataPlayer.SetFTUEStage(cFTUEManager.eFTUEType.MAIN_GAMEPLAY, cFTUEManager.eFTUEStage.DONE);
	}

	bool WaitUntil(Func<bool> condition, float seconds)
	{
		for (float t = 0f; t < seconds; t += cHost.FrameTime)
		{
			if (condition()) return true;
			m_Host.Step();
		}
		return condition();
	}

	/// <summary>Seconds until a standing or running obstacle in that lane meets the player (0 for one beside him).</summary>
	static float TimeToObstacle(int lane)
	{
		cCharacterController player = Main.CharacterController;
		float z = player.m_Movement.m_CurrentZPosition;
		float x = Main.LevelManager.GetLanePosition((eLane)lane);
		float time = float.MaxValue;
		foreach (cObstacle o in UnityEngine.Object.FindObjectsOfType<cObstacle>())
		{
			Vector3 p = o.transform.position;
			if (!o.GetComponent<cPooledObstacle>().m_bAlive || !o.GetComponent<Collider>().enabled || Mathf.Abs(p.x - x) >= 1f || p.z < z - 1.5f) continue;
			time = Mathf.Min(time, Mathf.Max(0f, p.z - z) / (player.GetRunningSpeed() + (o.m_Move ? o.m_Speed : 0f)));
		}
		return time;
	}

	/// <summary>
	/// Runs frames until the condition holds (at most that many seconds); while the player runs and an obstacle comes
	/// up in his lane, swipes him towards the lane he can reach whose next obstacle is furthest off.
	/// </summary>
	bool Dodge(Func<bool> condition, float seconds)
	{
		for (float t = 0f; t < seconds; t += cHost.FrameTime)
		{
			if (condition()) return true;
			cMovement movement = Main.CharacterController.m_Movement;
			int lane = (int)movement.m_TargetLane;
			int best = lane;
			if (Main.CharacterController.m_State == cCharacterController.eState.RUNNING && TimeToObstacle(lane) < 1.3f)
				foreach (int step in new[] { -1, 1 })
					for (int to = lane + step, k = 1; to >= (int)eLane.LEFT && to <= (int)eLane.RIGHT && TimeToObstacle(to) > 0.3f * k + 0.2f; to += step, k++)
						if (TimeToObstacle(to) > TimeToObstacle(best)) best = to;
			if (best != lane) m_Host.Swipe(best < lane ? Left : Right);
			else m_Host.Step();
		}
		return condition();
	}

	/// <summary>
	/// Runs the stage to its end (the baton throw), past the last row of obstacles moving to that lane. Returns whether
	/// the throw came within a minute.
	/// </summary>
	bool RunToTheStageEndIn(eLane lane)
	{
		cCharacterController player = Main.CharacterController;
		if (!Dodge(() => player.m_Movement.m_CurrentZPosition > player.m_MaxDistance - 4f, 60f)) return false;
		while (player.m_Movement.m_TargetLane != lane) m_Host.Swipe(player.m_Movement.m_TargetLane < lane ? Right : Left);
		return WaitUntil(() => player.m_State == cCharacterController.eState.HIT_THE_ROBBER, 20f);
	}

	[Fact]
	public void AStageEndsWithTheRobberCaughtThenTheNextStageIsHarderWithTheScoreKept()
	{
		UnityEngine.Random.InitState(18);
		PastTheGameplayTutorial();
		cCharacterController player = Main.CharacterController;
		int caught = Main.SaveDataPlayer.GetRobbersCaught();
		int perRobber = (int)Main.GameManager.m_GameData.m_PointsPerRobberCaught;
		m_Host.Press(cButton.eButton.TITLE_SCREEN_PLAY);
		float speed = player.GetRunningSpeed();
		float distance = player.m_MaxDistance;

		// Past the level end the chase goes on to the baton throw, the score at least the distance's.
		Assert.True(RunToTheStageEndIn(eLane.MID));
		Assert.Equal(cGameManager.eState.HIT_THE_ROBBER, Main.GameManager.m_State);
		Assert.True(Main.UIManager.IsPageActive(cPage.ePage.FIND_THE_ROBBER_SCREEN));
		int score = player.GetScore();
		Assert.True(score >= distance * Main.GameManager.m_GameData.m_PointsPerYard / Main.GameManager.m_GameData.m_DistancePerYard);

		// The first time, the robber is brought into the player's lane and the throw offered; the baton fells him.
		Assert.True(WaitUntil(() => Main.FindTheRobberScreen.m_FTUETapToThrowButton.activeSelf, 20f));
		m_Host.Press(cButton.eButton.HIT_THE_ROBBER_CONTINUE);
		Assert.True(WaitUntil(() => Main.FindTheRobberScreen.m_TapToContinueObject.activeSelf, 10f));
		Assert.Equal(cCharacterController.eState.CELEBRATING, player.m_State);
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
	}

	[Fact]
	public void ABatonThrownFromAnOuterLaneMissesAndTheRobberEscapesThenTheNextStageComes()
	{
		UnityEngine.Random.InitState(18);
		PastTheGameplayTutorial();
		Main.SaveDataPlayer.SetFTUEStage(cFTUEManager.eFTUEType.FIND_THE_ROBBER, cFTUEManager.eFTUEStage.DONE);
		cCharacterController player = Main.CharacterController;
		m_Host.Press(cButton.eButton.TITLE_SCREEN_PLAY);

		// The player ends the stage in the left lane, beyond the robber's sway over the middle lanes.
		Assert.True(RunToTheStageEndIn(eLane.LEFT));
		Assert.Equal(eLane.LEFT, player.m_Movement.m_CurrentLane);
		int score = player.GetScore();

		// The throw, offered once the camera has come round, misses: the robber gets away with nothing caught.
		Assert.True(WaitUntil(() => Main.FindTheRobberScreen.m_BatonThrowButton.activeSelf, 20f));
		m_Host.Press(cButton.eButton.HIT_THE_ROBBER_CONTINUE);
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
}
