using UnityEngine;

public class cLevelManager : MonoBehaviour, IUpdateComponent
{
	public enum	eState
	{
		STARTING,
		INTRO,
		PLAYING,
		ENDING,
		ENDED,
		CLEAN,
		PAUSED,
        INVALID,
		HIT_THE_ROBBER
	};
	
	#region Spawning
	//store this module's character controller prefab in the editor
	[Header("Player")]
	public cCharacterController m_PlayerControllerPrefab;

	[Header("Robber")]
	public cRobber m_RobberPrefab;

	[Header("Collision")]
	public cObstaclePool m_Exclamations;
	public cObstaclePool m_Smoke;

	[Header("Lanes")]
	//distance between each lane centre
	public float m_LaneWidth;
	#endregion	//Spawning

	#region Storage
	private	cObstacleSpawner m_ObstacleSpawner;
	private cLevelSpawner	m_LevelSpawner;

	private	cCharacterController m_Player;
	private cRobber	m_Robber;
	[HideInInspector]
	public cEndSegment m_EndSegment;

	private	eState		m_PreviousState = eState.INVALID;
	private	eState		m_State = eState.INVALID;
	
	private int 		m_DistanceToResetWorld = 1000;
	#endregion	//Storage

	private bool m_AwaitingContinue = false;
	private bool m_DoContinue = false;

	private void Awake()
	{
		Main.LevelManager = this;
	
		//create instances of the player
		m_Player = Instantiate<cCharacterController>(m_PlayerControllerPrefab, this.transform, true);
		// Created as a child only to share the manager's transform, then detached so the player
		// moves in world space. It starts dead until Spawn.
		m_Player.transform.SetParent(null);
		m_Player.Kill();
		m_Robber = Instantiate<cRobber>(m_RobberPrefab, this.transform, true);
		m_Robber.transform.SetParent(null);
		m_Robber.Kill();
		
		//get a reference to the components
		m_ObstacleSpawner = m_Player.GetComponent<cObstacleSpawner>();
		
		m_LevelSpawner = m_Player.GetComponent<cLevelSpawner>();

		Main.TimeManager.RegisterUpdateComponent(this);

		Main.Characters.Subscribe(OnCharacterStoreEvent);

		m_Exclamations.Init(this.transform);
		m_Smoke.Init(this.transform);
	}

	public	int GetDistanceToResetWorld()
	{
		return m_DistanceToResetWorld;
	}

	private void OnCharacterStoreEvent(cSingleSelectionCategory.EventType eventType, string itemId)
	{
		if(eventType == cSingleSelectionCategory.EventType.ALREADY_SELECTED || eventType == cSingleSelectionCategory.EventType.NEWLY_SELECTED)
		{
			//change our player character change character does not disable/re-enable our component

			//from the purchased character type we need to retrieve the response from our character manager
			cCharacterData characterData = Main.CharacterManager.GetCharacterWithSoomlaID(itemId);
			// Both a fresh selection and one already selected re-skin the player in place.
			m_Player.ChangeCharacter(characterData.m_CharacterPrefab);
		}
	}
	
	//! Service locator
	public	cCharacterController	GetPlayer()
	{
		return m_Player;
	}

	//! Service locator
	public	cRobber	GetRobber()
	{
		return m_Robber;
	}

	//get the corresponding line position for a given lane
	public float GetLanePosition(eLane lane)
	{
		float fLanePosition = 0.0f;
		
		switch(lane)
		{
			case eLane.LEFT:
			{
				// Lanes sit m_LaneWidth apart around MID at 0. With width 2, LEFT is -4 and RIGHT
				// is 4. Any other lane value gives 0.
				fLanePosition = -m_LaneWidth * 2.0f;
			}
			break;
			
			case eLane.MID_LEFT:
			{
				fLanePosition = -m_LaneWidth;
			}
			break;
			
			case eLane.MID:
			{
				fLanePosition = 0.0f;
			}
			break;
			
			case eLane.MID_RIGHT:
			{
				fLanePosition = m_LaneWidth;
			}
			break;
			
			case eLane.RIGHT:
			{
				fLanePosition = m_LaneWidth * 2.0f;
			}
			break;
		}
		
		return fLanePosition;
	}

