/*
 * Controls the pooled segment that ends a level. It registers itself with its pooled obstacle and
 * with the level manager on wake. On spawn, its animation is set back to the first frame and
 * stopped. On level end, a blocker moves in line with the player's target lane and the animation
 * plays at a speed scaled to how fast the runner is going. The two public sound methods play the
 * configured skid and leave sounds.
 */
using UnityEngine;
using UnityEngine.UI;

public class cEndSegment : MonoBehaviour, IPooledObstacleListener
{
	public Transform m_BlockerHolder;
	public Animation m_LevelEndAnimation;
	public float m_PositionOffset;
	public float m_AnimSpeedModifier;

	public cAudioManager.eSound m_VehicleSkidSound = cAudioManager.eSound.VEHICLE_SKID_CAR;
	public cAudioManager.eSound m_VehicleLeaveSound = cAudioManager.eSound.VEHICLE_LEAVE_CAR;

	private void Awake()
	{
		cPooledObstacle pooledObstacle = GetComponent<cPooledObstacle>();
		pooledObstacle.RegisterListener(this);

		Main.LevelManager.m_EndSegment = this;
	}

	public void Spawn(Vector3 localPosition)
	{
		m_LevelEndAnimation.clip.SampleAnimation(m_LevelEndAnimation.gameObject, 0);
		m_LevelEndAnimation.Stop();
	}

	public void DoUpdate(float fDeltaTime)
	{

	}

	public void Kill()
	{

	}

	public void OnPlayerDeath()
	{
	}

	public void OnLevelEnd()
	{
		eLane targetLane = Main.CharacterController.m_Movement.m_TargetLane;
		// The lane whose value is 2 gives offset 0, and each lane further away moves the blocker
		// by one lane width in that direction.
		int indexOffset = (int)targetLane - 2;
		float laneOffset = Main.LevelManager.m_LaneWidth * indexOffset;

		Vector3 blockerPosition = m_BlockerHolder.localPosition;
		blockerPosition.x = laneOffset + m_PositionOffset;
		m_BlockerHolder.localPosition = blockerPosition;

		// Compares the current running speed with the base character speed, so modifier 1, running
		// speed 15 and base speed 10 give an animation speed of 1.5.
		float animSpeed = m_AnimSpeedModifier * Main.CharacterController.GetRunningSpeed() / Main.GameManager.m_GameData.m_CharacterSpeed;

		m_LevelEndAnimation.Play();
		m_LevelEndAnimation.enabled = false;
		m_LevelEndAnimation.enabled = true;
		m_LevelEndAnimation[m_LevelEndAnimation.clip.name].speed = animSpeed;
	}

	public void Continue()
	{

    }

	public void Resume()
	{

    }

	public void Pause()
	{

    }

	public void PlayVehicleSkidSound()
	{
		Main.AudioManager.TryPlaySound(m_VehicleSkidSound);
	}

	public void PlayVehicleLeaveSound()
	{
		Main.AudioManager.TryPlaySound(m_VehicleLeaveSound);
	}
}
