using System;
using System.Linq;
using UnityEngine;
using Xunit;
using Xunit.Abstractions;

public class StageTests : GameTest
{
	readonly ITestOutputHelper m_Out;
	public StageTests(ITestOutputHelper output) { m_Out = output; }

	static readonly Vector2 Left = new Vector2(-1f, 0f);
	static readonly Vector2 Right = new Vector2(1f, 0f);

	/// <summary>Whether an obstacle stands in that lane within that distance ahead of the player.</summary>
	static bool Blocked(int lane, float ahead)
	{
		cCharacterController player = Main.CharacterController;
		float z = player.m_Movement.m_CurrentZPosition;
		foreach (cObstacle o in UnityEngine.Object.FindObjectsOfType<cObstacle>())
		{
			if (!o.GetComponent<cPooledObstacle>().m_bAlive) continue;
			Vector3 p = o.transform.position;
			if (Mathf.Abs(p.x - Main.LevelManager.GetLanePosition((eLane)lane)) < 1.5f && p.z > z - 1f && p.z < z + ahead) return true;
		}
		return false;
	}

	/// <summary>A frame of the run, swiping to the nearest free lane when an obstacle comes in the player's.</summary>
	void Dodge()
	{
		int lane = (int)Main.CharacterController.m_Movement.m_TargetLane;
		if (!Blocked(lane, 9f)) { m_Host.Step(); return; }
		for (int d = 1; d <= 4; d++)
			foreach (int to in new[] { lane - d, lane + d })
				if (to >= (int)eLane.LEFT && to <= (int)eLane.RIGHT && !Blocked(to, 9f) && !Blocked(lane + Math.Sign(to - lane), 3f))
				{
					m_Host.Swipe(to < lane ? Left : Right);
					return;
				}
		m_Host.Step();
	}

	[Fact]
	public void Explore()
	{
		UnityEngine.Random.InitState(5);
		Main.SaveDataPlayer.SetFTUEStage(cFTUEManager.eFTUEType.MAIN_GAMEPLAY, cFTUEManager.eFTUEStage.DONE);
		m_Host.Press(cButton.eButton.TITLE_SCREEN_PLAY);
		cCharacterController player = Main.CharacterController;
		for (int i = 0; i < 40 * 30 && player.m_State != cCharacterController.eState.HIT_THE_ROBBER; i++)
		{
			if (player.m_State == cCharacterController.eState.RUNNING) Dodge(); else
			m_Host.Step();
			if (i % 15 == 0)
			{
				var obs = UnityEngine.Object.FindObjectsOfType<cObstacle>().Where(o => o.GetComponent<cPooledObstacle>().m_bAlive)
					.Select(o => o.GetComponent<cPooledObstacle>().m_Lane + "@" + o.transform.position.z.ToString("0"));
				if (i % 150 == 0) m_Out.WriteLine($"{i / 30f:0.0}s gm={Main.GameManager.m_State} pc={player.m_State} z={player.m_Movement.m_CurrentZPosition:0.0} lane={player.m_Movement.m_CurrentLane} score={player.GetScore()} stage={Main.ObstacleSpawner.GetCurrentDifficultyStage()} obs={string.Join(",", obs)}");
			}
		}
		m_Out.WriteLine("=== stage end"); m_Out.WriteLine(m_Host.Screen());
		for (int k = 0; k < 8; k++)
		{
			m_Host.Wait(0.5f);
			m_Out.WriteLine($"gm={Main.GameManager.m_State} pc={player.m_State} rx={Main.LevelManager.GetRobber().m_PositionHolder.position.x:0.0} z={player.m_Movement.m_CurrentZPosition:0.0} rz={Main.LevelManager.GetRobber().transform.position.z:0.0}");
		}
		m_Out.WriteLine(m_Host.Changes());
		m_Out.WriteLine("=== throw");
		m_Host.Press(cButton.eButton.HIT_THE_ROBBER_CONTINUE);
		for (int k = 0; k < 12; k++)
		{
			m_Host.Wait(0.5f);
			m_Out.WriteLine($"gm={Main.GameManager.m_State} pc={player.m_State} rx={Main.LevelManager.GetRobber().m_PositionHolder.position.x:0.0} z={player.m_Movement.m_CurrentZPosition:0.0} rz={Main.LevelManager.GetRobber().transform.position.z:0.0}");
		}
		m_Out.WriteLine(m_Host.Changes());
		m_Out.WriteLine("=== continue");
		m_Host.Press(cButton.eButton.FIND_THE_ROBBER_CONTINUE);
		for (int k = 0; k < 16; k++)
		{
			m_Host.Wait(0.5f);
			m_Out.WriteLine($"gm={Main.GameManager.m_State} pc={player.m_State} z={player.m_Movement.m_CurrentZPosition:0.0} score={player.GetScore()} diff={Main.GameManager.m_DifficultyData.GetCurrentDifficulty()} max={player.m_MaxDistance}");
		}
		m_Out.WriteLine(m_Host.Changes());
	}
}