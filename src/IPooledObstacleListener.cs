using UnityEngine;

/// <summary>
/// Receives the lifecycle and per-frame calls that a cPooledObstacle passes on to the script on
/// its object.
/// </summary>
public interface IPooledObstacleListener
{
	void Spawn(Vector3 localPosition);
	void DoUpdate(float fDeltaTime);
	void Kill();
	void OnPlayerDeath();
	void OnLevelEnd();
	void Continue();
	void Resume();
	void Pause();
}
