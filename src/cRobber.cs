/*
 * Runs the robber's behaviour during a run. DoIntro or Spawn resets movement and picks a starting
 * state, then the owner calls DoUpdate once per frame. DoUpdate switches on m_State to drive
 * lane-changing AI, jump arcs, celebration timing, the sliding hit-the-robber minigame and chain
 * reward drops, and passes movement through the cMovement component. Child cCollision components
 * forward trigger callbacks here. DoOnTriggerStay fills three block sets and the m_ForceMove flag,
 * which DoUpdate reads and then clears at its end. SetState handles what happens on entering each
 * state: it plays the clip, resets movement and turns colliders on or off.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class cRobber : MonoBehaviour, ICollisionListener
{
    /// <summary>
    /// States are entered through SetState. DoUpdate has no case for IDLE or ESCAPED, so in those
    /// states nothing happens per frame.
    /// </summary>
    public enum eState
    {
        INTRO,
        END_GAME,
        CELEBRATING,
        RUNNING,
        FALLING,
        JUMPING,
        IDLE,
        HIT_THE_ROBBER,
        ESCAPED
    };

    [Header("Holder")]
    public Transform m_PositionHolder;
    public Transform m_RotationHolder;
    public Transform m_ScaleHolder;
    public Transform m_JumpHolder;

    [Header("AI")]
    public GameObject m_RightBlockCollider;
    public GameObject m_LeftBlockCollider;
    public GameObject m_JumpBlockCollider;

    [Header("Jumping")]
    public AnimationCurve m_JumpCurve;

    [Header("Animation")]
    public AnimationClip[] m_CelebrateAnimClips;
    public AnimationClip m_ResetAnimClip;
    public AnimationClip m_JumpAnimClip;
    public AnimationClip m_FallAnimClip;
    public AnimationClip m_RunAnimClip;
    public AnimationClip m_FoundInBinClip;
    public AnimationClip m_HitByBatonClip;
    public AnimationClip m_FidgetIdleAnimClip;
    /// <summary>
    /// Yaw angles written to m_PositionHolder: the celebration one after the celebration clip ends,
    /// the running one on INTRO and RUNNING.
    /// </summary>
    public float m_CelebrationRotation;
    public float m_RunningRotation;

    [Header("Layers")]
    public LayerMask m_EndZoneLayerMask;
    public LayerMask m_BlockLayerMask;
    public LayerMask m_JumpLayerMask;
    public LayerMask m_BlockLayer;
    public LayerMask m_JumpLayer;
    public LayerMask m_BatonHitLayer;
    public LayerMask m_BatonMissedLayer;

    [Header("Modifiers")]
    public float m_AnimSpeedModifier;
    public float m_TimeDivider;

    [Header("Minigame Slide Speed")]
    [Range(5f, 15f)]
    public float m_fMinigameSlideSpeed = 10f;

    /// <summary>
    /// Set by IncrementEasyModeCount and used up by SetupHitTheRobber, which sets it back to false.
    /// </summary>
    public bool m_bEasyMode = false;
    public int m_MaxRunsForEasyMode = 3;
    private const string PREFS_EASYMODE_COUNT = "prefs_easymode_count";

    /// <summary>
    /// The state a finished jump returns to; it is stored just before SetState(JUMPING).
    /// </summary>
    private eState m_PreviousState = eState.IDLE;
    private eState m_State = eState.IDLE;

    /// <summary>
    /// Counts how many times the minigame slide reached an edge. Once it reaches m_FTUELaneCounter,
    /// the FIND_THE_ROBBER tutorial step can begin.
    /// </summary>
    private int m_nChangedDirCount;
    private bool m_bFTUEUpdateMovement = false;
    public int m_FTUELaneCounter = 2;
    private bool m_bPingPongDir = false;
    /// <summary>
    /// Lane width times lane count; the slide swings half of this either side of zero.
    /// </summary>
    private float m_MaxLaneWidth;
    private Vector3 m_newPosition;
    private bool m_bRobberEscaped;
    /// <summary>
    /// Seconds left after an escape before ProcessSlidingMovement calls Kill.
    /// </summary>
    private float m_fEscapedTimer = 0f;
    private int m_HitTheRobberDistance;
    private int m_HitTheRobberMovementSpeed;
    private int m_HitTheRobberLanes;
    private int m_EasyModeCount;
    private float m_fnewTime;

    /// <summary>
    /// Rebuilt from DoOnTriggerStay and cleared at the end of every DoUpdate. An obstacle that
    /// stops overlapping therefore drops out of the set without any exit handling.
    /// </summary>
    private HashSet<GameObject> m_RightBlockColliders = new HashSet<GameObject>();
    private HashSet<GameObject> m_LeftBlockColliders = new HashSet<GameObject>();
    private HashSet<GameObject> m_JumpBlockColliders = new HashSet<GameObject>();
    /// <summary>
    /// Counts down to the next random lane decision while thinking.
    /// </summary>
    private float m_ThinkTimer;
    /// <summary>
    /// Set when a jump obstacle is overlapped; the next AI step acts on it and clears it.
    /// </summary>
    private bool m_ForceMove;
    /// <summary>
    /// Progress through the jump curve; the jump ends at 1.
    /// </summary>
    private float m_JumpTimer;
    private float m_RunningSpeed;

    /// <summary>
    /// Reward chains alternate between two phases. While m_DroppingRewards is false,
    /// m_RewardChainDistance counts forward distance down to the next chain. While it is true,
    /// m_RewardDropDistance counts down to the next drop and m_NumRewardsToDrop holds the drops
    /// left.
    /// </summary>
    private cEconomyData.cChainRewardData m_ChainRewardData;
    private float m_RewardChainDistance;
    private float m_RewardDropDistance;
    private int m_NumRewardsToDrop;
    private bool m_DroppingRewards;

    /// <summary>
    /// Every collider under the robber, refetched when the model is swapped, and switched by
    /// SetCollidersEnabled.
    /// </summary>
    private Collider[] m_Colliders;
    private Animation m_Animation;
    private cMovement m_Movement;
    private cCharacter m_CharacterScript;

    private float m_fFallingTimer = 0f;
    /// <summary>
    /// Set by the end-zone trigger. DoUpdate only applies it while RUNNING.
    /// </summary>
    private bool m_EndGame = false;

    private Color m_CurrentSkinColour;
    private Color m_CurrentHairColour;

    /// <summary>
    /// Set to the chosen celebration clip length; ProcessCelebration counts it down.
    /// </summary>
    private float m_Timer;

    private GameObject m_RobberObj = null;

    #region Unity methods

    private void Awake()
    {
        // Spawns the model and looks up the collision listeners and the collider list with it.
        UpdateRobberPrefab();

        // Taken from this object itself, not from the spawned model, so swapping the model leaves
        // it unchanged.
        m_Movement = GetComponent<cMovement>();

        m_bEasyMode = false;

        // Registers this instance as the global robber that other systems reach through Main.
        Main.Robber = this;
    }

    public cMovement GetMovement()
    {
        return m_Movement;
    }

    /// <summary>
    /// Replaces the model with the current environment's robber prefab.
    /// </summary>
    public void UpdateRobberPrefab()
    {
        GameObject l_Robber = Main.EnvironmentManager.GetCurrentEnvironmentData().m_RobberPrefab;

        if(m_RobberObj != null)
		{
            // The previous model is destroyed at once so only one model lives under the scale
            // holder; m_Animation, m_CharacterScript, the collision listeners and the collider list
            // are re-fetched with the new one.
            DestroyImmediate(m_RobberObj);
		}

        m_RobberObj = Instantiate(l_Robber, m_ScaleHolder);

		m_Animation = m_RobberObj.GetComponentInChildren<Animation>();
        m_CharacterScript = m_RobberObj.GetComponentInChildren<cCharacter>();

        cCollision[] l_NearCollisionArray = GetComponentsInChildren<cCollision>();
        for (int l_Index = 0, l_Count = l_NearCollisionArray.Length; l_Index < l_Count; ++l_Index)
        {
            l_NearCollisionArray[l_Index].m_Listener = this;
        }

        m_Colliders = GetComponentsInChildren<Collider>();
    }

    /// <summary>
    /// A flag set while JUMPING waits until the jump returns to RUNNING, and only then switches to
    /// END_GAME.
    /// </summary>
    public void DoUpdate(float fDeltaTime)
    {
        if (m_State == eState.RUNNING)
        {
            if(m_EndGame == true)
            {
                SetState(eState.END_GAME);
                m_EndGame = false;
            }
        }

        switch (m_State)
        {
            case eState.INTRO:
                {
                    // Neither thinking nor random moves happen during INTRO, so only a forced jump
                    // can occur.
                    ProcessArtificialIntelligence(false, false);
                    m_Movement.Process(fDeltaTime, true, false, true);
                    ProcessRewards();
                }
                break;

            case eState.RUNNING:
                {
                    ProcessArtificialIntelligence(true, true);

                    m_Movement.Process(fDeltaTime, true, true, true);
                    ProcessRewards();
                }
                break;

            case eState.HIT_THE_ROBBER:
                {
                    ProcessSlidingMovement();
                    m_Movement.Process(fDeltaTime, true, true, true);
                }
                break;

            case eState.CELEBRATING:
                {
                    ProcessCelebration(fDeltaTime);
                }
                break;

            case eState.JUMPING:
                {
                    m_Movement.Process(fDeltaTime, true, true, false);
                    ProcessJumping();
                    ProcessRewards();
                }
                break;

            case eState.FALLING:
                // The timer is only positive when the baton-hit clip was chosen in SetState. When
                // it goes below zero, the Animation component is disabled and the robber stays in
                // the pose it reached.
                if (m_fFallingTimer > 0f)
                {
                    m_fFallingTimer -= fDeltaTime;

                    if (m_fFallingTimer < 0f)
                    {
                        m_Animation.enabled = false;
                    }
                }
                break;

            case eState.END_GAME:
                m_Movement.Process(fDeltaTime, true, true, true);
                break;
        }

        // DoOnTriggerStay must refill these before the next DoUpdate, or the AI sees both sides as
        // open.
        m_RightBlockColliders.Clear();
        m_LeftBlockColliders.Clear();
        m_JumpBlockColliders.Clear();
    }

    #endregion

    #region AI

    /// <summary>
    /// During the RUNNING tutorial step, a forced move always becomes a jump and nothing else
    /// happens: no thinking and no random lane changes.
    /// </summary>
    private void ProcessArtificialIntelligence(bool bThink, bool bMove)
    {
        if (Main.FTUEManager.IsFTUEActive(cFTUEManager.eFTUEType.RUNNING) == true)
        {
            if (m_ForceMove == true)
            {
                m_ThinkTimer = Main.GameManager.m_GameData.m_ThinkTime;

                m_PreviousState = m_State;
                SetState(eState.JUMPING);
                m_JumpTimer = 0.0f;
                m_ForceMove = false;
            }
            return;
        }

        // Change lane or jump if forced
        if (m_ForceMove == true)
        {
            bool a_Moved = false;

            if(bMove == true)
			{
                // The roll is 0 to 99. For example, with a jump chance of 30, rolls of 30 to 99
                // try a lane change and rolls of 0 to 29 jump. Any jump blocker in front forces a
                // lane-change attempt instead.
                int l_Rand = UnityEngine.Random.Range(0, 100);

                if (l_Rand >= Main.GameManager.m_GameData.m_AvoidanceJumpChance || m_JumpBlockColliders.Count > 0)
                {
                    a_Moved = MoveRandomDirection();
                }
            }

            // Jumps when no lane change was made. This covers a blocked lane change and also bMove
            // being false, as in INTRO.
            if (a_Moved == false)
            {
                m_PreviousState = m_State;
                SetState(eState.JUMPING);
                m_JumpTimer = 0.0f;
            }

            // Resets the think countdown so that a random move does not follow right after a
            // forced one.
            m_ThinkTimer = Main.GameManager.m_GameData.m_ThinkTime;
            m_ForceMove = false;
        }
        else if (bThink == true)
        {
            m_ThinkTimer -= Time.deltaTime;

            // Apply thinking to possibly move
            if (m_ThinkTimer <= 0.0f)
            {
                int l_RandomChance = UnityEngine.Random.Range(0, 100);
                // With a move chance of 0 the robber never moves; with 100 it always tries.
                if (l_RandomChance < Main.GameManager.m_GameData.m_ThinkMoveChance)
                {
                    MoveRandomDirection();
                }

                // Adding keeps the overshoot. For example, a think time of 1.0 with the timer at
                // -0.02 gives 0.98 until the next decision.
                m_ThinkTimer += Main.GameManager.m_GameData.m_ThinkTime;
            }
        }
    }

    /// <summary>
    /// A side counts as open when its block set is empty and the robber isn't already in that edge
    /// lane. If both are open, a coin flip picks one. It returns false when neither is open, and
    /// the caller then jumps.
    /// </summary>
    private bool MoveRandomDirection()
    {
        bool l_bCanMoveRight = m_RightBlockColliders.Count == 0 && m_Movement.m_CurrentLane != eLane.RIGHT;
        bool l_bCanMoveLeft = m_LeftBlockColliders.Count == 0 && m_Movement.m_CurrentLane != eLane.LEFT;

        if (l_bCanMoveRight == true && l_bCanMoveLeft == true)
        {
            m_Movement.ChangeLane(UnityEngine.Random.Range(0, 2) != 0 ? eLaneDirection.LEFT : eLaneDirection.RIGHT);

            return true;
        }
        else if (l_bCanMoveRight == true)
        {
            m_Movement.ChangeLane(eLaneDirection.LEFT);

            return true;
        }
        else if (l_bCanMoveLeft == true)
        {
            m_Movement.ChangeLane(eLaneDirection.RIGHT);

            return true;
        }

        return false;
    }

    #endregion

    #region Minigame

    /// <summary>
    /// Starts a 2-second countdown. While the flag is set, ProcessSlidingMovement counts it down
    /// and then calls Kill.
    /// </summary>
    public void SetRobberEscape(bool State)
	{
        m_bRobberEscaped = State;
        m_fEscapedTimer = 2f;
	}

    /// <summary>
    /// When the celebration clip's length has passed, the robber turns to m_CelebrationRotation and
    /// plays the fidget idle clip. This happens only once, because m_Timer stays at or below zero
    /// afterwards.
    /// </summary>
    private void ProcessCelebration(float fDeltaTime)
    {
        if (m_Timer > 0.0f)
        {
            m_Timer -= fDeltaTime;

            if (m_Timer <= 0.0f)
            {
                Vector3 l_LocalEuler = m_PositionHolder.localEulerAngles;
                l_LocalEuler.y = m_CelebrationRotation;
                m_PositionHolder.localEulerAngles = l_LocalEuler;

                m_Animation.clip = m_FidgetIdleAnimClip;
                m_Animation.Play();

                m_Animation.enabled = false;
                m_Animation.enabled = true;
            }
        }
    }

    /// <summary>
    /// The timer advances by deltaTime × running speed × 0.2, so faster running gives shorter
    /// jumps. For example, at speed 10 it grows by 2 per second and the jump lasts 0.5 s. A curve
    /// value of 0.8 lifts m_JumpHolder by 0.8 and stretches the y scale to 1.08.
    /// </summary>
    private void ProcessJumping()
    {
        Vector3 l_LocalEuler = m_RotationHolder.localEulerAngles;
        Vector3 l_LocalPosition = m_JumpHolder.localPosition;
        Vector3 l_LocalScale = m_ScaleHolder.localScale;

        m_JumpTimer += Time.deltaTime * m_RunningSpeed * 0.2f;

        if (m_JumpTimer < 1f)
        {
            float l_Jump = m_JumpCurve.Evaluate(m_JumpTimer);
            
            l_LocalScale.y = 1.0f + (l_Jump * 0.1f);
            l_LocalPosition.y = l_Jump;
        }
        else
        {
            // Returning through SetState replays the run clip and resets movement. If the previous
            // state is INTRO, it also re-enters the intro setup.
            SetState(m_PreviousState);
            m_Movement.ResetJump();
            m_Movement.ResetMove();

            l_LocalPosition.y = 0f;
            l_LocalScale.y = 1.0f;
        }

        // Yaw is forced to zero on every jump frame, including the last.
        l_LocalEuler.y = 0.0f;
        m_RotationHolder.localEulerAngles = l_LocalEuler;

        m_JumpHolder.localPosition = l_LocalPosition;
        m_ScaleHolder.localScale = l_LocalScale;
    }

    /// <summary>
    /// Moves the robber side to side in the hit-the-robber minigame, then handles the tutorial snap
    /// and the escape countdown.
    /// </summary>
    private void ProcessSlidingMovement()
    {
        // y and z are kept from the parent, so only x changes.
        m_newPosition = m_PositionHolder.parent.position;

        m_fnewTime += Time.deltaTime;

        // For example, speed 5 gives cos(π·t), one full swing every 2 s. With 3 lanes of width 2,
        // m_MaxLaneWidth is 6 and x ranges from -3 to 3.
        m_newPosition.x = Mathf.Cos(m_fnewTime * Mathf.PI * (m_HitTheRobberMovementSpeed * 0.2f)) * 0.5f * m_MaxLaneWidth;

        float l_Margin = 0.25f;

        // The direction flips once x comes within 0.25 of the edge it is heading for, and each
        // flip adds to the count.
        if(m_bPingPongDir == true)
		{
            if(m_newPosition.x + l_Margin > m_MaxLaneWidth * 0.5f)
			{
                m_nChangedDirCount++;
                m_bPingPongDir = false;
            }
        }
        else
		{
            if (m_newPosition.x - l_Margin < -m_MaxLaneWidth * 0.5f)
            {
                m_nChangedDirCount++;
                m_bPingPongDir = true;
            }
        }

        if(m_nChangedDirCount >= m_FTUELaneCounter && m_bFTUEUpdateMovement && !Main.FTUEManager.HasFTUEBeenDone(cFTUEManager.eFTUEType.FIND_THE_ROBBER))
		{
            if (m_newPosition.x < Main.LevelManager.GetPlayer().m_CharacterHolder.parent.position.x + l_Margin
                && m_newPosition.x > Main.LevelManager.GetPlayer().m_CharacterHolder.parent.position.x - l_Margin)
            {
                m_bFTUEUpdateMovement = false;
                Main.FTUEManager.AttemptToStartType(cFTUEManager.eFTUEType.FIND_THE_ROBBER);
                Main.FindTheRobberScreen.StartAnimations();
            }
            else
            {
                // x is recomputed from the cosine every frame, so this only shifts it 1% toward
                // the player. The test above succeeds when the swing itself passes within 0.25 of
                // the player's x.
                m_newPosition.x = Mathf.Lerp(m_newPosition.x, Main.LevelManager.GetPlayer().m_CharacterHolder.parent.position.x, 0.01f);
            }
        }
        
        // The flag starts false and only SetState(INTRO) sets it true. Whenever it is false, the
        // robber is locked to the player's x.
        if(!m_bFTUEUpdateMovement)
		{
            m_newPosition.x = Main.LevelManager.GetPlayer().m_CharacterHolder.parent.position.x;
        }

        if(m_bRobberEscaped == true)
		{
            if(m_fEscapedTimer > 0f)
			{
                m_fEscapedTimer -= Time.deltaTime;
            }
            else
			{
                Kill();
            }
        }

        m_PositionHolder.parent.position = m_newPosition;
    }

    #endregion

    #region rewards

    /// <summary>
    /// Reward drops happen only in RUNNING or INTRO; in JUMPING an active chain waits. The
    /// countdown before a chain keeps going in every state that calls this.
    /// </summary>
    private void ProcessRewards()
    {
        float l_MoveDelta = m_Movement.GetForwardMovementDelta();

        if(m_DroppingRewards == true)
        {
            if ((m_State == eState.RUNNING) || (m_State == eState.INTRO))
            {
                if ((m_Movement.IsChangingLane() == false) || (Main.GameManager.m_GameData.m_DropRewardsBetweenLanes == true))
                {
                    float l_CurrentDistance = m_RewardDropDistance;
                    m_RewardDropDistance -= l_MoveDelta;
                    while ((m_RewardDropDistance <= 0.0f) && (m_NumRewardsToDrop > 0))
                    {
                        // Places each drop at the exact point inside this frame's movement. For
                        // example, with 0.3 left and a delta of 1.0, the distance becomes -0.7,
                        // InverseLerp gives 0.3, and the drop falls 30% of the way from the last z
                        // to the current z. With a spacing of 0.5 the values become 0.8 and -0.2,
                        // so a second drop falls at 0.8.
                        float l_LerpValue = Mathf.InverseLerp(l_CurrentDistance, m_RewardDropDistance, 0.0f);
                        float l_ZPosition = Mathf.Lerp(m_Movement.m_LastZPosition, m_Movement.m_CurrentZPosition, l_LerpValue);

                        Vector3 l_Position = new Vector3(m_PositionHolder.position.x, 0.0f, l_ZPosition);
                        int l_Amount = m_ChainRewardData.m_RewardAmountPerDrop.Random();
                        l_Amount = cGlobalData.ModifyCoinsAmount(l_Amount);
                        Main.RewardManager.SpawnReward(m_ChainRewardData.m_RewardChainRewardType, l_Position, m_ChainRewardData.m_RewardChainCurrencyType, l_Amount, Main.GameManager.m_EconomyData.m_ChainRewardKillTime);

                        l_CurrentDistance += Main.GameManager.m_EconomyData.m_DistancePerChainDrop;
                        m_RewardDropDistance += Main.GameManager.m_EconomyData.m_DistancePerChainDrop;
                        --m_NumRewardsToDrop;
                    }
                    // Once the chain is used up, the next gap is scheduled.
                    if (m_NumRewardsToDrop <= 0)
                    {
                        CalculateTimeUntilChain();
                    }
                }
            }
        }
        else
        {
            m_RewardChainDistance -= l_MoveDelta;
            if (m_RewardChainDistance <= 0.0f)
            {
                CalculateTimeOfChain();
            }
        }
    }

    #endregion

    #region FTUE

    /// <summary>
    /// The count is incremented first, so an easy flag raised by this same call is used at once.
    /// </summary>
    public void SetupHitTheRobber()
	{
        IncrementEasyModeCount();
        if(m_bEasyMode == true)
		{
            m_HitTheRobberMovementSpeed = Main.GameManager.m_DifficultyData.GetEasyModeSpeed();
            m_HitTheRobberDistance = Main.GameManager.m_DifficultyData.GetEasyModeDistance();
            m_HitTheRobberLanes = Main.GameManager.m_DifficultyData.GetDifficultyStage(Main.ObstacleSpawner.GetCurrentDifficultyStage()).m_HitTheRobberLanes;

            m_bEasyMode = false;
        }
        else
		{
            m_HitTheRobberMovementSpeed = Main.GameManager.m_DifficultyData.GetRandSpeed();
            m_HitTheRobberDistance = Main.GameManager.m_DifficultyData.GetRandDist();
            m_HitTheRobberLanes = Main.GameManager.m_DifficultyData.GetDifficultyStage(Main.ObstacleSpawner.GetCurrentDifficultyStage()).m_HitTheRobberLanes;
        }
    }

    /// <summary>
    /// The count is stored across sessions. For example, with a maximum of 3, calls take it to 1,
    /// then 2, then 3; at 3 easy mode is set and the count goes back to 0, so every third setup is
    /// easy.
    /// </summary>
    public void IncrementEasyModeCount()
	{
        if(PlayerPrefs.GetInt(PREFS_EASYMODE_COUNT) < m_MaxRunsForEasyMode)
		{
            PlayerPrefs.SetInt(PREFS_EASYMODE_COUNT, PlayerPrefs.GetInt(PREFS_EASYMODE_COUNT) + 1);

            if(PlayerPrefs.GetInt(PREFS_EASYMODE_COUNT) >= m_MaxRunsForEasyMode)
			{
                m_bEasyMode = true;
                PlayerPrefs.SetInt(PREFS_EASYMODE_COUNT, 0);
            }
        }
	}

    public int GetHitTheRobberDistance()
	{
        return m_HitTheRobberDistance;
	}

    public int GetHitTheRobberMovementSpeed()
	{
        return m_HitTheRobberMovementSpeed;
	}

    public int GetHitTheRobberLanes()
	{
        return m_HitTheRobberLanes;
	}


    #endregion

    #region save and restore

    public bool IsRunning()
    {
        return m_State == eState.RUNNING;
    }

    public bool RobberEscaped()
	{
        return m_bRobberEscaped;
	}
    
    /// <summary>
    /// Each case does that state's setup, and m_State is assigned last, so code run from inside the
    /// cases still sees the old state.
    /// </summary>
    public void SetState(eState state)
    {
        switch (state)
        {
            case eState.INTRO:
                {
                    if (m_Animation != null)
                    {
                        m_Animation.clip = m_RunAnimClip;
                        m_Animation.Play();

                        m_Animation.enabled = false;
                        m_Animation.enabled = true;

                        // Intro running uses the raw modifier rather than GetAnimSpeed.
                        m_Animation[m_RunAnimClip.name].speed = m_AnimSpeedModifier;

                    }

                    m_bRobberEscaped = false;

                    Vector3 l_LocalEuler = m_PositionHolder.localEulerAngles;
                    l_LocalEuler.y = m_RunningRotation;
                    m_PositionHolder.localEulerAngles = l_LocalEuler;

                    m_Movement.ResetJump();
                    m_Movement.ResetMove();
                    
                    m_bFTUEUpdateMovement = true;

                    SetCollidersEnabled(true);
                }
                break;

            case eState.END_GAME:
                {

                    m_Movement.ResetJump();
                    m_Movement.ResetMove();

                    SetCollidersEnabled(true);
                }
                break;

            case eState.HIT_THE_ROBBER:
                {
                    if(m_Animation != null)
					{
                        m_Animation.clip = m_RunAnimClip;
                        m_Animation.Play();

                        m_Animation.enabled = false;
                        m_Animation.enabled = true;

                        m_Animation[m_RunAnimClip.name].speed = GetAnimSpeed();
                    }

                    // Places the robber m_HitTheRobberDistance ahead of the player's controller
                    // along z, centred in its holder.
                    m_MaxLaneWidth = Main.LevelManager.m_LaneWidth * m_HitTheRobberLanes;

                    m_PositionHolder.parent.position = Main.LevelManager.GetPlayer().m_PlayerControllerHolder.position + new Vector3(0f, 0f, m_HitTheRobberDistance);
                    m_PositionHolder.localPosition = Vector3.zero;
                    gameObject.SetActive(true);

                    SetCollidersEnabled(true);

                    m_fnewTime = 0f;

                    // Sets both z values to the new position so that cMovement starts from there.
                    m_Movement.m_LastZPosition = m_PositionHolder.parent.position.z;
                    m_Movement.m_CurrentZPosition = m_PositionHolder.parent.position.z;

                    m_bRobberEscaped = false;
                }
                break;

            case eState.CELEBRATING:
                {
                    // If there are no clips or no Animation, m_Timer is not set and
                    // ProcessCelebration does nothing.
                    if ((m_Animation != null) &&
                        (m_CelebrateAnimClips != null) && (m_CelebrateAnimClips.Length > 0))
                    {
                        int l_Rand = UnityEngine.Random.Range(0, m_CelebrateAnimClips.Length);
                        m_Timer = m_CelebrateAnimClips[l_Rand].length;
                        m_Animation.clip = m_CelebrateAnimClips[l_Rand];
                        m_Animation.Play();

                        m_Animation.enabled = false;
                        m_Animation.enabled = true;
                    }
                    
                    m_Movement.ResetJump();
                    m_Movement.ResetMove();

                    SetCollidersEnabled(false);
                }
                break;

            case eState.RUNNING:
                {
                    if (m_Animation != null)
                    {
                        m_Animation.clip = m_RunAnimClip;
                        m_Animation.Play();

                        m_Animation.enabled = false;
                        m_Animation.enabled = true;

                        m_Animation[m_RunAnimClip.name].speed = GetAnimSpeed();
                    }

                    Vector3 l_LocalEuler = m_PositionHolder.localEulerAngles;
                    l_LocalEuler.y = m_RunningRotation;
                    m_PositionHolder.localEulerAngles = l_LocalEuler;

                    m_Movement.ResetJump();
                    m_Movement.ResetMove();

                    SetCollidersEnabled(true);
                }
                break;

            case eState.FALLING:
                {
                    if (m_Animation != null)
                    {
                        // When the player controller is celebrating, the baton-hit clip is used
                        // and the fall timer is armed for DoUpdate; otherwise the plain fall clip
                        // plays.
                        if(Main.CharacterController.m_State == cCharacterController.eState.CELEBRATING)
						{
                            m_fFallingTimer = m_HitByBatonClip.length;
                            m_Animation.clip = m_HitByBatonClip;
                            m_Animation.Play();
                        }
                        else
						{
                            m_Animation.clip = m_FallAnimClip;
                            m_Animation.Play();

                            m_Animation.enabled = false;
                            m_Animation.enabled = true;
                        }
                    }

                    m_Movement.ResetJump();
                    m_Movement.ResetMove();

                    SetCollidersEnabled(false);
                }
                break;

            case eState.JUMPING:
                {
                    // A jump out of INTRO also moves the player controller into INTRO_ANIM.
                    if (m_PreviousState == eState.INTRO)
                    {
                        Main.CharacterController.SetState(cCharacterController.eState.INTRO_ANIM);
                    }

                    if (m_Animation != null)
                    {
                        m_Animation.clip = m_JumpAnimClip;
                        m_Animation.Play();

                        Main.AudioManager.TryPlaySound(cAudioManager.eSound.ROBBER_JUMP);

                        m_Animation.enabled = false;
                        m_Animation.enabled = true;
                    }

                    m_Movement.ResetJump();
                    m_Movement.ResetMove();

                    SetCollidersEnabled(true);
                }
                break;

            case eState.IDLE:
                {
                    if (m_Animation != null)
                    {
                        // Poses the model at the reset clip's final frame without playing it.
                        m_ResetAnimClip.SampleAnimation(m_Animation.gameObject, m_ResetAnimClip.length);
                    }

                    m_Movement.ResetJump();
                    m_Movement.ResetMove();

                    SetCollidersEnabled(false);
                }
                break;
        }

        m_State = state;
    }
    /// <summary>
    /// Scales the modifier by the ratio of the robber's speed to the character's speed. For
    /// example, 1 × 12 / 10 = 1.2.
    /// </summary>
    public float GetAnimSpeed()
    {
        float l_AnimSpeed = m_AnimSpeedModifier * m_RunningSpeed / Main.GameManager.m_GameData.m_CharacterSpeed;

        return l_AnimSpeed;
    }

    /// <summary>
    /// CELEBRATING, FALLING and IDLE switch colliders off, so triggers stop reaching the robber in
    /// those states.
    /// </summary>
    private void SetCollidersEnabled(bool bValue)
    {
        for (int l_Index = 0, l_Count = m_Colliders.Length; l_Index < l_Count; ++l_Index)
        {
            m_Colliders[l_Index].enabled = bValue;
        }
    }

    /// <summary>
    /// Reads m_State, so DoIntro and Spawn call it after SetState. RUNNING gets a random gap; any
    /// other state gets the fixed intro gap.
    /// </summary>
    private void CalculateTimeUntilChain()
    {
        if (m_State == eState.RUNNING)
        {
            m_RewardChainDistance = Main.GameManager.m_EconomyData.m_DistanceUntilRewardChain.Random();
        }
        else
        {
            m_RewardChainDistance = Main.GameManager.m_EconomyData.m_IntroDistanceUntilRewardChain;
        }
        m_RewardDropDistance = 0.0f;
        m_DroppingRewards = false;
    }

    /// <summary>
    /// Starting the drop distance at 0 already satisfies the ≤ 0 test, so the first drop comes on
    /// the next frame that drops are allowed.
    /// </summary>
    private void CalculateTimeOfChain()
    {
        if (m_State == eState.RUNNING)
        {
            m_ChainRewardData = Main.GameManager.m_EconomyData.PickRandomChainReward();
        }
        else
        {
            m_ChainRewardData = Main.GameManager.m_EconomyData.m_IntroChainRewardData;
        }
        m_NumRewardsToDrop = m_ChainRewardData.m_NumRewardsToDropInChain.Random();
        m_RewardDropDistance = 0.0f;
        m_DroppingRewards = true;
    }

    /// <summary>
    /// For example, a robber distance of 50, an intro time of 3 and a speed of 10 give a starting
    /// distance of 50 − 30 = 20 for cMovement.Restart.
    /// </summary>
    public void DoIntro()
    {
        RandomiseColours();

        
        transform.position = new Vector3(0f, 0f, 0f);

        m_RunningSpeed = Main.GameManager.m_GameData.m_CharacterSpeed;
        float l_DistanceToStart = Main.GameManager.m_GameData.m_RobberDistance - (Main.GameplayScreen.m_IntroTime * m_RunningSpeed);

        m_Movement.Restart(l_DistanceToStart, m_RunningSpeed);

        m_RightBlockColliders.Clear();
        m_LeftBlockColliders.Clear();
        m_JumpBlockColliders.Clear();

        gameObject.SetActive(true);

        SetState(eState.INTRO);

        CalculateTimeUntilChain();
    }

    /// <summary>
    /// Unlike DoIntro, this uses the difficulty's running speed and the full robber distance, and
    /// fills the think timer before thinking starts.
    /// </summary>
    public void Spawn()
    {
        m_RunningSpeed = Main.GameManager.m_DifficultyData.GetDifficultyRunningSpeed();
        m_Movement.Restart(Main.GameManager.m_GameData.m_RobberDistance, m_RunningSpeed);

        m_RightBlockColliders.Clear();
        m_LeftBlockColliders.Clear();
        m_JumpBlockColliders.Clear();

        gameObject.SetActive(true);

        SetState(eState.RUNNING);

        m_ThinkTimer = Main.GameManager.m_GameData.m_ThinkTime;

        CalculateTimeUntilChain();
    }

    /// <summary>
    /// Stores the colours so that the getters below can return them.
    /// </summary>
    void RandomiseColours()
    {
        m_CurrentHairColour = Main.CharacterManager.GetRandomHairColour();
        m_CurrentSkinColour = Main.CharacterManager.GetRandomSkinColour();

        m_CharacterScript.SetSkinColour(m_CurrentSkinColour);
        m_CharacterScript.SetHairColour(m_CurrentHairColour);
    }

    public Color GetCurrentHairColour()
    {
        return m_CurrentHairColour;
    }

    public Color GetCurrentSkinColour()
    {
        return m_CurrentSkinColour;
    }

    /// <summary>
    /// Clears the escape countdown, hides the robber and returns it to IDLE, which turns off its
    /// colliders.
    /// </summary>
    public void Kill()
    {
        m_fEscapedTimer = 0f;
        gameObject.SetActive(false);
        SetState(eState.IDLE);
    }

    public void OnPlayerDeath()
    {
        SetState(eState.CELEBRATING);
    }

    public void PrepareContinue()
    {
        m_Movement.PrepareContinue();
    }

    public void Continue()
    {
        SetState(eState.RUNNING);
    }

    /// <summary>
    /// Resume and Pause only toggle the Animation component; movement state is left unchanged.
    /// </summary>
    public void Resume()
    {
        m_Animation.enabled = true;
    }

    public void Pause()
    {
        m_Animation.enabled = false;
    }

    #endregion

    #region Collider checks

    /// <summary>
    /// Layer tests use 1 &lt;&lt; layer; for example, layer 9 gives bit value 512. The end zone
    /// only raises m_EndGame, which DoUpdate applies. In the minigame, the tag of the robber's own
    /// collider decides between a miss and a hit, and only a hit makes the robber fall.
    /// </summary>
    public void DoOnTriggerEnter(GameObject me, Collider other)
    {
        if (m_State == eState.RUNNING || m_State == eState.JUMPING)
        {
            int l_OtherLayerMask = 1 << other.gameObject.layer;

            // Trigger for the end zone
            if ((m_EndZoneLayerMask.value & l_OtherLayerMask) != 0)
            {
                m_EndGame = true;
            }
        }

        if(m_State == eState.HIT_THE_ROBBER)
		{
            int l_OtherLayerMask = 1 << other.gameObject.layer;
            if ((m_BatonHitLayer.value & l_OtherLayerMask) != 0)
			{
                if(me.tag == "MissedBatonCollider")
				{
                    Main.CharacterController.HitRobber(false);
                }
                else
				{
                    Main.AudioManager.StopSound(cAudioManager.eSound.BATON_THROW);
                    Main.AudioManager.TryPlaySound(cAudioManager.eSound.BATON_HIT);
                    Main.CharacterController.HitRobber(true);

                    SetState(eState.FALLING);
                }
            }
		}
    }

    /// <summary>
    /// Jump obstacles set m_ForceMove only while the robber isn't already moving. Blockers are
    /// sorted into the right, left or jump set by which of the robber's three colliders touched
    /// them.
    /// </summary>
    public void DoOnTriggerStay(GameObject me, Collider other)
    {
        if (m_State == eState.RUNNING || m_State == eState.JUMPING || m_State == eState.INTRO)
        {
            int l_OtherLayerMask = 1 << other.gameObject.layer;
            int l_MyLayerMask = 1 << me.layer;

            if (m_State == eState.RUNNING || m_State == eState.INTRO)
            {
                // Trigger for the obstacles that you can avoid by jumping
                if (m_Movement.IsMoving() == false)
                {
                    if (((m_JumpLayerMask.value & l_OtherLayerMask) != 0) &&
                        ((m_JumpLayer.value & l_MyLayerMask) != 0))
                    {
                        m_ForceMove = true;
                    }
                }
            }

            // Trigger for the things the character cant pass though
            if (((m_BlockLayerMask.value & l_OtherLayerMask) != 0) &&
                ((m_BlockLayer.value & l_MyLayerMask) != 0))
            {
                if ((me == m_RightBlockCollider) &&
                    (m_RightBlockColliders.Contains(other.gameObject) == false))
                {
                    m_RightBlockColliders.Add(other.gameObject);
                }
                if ((me == m_LeftBlockCollider) &&
                    (m_LeftBlockColliders.Contains(other.gameObject) == false))
                {
                    m_LeftBlockColliders.Add(other.gameObject);
                }
                if ((me == m_JumpBlockCollider) &&
                    (m_JumpBlockColliders.Contains(other.gameObject) == false))
                {
                    m_JumpBlockColliders.Add(other.gameObject);
                }
            }
        }
    }

    public void DoOnTriggerExit(GameObject me, Collider other)
    {
    }

    #endregion
}
