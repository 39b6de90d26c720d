/*
 * Moves a runner along a track of lanes ONE to FIVE in three parts. It moves forward along z at a
 * running speed, slides sideways between lanes along an animation curve, and bounces in a loop on
 * separate holder transforms. Process runs whichever parts are enabled for each frame. Lane
 * requests come through ProcessInput or ChangeLane and can be queued, or can turn back a move
 * already under way. Restart sets the speed and a random starting lane and clears the bounce and
 * lane state, and footstep sounds play at each bounce.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

public class cMovement : MonoBehaviour
{
	[HideInInspector]
	public Transform m_Transform;
	[Header("Holder")]
	public Transform m_PositionHolder;
    public Transform m_RotationHolder;
	public Transform m_ScaleHolder;
	public Transform m_JumpHolder;

	[Header("Sideways Movement")]
	public eLane[] m_StartingLanes;
	public AnimationCurve m_LaneChangeAnimCurve;

	[Header("Forward Movement")]
	public AnimationCurve m_JumpCurve;

	[HideInInspector]
	public eLaneDirection m_LastDirection = eLaneDirection.NONE;

	/// <summary>
	/// One more lane step asked for during a move; it starts once the current move ends.
	/// </summary>
	private eLaneDirection m_QueuedDirection = eLaneDirection.NONE;
	/// <summary>
	/// Set while a started move is being undone back toward m_CurrentLane; the timer then counts
	/// down instead of up.
	/// </summary>
	private bool m_ReverseLaneChange = false;
	/// <summary>
	/// X position of m_CurrentLane; every sideways offset is measured from it.
	/// </summary>
	private float m_CurrentXPosition;

	[HideInInspector]
	public eLane m_CurrentLane;

	[HideInInspector]
	public eLane m_TargetLane;
	/// <summary>
	/// Progress of the current lane move, from 0 to 1, used as input to the curve.
	/// </summary>
	private float m_LaneChangeTimer;

	[HideInInspector]
	public float m_CurrentZPosition;
	[HideInInspector]
	public float m_LastZPosition;

	/// <summary>
	/// Sign of the sway, switching between 1 and -1 at each step; it starts at 0, so there is no
	/// sway before the first step.
	/// </summary>
	private float m_RotationOffset;
	/// <summary>
	/// Bounce phase from 0 to 1; each time it passes 1 counts as one footstep.
	/// </summary>
	private float m_JumpTimer;
	private float m_RunningSpeed;
	private bool m_bIsPlayer;

	private void Awake()
	{
		m_Transform = transform;
	}

	public void Process(float fDeltaTime, bool bForwardMovement, bool bSideMovement, bool bJumpMovement)
	{
		// Stored before moving so that GetForwardMovementDelta returns this frame's step.
		m_LastZPosition = m_Transform.localPosition.z;

		if (bForwardMovement)
		{
			ProcessForwardMovement(fDeltaTime);
		}
		if (bSideMovement)
		{
			ProcessSideMovement(fDeltaTime);
		}
		if (bJumpMovement)
		{
			ProcessJumpMovement(fDeltaTime);
		}
	}

	private void ProcessForwardMovement(float fDeltaTime)
	{
		Vector3 localPosition = m_Transform.localPosition;

		m_CurrentZPosition += fDeltaTime * m_RunningSpeed;
		localPosition.z = m_CurrentZPosition;

		m_Transform.localPosition = localPosition;
	}

	private void ProcessSideMovement(float fDeltaTime)
	{
		Vector3 localPosition = m_PositionHolder.localPosition;

		if (m_TargetLane != m_CurrentLane)
		{
			// With a lane change speed of 5 and a 0.02 s frame, the timer gains 0.1 per frame, so
			// a move takes ten frames.
			float fPosDelta = fDeltaTime * Main.GameManager.m_GameData.m_LaneChangeSpeed;
			if (!m_ReverseLaneChange)
			{
				m_LaneChangeTimer = Mathf.Clamp01(m_LaneChangeTimer + fPosDelta);
				if (m_LaneChangeTimer < 1.0f)
				{
					float moveAmount = m_LaneChangeAnimCurve.Evaluate(m_LaneChangeTimer) * Main.LevelManager.m_LaneWidth;
					// The curve value is an offset away from the current lane, on the side where
					// the target lies.
					if (m_TargetLane > m_CurrentLane)
					{
						localPosition.x = m_CurrentXPosition + moveAmount;
					}
					else
					{
						localPosition.x = m_CurrentXPosition - moveAmount;
					}
				}
				else
				{
					// The finished move snaps to the target lane, which then becomes the current
					// lane.
					ChangeLane(m_TargetLane, true);
					localPosition.x = m_CurrentXPosition;
					m_ReverseLaneChange = false;
				}
			}
			else
			{
				// Going back, the timer counts down and the offset shrinks; at 0 the runner snaps
				// back to its current lane, which also sets the target equal to it.
				m_LaneChangeTimer = Mathf.Clamp01(m_LaneChangeTimer - fPosDelta);
				if (m_LaneChangeTimer > 0.0f)
				{
					float moveAmount = m_LaneChangeAnimCurve.Evaluate(m_LaneChangeTimer) * Main.LevelManager.m_LaneWidth;
					if (m_TargetLane > m_CurrentLane)
					{
						localPosition.x = m_CurrentXPosition + moveAmount;
					}
					else
					{
						localPosition.x = m_CurrentXPosition - moveAmount;
					}
				}
				else
				{
					ChangeLane(m_CurrentLane, true);
					localPosition.x = m_CurrentXPosition;
					m_ReverseLaneChange = false;
				}
			}
		}

		// A queued step starts only after the move ends, as a new animated move from the new lane.
		if(m_CurrentLane == m_TargetLane && m_QueuedDirection != eLaneDirection.NONE)
        {
			ChangeLane(m_QueuedDirection, false);
			m_QueuedDirection = eLaneDirection.NONE;
		}
		m_PositionHolder.localPosition = localPosition;
	}

	private void ProcessJumpMovement(float fDeltaTime)
	{
		Vector3 rotationHolderEulerAngles = m_RotationHolder.localEulerAngles;
		Vector3 jumpHolderLocalPosition = m_JumpHolder.localPosition;
		Vector3 scaleHolderLocalScale = m_ScaleHolder.localScale;

		// Bouncing speeds up with running speed: at speed 10 the phase gains 4 per second, which
		// is four steps each second.
		m_JumpTimer += fDeltaTime * m_RunningSpeed * 0.4f;

		if (m_JumpTimer > 1)
		{
			m_RotationOffset = m_RotationOffset > 0 ? -1 : 1;

			if (m_bIsPlayer)
            {
				// A positive sign plays the left foot; ENVIRONMENT_3 uses the soft footstep
				// sounds.
				if(m_RotationOffset > 0f)
                {
					if (Main.EnvironmentManager.GetCurrentEnvironmentData().m_EnvironmentType == eEnvironment.ENVIRONMENT_3)
					{
						Main.AudioManager.TryPlaySound(cAudioManager.eSound.FOOTSTEP_SOFT_LEFT);
					}
					else
					{
						Main.AudioManager.TryPlaySound(cAudioManager.eSound.FOOTSTEP_HARD_LEFT);
					}
				}
				else
                {
					if (Main.EnvironmentManager.GetCurrentEnvironmentData().m_EnvironmentType == eEnvironment.ENVIRONMENT_3)
					{
						Main.AudioManager.TryPlaySound(cAudioManager.eSound.FOOTSTEP_SOFT_RIGHT);
					}
					else
					{
						Main.AudioManager.TryPlaySound(cAudioManager.eSound.FOOTSTEP_HARD_RIGHT);
					}
				}
            }
			else
            {
				// The other runner's footsteps play only in the RUNNING and LOST_THE_ROBBER states.
				if (Main.CharacterController.m_State == cCharacterController.eState.RUNNING || Main.CharacterController.m_State == cCharacterController.eState.LOST_THE_ROBBER)
				{
					if (m_RotationOffset > 0f)
					{
						if (Main.EnvironmentManager.GetCurrentEnvironmentData().m_EnvironmentType == eEnvironment.ENVIRONMENT_3)
						{
							Main.AudioManager.TryPlaySound(cAudioManager.eSound.FOOTSTEP_SOFT_LEFT, null, true, -1, true, 1f, null, true);
						}
						else
						{
							Main.AudioManager.TryPlaySound(cAudioManager.eSound.FOOTSTEP_HARD_LEFT, null, true, -1, true, 1f, null, true);
						}
					}
					else
					{
						if (Main.EnvironmentManager.GetCurrentEnvironmentData().m_EnvironmentType == eEnvironment.ENVIRONMENT_3)
						{
							Main.AudioManager.TryPlaySound(cAudioManager.eSound.FOOTSTEP_SOFT_RIGHT, null, true, -1, true, 1f, null, true);
						}
						else
						{
							Main.AudioManager.TryPlaySound(cAudioManager.eSound.FOOTSTEP_HARD_RIGHT, null, true, -1, true, 1f, null, true);
						}
					}
				}
			}

			// Subtracting instead of resetting to zero carries the overshoot into the next step.
			m_JumpTimer--;
		}

		float jumpValue = m_JumpCurve.Evaluate(m_JumpTimer);

		// The sway is sin(100° + 180° × phase) × 5°, which goes from about 4.9° to about -4.9°.
		// Because the sign switches at the wrap, the angle stays continuous.
		rotationHolderEulerAngles.y = Mathf.Sin(Mathf.Deg2Rad * (100.0f + 180 * m_JumpTimer)) * 5.0f * m_RotationOffset;
		jumpHolderLocalPosition.y = jumpValue;
		// Height stretches by a tenth of the jump height, so a jump of 0.5 gives scale 1.05.
		scaleHolderLocalScale.y = 1.0f + jumpValue * 0.1f;

		m_RotationHolder.localEulerAngles = rotationHolderEulerAngles;
		m_JumpHolder.localPosition = jumpHolderLocalPosition;
		m_ScaleHolder.localScale = scaleHolderLocalScale;
	}

	public void ProcessInput(float fDelta)
	{
		// A positive delta steps right and a negative one steps left; zero is ignored.
		if (fDelta != 0)
		{
			eLaneDirection direction = fDelta > 0 ? eLaneDirection.RIGHT : eLaneDirection.LEFT;
			ChangeLane(direction, false);
		}
	}

	/// <summary>
	/// Turns a direction into the neighbouring lane; nothing happens for NONE, or past the outer
	/// lanes ONE and FIVE for a runner that stands in one, not changing lanes.
	/// </summary>
	public void ChangeLane(eLaneDirection direction, bool instant = false)
	{
		if (direction != eLaneDirection.NONE)
		{
			if (direction == eLaneDirection.RIGHT)
			{
				if (m_CurrentLane < eLane.FIVE || m_TargetLane < eLane.FIVE)
				{
					// The new lane is counted from m_CurrentLane, not from the target.
					ChangeLane(m_CurrentLane + 1, instant);
					m_LastDirection = eLaneDirection.RIGHT;
				}
			}
			else
			{
				if (m_CurrentLane > eLane.ONE || m_TargetLane > eLane.ONE)
				{
					ChangeLane(m_CurrentLane - 1, instant);
					m_LastDirection = eLaneDirection.LEFT;
				}
			}
		}
	}

	public void ChangeLane(eLane lane, bool instant)
	{
		// From rest, this starts a move to lane. During a move, a request toward the same side
		// queues one more step, and a request toward the other side turns the move back. While
		// turning back, any request queues a step toward the original target.
		if (!instant)
		{
			bool bTargetAtRight = m_TargetLane > m_CurrentLane;
			bool bTargetAtLeft = m_TargetLane < m_CurrentLane;
			bool bLaneAtRight = lane > m_CurrentLane;
			bool bLaneAtLeft = lane < m_CurrentLane;
			if (bTargetAtRight && (bLaneAtRight || m_ReverseLaneChange))
			{
				m_QueuedDirection = eLaneDirection.RIGHT;
			}
			else if (bTargetAtLeft && (bLaneAtLeft || m_ReverseLaneChange))
			{
				m_QueuedDirection = eLaneDirection.LEFT;
			}
			else
			{
				if (m_CurrentLane == m_TargetLane)
				{
					m_QueuedDirection = eLaneDirection.NONE;
					m_ReverseLaneChange = false;
					m_LaneChangeTimer = 0f;
					m_TargetLane = lane;
				}
				else
				{
					m_QueuedDirection = eLaneDirection.NONE;
					m_ReverseLaneChange = true;
				}
			}

			// The lane-switch sound plays for every animated request, even one that only queues a
			// step, turns a move back or changes nothing.
			if (m_bIsPlayer)
			{
				Main.AudioManager.TryPlaySound(cAudioManager.eSound.SWITCHING_LANE);
			}
			else
			{
				Main.AudioManager.TryPlaySound(cAudioManager.eSound.ROBBER_SWITCH_LANE);
			}
		}
		else
		{
			// An instant change sets the position and both lanes at once, without changing the
			// timer or the queue.
			m_CurrentXPosition = Main.LevelManager.GetLanePosition(lane);
			m_CurrentLane = lane;

			Vector3 localPosition = m_PositionHolder.localPosition;
			localPosition.x = m_CurrentXPosition;
			m_PositionHolder.localPosition = localPosition;

			m_TargetLane = m_CurrentLane;
		}
	}

	public void SetCurrentZPosition(float fPosition)
	{
		Vector3 localPosition = m_Transform.localPosition;
		localPosition.z = fPosition;

		m_Transform.localPosition = localPosition;
		m_CurrentZPosition = fPosition;
	}

	/// <summary>
	/// Gives the forward distance since Process last stored m_LastZPosition.
	/// </summary>
	public float GetForwardMovementDelta()
	{
		return m_CurrentZPosition - m_LastZPosition;
	}

	public bool IsChangingLane()
	{
		return m_CurrentLane != m_TargetLane || m_ReverseLaneChange;
	}

	public bool IsMoving()
	{
		return !(m_CurrentLane == m_TargetLane);
	}

	/// <summary>
	/// Puts the holders back at rest and sets the phase to 0; the sway sign is not changed.
	/// </summary>
	public void ResetJump()
	{
		Vector3 rotationHolderEulerAngles = m_RotationHolder.localEulerAngles;
		Vector3 jumpHolderLocalPosition = m_JumpHolder.localPosition;
		Vector3 scaleHolderLocalScale = m_ScaleHolder.localScale;

		rotationHolderEulerAngles.y = 0;
		jumpHolderLocalPosition.y = 0;
		scaleHolderLocalScale.y = 1.0f;

		m_RotationHolder.localEulerAngles = rotationHolderEulerAngles;
		m_JumpHolder.localPosition = jumpHolderLocalPosition;
		m_ScaleHolder.localScale = scaleHolderLocalScale;

		m_JumpTimer = 0f;
	}

	/// <summary>
	/// Clears the queued step, the turn-back flag and the timer, but not the lanes.
	/// </summary>
	public void ResetMove()
    {
		m_QueuedDirection = eLaneDirection.NONE;
		m_ReverseLaneChange = false;
		m_LaneChangeTimer = 0f;
	}

	/// <summary>
	/// Snapping to the target lane completes any interrupted move at once, before the bounce and
	/// move state are cleared.
	/// </summary>
	public void PrepareContinue()
    {
		ChangeLane(m_TargetLane, true);
		ResetJump();
		ResetMove();
    }

	/// <summary>
	/// m_StartingLanes must not be empty; the runner's z is set both on the transform and in
	/// m_CurrentZPosition.
	/// </summary>
	public void Restart(float fDistance, float fSpeed)
	{
		Vector3 localPosition = m_Transform.localPosition;
		localPosition.z = fDistance;
		m_Transform.localPosition = localPosition;

		int nRandomLane = UnityEngine.Random.Range(0, m_StartingLanes.Length);
		ChangeLane(m_StartingLanes[nRandomLane], true);

		m_CurrentZPosition = fDistance;
		m_RunningSpeed = fSpeed;

		ResetJump();
		ResetMove();
	}

	/// <summary>
	/// Only the flagged runner uses the player footstep and lane-switch sounds; nothing here clears
	/// the flag.
	/// </summary>
	public void SetAsPlayer()
    {
		m_bIsPlayer = true;
    }
}