	//! Manager script call order function, called once per non-physics update from the Monobehaviour lifecycle. Can be paused on a per-update component basis
	public void UpdateGame(float fDeltaTime)
	{
		// PAUSED, STARTING, ENDED and INVALID update nothing, which freezes the level.
		switch (m_State)
		{
		case eState.INTRO:
			m_Player.DoUpdate(fDeltaTime);
			m_Robber.DoUpdate(fDeltaTime);
			break;
		
		case eState.PLAYING:
			DoUpdate(fDeltaTime);
			break;

		case eState.HIT_THE_ROBBER:
			m_Player.DoUpdate(fDeltaTime);
			m_Robber.DoUpdate(fDeltaTime);
			break;

		case eState.ENDING:
			m_LevelSpawner.DoUpdate(fDeltaTime);
			m_Player.DoUpdate(fDeltaTime);
			m_Robber.DoUpdate(fDeltaTime);
			break;
		
		case eState.CLEAN:
			m_Player.DoUpdate(fDeltaTime);
			break;
		}
	}

	//! Wrapper around the update of the individual sub-components, to allow specific state requests
	private	void DoUpdate(float fDeltaTime)
	{
		m_ObstacleSpawner.DoUpdate(fDeltaTime);
		m_ObstacleSpawner.UpdatePools(fDeltaTime);
		m_LevelSpawner.DoUpdate(fDeltaTime);
		m_Player.DoUpdate(fDeltaTime);
		m_Robber.DoUpdate(fDeltaTime);

		m_Exclamations.UpdateAlive(fDeltaTime);
		m_Smoke.UpdateAlive(fDeltaTime);
	}

	//! Function to prepare the game for launch. 
	//! Broken up as part of the work around for not been able to call functions on the levelManager when it is disabled
	public void PrepareGame()
	{
		// this allows ClearGame to trigger automatic state changes
		// the Robber animation seems to depend on this
		if (m_State != eState.STARTING)
		{
			Main.GameManager.m_EconomyData.SkipFindTheRobberLootBagRarity();
			Main.RewardManager.KillAll(cRewardManager.eRewardType.ROBBER_COIN);
			
			//prepare obstacle spawner, (but don't enable itself yet)
			m_ObstacleSpawner.StartGame();
			
			m_State = eState.STARTING;
			
			//ensure that the components are enabled
			DoUpdate(0.0f);
			
			// Preparing a fresh game discards any continue that was still prepared or pending.
			m_AwaitingContinue = false;
			m_DoContinue = false;
		}
	}

	//! Command of Intro state, checks how to handle, either switching to continue or intro logic. Sets the state to intro
	public	void	StartIntro()
	{
		if(m_State != eState.INTRO)
		{	
			// A continue skips the player and robber intro animations and only shows the continue
			// UI.
			if(!m_DoContinue)
			{
				Main.GameplayScreen.StartIntro();
				m_Robber.DoIntro();
				m_Player.DoIntro();
			}
			else
			{
				Main.GameplayScreen.StartContinue();
			}

			m_State = eState.INTRO;
		}
	}

	//! Command of playing state, checks how to handle, either switching to continue or new game logic. Moves the game into its main loop
    public void StartGame()
	{
		if(m_State != eState.PLAYING)
		{
			if(m_DoContinue)
			{
				m_ObstacleSpawner.Continue();
				m_Player.Continue();
				m_Robber.Continue();
			}
			else
			{
				m_Player.Spawn();
				m_Robber.Spawn();
			}

			m_State = eState.PLAYING;
			// Consumed here, so the next round starts fresh unless StartContinue is called again.
			m_DoContinue = false;
		}
	}

