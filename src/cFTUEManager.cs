using UnityEngine;
using System.Collections.Generic;


/// <summary>
/// Drives the tutorials (FTUE). One tutorial runs at a time, stage after stage as cFTUEData lists
/// them; each stage is shown through cFTUEScreen with its registered finger and panels. The
/// reached stage, DONE and the attempts are kept in the player save.
/// </summary>
public class cFTUEManager : MonoBehaviour
{
	#region ENUMERATORS


	/// <summary>
	/// The tutorials, in the order of cFTUEData.m_FTUEStages and the save's FTUE arrays. Some
	/// callers name a tutorial by its part: GAME, RUNNING and RUNNING_FTUE are the main gameplay
	/// tutorial, PICK_WRONG_DIRECTIONS is the identity parade one.
	/// </summary>
	public enum eFTUEType
	{
		INVALID = -1,
		MAIN_GAMEPLAY = 0,
		FIND_THE_ROBBER,
		LOOT_BAGS,
		CLUES,
		IDENTITY_PARADE,
		FREE_GIFT,
		ENVIRONMENTS,

		GAME = MAIN_GAMEPLAY,
		RUNNING = MAIN_GAMEPLAY,
		RUNNING_FTUE = MAIN_GAMEPLAY,
		PICK_WRONG_DIRECTIONS = IDENTITY_PARADE
	};

	/// <summary>
	/// A stage index into a tutorial's m_Stages. NONE (-1) is a tutorial not reached yet, as the
	/// save starts; DONE is a finished one.
	/// </summary>
	public enum eFTUEStage
	{
		DONE = -2,
		NONE = -1,
		STAGE_0 = 0,
		STAGE_1,
		STAGE_2,
		STAGE_3,
		STAGE_4,
		STAGE_5,
		STAGE_6,
		STAGE_7,
		STAGE_8,
		STAGE_9,
		STAGE_10,
		STAGE_11,
		STAGE_12,
		STAGE_13,
		STAGE_14,
		STAGE_15,
		STAGE_16,
		STAGE_17,
		STAGE_18,
		STAGE_19
	};

	#endregion

	#region VARIABLES


	private eFTUEType m_Type = eFTUEType.INVALID;
	/// <summary>
	/// The stage reached in m_Type's stages; while a conditional stage runs, the one it interrupted.
	/// </summary>
	private eFTUEStage m_Stage = eFTUEStage.NONE;
	/// <summary>
	/// The stage running or about to start after its wait; null when no tutorial runs.
	/// </summary>
	private cFTUEStageData m_StageData = null;
	private bool m_Conditional = false;
	/// <summary>
	/// Set once the stage's screen, panels and pause settings are applied, after its wait.
	/// </summary>
	private bool m_StageStarted = false;
	private float m_TransitionTimer = 0.0f;

	private Dictionary<cFTUEStageData, cFTUEFinger> m_Fingers = new Dictionary<cFTUEStageData, cFTUEFinger>();
	private Dictionary<cFTUEStageData, List<cFTUEPanel>> m_Panels = new Dictionary<cFTUEStageData, List<cFTUEPanel>>();
	private List<cFTUEObject> m_Objects = new List<cFTUEObject>();

	#endregion

	#region FUNCTIONS


	void Awake()
	{
		Main.FTUEManager = this;
	}

	void Update()
	{
		if(m_TransitionTimer > 0.0f)
		{
			m_TransitionTimer -= Time.deltaTime;
			if(m_TransitionTimer <= 0.0f)
			{
				m_TransitionTimer = 0.0f;

				if(m_StageData != null && !m_StageStarted)
				{
					BeginStage();
				}
			}
		}
	}

	/// <summary>
	/// Starts a tutorial when no other runs. Every attempt is counted; the first starts it. A done
	/// one starts no more, unless it has m_RepeatEveryAttempts: then it starts again every that
	/// many attempts.
	/// </summary>
	public void AttemptToStartType(eFTUEType type)
	{
		int nRepeat = Main.GameManager.m_FTUEData.GetFTUEStage(type).m_RepeatEveryAttempts;
		if((nRepeat <= 0 && HasFTUEBeenDone(type)) || IsFTUEActive())
		{
			return;
		}

		int nAttempts = Main.SaveDataPlayer.GetFTUEAttempts(type);
		Main.SaveDataPlayer.IncrementFTUEAttempts(type);
		Main.TimeManager.MarkSaveDirty();

		if(nRepeat > 0 && nAttempts % nRepeat != 0)
		{
			return;
		}

		m_Type = type;
		m_Conditional = false;
		// A wait left from the last tutorial's end still runs before the first stage.
		GoToStage(eFTUEStage.STAGE_0, m_TransitionTimer);
	}

	public bool HasFTUEBeenDone(eFTUEType type)
	{
		return Main.SaveDataPlayer.GetFTUEStage(type) == eFTUEStage.DONE;
	}

	public bool IsFTUEActive()
	{
		return m_Type != eFTUEType.INVALID;
	}

	public bool IsFTUEActive(eFTUEType type)
	{
		return m_Type == type;
	}

	/// <summary>
	/// True while waiting between stages: after a stage ends and before the next one starts, and
	/// after the last one of a tutorial.
	/// </summary>
	public bool IsTransitioning()
	{
		return m_TransitionTimer > 0.0f;
	}

	public eFTUEStage GetCurrentStage()
	{
		return m_Stage;
	}

	public cFTUEStageData GetCurrentStageData()
	{
		return m_StageData;
	}

