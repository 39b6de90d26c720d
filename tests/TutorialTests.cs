using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class TutorialTests : GameTest
{
	/// <summary>Every obstacle put out on the track while waiting: what it is and its lane.</summary>
	readonly Dictionary<cPooledObstacle, string> m_Seen = new Dictionary<cPooledObstacle, string>();

	/// <summary>Notes the obstacles alive on the track now (run after each frame of a wait).</summary>
	void Watch()
	{
		foreach (cPooledObstacle o in UnityEngine.Object.FindObjectsOfType<cPooledObstacle>())
			if (o.m_bAlive && o.GetComponent<cObstacle>() != null) m_Seen[o] = o.GetComponent<cObstacle>().m_Obstacle + " " + o.m_Lane;
	}

	string SeenObstacles()
	{
		return string.Join(", ", m_Seen.Values.OrderBy(v => v));
	}

	static string StageName()
	{
		cFTUEStageData stage = Main.FTUEManager.GetCurrentStageData();
		return stage != null ? stage.name : null;
	}

	static cFTUEScreenType Layout(cFTUEStageData.eScreenType type)
	{
		return Main.FTUEScreen.m_References.m_ScreenTypeObjects[(int)type];
	}

	static GameObject PauseButton()
	{
		return Main.UIManager.TryGetPage(cPage.ePage.GAMEPLAY_SCREEN).GetComponentsInChildren<cFTUEObject>(true).Single().m_FTUEObject;
	}

	/// <summary>
	/// The stage waiting for a swipe, with the obstacles the tutorial put out so far: its text in the bottom layout, its
	/// finger playing, the pause button hidden, the run stopped; a swipe the wrong way leaves it as it is.
	/// </summary>
	void AssertSwipeStage(string stage, string text, Vector2 wrong, string obstacles)
	{
		Assert.True(WaitUntil(TutorialShown, 20f, Watch), "no tutorial stop before " + stage);
		Assert.Equal(stage, StageName());
		Assert.Equal(obstacles, SeenObstacles());
		Assert.True(Layout(cFTUEStageData.eScreenType.BOTTOM).m_RootObject.activeInHierarchy);
		Assert.False(Layout(cFTUEStageData.eScreenType.TOP).m_RootObject.activeSelf);
		Assert.Equal(text, Layout(cFTUEStageData.eScreenType.BOTTOM).m_Text.text);
		Assert.True(Main.FTUEScreen.m_FingerHolder.gameObject.activeSelf);
		Assert.Equal("Finger_" + Main.FTUEManager.GetCurrentStageData().m_FingerAnim, Main.FTUEScreen.m_FingerAnim.clip.name);
		Assert.False(PauseButton().activeSelf);

		float z = Main.CharacterController.m_Movement.m_CurrentZPosition;
		eLane lane = Main.CharacterController.m_Movement.m_CurrentLane;
		m_Host.Swipe(wrong);
		m_Host.Wait(0.5f);
		Assert.Equal(stage, StageName());
		Assert.True(TutorialShown());
		Assert.Equal(lane, Main.CharacterController.m_Movement.m_CurrentLane);
		Assert.Equal(z, Main.CharacterController.m_Movement.m_CurrentZPosition);
	}

	[Fact]
	public void TheFirstRunPlaysTheGameplayTutorialToDone()
	{
		m_Host.Press(cButton.eButton.TITLE_SCREEN_PLAY);
		Assert.True(Main.FTUEManager.IsFTUEActive(cFTUEManager.eFTUEType.MAIN_GAMEPLAY));

		// Only the tutorial's henchman in the middle lane, then a stop asking for a swipe right, which alone moves it on.
		AssertSwipeStage("Gameplay2_SwipeRight", "Swipe right to dodge!", Left, "HENCHMAN MID");
		m_Host.Swipe(Right);
		m_Host.Wait(0.5f);
		Assert.False(TutorialShown());
		Assert.Equal(eLane.MID_RIGHT, Main.CharacterController.m_Movement.m_CurrentLane);

		// Its officer comes into that lane, then a stop asking for a swipe left.
		AssertSwipeStage("Gameplay5_SwipeLeft", "Swipe left to dodge!", Right, "HENCHMAN MID, OFFICER MID_RIGHT");
		m_Host.Swipe(Left);
		Assert.True(WaitUntil(() => StageName() == "Gameplay6_CatchRobber" && TutorialShown(), 5f, Watch));
		Assert.Equal("Keep up with the robber to catch them!", Layout(cFTUEStageData.eScreenType.BOTTOM).m_Text.text);
		Assert.True(Main.FTUEScreen.m_Background.activeSelf);
		Assert.False(Main.FTUEScreen.m_FingerHolder.gameObject.activeSelf);

		Assert.Equal("HENCHMAN MID, OFFICER MID_RIGHT", SeenObstacles());
		m_Host.Press(cButton.eButton.TUTORIAL_CONTINUE);
		Assert.False(Main.FTUEManager.IsFTUEActive());
		Assert.True(Main.FTUEManager.HasFTUEBeenDone(cFTUEManager.eFTUEType.MAIN_GAMEPLAY));
		Assert.True(PauseButton().activeSelf);

		Restart();
		Assert.True(Main.FTUEManager.HasFTUEBeenDone(cFTUEManager.eFTUEType.MAIN_GAMEPLAY));
		m_Host.Press(cButton.eButton.TITLE_SCREEN_PLAY);
		m_Host.Wait(1f);
		Assert.False(Main.FTUEManager.IsFTUEActive());
	}

	[Fact]
	public void TwoTutorialObstaclesInTheSameLaneAreBothPutOut()
	{
		// The tutorial's officer put in its henchman's lane, the middle one.
		Main.ObstacleSpawner.m_FTUEStages.Single(s => s.m_Obstacle == eObstacle.OFFICER).m_Lane = eLane.MID;
		m_Host.Press(cButton.eButton.TITLE_SCREEN_PLAY);
		Assert.True(WaitUntil(TutorialShown, 20f, Watch));
		m_Host.Swipe(Right);
		m_Host.Wait(0.5f);
		Assert.True(WaitUntil(TutorialShown, 20f, Watch));
		Assert.Equal("Gameplay5_SwipeLeft", StageName());
		Assert.Equal("HENCHMAN MID, OFFICER MID", SeenObstacles());
	}

	/// <summary>Runs the current tutorial's stages to their end, as its screens and buttons move it on; returns how many.</summary>
	static int FinishTutorial()
	{
		int stages = 0;
		for (; Main.FTUEManager.IsFTUEActive() && stages < 20; stages++) Main.FTUEManager.ProgressCurrentStage();
		return stages;
	}

	[Fact]
	public void ADoneTutorialStartsAgainOnlyAsItsRepeatAttemptsSay()
	{
		// Each done one, met seven times over a restart: those without repeat attempts never start again; one with
		// them starts on every that many attempts counted in the save (the environments one: the 1st, 4th and 7th).
		cFTUEData data = Main.GameManager.m_FTUEData;
		Dictionary<cFTUEManager.eFTUEType, int> starts = new Dictionary<cFTUEManager.eFTUEType, int>();
		foreach (cFTUEManager.eFTUEType type in Enum.GetValues(typeof(cFTUEManager.eFTUEType)).Cast<cFTUEManager.eFTUEType>().Where(t => t >= 0).Distinct())
		{
			Main.SaveDataPlayer.SetFTUEStage(type, cFTUEManager.eFTUEStage.DONE);
			starts[type] = 0;
		}
		for (int attempt = 0; attempt < 7; attempt++)
		{
			if (attempt == 2) Restart();
			foreach (cFTUEManager.eFTUEType type in starts.Keys.ToList())
			{
				Main.FTUEManager.AttemptToStartType(type);
				if (!Main.FTUEManager.IsFTUEActive(type)) continue;
				starts[type]++;
				Assert.Equal(data.GetFTUEStage(type).m_Stages.Length, FinishTutorial());
				Assert.True(Main.FTUEManager.HasFTUEBeenDone(type));
			}
		}
		foreach (KeyValuePair<cFTUEManager.eFTUEType, int> kv in starts)
		{
			int repeat = data.GetFTUEStage(kv.Key).m_RepeatEveryAttempts;
			Assert.True((repeat > 0 ? (7 + repeat - 1) / repeat : 0) == kv.Value, kv.Key + " started " + kv.Value + " times");
		}
		Assert.Equal(3, starts[cFTUEManager.eFTUEType.ENVIRONMENTS]);
	}

	[Fact]
	public void StagesRunInTheirOrderToDoneAndAConditionalStageReturnsToTheOneItInterrupted()
	{
		cFTUEData data = Main.GameManager.m_FTUEData;
		Main.FTUEManager.AttemptToStartType(cFTUEManager.eFTUEType.MAIN_GAMEPLAY);
		cFTUEStageData[] stages = data.GetFTUEStage(cFTUEManager.eFTUEType.MAIN_GAMEPLAY).m_Stages;
		for (int i = 0; i < stages.Length; i++)
		{
			// Another tutorial's conditional stage does not interrupt it.
			Main.FTUEManager.StartConditionalStage(data.GetFTUEStage(cFTUEManager.eFTUEType.IDENTITY_PARADE).m_ConditionalStages[0]);
			Assert.Same(stages[i], Main.FTUEManager.GetCurrentStageData());
			Assert.Equal((cFTUEManager.eFTUEStage)i, Main.SaveDataPlayer.GetFTUEStage(cFTUEManager.eFTUEType.MAIN_GAMEPLAY));
			Main.FTUEManager.ProgressCurrentStage();
			// A stage's wait after it ends holds the next one back.
			Assert.Equal(stages[i].m_PostEndWaitTime > 0f, Main.FTUEManager.IsTransitioning());
			m_Host.Wait(0.5f);
		}
		Assert.False(Main.FTUEManager.IsFTUEActive());
		Assert.Equal(cFTUEManager.eFTUEStage.DONE, Main.SaveDataPlayer.GetFTUEStage(cFTUEManager.eFTUEType.MAIN_GAMEPLAY));

		// The parade's: a wrong pick interrupts its stage with a conditional one, whose end goes back to that stage.
		Main.FTUEManager.AttemptToStartType(cFTUEManager.eFTUEType.IDENTITY_PARADE);
		cFTUEStageData identify = Main.FTUEManager.GetCurrentStageData();
		cFTUEStageData wrong = data.GetFTUEStage(cFTUEManager.eFTUEType.IDENTITY_PARADE).m_ConditionalStages[0];
		Main.FTUEManager.StartConditionalStage(wrong);
		Assert.Same(wrong, Main.FTUEManager.GetCurrentStageData());
		Assert.Equal("Not them! Check the clues again.", Layout(wrong.m_ScreenType).m_Text.text);
		Main.FTUEManager.ProgressCurrentStage();
		Assert.Same(identify, Main.FTUEManager.GetCurrentStageData());
		Assert.Equal(cFTUEManager.eFTUEStage.STAGE_0, Main.SaveDataPlayer.GetFTUEStage(cFTUEManager.eFTUEType.IDENTITY_PARADE));
		Main.FTUEManager.ProgressCurrentStage();
		Assert.True(Main.FTUEManager.HasFTUEBeenDone(cFTUEManager.eFTUEType.IDENTITY_PARADE));
	}

	[Fact]
	public void TheFirstBagsComeAsTheTutorialDataSays()
	{
		// Each run's bag as the game picks it (a new run skips to the next pick) and gives it (cFindTheRobberScreen).
		cFTUEData data = Main.GameManager.m_FTUEData;
		cEconomyData economy = Main.GameManager.m_EconomyData;
		List<eLootBagRarity> random = new List<eLootBagRarity>(), initials = new List<eLootBagRarity>();
		for (int bag = 0; bag < data.GetTotalInitialLootBags() + 1; bag++)
		{
			economy.SkipFindTheRobberLootBagRarity();
			eLootBagRarity rarity = economy.GetFindTheRobberLootBagRarity();
			if (bag >= data.GetTotalInitialLootBags())
			{
				// Past the initial bags, the economy's own cycle.
				Assert.False(data.IsInitialLootBag());
				Assert.Equal(economy.m_FindTheRobberLootBagData[Main.SaveDataPlayer.GetCurrentFindTheRobberIndex()], rarity);
			}
			else if (data.m_ForcedInitialLootBags[bag] != eLootBagRarity.NOT_SET)
			{
				// A forced one: its rarity, and the robber is always there to be found.
				Assert.Equal(data.m_ForcedInitialLootBags[bag], rarity);
				Assert.Equal(eFindTheRobberRewardType.ROBBER, economy.PickRandomFindTheRobberReward());
			}
			else
			{
				Assert.False(data.IsForcedInitialLootBag());
				random.Add(rarity);
			}
			if (bag < data.GetTotalInitialLootBags()) initials.Add(rarity);
			Assert.Equal(rarity, economy.GetFindTheRobberLootBagRarity());
			Main.SaveDataPlayer.IncrementLootBagRarityReceived(rarity);
			Main.SaveDataPlayer.IncrementLootBagsReceived();
		}
		// The unforced ones fill what the initial bag data leaves after the forced ones, whatever the roll.
		Assert.Equal(new[] { eLootBagRarity.COMMON, eLootBagRarity.RARE }, random.OrderBy(r => r).ToArray());
		foreach (cFTUEData.cInitialLootBagData initial in data.m_InitialLootBagData)
			Assert.Equal(initial.m_Number, initials.Count(r => r == initial.m_Rarity));
	}

	/// <summary>That tutorial runs, showing its stage's text on the tutorial page.</summary>
	void AssertStarted(cFTUEManager.eFTUEType type, string text)
	{
		Assert.True(WaitUntil(() => TutorialShown() && !Main.FTUEManager.IsTransitioning(), 3f), type + " not shown: " + m_Host.Screen());
		Assert.True(Main.FTUEManager.IsFTUEActive(type));
		Assert.Equal(text, Layout(Main.FTUEManager.GetCurrentStageData().m_ScreenType).m_Text.text);
	}

	[Fact]
	public void EachTutorialStartsWhereTheGameFirstMeetsItOnce()
	{
		// The first run, played to the robber: the find-the-robber tutorial waits for the throw, which gives the
		// first bag, forced COMMON by the tutorial's data.
		UnityEngine.Random.InitState(5);
		m_Host.Press(cButton.eButton.TITLE_SCREEN_PLAY);
		RunToTheStageEndIn(eLane.MID);
		AssertStarted(cFTUEManager.eFTUEType.FIND_THE_ROBBER, "Tap to throw your baton!");
		Assert.Equal("Finger_TAP", Main.FTUEScreen.m_FingerAnim.clip.name);
		Assert.True(Main.FTUEScreen.m_FingerHolder.gameObject.activeSelf);
		m_Host.Press(cButton.eButton.HIT_THE_ROBBER_CONTINUE);
		m_Host.Wait(4f);
		Assert.True(Main.FTUEManager.HasFTUEBeenDone(cFTUEManager.eFTUEType.FIND_THE_ROBBER));
		Assert.Equal(eLootBagRarity.COMMON, Main.LootBagManager.GetLootBag(0).m_Rarity);

		// The title with a bag to open: the loot bags tutorial, moved on by opening it; the results bring the clues one.
		// The bag comes from an older environment than the last unlocked: its end brings the environments one.
		Restart();
		AssertStarted(cFTUEManager.eFTUEType.LOOT_BAGS, "Open your loot bag to get stolen items back!");
		// Its finger taps the bags, raised over the tutorial's background until it moves on.
		Assert.Equal("Finger_TAP", Main.FTUEScreen.m_FingerAnim.clip.name);
		Assert.True(Main.FTUEScreen.m_FingerHolder.gameObject.activeSelf && Main.FTUEScreen.m_Background.activeSelf);
		Canvas bags = Main.UIManager.TryGetPage(cPage.ePage.TITLE_SCREEN).GetComponentsInChildren<cFTUEPanel>(true).First(p => p.GetComponent<cButton>() == null).GetComponent<Canvas>();
		Assert.True(bags.overrideSorting && bags.sortingOrder == 10);
		Main.SaveDataPlayer.SetEnvironmentUnlocked(eEnvironment.ENVIRONMENT_2, true);
		m_Host.Press(cButton.eButton.OPEN_LOOT_BAG_1);
		Assert.True(Main.FTUEManager.HasFTUEBeenDone(cFTUEManager.eFTUEType.LOOT_BAGS));
		Assert.False(bags.overrideSorting);
		AssertStarted(cFTUEManager.eFTUEType.CLUES, "Collect clues to find the crime lord!");
		m_Host.Press(cButton.eButton.TUTORIAL_CONTINUE);
		Assert.True(TapThroughResults());
		AssertStarted(cFTUEManager.eFTUEType.ENVIRONMENTS, "Clues only come from bags of your newest place.");
		m_Host.Press(cButton.eButton.TUTORIAL_CONTINUE);
		Main.SaveDataPlayer.SetEnvironmentUnlocked(eEnvironment.ENVIRONMENT_2, false);

		// A full arrest card on the title: the free gift tutorial, moved on by the card.
		while (Main.SaveDataPlayer.GetRobbersCaught() < Main.GameManager.m_EconomyData.GetCaughtRobbersForLootBag()) Main.SaveDataPlayer.IncrementRobbersCaught();
		Main.TimeManager.MarkSaveDirty();
		Restart();
		AssertStarted(cFTUEManager.eFTUEType.FREE_GIFT, "Your arrest card is full! Tap it for a free gift.");
		m_Host.Press(cButton.eButton.ARREST_CARD_BUTTON);
		Assert.True(Main.FTUEManager.HasFTUEBeenDone(cFTUEManager.eFTUEType.FREE_GIFT));

		// Enough clues: the parade, with its tutorial.
		while (Main.SaveDataPlayer.GetClues() < Main.GameManager.m_EconomyData.m_CluesNeededForIdentityParade) Main.SaveDataPlayer.IncrementClues();
		Main.TimeManager.MarkSaveDirty();
		Restart();
		Assert.Equal(cGameManager.eState.IDENTITY_PARADE, Main.GameManager.m_State);
		AssertStarted(cFTUEManager.eFTUEType.IDENTITY_PARADE, "Match the clues and pick the crime lord!");

		// Met again, the done ones start no more: a bag to open and a full arrest card on the title.
		GiveLootBag();
		m_Host.Wait(Main.LootBagManager.GetLootBag(0).m_Timer + 1f);
		while (Main.SaveDataPlayer.GetRobbersCaught() < Main.GameManager.m_EconomyData.GetCaughtRobbersForLootBag()) Main.SaveDataPlayer.IncrementRobbersCaught();
		Main.TimeManager.MarkSaveDirty();
		Restart();
		m_Host.Wait(2f);
		Assert.Equal(cGameManager.eState.TITLE_SCREEN, Main.GameManager.m_State);
		Assert.True(Main.LootBagManager.HasLootBagToOpen());
		Assert.False(Main.FTUEManager.IsFTUEActive());
		Assert.False(TutorialShown());
	}
}