	//! Command of ending state, which waits for the character to reach the end of the level, before it causes a Gameover
	public	void	GameEnding()
	{
		if(m_State != eState.ENDING)
		{
			m_State = eState.ENDING;
		}
	}

	//! Command of ended state
	public	void	EndGame()
	{
		if(m_State != eState.ENDED)
		{
			m_State = eState.ENDED;
		}
	}

	//! Command to clear the level state, can be called before starting game to reset or at the end, to clear back to an intro
	public	void	CleanGame( bool force = false )
	{
		// force bypasses the CLEAN guard and skips the camera reset.
		if(m_State != eState.CLEAN || force)
		{
			if ( !force )
			{
				Main.CameraManager.SetState(cCameraManager.eState.INTRO, true);
			}

			// The spawners are ended before the actors are killed. The level spawner is then
			// restarted so a fresh track is ready for the next intro.
			m_ObstacleSpawner.EndGame();
			m_LevelSpawner.EndGame();
			
			m_Player.Kill();
			m_Robber.Kill();

			m_LevelSpawner.StartGame();
            
            m_Exclamations.Kill();
            m_Smoke.Kill();
			
			m_State = eState.CLEAN;
		}
	}


	//! Command to move back out of a paused state
	public	void	ResumeGame()
	{
		if(m_State == eState.PAUSED)
		{
			if(m_PreviousState != eState.INVALID)
			{
                if(m_PreviousState == eState.PLAYING)
                {
					m_ObstacleSpawner.Resume();
					m_Player.Resume();
					m_Robber.Resume();
				}
				// Restores only the state that PauseGame saved, and resumes actors only if that
				// state was PLAYING.
				m_State = m_PreviousState;
			}	
			m_PreviousState = eState.INVALID;
		}
	}

	public void StartHitTheRobberMode()
	{
		if(!m_Robber.RobberEscaped())
		{
			Main.TopBarScreen.SetPanelsVisible(false, false, false);
			Main.ObstacleSpawner.EndGame();
			Main.LevelSpawner.m_bWaitingToMoveHitTheRobberCamera = true;
		}
		else
		{
			Main.FindTheRobberScreen.StartAnimations();
		}

		// The robber enters HIT_THE_ROBBER on both paths. The level state itself is left
		// unchanged.
		m_Robber.SetState(cRobber.eState.HIT_THE_ROBBER);
	}

	//! Command to stop all game components, safe to call from any state
	public	void	PauseGame()
	{
		// Only PLAYING can pause. Calls from any other state do nothing.
		if(m_State == eState.PLAYING)
		{
			m_ObstacleSpawner.Pause();
			m_Player.Pause();
			m_Robber.Pause();
			
			m_PreviousState = m_State;
			m_State = eState.PAUSED;
		}
	}
	
	//! Function to prepare the game for being continued. Broken up as part of the work around for not been able to call functions on the levelManager when it is disabled
	public void PrepareContinue()
	{
		// The guard stops the actors being prepared twice before StartContinue consumes the flag.
		if(!m_AwaitingContinue)
		{
			m_ObstacleSpawner.PrepareContinue();
			m_Player.PrepareContinue();
			m_Robber.PrepareContinue();
			m_AwaitingContinue = true;
		}
	}
	
	//! End Point Function for the continue. If the game is waiting to continue, flips over to intro state
	public void StartContinue()
	{
		if(m_AwaitingContinue)
		{
			m_AwaitingContinue = false;
			// Must be set before StartIntro so the intro takes the continue path.
			m_DoContinue = true;
			
			//go to intro state
			StartIntro();
		}
	}

	public void OnPlayerDeath()
	{
		m_ObstacleSpawner.OnPlayerDeath();
		m_Robber.OnPlayerDeath();
	}

	public void OnLevelEnd()
	{
		m_LevelSpawner.OnLevelEnd();
	}
}
