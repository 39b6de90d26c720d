using UnityEngine;
using System.Collections.Generic;
using UnityEngine.EventSystems;
using UnityEngine.UI;

//! Component that will read user input and send it to those that have registered as input receivers (<see cref="IReceiveInput"/>)
public class cInputManager : MonoBehaviour
{
	//! Member storage for press state
	private bool				m_bPressed = false;
	//! Member storage for swipe state
	private bool				m_bSwiped = false;   
	//! Member storage for start swipe position
	private Vector2 			m_StartPosition = Vector2.zero;
	//! Member storage for end swipe position
	private Vector2				m_EndPosition = Vector2.zero;
	//! Member storage for release state
	private bool				m_bWaitingToRelease = false;
	//! Member storage for minimum swipe length
	private float				m_fSwipeMinimumLength = 0.0f;
	//! Store to control which direction qualifies a swipe as a swipe
	public eSwipeDirection		m_SwipeDirection = eSwipeDirection.BOTH;
	//! Reference to the Unity EventSystem reference
	private EventSystem			m_EventSystem = null;
	//! Reference to the Unity InputModule reference
	private StandaloneInputModule m_InputModule = null;

	//! Reference to the IReceiveInput Interface. The input received by this InputManager will be passed to whatever class is referenced here.
	public	IReceiveInput		m_InputReceiver = null;

	//! Input blocker bitmask
	public enum InputBlocker
	{
		//! None active
		None = 0,

		//! Block output from AdFramework
		AdFramework = 0x00000001,

		//! Block output from tutorial
		Tutorial = 0x00000002,

		//! Block output from purchasing
		Purchasing = 0x00000004,

		//! Block output from gameplay
		GameTouchInput = 0x00000100,

		//! Block output from gameplay, but only to start a new frame
		TouchInputNextFrame = 0x00000200,

		/// <summary>
		/// Lies above the low 16 bits, so it blocks the Unity event system but never the touch
		/// processing in Update.
		/// </summary>
		GameEventSystem = 0x00010000
	};

	/// <summary>
	/// Low 16 bits: AdFramework, Tutorial, Purchasing, GameTouchInput and TouchInputNextFrame all
	/// stop ProcessTouchInput.
	/// </summary>
	private const int msc_TouchInputMask = 0xFFFF;
	/// <summary>
	/// Bits 0 to 7 and 16 to 23: AdFramework, Tutorial, Purchasing and GameEventSystem switch off
	/// the event system; the gameplay blockers (bits 8 to 15) stop only the touch processing.
	/// </summary>
	private const int msc_EventSystemMask = 0xFF00FF;

	public enum eSwipeDirection
	{
		HORIZONTAL,
		VERTICAL,
		BOTH,
		NONE
	}

	private int m_InputBlockers = (int)InputBlocker.None;

	private float m_fDebugCooldownTimer = 0.0f;

	//! Called by Unity script call order. Caches the event system and input module and registers this manager.
	void Awake()
	{
		m_EventSystem = GetComponent<EventSystem>();
		m_InputModule = GetComponent<StandaloneInputModule>();

		// The input module then runs only while the event system has focus, instead of being
		// forced on.
		m_InputModule.forceModuleActive = false;

		Main.InputManager = this;
	}

	//! Called by Unity script call order.
	void OnEnable()
	{
		//! Ensure we are sane on entering a screen with no input
		ResetInput();
	}


	private void SetEventSystemEnabled(bool bEnabled)
	{
		m_EventSystem.enabled = bEnabled; // disable the Unity input system 
		m_InputModule.enabled = bEnabled; // (temporarily) disable the input
	}
	
	//! Allows external, non-blocking processes to set blockers
	public void SetInputBlockerActive(InputBlocker blocker, bool active = true)
	{
		if (active)
		{
			// Setting a bit that is already set is harmless, so repeated calls with the same
			// blocker stay idempotent.
			m_InputBlockers = m_InputBlockers | (int)blocker;
		}
		else
		{
			m_InputBlockers = m_InputBlockers & ~(int)blocker;
		}

		// Recomputed from the whole mask, so clearing one blocker leaves the event system off
		// while another masked blocker is still set.
		if ((m_InputBlockers & msc_EventSystemMask) != 0)
		{
			SetEventSystemEnabled(false);
		}
		else
		{
			SetEventSystemEnabled(true);
		}
	}

	//! Allows processes to query blocker status
	public bool IsInputBlockerActive(InputBlocker blocker)
	{		
		return ((m_InputBlockers & (int)blocker) != 0);
	}

	//! Called by external, blocking processes to determine whether or not to bother making any input queries
	public bool IsInputBlocked()
	{
		return m_InputBlockers != (int)InputBlocker.None;
	}

