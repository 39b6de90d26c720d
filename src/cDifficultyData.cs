/*
 * Defines a difficulty asset in which each difficulty level is a list of stage indices into a
 * shared pool of cDifficultyStage settings. The private m_CurrentDifficulty picks the active list.
 * Stage lookups take the stage number that the obstacle spawner reports. Running speed and run
 * distance grow linearly with the level.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
[CreateAssetMenu(fileName = "DifficultyData", menuName = "Scriptable Objects/Difficulty Data")]
public class cDifficultyData : ScriptableObject, IRemoteAsset
{
	[System.Serializable]
	public class cDifficulty
	{
		public int[] m_Stages;

	}

	[HideInInspector]
	public List<cDifficulty> m_Difficulties;

	[Header(" - Base Difficulties - ")]
	public cDifficultyStage[] m_DifficultyStages;

	/// <summary>
	/// Private and not marked for serialization, so Unity does not save it with the asset; every
	/// lookup below reads it.
	/// </summary>
	private int m_CurrentDifficulty = 0;

	[Header(" - Robber Easy Mode Settings - ")]
    public int m_EasyModeSpeed = 5;
	public int m_EasyModeDistance = 7;

	/// <summary>
	/// Past the end of the current level's list the stage number wraps: with 4 stages, stage 6
	/// becomes 6 % 4 = 2, and the index stored there selects the entry in m_DifficultyStages.
	/// Negative input is not wrapped.
	/// </summary>
	public cDifficultyStage GetDifficultyStage( int nDifficultyStage )
	{
		int nNumStagesInRound = m_Difficulties [m_CurrentDifficulty].m_Stages.Length;
		if (nDifficultyStage >= nNumStagesInRound) {
			nDifficultyStage = nDifficultyStage % nNumStagesInRound;
		}

		int nDifficultyRound = m_Difficulties [m_CurrentDifficulty].m_Stages[nDifficultyStage];
		return m_DifficultyStages [nDifficultyRound];
	}

	public int GetEasyModeSpeed()
	{
		return m_EasyModeSpeed;
	}

	public int GetEasyModeDistance()
	{
		return m_EasyModeDistance;
	}

	public int GetRandSpeed()
	{
		// The integer Random.Range excludes its upper bound, so y itself is never returned, and
		// both casts drop any fraction.
		int speed1 = (int) GetDifficultyStage (Main.ObstacleSpawner.GetCurrentDifficultyStage ()).m_HitTheRobberMovementSpeed.x;
		int speed2 = (int) GetDifficultyStage (Main.ObstacleSpawner.GetCurrentDifficultyStage ()).m_HitTheRobberMovementSpeed.y;

		return Random.Range ( speed1, speed2 );
    }

	public int GetRandDist()
	{
		int dist1 = (int) GetDifficultyStage (Main.ObstacleSpawner.GetCurrentDifficultyStage ()).m_HitTheRobberDistance.x;
		int dist2 = (int) GetDifficultyStage (Main.ObstacleSpawner.GetCurrentDifficultyStage ()).m_HitTheRobberDistance.y;

		return Random.Range ( dist1, dist2 );
    }

	public float GetDifficultyRunningSpeed()
	{
		// With base speed 10, increase 2 and level 3 the result is 10 + 6 = 16.
		float increaseSpeed = Main.GameManager.m_GameData.m_IncreaseSpeedBy * m_CurrentDifficulty;
		return Main.GameManager.m_GameData.m_CharacterSpeed + increaseSpeed;
	}

    public float GetDifficultyDistance()
    {
        // Level 0 gives the base distance, and each level adds one more base distance, so level 2
        // gives three times the base.
        float increaseDistance = Main.GameManager.m_GameData.m_DistanceToRun * m_CurrentDifficulty;
        return Main.GameManager.m_GameData.m_DistanceToRun + increaseDistance;
    }

    public void IncreaseCurrentDifficulty()
	{
		// Clamped so the level never passes the last entry of m_Difficulties.
		m_CurrentDifficulty = Mathf.Min (m_CurrentDifficulty + 1, m_Difficulties.Count - 1);
	}

	/// <summary>
	/// Stored as given; GetDifficultyStage indexes m_Difficulties with it, so it must lie within
	/// that list.
	/// </summary>
	public void SetCurrentDifficulty(int difficulty)
	{
		m_CurrentDifficulty = difficulty;
	}

	public int GetCurrentDifficulty()
	{
		return m_CurrentDifficulty;
	}

	public void ResetCurrentDifficulty()
	{
		m_CurrentDifficulty = 0;
	}
};

/// <summary>
/// Each Vector2 holds a min in x and a max in y, read by GetRandSpeed and GetRandDist.
/// </summary>
[System.Serializable]
public class cDifficultyStage
{
    public Vector2 m_HitTheRobberDistance;
    public Vector2 m_HitTheRobberMovementSpeed;
    [Range(1f, 5f)]
    public float m_ObstaclesPerRow = 1f;
    public int m_NumHenchmen = 5;
    public int m_NumOfficers = 3;
    public int m_HitTheRobberLanes = 5;
}
