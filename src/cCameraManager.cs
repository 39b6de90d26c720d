/*
 * Moves an orthographic camera between preset poses, one per eState. Awake indexes the inspector
 * states by their array position, and Start works out a tall-screen size before snapping to INTRO.
 * SetState either snaps straight to a pose through SetStateInstant or starts a timer that Update
 * uses to blend rotation, position and orthographic size along three curves. The component
 * disables itself when idle, so Update runs only during a blend or the HIT_THE_ROBBER_START hold,
 * which then moves on to PLAY. FollowTarget and ClearTarget reparent the manager's own transform,
 * while blends move the child camera's local transform, so the two combine.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class cCameraManager : MonoBehaviour 
{
	[HideInInspector]
	public Transform m_MainCameraTransform = null;
	[HideInInspector]
	public Camera m_MainCamera = null;
	
	[Header("States")]
	public cCameraState[] m_AllCameraStates = null;

	[Header("Transitions")]
	public AnimationCurve m_RotationCurve = null;
	public AnimationCurve m_PositionCurve = null;
	public AnimationCurve m_SizeCurve = null;
	public float m_TransitionTime = 0.0f;

	public enum eState
	{
		NOT_SET = -1,

		INTRO,
		PLAY,
		JAIL,
		HIT_THE_ROBBER_START,
		HIT_THE_ROBBER_CAUGHT,

		COUNT
	}

    /// <summary>
    /// A state's pose comes from its transform's local rotation and position. Its orthographic size
    /// is a base size (m_HackSize or m_OriginalSize, chosen by m_UseHackSize) times m_SizeModifier,
    /// so a modifier left at 0 gives size 0.
    /// </summary>
    [Serializable]
    public class cCameraState
    {
        public Transform m_Transform = null;
        public float m_SizeModifier = 0.0f;
        public bool m_UseHackSize = false;
        [HideInInspector]
        public eState m_State = eState.NOT_SET;
    }

	private eState m_State = eState.NOT_SET;

	private Transform m_Transform = null;

	private float m_OriginalSize = 1.0f;
	private float m_HackSize = 0.0f;

	private Dictionary<int, cCameraState> m_CameraStates = null;

	private cCameraState m_CurrentState = null;
	private cCameraState m_NextState = null;

	/// <summary>
	/// Seconds left in the current blend; Update treats any value above zero as a blend in
	/// progress.
	/// </summary>
	private float m_Timer = 0.0f;

    public float m_fHitTheRobberTransitionTimer = 2.0f;
    private float m_fHitTheRobberTimer;
    private bool m_bIntroHitTheRobber = false;
    private bool m_bWaitingToTransToHitTheRobber = false;

#region MonoBehaviour Functions
    /// <summary>
    /// Each state is keyed by its place in the inspector array, which follows the enum's order (as
    /// SetCameraStatePosition also assumes); the hidden m_State is set from it.
    /// </summary>
    private void Awake()
    {
        int num = m_AllCameraStates.Length;
        m_CameraStates = new Dictionary<int, cCameraState>( num );
        for( int i = 0; i < num; ++i )
        {
            m_AllCameraStates[ i ].m_State = (eState)i;
            m_CameraStates.Add( (int)m_AllCameraStates[ i ].m_State, m_AllCameraStates[ i ] );
        }

		m_MainCamera = GetComponentInChildren<Camera>();
		m_MainCameraTransform = m_MainCamera.transform;

		m_Transform = transform;

        m_bIntroHitTheRobber = false;

        Main.CameraManager = this;
    }

	void Start()
	{
		// landscape aspect 2.1653333333333333333333333333333
		// landscape aspect 1.7777777777777777777777777777778

        float height = Main.QualityManager.m_NativeResolution.height;
        float width = Main.QualityManager.m_NativeResolution.width;
        // Height over width, so a portrait screen twice as tall as it is wide gives 2.0.
        float aspect = height / width;

        float minAspect = 2.1653333f;
        float maxAspect = 1.7777778f;

        m_OriginalSize = m_MainCamera.orthographicSize;

        if ( height > ( width * 2.0f ) )
        {
            // Interpolates linearly on aspect: at the value named maxAspect the result is the
            // current orthographic size, and at minAspect it reaches 12.05. With size 10 and
            // aspect 2.1653, 10 + 0.3875 * 2.05 / 0.3875 = 12.05. Only reached when aspect exceeds
            // 2.
            m_HackSize = m_MainCamera.orthographicSize + ( ( aspect - maxAspect ) * ( 12.05f - m_MainCamera.orthographicSize ) / ( minAspect - maxAspect ) );
        }
        else
        {
            m_HackSize = m_OriginalSize;
        }

		// Set the scene to whatever state the camera is set to be in initially.
		SetState( eState.INTRO, true );

		// Stays disabled until SetState starts a blend or the hit-the-robber hold, so Update does
		// no work while idle.
		base.enabled = false;
	}
#endregion

	/// <summary>
	/// Indexes the inspector array directly by enum value, with no check like SetState's, and sets
	/// the state's world position while blends read its local position.
	/// </summary>
	public void SetCameraStatePosition( eState state, Vector3 pos )
	{
		m_AllCameraStates[ (int)state ].m_Transform.position = pos;
	}
	
	public eState GetState()
	{
		return m_State;
	}

#region Update
    void Update() 
    {
        m_Timer -= Time.deltaTime;

        if( m_Timer > 0.0f )
        {
            float startSize = ( ( m_CurrentState.m_UseHackSize == true) ? m_HackSize : m_OriginalSize );
            float endSize = ( ( m_NextState.m_UseHackSize == true) ? m_HackSize : m_OriginalSize );

            // t rises from 0 to 1 as the timer runs down: with m_TransitionTime 0.5 and 0.2 left,
            // t = 0.6. Each curve then remaps t on its own.
            float t = 1.0f - Mathf.Clamp01( m_Timer / m_TransitionTime );

            float rotT = m_RotationCurve.Evaluate( t );
            float posT = m_PositionCurve.Evaluate( t );
            float sizeT = m_SizeCurve.Evaluate( t );

            Quaternion newRotation = Quaternion.Slerp( m_CurrentState.m_Transform.localRotation, m_NextState.m_Transform.localRotation, rotT );
            Vector3 newPosition = Vector3.Lerp( m_CurrentState.m_Transform.localPosition, m_NextState.m_Transform.localPosition, posT );
            float newSize = Mathf.Lerp( startSize * m_CurrentState.m_SizeModifier, endSize * m_NextState.m_SizeModifier, sizeT );

            m_MainCameraTransform.localRotation = newRotation;
            m_MainCameraTransform.localPosition = newPosition;
            m_MainCamera.orthographicSize = newSize;
        }
        else
        {
            // Reaching zero snaps exactly onto the target pose, which covers any overshoot from
            // the last frame's deltaTime.
            SetStateInstant();
        }

        // Hold for HIT_THE_ROBBER_START: after m_fHitTheRobberTransitionTimer seconds it blends on
        // to PLAY.
        if( m_bIntroHitTheRobber )
        {
            if( m_fHitTheRobberTimer > 0f )
            {
                m_fHitTheRobberTimer -= Time.deltaTime;
            }
            else
            {
                m_bIntroHitTheRobber = false;
                SetState( eState.PLAY, false );

                // Start the looped animations after intro.
                if( Main.FTUEManager.HasFTUEBeenDone( cFTUEManager.eFTUEType.FIND_THE_ROBBER ) == true )
                {
                    Main.FindTheRobberScreen.StartAnimations();
                }
            }
        }
    }
#endregion

	public void SetState( eState state, bool instant = false )
	{
		// A repeat of the current state is ignored unless instant, in which case the camera snaps
		// to it again.
		if( ( m_State == state ) && ( instant == false ) )
		{
			return;
		}

		// A state with no entry, as when the inspector array is shorter than the enum, is silently
		// ignored.
		if( m_CameraStates.ContainsKey( (int)state ) == false )
		{
			return;
		}

		// If a blend is still running, its target becomes the new start pose, so the next blend
		// begins from that target and not from the camera's present pose.
		if( m_CurrentState != m_NextState )
		{
			m_CurrentState = m_NextState;
		}

        // Any new state cancels a pending hold; only HIT_THE_ROBBER_START arms one, and it also
        // keeps the component enabled.
        m_bIntroHitTheRobber = false;
        if( state == eState.HIT_THE_ROBBER_START )
        {
            m_fHitTheRobberTimer = m_fHitTheRobberTransitionTimer;
            m_bIntroHitTheRobber = true;
            base.enabled = true;
        }

		m_NextState = m_CameraStates[ (int)state ];

		// The first call always snaps, because m_CurrentState is still null and there is no pose
		// to blend from.
		if( ( m_State != eState.NOT_SET ) && ( instant == false ) )
		{
			m_Timer = m_TransitionTime;
			base.enabled = true;
		}
		else
		{
			SetStateInstant();
		}

		// Assigned last, so the checks above compare against the previous state.
		m_State = state;
	}

	void SetStateInstant()
	{
        float nextSize = ( ( m_NextState.m_UseHackSize == true ) ? m_HackSize : m_OriginalSize );
		Quaternion newRotation = m_NextState.m_Transform.localRotation;
		Vector3 newPosition = m_NextState.m_Transform.localPosition;
		float newSize = nextSize * m_NextState.m_SizeModifier;
		
		m_MainCameraTransform.localRotation = newRotation;
		m_MainCameraTransform.localPosition = newPosition;
		m_MainCamera.orthographicSize = newSize;
		
		m_CurrentState = m_NextState;
		
		m_Timer = 0.0f;
		// While the hold is armed, Update has to keep running to count it down.
		if( m_bIntroHitTheRobber == false )
        {
            base.enabled = false;
        }
	}

    // Call this to make the camera treat the transform passed in as the ground. Used for first person stuff like walls and the jail. Call clear when done.
    public void FollowTarget( Transform target, bool reset )
    {
        if( reset == true )
        {
            if( m_Transform.parent != target )
            {
                // Local rotation, position and scale are all set right after this. The rig ends up
                // at the negated last lane x in the target's space.
                m_Transform.SetParent( target, Main.LevelSpawner.m_bInfiniteLevel );
            }

            m_Transform.localEulerAngles = new Vector3( 0, 0, 0 );
            m_Transform.localPosition = new Vector3( -Main.CharacterController.m_LastLaneXPos, 0, 0 );
            m_Transform.localScale = new Vector3( 1, 1, 1 );
        }
        else if( m_Transform.parent != target )
        {
            // Without reset, the rig keeps its world pose, so the change of parent causes no
            // visible jump.
            m_Transform.SetParent( target, true );
        }
    }

    public void ClearTarget( bool reset )
    {
        if( reset == true )
        {
            if( m_Transform.parent != null )
            {
                // Back at the scene root, the reset puts the rig at the world origin with no
                // rotation and unit scale.
                m_Transform.SetParent( null, false );
            }

            m_Transform.localEulerAngles = new Vector3( 0, 0, 0 );
            m_Transform.localPosition = new Vector3( 0, 0, 0 );
            m_Transform.localScale = new Vector3( 1, 1, 1 );
        }
        else if( m_Transform.parent != null )
        {
            m_Transform.SetParent( null, true );
        }
    }
}
