using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

// The engine stand-in's state is process-wide: one game at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Boots the game as the start does, with the data assets of data/ and a save folder of its own.
/// </summary>
public abstract class GameTest : IDisposable
{
	protected readonly cHost m_Host = new cHost();
	protected readonly string m_SaveDir = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));

	/// <summary>Boots a new player's game; unless asked not to, the privacy page it opens on is accepted, as the player must first.</summary>
	protected GameTest(bool acceptPrivacy = true)
	{
		m_Host.Boot(cHost.FindDataFolder(), m_SaveDir);
		if (acceptPrivacy) Assert.True(m_Host.Press(cButton.eButton.ACCEPT_PRIVACY));
	}

	protected static readonly Vector2 Left = new Vector2(-1f, 0f);
	protected static readonly Vector2 Right = new Vector2(1f, 0f);

	/// <summary>Steps frames until the condition holds, for at most that many seconds; returns whether it came. eachFrame runs after every step.</summary>
	protected bool WaitUntil(Func<bool> condition, float seconds, Action eachFrame = null)
	{
		for (float t = 0f; t < seconds; t += cHost.FrameTime)
		{
			if (condition()) return true;
			m_Host.Step();
			eachFrame?.Invoke();
		}
		return condition();
	}

	/// <summary>
	/// On the character screen, drags the list up until that character's name is the first the screen lists (the panel
	/// whose buttons press reaches first); returns whether it came.
	/// </summary>
	protected bool DragToCharacter(string name)
	{
		for (int i = 0; i < 25; i++)
		{
			if (System.Text.RegularExpressions.Regex.Match(m_Host.Screen(), "page CHARACTER_SCREEN:.*?m_NameText=\"([^\"]*)\"").Groups[1].Value == name) return true;
			m_Host.Command("drag Scroll View up");
		}
		return false;
	}

	protected static bool TutorialShown()
	{
		return Main.UIManager.IsPageActive(cPage.ePage.TUTORIAL_SCREEN);
	}

	/// <summary>When the tutorial page stops the run, does what its stage asks (the swipe it allows, or its continue button); returns whether it did.</summary>
	protected bool AnswerTutorial()
	{
		if (!TutorialShown()) return false;
		cFTUEStageData stage = Main.FTUEManager.GetCurrentStageData();
		if (stage.m_InputProgressStage) m_Host.Swipe(stage.m_EnableLeftInput ? Left : Right);
		else if (stage.m_TapToContinue && m_Host.Offers(cButton.eButton.TUTORIAL_CONTINUE)) m_Host.Press(cButton.eButton.TUTORIAL_CONTINUE);
		else return false;
		return true;
	}

	/// <summary>
	/// Runs frames until the condition holds (at most that many seconds), doing what the tutorial asks when it stops
	/// the run, and no more: the player keeps to his lane. eachFrame runs after every frame.
	/// </summary>
	protected bool PlayUntil(Func<bool> condition, float seconds, Action eachFrame = null)
	{
		for (float t = 0f; t < seconds; t += cHost.FrameTime)
		{
			if (condition()) return true;
			if (!AnswerTutorial()) m_Host.Step();
			eachFrame?.Invoke();
		}
		return condition();
	}

	/// <summary>
	/// Seconds from that time on until a standing or running obstacle in that lane meets the player (0 for one there
	/// then): their bodies, a unit deep each, touch while less than a unit apart, taken with some room.
	/// </summary>
	protected static float TimeToObstacle(int lane, float from = 0f)
	{
		cCharacterController player = Main.CharacterController;
		float z = player.m_Movement.m_CurrentZPosition;
		float x = Main.LevelManager.GetLanePosition((eLane)lane);
		float time = float.MaxValue;
		foreach (cObstacle o in UnityEngine.Object.FindObjectsOfType<cObstacle>())
		{
			Vector3 p = o.transform.position;
			float speed = player.GetRunningSpeed() + (o.m_Move ? o.m_Speed : 0f);
			if (!o.GetComponent<cPooledObstacle>().m_bAlive || !o.GetComponent<Collider>().enabled || Mathf.Abs(p.x - x) >= 1f || (p.z - z + 1.2f) / speed <= from) continue;
			time = Mathf.Min(time, Mathf.Max(0f, (p.z - z - 1.2f) / speed - from));
		}
		return time;
	}

	/// <summary>
	/// Runs frames until the condition holds (at most that many seconds), doing what the tutorial asks when it stops
	/// the run; while the player runs and an obstacle comes up in his lane, swipes him towards the lane he can reach
	/// whose next obstacle is furthest off when he gets there (a swipe's five frames a lane), through lanes clear
	/// while he crosses them. eachFrame runs before every frame.
	/// </summary>
	protected bool Dodge(Func<bool> condition, float seconds, Action eachFrame = null)
	{
		const float swipe = 5f * cHost.FrameTime;
		for (float t = 0f; t < seconds; t += cHost.FrameTime)
		{
			eachFrame?.Invoke();
			if (condition()) return true;
			if (AnswerTutorial()) continue;
			cMovement movement = Main.CharacterController.m_Movement;
			int lane = (int)movement.m_TargetLane;
			int best = lane;
			float clear = TimeToObstacle(lane);
			if (Main.CharacterController.m_State == cCharacterController.eState.RUNNING && clear < 1.2f)
				foreach (int step in new[] { -1, 1 })
					for (int to = lane + step, k = 1; to >= (int)eLane.LEFT && to <= (int)eLane.RIGHT; to += step, k++)
					{
						float there = TimeToObstacle(to, k * swipe);
						if (there > clear) { best = to; clear = there; }
						if (there < swipe) break;
					}
			if (best != lane) m_Host.Swipe(best < lane ? Left : Right);
			else m_Host.Step();
		}
		return condition();
	}

	/// <summary>
	/// Runs the stage to its end (the baton throw), past the last row of obstacles moving to that lane. Returns whether
	/// the throw came within a minute.
	/// </summary>
	protected bool RunToTheStageEndIn(eLane lane)
	{
		cCharacterController player = Main.CharacterController;
		if (!Dodge(() => player.m_Movement.m_CurrentZPosition > player.m_MaxDistance - 4f, 60f)) return false;
		while (player.m_Movement.m_TargetLane != lane) m_Host.Swipe(player.m_Movement.m_TargetLane < lane ? Right : Left);
		return WaitUntil(() => player.m_State == cCharacterController.eState.HIT_THE_ROBBER, 20f);
	}

	/// <summary>
	/// Throws the baton to miss, as a player who watched the robber sway would: once the throw is offered, the robber is
	/// watched for a whole sway (three crossings of the throw's line, the middle lane's), then the baton goes when he will be
	/// furthest aside by the time it reaches him (his distance at its speed; a sway earlier, he was where he will be then).
	/// Returns whether it was thrown.
	/// </summary>
	protected bool ThrowToMiss()
	{
		cRobber robber = Main.LevelManager.GetRobber();
		cCharacterController player = Main.CharacterController;
		List<float> seen = new List<float>();
		List<int> crossings = new List<int>();
		for (int frame = 0; frame < 600; frame++, m_Host.Step())
		{
			if (!m_Host.Offers(cButton.eButton.HIT_THE_ROBBER_CONTINUE)) continue;
			float x = robber.m_PositionHolder.position.x;
			if (seen.Count > 0 && (x < 0f) != (seen[seen.Count - 1] < 0f)) crossings.Add(seen.Count);
			seen.Add(x);
			if (crossings.Count < 3) continue;
			int sway = crossings[2] - crossings[0];
			// The baton reaches him a unit short of his middle (half his body's depth and half its own).
			float distance = robber.m_PositionHolder.position.z - player.GetComponentInChildren<cCharacter>().m_Baton.position.z - 1f;
			int flight = Mathf.RoundToInt(distance / (player.m_fBatonSpeed * cHost.FrameTime));
			if (Mathf.Abs(seen[seen.Count - 1 - sway + flight % sway]) > 2.5f) return m_Host.Press(cButton.eButton.HIT_THE_ROBBER_CONTINUE);
		}
		return false;
	}

	/// <summary>A bag won from finding the robber, as cFindTheRobberScreen.GiveLootBag gives it, the save marked dirty: the slot it went to, -1 for none.</summary>
	protected static int GiveLootBag(eLootBagRarity rarity = eLootBagRarity.COMMON)
	{
		int slot = Main.LootBagManager.AttemptToGiveLootBag(eEnvironment.ENVIRONMENT_1, rarity);
		if (slot != -1)
		{
			Main.SaveDataPlayer.IncrementLootBagRarityReceived(rarity);
			Main.SaveDataPlayer.IncrementLootBagsReceived();
		}
		Main.TimeManager.MarkSaveDirty();
		return slot;
	}

	protected static bool ResultsShown()
	{
		return Main.UIManager.IsPageActive(cPage.ePage.LOOT_BAG_RESULTS_SCREEN);
	}

	/// <summary>Taps through the loot bag's results popup (each tap waits for the step before) until it closes; returns whether it closed.</summary>
	protected bool TapThroughResults()
	{
		for (int i = 0; i < 10 && ResultsShown(); i++)
		{
			m_Host.Wait(1f);
			if (m_Host.Offers(cButton.eButton.CONTINUE_LOOT_BAG_RESULTS)) m_Host.Press(cButton.eButton.CONTINUE_LOOT_BAG_RESULTS);
		}
		m_Host.Wait(1f);
		return !ResultsShown();
	}

	/// <summary>
	/// A bag won from finding the robber, made ready as a watched video makes it and shown on the title as the game starts
	/// again, then opened and its results tapped through.
	/// </summary>
	protected void OpenAReadyBag()
	{
		int slot = GiveLootBag();
		m_Host.Step();
		if (Main.LootBagManager.GetLootBag(slot).m_Timer > 0f) Main.LootBagManager.VideoWatched(slot);
		Restart();
		Assert.True(m_Host.Press(cButton.eButton.OPEN_LOOT_BAG_1 + slot));
		Assert.True(TapThroughResults());
	}

	/// <summary>What the game logs while the action runs.</summary>
	protected static string Logged(Action action)
	{
		TextWriter console = Console.Out;
		StringWriter log = new StringWriter();
		Console.SetOut(log);
		try { action(); }
		finally { Console.SetOut(console); }
		return log.ToString();
	}

	/// <summary>Closes the game and starts it again on the same save folder.</summary>
	protected void Restart()
	{
		m_Host.Shutdown();
		m_Host.Boot(cHost.FindDataFolder(), m_SaveDir);
	}

	public void Dispose()
	{
		m_Host.Shutdown();
		Directory.Delete(m_SaveDir, true);
	}
}