	//! Called by Unity script call order. Is called once per non-physics update as part of the Monobehaviour lifecycle
	void Update()
	{
		// Counts down to zero and then holds at zero, never going negative.
		m_fDebugCooldownTimer = ( m_fDebugCooldownTimer > 0.0f ) ? m_fDebugCooldownTimer - Time.deltaTime : 0.0f;

		// Sub-frame touches are gathered every frame, even while blocked, so no stale history
		// builds up.
		ElneRex.SubFrameInput.Update ();

		if ( ( m_InputBlockers & msc_TouchInputMask ) == 0 && m_InputReceiver != null )
		{
			ProcessTouchInput();
		}

		if ( m_InputBlockers != (int)InputBlocker.None )
		{
			// The ad blocker clears itself once the ad framework goes inactive. Touches still held
			// at that point are cancelled, so a finger lifted off an ad never reaches gameplay as
			// a tap.
			if ( ( m_InputBlockers & (int)InputBlocker.AdFramework ) != 0 && Main.AdFrameworkInterface.IsActive() == false )
			{
				m_InputBlockers &= ~((int)InputBlocker.AdFramework);

				ElneRex.SubFrameInput.CancelAllTouches();
			}
		
			// TouchInputNextFrame lasts exactly one Update. It is cleared only after this frame's
			// touch processing has been skipped.
			m_InputBlockers &= ~((int)InputBlocker.TouchInputNextFrame);

			if ( ( m_InputBlockers & msc_EventSystemMask ) == 0 )
			{
				SetEventSystemEnabled(true);
			}
		}
	}

	//! Returns true if the position passed in is over the UI (has been checked from the <see cref="m_EventSystem"/> raycast. 
	//! Functions on the <see cref="Button.OnClick"/> callback, so ignores touch up on regions of a screen not responding to raycasts ignore (such as where the text sits)
	private	bool IsPositionOverUIObject( Vector2 Position )
	{
		if ( EventSystem.current == null )
		{
			return false;
		}
		
		PointerEventData eventDataCurrentPosition = new PointerEventData( EventSystem.current );
		eventDataCurrentPosition.position = Position;
		
		List<RaycastResult> results = new List<RaycastResult>();
		EventSystem.current.RaycastAll(eventDataCurrentPosition, results);

		for ( int i = 0 ; i < results.Count ; ++i )
		{
			// Only hits under a Button count, so touches on plain images or text still reach
			// gameplay.
			if ( results[ i ].gameObject.GetComponentInParent<Button>() != null )
			{
				return true;
			}
		}

		return false;
	}

	private	bool IsTouchInDeadZone( Vector2 Position )
	{
		// Android has a delay which it uses to detect a real swipe
		// This avoids false swipe detection in corners and edges
		int nYZone = Screen.height / 16; // 6% of total game height
		// Worked example: at 1920x1080 the vertical band is 67 px at top and bottom and the
		// horizontal band is 16 px at each side.
		int nXZone = Screen.width / 64; // 2% of total game width
			
		// Updated to factor in the ad bar safe zone
		if ( Position.y < nYZone || ( Screen.height - Position.y ) <= nYZone )
		{
			return true;
		}
		else if ( Position.x < nXZone || ( Screen.width - Position.x ) <= nXZone )
		{
			return true;
		}
		
		return false;
	}

	private void ProcessTouchInput()
	{
		if ( ElneRex.SubFrameInput.touchCount > 0 )
		{
			// Walks finger 0's sub-frame touch history from index GetBackTouchCount(0) down to 0,
			// so a fast press and release within one frame are both seen.
			for ( int i = ElneRex.SubFrameInput.GetBackTouchCount(0) ; i >= 0 ; --i )
			{
				ElneRex.ConciseTouch Touch = ElneRex.SubFrameInput.GetTouch(0,i);

				if ( m_bPressed )
				{
					m_EndPosition = Touch.position;

					// The press is marked released first. The final position can still raise a
					// swipe before ProcessTapUp runs below.
					if (Touch.phase == TouchPhase.Ended || Touch.phase == TouchPhase.Canceled)
					{
						m_bPressed = false;							
					}

					// IsSwipe returns false once m_bSwiped is set, so each press reports
					// ProcessSwipe at most once.
					if (IsSwipe ())
					{
						m_bSwiped = true;

						m_InputReceiver.ProcessSwipe(m_StartPosition, m_EndPosition );
					}

					if ( !m_bPressed )
					{
						cFTUEStageData stageData = Main.FTUEManager.GetCurrentStageData();
						
						if  ( stageData != null && 
						      stageData.m_InputProgressStage && 
							m_bWaitingToRelease
							)
						{
							// The FTUE stage advances only on release, and only when
							// SetWaitingToRelease(true) was set beforehand.
							Main.FTUEManager.ProgressCurrentStage();
							m_bWaitingToRelease = false;
						}

						// Tap up is always sent on release, even after a swipe. Receivers must
						// check HasSwiped themselves if they need to tell the two apart.
						m_InputReceiver.ProcessTapUp( m_StartPosition, m_EndPosition );
						m_bSwiped = false;
					}
				}
				else if ( Touch.phase == TouchPhase.Began )
				{
					if ( !IsPositionOverUIObject(Touch.position) &&
					     !IsTouchInDeadZone(Touch.position)
					   )
					{					
						m_EndPosition = Touch.position;
						m_StartPosition = Touch.position;

						m_bPressed = true;
						m_InputReceiver.ProcessTapDown( m_StartPosition );
					}
				}
				else
				{
					// A touch that is neither a held press nor a new Began clears all state. This
					// covers presses that started on UI or in the dead zone.
					ResetInput();
				}
			}
		}
	}

