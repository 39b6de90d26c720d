/*
 * Runs the player's runner as a state machine. An outside caller passes a frame delta to DoUpdate,
 * which switches on m_State to a per-state Process method, while SetState does each state's entry
 * work (animation clip, colliders, movement resets, timers) before storing the new state. Trigger
 * callbacks from child cCollision components reach DoOnTriggerEnter and move RUNNING into FALLING
 * or ENDING_GAME, and timers in FALLING, END_GAME and PAUSE then lead on to death bookkeeping or
 * the baton-throw phase. m_Timer is shared by several states and reloaded on entry, so its meaning
 * depends on the current state. Awake must run first, because it caches colliders and movement and
 * registers the controller in Main.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// Receives swipes through IReceiveInput and trigger callbacks through ICollisionListener.
/// </summary>
public class cCharacterController : MonoBehaviour, IReceiveInput, ICollisionListener {
	/// <summary>
	/// INTRO has entry work in SetState but no per-frame work in DoUpdate.
	/// </summary>
	public enum eState {
		INTRO,
		INTRO_ANIM,
		ENDING_GAME,
		END_GAME,
		CELEBRATING,
		RUNNING,
		FALLING,
		IDLE,
		PAUSE,
		HIT_THE_ROBBER,
		LOST_THE_ROBBER
	}

	[HideInInspector] public Transform m_Transform;
	public float m_SkidSpeedModifier = 1.5f;

	[HideInInspector] public eState m_State = eState.IDLE;
	[HideInInspector] public cMovement m_Movement;

	[Header("Holder")]
	public Transform m_CharacterHolder;
	public Transform m_SmokeParent;
	[Header("Intro")]
	public GameObject m_QuestionMarkObject;
	public GameObject m_ArrowObject;
	public float m_QuestionMarkTime;
	public float m_ArrowTime;

	[Header("Animation")]
	public AnimationClip[] m_CelebrateAnimClips;
	public AnimationClip m_ResetAnimClip;
	public AnimationClip[] m_FallAnimClips;
	public AnimationClip m_RunAnimClip;
	public AnimationClip m_IntroAnimClip;
	public AnimationClip m_IdleAnimClip;
	public AnimationClip m_SkidAnimClip;
	public AnimationClip m_FidgetIdleAnimClip;
	public AnimationClip m_ThrowBatonAnimClip;
	public AnimationClip m_BatonCelebrateAnimClip;
	public AnimationClip[] m_FidgetAnimClips;
	/// <summary>
	/// Upper bound of the random extra wait, in seconds, added after a fidget clip. The lower bound
	/// is fixed at 1.
	/// </summary>
	public float m_fMaxFidgetTime = 4.0f;

	/// <summary>
	/// Y rotations applied on entering INTRO_ANIM and RUNNING (m_GameRotation) and IDLE
	/// (m_UIRotation).
	/// </summary>
	public float m_GameRotation;
	public float m_UIRotation;

	[Header("Layers")]
	public LayerMask m_LevelCompleteLayerMask;
	public LayerMask m_GameOverLayerMask;
	public LayerMask m_RewardLayerMask;
	public LayerMask m_BatonHitLayer;

	[Header("State")]
	public float m_EndingDistance;
	/// <summary>
	/// Both base durations are divided by the speed modifier on entry. For example, m_EndGameTime 2
	/// with running speed at twice the default gives a 1 second wait.
	/// </summary>
	public float m_EndGameTime;
	public float m_PauseTime;

	[Header("Modifiers")]
	public float m_AnimSpeedModifier;

	[Header("FTUE")]
	public cFTUEStageData[] m_FTUEStages; 
	/// <summary>
	/// Only FTUE stages in this set are advanced by distance in ProcessRunning.
	/// </summary>
	HashSet<cFTUEStageData> m_FTUECache = new HashSet<cFTUEStageData>();

	[Range( 3.0f, 30.0f)]
	public float m_fBatonSpeed = 7.5f;
	[Header("Baton")]
	public Transform m_PlayerControllerHolder;
	public float m_fHitTheRobberEndTimer = 2.5f;
	bool m_bUpdateBaton = false;
	Vector3 m_BatonStartPos;
	Vector3 m_NewBatonRot;
	float m_fBatonThrowTimer = 0.0f;
	bool m_HitTheRobberEnded = false;

	public bool m_bForceMiddleLane = false;
	/// <summary>
	/// Counts down in CELEBRATING after a successful hit, then triggers EndHitTheRobber(true).
	/// </summary>
	float m_fEndTimer = 0.0f;
	[HideInInspector] public float m_LastLaneXPos;

	GameObject m_Character;
	[HideInInspector] public float m_MaxDistance;
	float m_RunningSpeed;

	Collider[] m_Colliders;
	Animation 	m_Animation;
	cCharacter	m_CharacterScript;
	/// <summary>
	/// A value of 0 means no continue has been used this run, and only then does ProcessDeath offer
	/// one. PrepareContinue sets it nonzero and DoDeath clears it.
	/// </summary>
	[HideInInspector] public int m_Continue = 0;
	[HideInInspector] public bool m_ContinueOffered = false;
		
	/// <summary>
	/// Target z copied from m_MaxDistance when entering ENDING_GAME.
	/// </summary>
	float m_Distance;
	/// <summary>
	/// Shared countdown whose meaning is set by the state that loaded it (question mark, arrow,
	/// fall clip, end game, pause or fidget wait).
	/// </summary>
	float m_Timer;

	float m_TotalDistance;

	int m_RobbersCaught;
	int m_PickupsGot;

	/// <summary>
	/// Previous frame's rounded score, used to detect the frame the high score is first passed.
	/// </summary>
	int m_LastScore;
	/// <summary>
	/// Kept as a float so fractional per-frame distance points add up; GetScore rounds it.
	/// </summary>
	float m_Score;
	bool m_bNewHighscore;

	float m_fCelebrationTimer = 0.0f;

	/// <summary>
	/// SetState needs m_Colliders and m_Movement, so they are cached here. ResetDifficulty then
	/// uses Main.GameManager, so that must already exist.
	/// </summary>
	void Awake () {
		if (m_SmokeParent == null) {
			m_SmokeParent = transform;
		}

		// Routes every child cCollision's trigger callbacks to this controller.
		var lCharacterCollisions = GetComponentsInChildren<cCollision>();
		for (int i = 0; i < lCharacterCollisions.Length; i++) {
			lCharacterCollisions[i].m_Listener = this;
		}

		for (int i = 0; i < m_FTUEStages.Length; i++) {
			m_FTUECache.Add(m_FTUEStages[i]);
		}
		m_Colliders = GetComponentsInChildren<Collider>();
		m_Movement = GetComponent<cMovement>();
		m_Movement.SetAsPlayer();
		m_Transform = transform;
		m_bUpdateBaton = false;
		Main.CharacterController = this;
		// Sets running speed and max distance from the base difficulty and zeroes the score.
		ResetDifficulty();

		

	}

	/// <summary>
	/// Only ENDING_GAME, END_GAME, RUNNING and HIT_THE_ROBBER advance m_Movement. HIT_THE_ROBBER
	/// passes false as the second flag, unlike the others.
	/// </summary>
	public void DoUpdate(float fDeltaTime) {
				switch (m_State) {
			case eState.INTRO_ANIM:
			// Hides the question mark once m_QuestionMarkTime has elapsed. The state itself does
			// not change here.
			if (m_Timer > 0.0f) {
				m_Timer -= fDeltaTime;
				if (m_Timer <= 0.0f) {
					m_QuestionMarkObject.SetActive(false);
				}
			}
					break;
			case eState.ENDING_GAME:
			m_Movement.Process(fDeltaTime, true, true, true);
					ProcessEnding(fDeltaTime);
					break;
			case eState.END_GAME:
			m_Movement.Process(fDeltaTime, true, true, true);
					ProcessEndGame(fDeltaTime);
					break;
			case eState.RUNNING:
			m_Movement.Process(fDeltaTime, true, true, true);
					ProcessRunning(fDeltaTime);
					break;
			case eState.HIT_THE_ROBBER:
				m_Movement.Process(fDeltaTime, true, false, true);
					ProcessBatonThrow(fDeltaTime);
					// Checked every frame in the baton phase because the world is infinite there.
					CheckMaxDistanceReached();
					break;
			case eState.CELEBRATING:
				// The end timer is nonzero only after HitRobber(true). Once it drops below zero it
				// stays negative, so EndHitTheRobber(true) runs once.
				if (m_fEndTimer > 0.0f) {
					m_fEndTimer -= Time.deltaTime;
					if (m_fEndTimer < 0.0f) {
						EndHitTheRobber(true);
					}
				}
					ProcessCelebration(fDeltaTime);
					break;
			case eState.LOST_THE_ROBBER:
					ProcessLostTheRobber(fDeltaTime);
					break;
			case eState.FALLING:
					ProcessDeath(fDeltaTime);
					break;
			case eState.IDLE:
					ProcessIdle(fDeltaTime);
					break;
			case eState.PAUSE:
					ProcessPause(fDeltaTime);
					break;
		}
	}

	/// <summary>
	/// Counts down with Time.deltaTime, clamped at zero. IDLE entry sets m_Timer to 0, so a fidget
	/// starts on the first idle frame.
	/// </summary>
	void ProcessIdle(float fDeltaTime) {
		m_Timer = Mathf.Max(0.0f, m_Timer - Time.deltaTime);
		if (m_Timer <= 0.0f && m_Animation != null && m_FidgetAnimClips != null && m_FidgetAnimClips.Length > 0) {
			int iRand = UnityEngine.Random.Range(0, m_FidgetAnimClips.Length);
			// A 2 s clip plus a random 1 to m_fMaxFidgetTime gap gives the next fidget after 3 to
			// 6 s with the default 4.
			m_Timer = m_FidgetAnimClips[iRand].length + UnityEngine.Random.Range(1.0f, m_fMaxFidgetTime);
			m_Animation.CrossFade(m_FidgetAnimClips[iRand].name, 0.15f);
			// Returns to the fidget idle loop once the fidget clip finishes.
			m_Animation.CrossFadeQueued(m_FidgetIdleAnimClip.name, 0.15f);
		}
	}

	void ProcessEnding(float fDeltaTime) {
		if (m_Movement.m_CurrentZPosition >= m_Distance) {
			// Finished level
		}
	}

	/// <summary>
	/// Uses the speed-scaled END_GAME timer. IncreaseDifficulty updates running speed and max
	/// distance before the baton phase starts.
	/// </summary>
	void ProcessEndGame(float fDeltaTime) {
		if (m_Timer > 0.0f) {
			m_Timer -= fDeltaTime;
			if (m_Timer <= 0.0f) {
				Main.SaveDataStats.IncreaseTempStat(cSaveDataComponent_Stats.eStats.LEVELS_COMPLETED, 1);
				Main.Coins.DepositCollected("LevelCompleted");
				IncreaseDifficulty();
				Main.TimeManager.MarkSaveDirty();
				Main.GameManager.StartState(cGameManager.eState.HIT_THE_ROBBER);
				SetState(eState.HIT_THE_ROBBER);
			}
		}
	}

	/// <summary>
	/// m_Timer holds the fall clip length. After it, a continue is offered only when the rounded
	/// score is at least 10 and none was used this run. Otherwise the run ends. While the popup is
	/// up, the state stays FALLING with an expired timer, so nothing more happens here until
	/// Continue or DoDeath is called.
	/// </summary>
	void ProcessDeath(float fDeltaTime) {
		if (m_Timer > 0.0f) {
			m_Timer -= fDeltaTime;
			if (m_Timer <= 0.0f) {
				if (GetScore() >= 10 && m_Continue == 0) {
					Main.ContinueScreen.SetupTimer();
					Main.PopupManager.TryShowPopup(cPopupManager.ePopup.CONTINUE, false, false, true);
					m_ContinueOffered = true;
				} else {
					DoDeath();
				}
			}
		}
	}

	/// <summary>
	/// Ends a run. The death stat is incremented first, so numDeaths includes this death.
	/// </summary>
	public void DoDeath() {		
		Main.SaveDataStats.IncreaseSaveStat(cSaveDataComponent_Stats.eStats.DEATHS_DIED, 1);
		Main.AnalyticsManager.LogDeath();

		int numDeaths = Main.SaveDataStats.GetStatAsInt(cSaveDataComponent_Stats.eStats.DEATHS_DIED);

		// Only the first ten deaths send the numbered event; the third death, for example, gives
		// "FTUE:Run03".
		if(numDeaths <= 10)
		{
			Main.AnalyticsManager.NewDesignEvent("FTUE:Run" + numDeaths.ToString("00"));
		}
		
		if (m_Score >= Main.TweakablesManager.m_ScoreForRateMePopup) {
			Main.RateMeManager.SetHasPassedAdditionalConditions(true);
		}

		// PlayerPrefs.GetInt returns 0 for a missing key, so the first run of a session stores 1.
		PlayerPrefs.SetInt(cGlobalData.PREFS_KEY_RUNS_PER_SESSION, PlayerPrefs.GetInt(cGlobalData.PREFS_KEY_RUNS_PER_SESSION) + 1);

		// The score must be stored and checked against the high score before ResetDifficulty below
		// zeroes it.
		Main.SaveDataStats.SetTempStat(cSaveDataComponent_Stats.eStats.PLAYER_SCORE, GetScore());
		m_bNewHighscore = TrySetHighScore();

		Main.SaveDataComponentStats.CommitStatsToSaveDataWithAchievements();
		Main.Coins.DepositCollected("LevelCompleted");

		ResetDifficulty();
		Main.TimeManager.MarkSaveDirty();
		Main.GameManager.StartState(cGameManager.eState.RESULTS_SCREEN);
		Main.LevelManager.EndGame();
		// Clears continue state so the next run may offer a continue again.
		m_Continue = 0;
		m_ContinueOffered = false;
	}

	/// <summary>
	/// Advances the running FTUE stage once the player's z passes that stage's distance, if the
	/// stage belongs to this controller.
	/// </summary>
	void ProcessRunning(float fDeltaTime) {

		if (Main.FTUEManager.IsFTUEActive(cFTUEManager.eFTUEType.RUNNING_FTUE))
		{
			cFTUEStageData iFTUEData = Main.FTUEManager.GetCurrentStageData();
			if (m_FTUECache.Contains(iFTUEData)) {
				if (m_Movement.m_CurrentZPosition >= iFTUEData.m_Distance) {
					Main.FTUEManager.ProgressCurrentStage();
				}
			}
		}

		float fMovementDelta = m_Movement.GetForwardMovementDelta();

		// Only forward movement scores. With 10 points per yard, 2 units per yard and 0.5 units
		// moved, 2.5 points are added.
		if (fMovementDelta > 0.0f) {
			m_Score += Main.GameManager.m_GameData.m_PointsPerYard / Main.GameManager.m_GameData.m_DistancePerYard * fMovementDelta;
		}

		int highScore = Main.SaveDataPlayer.GetHighScore();
		int newscore = GetScore();
		// Fires the particles only on the frame the rounded score first goes above the saved high
		// score.
		if (m_LastScore <= highScore && newscore > highScore) {
			Main.GameplayScreen.PlayHighScoreParticles();
		}
		m_LastScore = newscore;

		// Hides the arrow after m_ArrowTime, which RUNNING entry loaded.
		if (m_Timer > 0.0f) {
			m_Timer -= fDeltaTime;
			if (m_Timer <= 0.0f) {
				m_ArrowObject.gameObject.SetActive(false);
			}
		}
	}

	/// <summary>
	/// After the speed-scaled pause time, moves on to END_GAME.
	/// </summary>
	void ProcessPause(float fDeltaTime) {
		if (m_Timer > 0.0f) {
			m_Timer -= fDeltaTime;
			if (m_Timer <= 0.0f) {
				SetState(eState.END_GAME);
			}
		}
	}

	/// <summary>
	/// Reassigns and plays the idle clip every frame in this state. The disable/enable after Play
	/// is the same clip-switch pattern used throughout this class.
	/// </summary>
	void ProcessLostTheRobber(float fDeltaTime) {
		if (m_Animation != null) {
			m_Animation.clip = m_IdleAnimClip;
			m_Animation.Play();
			m_Animation.enabled = false;
			m_Animation.enabled = true;
		}
	}

	/// <summary>
	/// While the baton is thrown, it moves forward and spins about its local x each frame.
	/// </summary>
	void ProcessBatonThrow(float fDeltaTime) {
		if (m_bUpdateBaton) {
			m_CharacterScript.GetBaton().localPosition += new Vector3(0.0f, 0.0f, m_fBatonSpeed * Time.deltaTime);
			m_NewBatonRot.x +=  360.0f * Time.deltaTime * (m_fBatonSpeed * 0.35F);
			m_CharacterScript.GetBaton().localEulerAngles = m_NewBatonRot;
		}

		// m_fBatonThrowTimer starts at 0, so before any throw, and after the throw clip ends, the
		// run clip is reapplied every frame at the current animation speed.
		if(m_fBatonThrowTimer > 0.0f) {
			m_fBatonThrowTimer -= Time.deltaTime;
		} else if (m_Animation != null) {
			m_Animation.clip = m_RunAnimClip;
			m_Animation.Play();
			m_Animation.enabled = false;
			m_Animation.enabled = true;
			m_Animation[m_RunAnimClip.name].speed = GetAnimSpeed();
		}
	}

	/// <summary>
	/// Assumes ChangeCharacter has set m_Animation and m_CharacterScript. Reparenting to
	/// m_PlayerControllerHolder frees the baton from the character's animation, and the scale is
	/// set in that new parent's space.
	/// </summary>
	public void ThrowBaton() {
		Main.FindTheRobberScreen.HideAnimations();
		m_Animation.clip = m_ThrowBatonAnimClip;
		m_Animation.Play();
		m_Animation.enabled = false;
		m_Animation.enabled = true;
		m_CharacterScript.GetBaton().parent = m_PlayerControllerHolder;
		m_CharacterScript.GetBaton().localScale = new Vector3(2,2,2);
		m_bUpdateBaton = true;
		m_fBatonThrowTimer = m_ThrowBatonAnimClip.length;
		Main.AudioManager.TryPlaySound(cAudioManager.eSound.BATON_THROW);
	}

	/// <summary>
	/// A hit leads to CELEBRATING, and DoUpdate calls EndHitTheRobber(true) after
	/// m_fHitTheRobberEndTimer. A miss ends the phase at once. DoOnTriggerEnter also calls this
	/// with false.
	/// </summary>
	public void HitRobber(bool bRobberHit) {
		m_CharacterScript.GetBaton().gameObject.SetActive(false);
		Main.TransitionScreen.SetRobberFound(bRobberHit);

		if (bRobberHit) {
			m_fEndTimer = m_fHitTheRobberEndTimer;
			SetState(eState.CELEBRATING);
		} else {
			EndHitTheRobber(bRobberHit);
		}
	}

	/// <summary>
	/// Colliders stay enabled only after a hit. On a hit, the state stays CELEBRATING and
	/// m_fCelebrationTimer delays the switch to the idle loop by 1 s.
	/// </summary>
	void EndHitTheRobber(bool bRobberhit) {
		Main.UIManager.ShowPage(cPage.ePage.TOP_BAR_SCREEN);
		Main.TopBarScreen.Show();
		Main.FindTheRobberScreen.HitRobber(bRobberhit);
		SetCollidersEnabled(bRobberhit);
		Main.LevelSpawner.SetInfiniteWorld(false);

		if (bRobberhit) {
			m_fCelebrationTimer = 1.0f;
			Main.CameraManager.SetCameraStatePosition(cCameraManager.eState.HIT_THE_ROBBER_CAUGHT, Main.LevelManager.GetRobber().m_PositionHolder.position);
			Main.CameraManager.SetState(cCameraManager.eState.HIT_THE_ROBBER_CAUGHT);
			Main.LevelManager.GetRobber().Kill();
		} else {
			SetState(eState.LOST_THE_ROBBER);
		}
	}

	/// <summary>
	/// Keeps positions bounded during the endless baton phase by shifting back to z 0 once the
	/// level manager's threshold is passed.
	/// </summary>
	public void CheckMaxDistanceReached() {
		if (transform.position.z > Main.LevelManager.GetDistanceToResetWorld()) {
			ResetWorldToOrigin();
		}
	}

	/// <summary>
	/// Sets each movement's tracked z to match its moved transform, so player and robber keep their
	/// new positions. The robber is placed at its hit-the-robber distance from the player's new
	/// origin.
	/// </summary>
	public void ResetWorldToOrigin() {
		Vector3 pos = Main.CharacterController.transform.position;
		Vector3 newPos = new Vector3(pos.x,pos.y, 0.0f);
		Main.CharacterController.transform.position = newPos;
		Main.CharacterController.m_Movement.SetCurrentZPosition(newPos.z);
		
		Vector3 robberPos = Main.LevelManager.GetRobber().transform.position;
		Vector3 newRobberPos = new Vector3(robberPos.x, robberPos.y, Main.LevelManager.GetRobber().GetHitTheRobberDistance());
		Main.LevelManager.GetRobber().transform.position = newRobberPos;
		Main.LevelManager.GetRobber().GetMovement().SetCurrentZPosition(newRobberPos.z);

		Main.LevelSpawner.ResetToOrigin();
	}

	/// <summary>
	/// Switches to the idle clip once the 1 s delay ends, then reloads the timer with the idle clip
	/// length so idle restarts each time it completes.
	/// </summary>
	void ProcessCelebration(float fdeltaTime) {
		if (m_fCelebrationTimer > 0.0f) {
			m_fCelebrationTimer -= fdeltaTime;
			if (m_fCelebrationTimer < 0.0f) {
				m_Animation.clip = m_IdleAnimClip;
				m_Animation.Play();
				m_Animation.enabled = false;
				m_Animation.enabled = true;
				m_fCelebrationTimer = m_IdleAnimClip.length;
			}
		}
	}

	
	/// <summary>
	/// Destroy is deferred by Unity to frame end. The new instance keeps its local transform under
	/// m_CharacterHolder, and inactive children are searched for cCharacter.
	/// </summary>
	public void ChangeCharacter(GameObject characterPrefab) {

		if (m_Character != null) {
			Destroy(m_Character);
		}

		m_Character = Instantiate(characterPrefab, m_CharacterHolder, false);
		m_Animation = m_Character.GetComponentInChildren<Animation>();
		m_CharacterScript = m_Character.GetComponentInChildren<cCharacter>(true);
		m_CharacterScript.Init();
		m_CharacterScript.GetBaton().gameObject.SetActive(true);
	}

	public void SetDifficultyVariables() {
		m_RunningSpeed = Main.GameManager.m_DifficultyData.GetDifficultyRunningSpeed();
		m_MaxDistance = Main.GameManager.m_DifficultyData.GetDifficultyDistance();
	}

	/// <summary>
	/// Raises the difficulty level, then reloads running speed and max distance for it.
	/// </summary>
	public void IncreaseDifficulty() {
		Main.GameManager.m_DifficultyData.IncreaseCurrentDifficulty();
		SetDifficultyVariables();
	}

	/// <summary>
	/// Also zeroes the score and the interstitial counter, so it marks the start of a fresh run.
	/// </summary>
	public void ResetDifficulty() {
		Main.GameManager.m_DifficultyData.ResetCurrentDifficulty();
		SetDifficultyVariables();
		ResetScore();
		Main.AdFrameworkInterface.ResetInterstitialShownCounter("StageComplete");
	}

	/// <summary>
	/// Entry actions run first and m_State is assigned last, so entry code can still read the
	/// previous state. Setting the current state again reruns its entry work.
	/// </summary>
	public void SetState(eState state) {
		eState oldState = m_State;

		switch (state) {
			case eState.INTRO:
				m_ArrowObject.gameObject.SetActive(false);
				m_QuestionMarkObject.SetActive(false);
				m_bNewHighscore = false;
				m_Movement.ResetJump();
				m_Movement.ResetMove();
				Main.LevelSpawner.SetInfiniteWorld(false);
				m_LastLaneXPos = 0.0f;
				m_CharacterScript.ResetBaton();
				SetCollidersEnabled(true);
				break;
			case eState.INTRO_ANIM:
				m_ArrowObject.gameObject.SetActive(false);
				m_QuestionMarkObject.SetActive(true);

				// Faces the game direction and loads the question-mark timer consumed by DoUpdate.
				Vector3 eurler = m_Transform.localEulerAngles;
				eurler.y = m_GameRotation;
				m_Transform.localEulerAngles = eurler;

				m_Animation.clip = m_IntroAnimClip;
				m_Animation.Play();
				m_Animation.enabled = false;
				m_Animation.enabled = true;
				
				m_Timer = m_QuestionMarkTime;
				m_Movement.ResetJump();
				m_Movement.ResetMove();
				SetCollidersEnabled(false);
			break;
			case eState.HIT_THE_ROBBER:
				// Enables the infinite world and colliders so the missed-baton collider can
				// trigger. With m_bForceMiddleLane, the holder's x is set to 0 before the lane x
				// is recorded.
				Main.LevelSpawner.SetInfiniteWorld(true);
				SetCollidersEnabled(true);
				m_bUpdateBaton = false;
				m_CharacterScript.ResetBaton();
				Main.LevelManager.StartHitTheRobberMode();
				if (m_bForceMiddleLane) {
					m_CharacterHolder.position = new Vector3(0.0f, m_CharacterHolder.position.y, m_CharacterHolder.position.z);
				}
				m_LastLaneXPos = m_CharacterHolder.position.x;
			break;
			case eState.LOST_THE_ROBBER:
				m_Animation.clip = m_SkidAnimClip;
				m_Animation.Play();
				m_Animation.enabled = false;
				m_Animation.enabled = true;
				Main.LevelManager.GetRobber().SetRobberEscape(true);
			break;
			case eState.ENDING_GAME:
				m_ArrowObject.gameObject.SetActive(false);
				m_QuestionMarkObject.SetActive(false);
				
				Main.CameraManager.ClearTarget(false);
				// ProcessEnding compares the player's z with this copied distance.
				m_Distance = m_MaxDistance;
				m_Movement.ResetJump();
				m_Movement.ResetMove();
				SetCollidersEnabled(false);
				break;
			
			case eState.END_GAME:
				m_bUpdateBaton = false;
				m_CharacterScript.ResetBaton();
				// Prepares the robber, then loads a timer scaled by the inverse speed modifier;
				// ProcessEndGame acts when it runs out.
				Main.LevelManager.GetRobber().SetupHitTheRobber();
				m_ArrowObject.gameObject.SetActive(false);
				m_QuestionMarkObject.SetActive(false);
				m_Movement.ResetJump();
				m_Movement.ResetMove();
				float inversedSpeedModifier = 1.0f/(GetSpeedModifier());
				m_Timer = m_EndGameTime * inversedSpeedModifier;
				SetCollidersEnabled(false);
				break;
			case eState.CELEBRATING:
				m_Animation.clip = m_BatonCelebrateAnimClip;
				m_Animation.Play();
				m_Animation.enabled = false;
				m_Animation.enabled = true;
				// The arrow shows only when coming from FALLING, which is the PrepareContinue
				// path.
				m_ArrowObject.gameObject.SetActive(oldState == eState.FALLING);
				m_QuestionMarkObject.SetActive(false);
				m_Movement.ResetJump();
				m_Movement.ResetMove();
				SetCollidersEnabled(false);
				break;
			case eState.RUNNING:
				if (m_Animation != null) {
					m_Animation.clip = m_RunAnimClip;
					m_Animation.Play();
					m_Animation.enabled = false;
					m_Animation.enabled = true;
					// Plays the run clip at the base animation speed scaled by the current running
					// speed.
					m_Animation[m_RunAnimClip.name].speed = GetAnimSpeed();
				}				
				m_bUpdateBaton = false;
				m_ArrowObject.gameObject.SetActive(true);
				m_QuestionMarkObject.SetActive(false);
				Vector3 rot = m_Transform.localEulerAngles;
				rot.y = m_GameRotation;
				m_Transform.localEulerAngles = rot;
				m_Movement.ResetJump();
				m_Movement.ResetMove();
				m_Timer = m_ArrowTime;
				SetCollidersEnabled(true);
				Main.InputManager.ResetInput();
				break;
			case eState.FALLING:
				// The timer equals the chosen fall clip's length, so ProcessDeath acts when the
				// fall ends. With no clips, m_Timer keeps its previous value.
				if (m_Animation != null && m_FallAnimClips != null && m_FallAnimClips.Length > 0) {
					int rndanim = UnityEngine.Random.Range(0, m_FallAnimClips.Length);
					m_Timer = m_FallAnimClips[rndanim].length;
					m_Animation.clip = m_FallAnimClips[rndanim];
					m_Animation.Play();
					m_Animation.enabled = false;
					m_Animation.enabled = true;
				}
				m_ArrowObject.gameObject.SetActive(false);
				m_QuestionMarkObject.SetActive(false);
				m_Movement.ResetJump();
				m_Movement.ResetMove();
				SetCollidersEnabled(false);
				break;
			case eState.IDLE:
				if (m_Animation != null) {
					// Poses the model at the reset clip's last frame, then stops playback.
					m_ResetAnimClip.SampleAnimation(m_Animation.gameObject, m_ResetAnimClip.length);
					m_Animation.Stop();
				}
				
				m_ArrowObject.gameObject.SetActive(false);
				m_QuestionMarkObject.SetActive(false);
				Vector3 eurler1 = m_Transform.localEulerAngles;
				eurler1.y = m_UIRotation;
				m_Transform.localEulerAngles = eurler1;
				
				m_Movement.ResetJump();
				m_Movement.ResetMove();
				m_Timer = 0.0f;
				SetCollidersEnabled(false);
			break;
			case eState.PAUSE:
				m_ArrowObject.gameObject.SetActive(false);
				m_QuestionMarkObject.SetActive(false);
				m_Movement.ResetJump();
				m_Movement.ResetMove();
				// Uses the same inverse scaling as END_GAME.
				float inversedSpeed = 1.0f/(GetSpeedModifier());
				m_Timer = m_PauseTime * inversedSpeed;
				SetCollidersEnabled(false);
			break;
		}

		m_State = state;
	}

	public float GetRunningSpeed() {
		return m_RunningSpeed;
	}

	/// <summary>
	/// For example, m_AnimSpeedModifier 1.2 with running speed 12 against a default of 10 gives 1.2
	/// * 1.2 = 1.44.
	/// </summary>
	float GetAnimSpeed() {
		float speedModifier = GetSpeedModifier();
		float animSpeed = m_AnimSpeedModifier * speedModifier;
		return animSpeed;
	}

	/// <summary>
	/// Ratio of the current difficulty's running speed to the game data's base character speed.
	/// </summary>
	float GetSpeedModifier() {
		float currentSpeed = m_RunningSpeed;
		float defaultSpeed = Main.GameManager.m_GameData.m_CharacterSpeed;
		float speedModifier = currentSpeed / defaultSpeed;
		return speedModifier;
	}

	public bool TrySetHighScore() {
		return Main.SaveDataPlayer.TrySetHighScore(GetScore());
	}

	/// <summary>
	/// Mathf.RoundToInt rounds halves to even, so 10.5 gives 10 and 11.5 gives 12.
	/// </summary>
	public int GetScore() {
		return Mathf.RoundToInt(m_Score);
	}

	public void RobberCaught() {
		m_Score += Main.GameManager.m_GameData.m_PointsPerRobberCaught;
		m_RobbersCaught++;
	}

	public void PickupGot() {
		m_Score += Main.GameManager.m_GameData.m_PointsPerPickupGot;
		m_PickupsGot++;
	}

	public void ResetScore() {
		m_Score = 0.0f;
	}

	/// <summary>
	/// Acts on the colliders cached in Awake. Colliders added later under this object, such as
	/// those in a character from ChangeCharacter, are not in the list.
	/// </summary>
	void SetCollidersEnabled(bool bValue) {
		for (int i = 0, imax = m_Colliders.Length; i < imax; i++) {
			m_Colliders[i].enabled = bValue;
		}
	}

	public void DoIntro() {
		SetState(eState.INTRO);
	}

	/// <summary>
	/// Registers input and camera follow, restarts movement at z 0 with the difficulty's running
	/// speed, then enters RUNNING.
	/// </summary>
	public void Spawn() {
		m_CharacterScript.ResetBaton();
		Main.InputManager.RegisterInputReceiver(this, true);
		Main.CameraManager.FollowTarget(m_Transform, true);
		m_Movement.Restart(0.0f, m_RunningSpeed);
		SetState(eState.RUNNING);
	}

	public void TriggerEnd() {
		SetState(eState.END_GAME);
	}

	/// <summary>
	/// Reverses Spawn: drops input and camera, stops movement at z 0, and returns to IDLE.
	/// </summary>
	public void Kill() {
		Main.InputManager.RegisterInputReceiver(this, false);
		Main.CameraManager.ClearTarget(true);
		m_Movement.Restart(0.0f, 0.0f);
		SetState(eState.IDLE);
	}

	/// <summary>
	/// The value is nonzero whenever difficulty is at least 0 (difficulty 0 gives 1), so
	/// ProcessDeath will not offer a second continue this run.
	/// </summary>
	public void PrepareContinue() {
		SetState(eState.CELEBRATING);
		m_Movement.PrepareContinue();
		m_Continue = Main.GameManager.m_DifficultyData.GetCurrentDifficulty() + 1;
	}

	public void Continue() {
		SetState(eState.RUNNING);
	}

	/// <summary>
	/// Pause and Resume toggle only the Animation component.
	/// </summary>
	public void Resume() {
		m_Animation.enabled = true;
	}

	public void Pause() {
		m_Animation.enabled = false;
	}

	public void Hide() {
		if (gameObject.activeSelf) {
			gameObject.SetActive(false);
		}
	}

	public void Show() {
		if (!gameObject.activeSelf) {
			gameObject.SetActive(true);
		}
	}

	public bool HasNewHighscore() {
		return m_bNewHighscore;
	}

	/// <summary>
	/// Takes a pooled smoke object and places it at m_SmokeParent, which Awake defaults to this
	/// transform.
	/// </summary>
	void DoSmoke() {
		cPooledObstacle smokeObject = Main.LevelManager.m_Smoke.GetFreeObstacle();
		smokeObject.m_Transform.rotation = m_SmokeParent.rotation;
		smokeObject.m_Transform.position = m_SmokeParent.position;
		smokeObject.Spawn();
	}

	/// <summary>
	/// Only RUNNING and HIT_THE_ROBBER react. The layer becomes a one-bit mask, so layer 8 gives
	/// 256, and that mask is tested against each LayerMask.
	/// </summary>
	public void DoOnTriggerEnter (GameObject me, Collider other) {
		if (m_State == eState.RUNNING) {
			// m_State is tested once, so if a game-over hit switches to FALLING, the
			// level-complete and reward checks in this same call still run.
			int iLayerMask = 1 << other.gameObject.layer;

			// Check if "dead"
			if (!Main.FTUEManager.IsFTUEActive(cFTUEManager.eFTUEType.RUNNING_FTUE) && (m_GameOverLayerMask.value & iLayerMask) != 0) {
				iOSHapticFeedback.Instance.Trigger(iOSHapticFeedback.iOSFeedbackType.ImpactMedium);
				Main.AudioManager.TryPlaySound(cAudioManager.eSound.COLLISION_PLAYER);
				Main.LevelManager.OnPlayerDeath();
				Main.LevelManager.GameEnding();
				SetState(eState.FALLING);
				DoSmoke();
			}

			// Check if end game
			if ((m_LevelCompleteLayerMask.value & iLayerMask) != 0) {
				Main.AnalyticsManager.LogStageComplete();
				Main.LevelManager.OnLevelEnd();
				Main.LevelManager.GameEnding();
				SetState(eState.ENDING_GAME);
			}

			// Check if reward
			if ((m_RewardLayerMask.value & iLayerMask) != 0) {
				var lReward = other.GetComponent<cReward>();
				if (lReward != null) {
					lReward.GiveReward();
				}
			}
		}

		// Check if colliding with baton
		if (m_State == eState.HIT_THE_ROBBER) {
			int iLayerMask = 1 << other.gameObject.layer;
			// me is the child object that reported the trigger; only the one tagged
			// MissedBatonCollider counts as a miss.
			if ((m_BatonHitLayer.value & iLayerMask) != 0 && me.tag == "MissedBatonCollider") {
				HitRobber(false);
			}
		}
	}

	public void DoOnTriggerStay (GameObject me, Collider other) {
	}

	public void DoOnTriggerExit (GameObject me, Collider other) {
	}

	/// <summary>
	/// During the running FTUE, a horizontal swipe in a direction the current stage disables is
	/// dropped and SetWaitingToRelease(false) is called. An allowed direction calls
	/// SetWaitingToRelease(true) and continues, and a zero horizontal distance skips the check.
	/// </summary>
	public void ProcessSwipe(Vector2 start, Vector2 end) {
		if(Main.FTUEManager.IsFTUEActive(cFTUEManager.eFTUEType.RUNNING_FTUE))
		{
			cFTUEStageData iFTUEData = Main.FTUEManager.GetCurrentStageData();

			float fSwipeDist = end.x - start.x;
			if(fSwipeDist != 0.0f)
			{
				eLaneDirection eDirection = (fSwipeDist > 0.0f) ? eLaneDirection.RIGHT : eLaneDirection.LEFT;
				if(eDirection == eLaneDirection.RIGHT && !iFTUEData.m_EnableRightInput)
				{
					Main.InputManager.SetWaitingToRelease(false);
					return;
				}
				else if(eDirection == eLaneDirection.LEFT && !iFTUEData.m_EnableLeftInput)
				{
					Main.InputManager.SetWaitingToRelease(false);
					return;
				}
				else
				{
					Main.InputManager.SetWaitingToRelease(true);
				}
			}
		}

		// Only in RUNNING is the signed horizontal distance passed to movement, positive meaning
		// rightward.
		if (m_State == eState.RUNNING) {
			float distance = end.x - start.x;
			m_Movement.ProcessInput(distance);
		}
	}

	public float GetMinimumSwipeLength() {
		return Main.GameManager.m_GameData.m_MinimumSwipeLength;
	}

	public void ProcessTapDown(Vector2 position) {
	}

	public void ProcessTapUp(Vector2 start, Vector2 end) {
	}
}
