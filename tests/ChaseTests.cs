using System;
using UnityEngine;
using Xunit;

public class ChaseTests : GameTest
{
	[Fact]
	public void ASwipeMovesThePlayerOneLaneAndTheLanesStopAtTheEdges()
	{
		m_Host.Press(cButton.eButton.TITLE_SCREEN_PLAY);
		cMovement movement = Main.CharacterController.m_Movement;

		// The first run plays the gameplay tutorial: after the intro it runs on, then stops the run for a swipe right.
		Assert.True(WaitUntil(TutorialShown, 15f));
		Assert.Equal(cCharacterController.eState.RUNNING, Main.CharacterController.m_State);
		Assert.False(Main.FTUEManager.GetCurrentStageData().m_EnableLeftInput);
		Assert.Equal(eLane.MID, movement.m_CurrentLane);

		m_Host.Swipe(Right);
		m_Host.Wait(0.2f);
		Assert.Equal(eLane.MID_RIGHT, movement.m_CurrentLane);
		Assert.False(TutorialShown());

		// Past the right edge, then past the left edge (the tutorial's next stop asks for a swipe left).
		for (int i = 0; i < 3; i++) { m_Host.Swipe(Right); m_Host.Wait(0.2f); }
		Assert.Equal(eLane.RIGHT, movement.m_CurrentLane);
		// Two quick flicks, left then back right while leaving the edge lane, turn the change round as from any other lane.
		Flick(Left);
		Flick(Right);
		Assert.Equal(eLane.MID_RIGHT, movement.m_TargetLane);
		m_Host.Wait(0.2f);
		Assert.Equal(eLane.RIGHT, movement.m_CurrentLane);
		for (int i = 0; i < 6; i++) { m_Host.Swipe(Left); m_Host.Wait(0.2f); }
		Assert.Equal(eLane.LEFT, movement.m_CurrentLane);
		Assert.Equal(eLane.LEFT, movement.m_TargetLane);
	}

	/// <summary>A finger flicked a short way that way within a frame, quicker than the start's swipe.</summary>
	void Flick(Vector2 direction)
	{
		Vector2 middle = new Vector2(Screen.width * 0.5f, Screen.height * 0.5f);
		Input.SetTouches(new Touch { fingerId = 0, position = middle, phase = TouchPhase.Began });
		m_Host.Step();
		Input.SetTouches(new Touch { fingerId = 0, position = middle + direction * 100f, phase = TouchPhase.Ended });
		m_Host.Step();
	}

	[Fact]
	public void ARunEndsOnAnObstacleAndBanksItsCoinsOnlyAtTheResults()
	{
		// Fixes the obstacle rows and the robber's moves, so the obstacle that ends the run comes at the same point.
		UnityEngine.Random.InitState(11);
		int banked = Main.Coins.PersistedBalance;
		m_Host.Press(cButton.eButton.TITLE_SCREEN_PLAY);

		// The player keeps to the lanes the tutorial leads to until an obstacle fells him; the coins he runs through
		// count on screen but stay out of the balance.
		Assert.True(PlayUntil(() => Main.UIManager.IsPageActive(cPage.ePage.CONTINUE_SCREEN), 60f,
			() => Assert.Equal(banked, Main.Coins.PersistedBalance)));
		Assert.Equal(cCharacterController.eState.FALLING, Main.CharacterController.m_State);
		int collected = Main.Coins.BalanceToReport - banked;
		Assert.True(collected > 0);

		m_Host.Press(cButton.eButton.CONTINUE_POPUP_DISMISS);
		m_Host.Wait(1f);
		Assert.Equal(cGameManager.eState.RESULTS_SCREEN, Main.GameManager.m_State);
		Assert.True(Main.UIManager.IsPageActive(cPage.ePage.RESULTS_SCREEN));
		Assert.Equal(banked + collected, Main.Coins.PersistedBalance);
	}
}
