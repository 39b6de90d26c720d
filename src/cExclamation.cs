/*
 * Removes a pooled object a fixed time after it spawns. Spawning sets the timer to the kill time
 * and enables the component. Each update subtracts the frame time, and once the timer drops below
 * zero the pooled obstacle is killed. The component's own Kill disables it again, and it also
 * starts disabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class cExclamation : MonoBehaviour, IPooledObstacleListener
{
	[Header("Timer")]
	public float m_KillTime;

	private cPooledObstacle m_PooledObstacle;
	private float m_fTimer;

    private void Awake()
    {
		m_PooledObstacle = GetComponent<cPooledObstacle>();
		m_PooledObstacle.RegisterListener(this);
		enabled = false;
	}

	public void DoUpdate(float fDeltaTime)
	{
		m_fTimer -= fDeltaTime;
		if (m_fTimer < 0)
		{
			m_PooledObstacle.Kill();
		}
	}

	public void Spawn(Vector3 localPosition)
	{
		m_fTimer = m_KillTime;
		enabled = true;
	}

	public void Kill()
	{
		enabled = false;
	}

	public void OnPlayerDeath()
	{

	}

	public void OnLevelEnd()
	{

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
}