	//! Detects if a swipe has been performed, based on the <see cref="m_SwipeDirection"/> and <see cref="m_fSwipeMinimumLength"/> values
	private bool IsSwipe()
	{
		if(!m_bSwiped)
		{   
			switch (m_SwipeDirection)
			{
				case eSwipeDirection.HORIZONTAL:
				{
					float fDeltaX = Mathf.Abs (m_EndPosition.x - m_StartPosition.x);
					return (fDeltaX >= m_fSwipeMinimumLength);
				}
				
				case eSwipeDirection.VERTICAL:
				{
					float fDeltaY = Mathf.Abs (m_EndPosition.y - m_StartPosition.y);
					return (fDeltaY >= m_fSwipeMinimumLength);
				}
				
				case eSwipeDirection.BOTH:
				{
					float fDeltaMagnitude = (m_EndPosition - m_StartPosition).magnitude;
					return (fDeltaMagnitude >= m_fSwipeMinimumLength);
				}
			}
		} 

		// With direction NONE, or once a swipe is already reported, this always returns false.
		return false;
    }

	//! Quick wrapper to force an input reset
	public void	ResetAllInput()
	{
		// Toggling the module and event system off and on drops any pointer state Unity still
		// holds.
		m_InputModule.enabled = false;
		m_EventSystem.enabled = false;
		m_InputModule.enabled = true;
		m_EventSystem.enabled = true;
		ResetInput();
	}
	//! Forces the stored state to a known value for all relavent members
	public void	ResetInput()
	{
		m_bPressed = false;
		m_bSwiped = false;

		m_StartPosition = Vector3.zero;
		m_EndPosition = m_StartPosition;
	}

	//! Has a touch been pressed?
	public	bool	IsPressed()
	{
		return m_bPressed;
	}
	//! Has a swipe occurred?
	public	bool	HasSwiped()
	{
		return m_bSwiped;
	}

	//! Allows the cFTUEManager to set the state to know if an object is waiting to be released
	public void		SetWaitingToRelease(bool state)
	{
		m_bWaitingToRelease = state;
	}

	#region Depreciated methods

	//! Unused method from Tilt
	public bool IsPressed(ref Vector2 position, bool bTouchBegan)
	{	
		if ((m_InputBlockers & msc_TouchInputMask) == 0 && Input.touchCount > 0)
		{
			Touch touch = Input.GetTouch(0);

			if ((bTouchBegan && touch.phase == TouchPhase.Began)
				||
			    (!bTouchBegan && touch.phase == TouchPhase.Ended))
			{
				position.x = touch.position.x;
				position.y = touch.position.y;

				return true;
			}
		}

		return false;
	}

	#endregion

	//! Method allowing the global release of input control
	public void		RegisterInputReceiver( IReceiveInput receiver, bool bReceive )
	{
		if ( bReceive )
		{
			m_InputReceiver = receiver;
			m_fSwipeMinimumLength = m_InputReceiver.GetMinimumSwipeLength();
			// The minimum length scales with screen density. Example: a receiver value of 15 on a
			// 424 DPI screen becomes 30 px.
			m_fSwipeMinimumLength *= ElneRex.EffectiveDPI.Value / 212.0f;	// Is 212.0f because cInputManager.m_fSwipeMinimumLength used to be hardcoded to 15.0f and this worked on most devices, and 212 DPI arbitrarily represents a 'small' handheld device
		}
		else if ( m_InputReceiver == receiver )
		{
			m_InputReceiver = null;
		}
	}
}