	/// <summary>
	/// Ends the current stage and moves to the next, or marks the tutorial done and saved after
	/// the last. A conditional stage moves on only with m_Progress set; otherwise the stage it
	/// interrupted starts again.
	/// </summary>
	public void ProgressCurrentStage()
	{
		if(m_StageData == null)
		{
			return;
		}

		EndStage();

		float fWait = m_StageData.m_PostEndWaitTime;
		if(m_Conditional)
		{
			m_Conditional = false;
			GoToStage(m_StageData.m_Progress ? m_Stage + 1 : m_Stage, fWait);
		}
		else
		{
			GoToStage(m_Stage + 1, fWait);
		}
	}

	/// <summary>
	/// Interrupts the current stage with one of the running tutorial's conditional stages.
	/// </summary>
	public void StartConditionalStage(cFTUEStageData stageData)
	{
		if(!Main.GameManager.m_FTUEData.IsValidConditionalStage(m_Type, stageData))
		{
			return;
		}

		EndStage();

		m_Conditional = true;
		StartStage(stageData, 0.0f);
	}

	public void RegisterFTUEFinger(cFTUEStageData stageData, cFTUEFinger finger)
	{
		m_Fingers[stageData] = finger;
	}

	public void RegisterFTUEPanel(cFTUEStageData stageData, cFTUEPanel panel)
	{
		List<cFTUEPanel> panels;
		if(!m_Panels.TryGetValue(stageData, out panels))
		{
			panels = new List<cFTUEPanel>();
			m_Panels.Add(stageData, panels);
		}

		panels.Add(panel);
	}

	public void RegisterFTUEObject(cFTUEObject ftueObject)
	{
		m_Objects.Add(ftueObject);
	}

	/// <summary>
	/// Starts the given stage of m_Type after fWait, or finishes the tutorial past its last stage.
	/// </summary>
	private void GoToStage(eFTUEStage stage, float fWait)
	{
		cFTUEData data = Main.GameManager.m_FTUEData;
		if(stage > data.GetLastStage(m_Type))
		{
			Finish(fWait);
			return;
		}

		m_Stage = stage;
		Main.SaveDataPlayer.SetFTUEStage(m_Type, stage);

		StartStage(data.GetFTUEStageData(m_Type, stage), fWait);
	}

	private void StartStage(cFTUEStageData stageData, float fWait)
	{
		m_StageData = stageData;
		m_StageStarted = false;

		m_TransitionTimer = fWait + stageData.m_PreStartWaitTime;
		if(m_TransitionTimer <= 0.0f)
		{
			m_TransitionTimer = 0.0f;
			BeginStage();
		}
	}

	private void BeginStage()
	{
		m_StageStarted = true;

		if(m_StageData.m_ResumeGameOnStart)
		{
			Main.LevelManager.ResumeGame();
		}
		if(m_StageData.m_PauseGameOnStart)
		{
			Main.LevelManager.PauseGame();
		}

		cFTUEFinger finger;
		m_Fingers.TryGetValue(m_StageData, out finger);
		Main.FTUEScreen.Setup(m_StageData, finger);
		SetScreenState(m_StageData.m_ScreenStateOnStart);

		List<cFTUEPanel> panels;
		if(m_Panels.TryGetValue(m_StageData, out panels))
		{
			for(int i = 0, iLength = panels.Count; i < iLength; ++i)
			{
				panels[i].StageStarted(m_StageData);
			}
		}
	}

	/// <summary>
	/// Undoes what BeginStage did; a stage still waiting to start has nothing to undo.
	/// </summary>
	private void EndStage()
	{
		if(!m_StageStarted)
		{
			return;
		}

		m_StageStarted = false;

		List<cFTUEPanel> panels;
		if(m_Panels.TryGetValue(m_StageData, out panels))
		{
			for(int i = 0, iLength = panels.Count; i < iLength; ++i)
			{
				panels[i].StageEnded(m_StageData);
			}
		}

		SetScreenState(m_StageData.m_ScreenStateOnEnd);

		if(m_StageData.m_ResumeGameOnEnd)
		{
			Main.LevelManager.ResumeGame();
		}
		if(m_StageData.m_PauseGameOnEnd)
		{
			Main.LevelManager.PauseGame();
		}
	}

	/// <summary>
	/// TRANSITION_IN shows the tutorial page and TRANSITION_OUT hides it; UPDATE keeps it as it is,
	/// with the content Setup gave it.
	/// </summary>
	private void SetScreenState(cFTUEStageData.eScreenState state)
	{
		switch(state)
		{
			case cFTUEStageData.eScreenState.TRANSITION_IN:
				Main.UIManager.ShowPage(cPage.ePage.TUTORIAL_SCREEN);
				break;

			case cFTUEStageData.eScreenState.TRANSITION_OUT:
				Main.UIManager.HidePage(cPage.ePage.TUTORIAL_SCREEN);
				break;
		}
	}

	private void Finish(float fWait)
	{
		Main.SaveDataPlayer.SetFTUEStage(m_Type, eFTUEStage.DONE);
		Main.TimeManager.MarkSaveDirty();

		m_Type = eFTUEType.INVALID;
		m_Stage = eFTUEStage.NONE;
		m_StageData = null;
		m_Conditional = false;
		m_TransitionTimer = fWait;

		for(int i = 0, iLength = m_Objects.Count; i < iLength; ++i)
		{
			m_Objects[i].Refresh();
		}
	}

	#endregion
}
