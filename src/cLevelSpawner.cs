/*
 * Streams pooled track segments along z so that a fixed window of segments stays around the
 * runner. StartGame lays out the first window. DoUpdate follows this object's z movement, and each
 * time one segment length is covered it kills the oldest segment and spawns a new one at the
 * front. Every m_ProgressSegmentEvery spawns a progress segment is used. Once the character is
 * within 45 units of its maximum distance, an end segment is spawned and spawning stops unless the
 * level is infinite.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class cLevelSpawner : MonoBehaviour
{
	[HideInInspector]
	public Transform m_Transform;

	[HideInInspector]
	public int m_SegmentNumber;

	public int m_StartingSegmentsEitherSide;
	public int m_ProgressSegmentEvery;
	public float m_SegmentLength;

	private cObstaclePool[] m_ProgressSegments;
	private cObstaclePool[] m_LevelSegments;
	private cObstaclePool[] m_LevelEnds;
	/// <summary>
	/// Live segments, oldest first; the front of the queue is the next one removed.
	/// </summary>
	private Queue<cPooledObstacle> m_CurrentSegments;
	private cPooledObstacle m_EndSegment;

	/// <summary>
	/// Distance covered since the last replacement; one segment is replaced each time this reaches
	/// a segment length.
	/// </summary>
	private float m_SegmentDistanceDelta;
	private Vector3 m_CurrentPosition;

	/// <summary>
	/// Counts spawns since the last progress segment; a progress segment is chosen when it equals
	/// m_ProgressSegmentEvery.
	/// </summary>
	private int m_ProgressSegment;

	public bool m_bInfiniteLevel;

	public bool m_bWaitingToMoveHitTheRobberCamera;
	private int m_nSegmentsSpawnedCounter;

	private bool m_EndSegmentSpawned;
	private float m_LastTrackedDistance;

	private cCharacterController m_CharacterController;

	private float fCurrentTrackedPosition;
	private float fDelta;

	private void Awake()
    {
		int nSegmentsCountToSpawn = m_StartingSegmentsEitherSide * 2 + 1;
		m_CurrentSegments = new Queue<cPooledObstacle>(nSegmentsCountToSpawn);

		InitSegments();

		m_CharacterController = GetComponent<cCharacterController>();

		m_Transform = transform;

		Main.LevelSpawner = this;
		m_bInfiniteLevel = false;
		m_nSegmentsSpawnedCounter = 0;
	}

	/// <summary>
	/// Empties the pools of the previous environment, then takes the current environment's pools
	/// and initialises them under this transform. On the first call the arrays are null, so it only
	/// initialises.
	/// </summary>
	public void InitSegments()
    {
		int nSegments = 0;

		if (m_ProgressSegments != null)
        {
			nSegments = m_ProgressSegments.Length;
			for (int i = 0; i < nSegments; i++)
            {
				m_ProgressSegments[i].EmptyPool();
            }
        }
		if (m_LevelSegments != null)
        {
			nSegments = m_LevelSegments.Length;
			for (int i = 0; i < nSegments; i++)
            {
				m_LevelSegments[i].EmptyPool();
            }
        }
		if (m_LevelEnds != null)
        {
			nSegments = m_LevelEnds.Length;
			for (int i = 0; i < nSegments; i++)
            {
				m_LevelEnds[i].EmptyPool();
            }
        }

		cEnvironmentData envData = Main.EnvironmentManager.GetCurrentEnvironmentData();
        m_ProgressSegments = envData.m_ProgressSegments;
        m_LevelSegments = envData.m_LevelSegments;
        m_LevelEnds = envData.m_LevelEnds;

        nSegments = m_ProgressSegments.Length;
        for (int i = 0; i < nSegments; i++)
        {
            m_ProgressSegments[i].Init(transform);
        }

        nSegments = m_LevelSegments.Length;
        for (int i = 0; i < nSegments; i++)
        {
            m_LevelSegments[i].Init(transform);
        }

        nSegments = m_LevelEnds.Length;
        for (int i = 0; i < nSegments; i++)
        {
            m_LevelEnds[i].Init(transform);
        }
    }

    public void DoUpdate(float fDeltaTime)
	{
		// Once an end segment exists, no more segments spawn unless the level is infinite.
		if(!m_EndSegmentSpawned || m_bInfiniteLevel)
        {
			fCurrentTrackedPosition = m_Transform.localPosition.z;
			fDelta = fCurrentTrackedPosition - m_LastTrackedDistance;
			m_SegmentDistanceDelta += fDelta;

			// At most one segment is replaced per update; the leftover distance is kept by
			// subtracting one length below.
			if (m_SegmentDistanceDelta >= m_SegmentLength)
			{
				cPooledObstacle segment = m_CurrentSegments.Dequeue();
				segment.Kill();

				// Inside the last 45 units before the maximum distance, an end segment replaces
				// the normal spawn.
				float distanceFromTarget = (m_CharacterController.m_MaxDistance - 45f);
				if (m_CharacterController.m_Movement.m_CurrentZPosition < distanceFromTarget || m_bInfiniteLevel)
				{
					if (m_ProgressSegmentEvery == m_ProgressSegment)
					{
						SpawnRandomFromPool(ref m_ProgressSegments);
						m_ProgressSegment = 1;
					}
					else
					{
						if (m_bWaitingToMoveHitTheRobberCamera)
						{
							m_nSegmentsSpawnedCounter++;

							// The hit-the-robber camera switch waits until three more normal
							// segments have spawned after the flag was set.
							if(m_nSegmentsSpawnedCounter >= 3)
                            {
								Main.CameraManager.SetState(cCameraManager.eState.HIT_THE_ROBBER_START, true);
								Main.CameraManager.FollowTarget(Main.LevelManager.GetPlayer().m_CharacterHolder.parent, true);
								m_bWaitingToMoveHitTheRobberCamera = false;
                            }
                        }

						SpawnRandomFromPool(ref m_LevelSegments);
					}
				}
				else
				{
					m_EndSegment = SpawnRandomFromPool(ref m_LevelEnds);
					m_EndSegmentSpawned = true;
				}
				m_SegmentDistanceDelta -= m_SegmentLength;
			}

			m_LastTrackedDistance = fCurrentTrackedPosition;
		}
	}

	public void SetInfiniteWorld(bool state = true)
    {
		m_bInfiniteLevel = state;
		if(state)
        {
			m_nSegmentsSpawnedCounter = 0;
		}
    }

	/// <summary>
	/// Picks a random pool, spawns a free obstacle from it at the front position and queues it,
	/// then moves the front forward one length. The progress counter also goes up for progress
	/// segments, and callers then reset it to 1.
	/// </summary>
	public cPooledObstacle SpawnRandomFromPool(ref cObstaclePool[] pool)
	{
		int nRandom = UnityEngine.Random.Range(0, pool.Length);
		cPooledObstacle segment = pool[nRandom].GetFreeObstacle();
		segment.Spawn(m_CurrentPosition);
		m_CurrentSegments.Enqueue(segment);
		m_CurrentPosition.z += m_SegmentLength;
		m_ProgressSegment++;
		m_SegmentNumber++;

		return segment;
	}

	public void ResetToOrigin()
    {
		// Shifts every live segment back by the world-reset distance; the next spawn then goes one
		// length past the newest segment, so at least one segment must be live.
		for(int i = 0; i < m_CurrentSegments.Count; ++i)
        {
			m_CurrentSegments.ToArray()[i].transform.position -= new Vector3(0, 0, Main.LevelManager.GetDistanceToResetWorld());
        }

		m_CurrentPosition.z = m_CurrentSegments.ToArray()[m_CurrentSegments.Count - 1].transform.position.z + m_SegmentLength;

		fCurrentTrackedPosition = 0;
		m_LastTrackedDistance = fDelta;
    }

	public void StartGame()
	{
		// With 2 segments either side and length 10, segments are placed at z -20, -10, 0, 10 and
		// 20, and the next one goes at z 30.
		m_CurrentPosition = new Vector3(0, 0, -m_StartingSegmentsEitherSide * m_SegmentLength);
		int nSegmentsCountToSpawn = (m_StartingSegmentsEitherSide * 2 + 1);
		// Starting the counter this far below the interval puts a progress segment in the middle
		// slot: with interval 5 and 2 either side it counts 3, 4, 5, so the third segment, at z 0,
		// is the progress one.
		m_ProgressSegment = m_ProgressSegmentEvery - m_StartingSegmentsEitherSide;
		m_SegmentNumber = -m_StartingSegmentsEitherSide;

		for (int i = 0; i < nSegmentsCountToSpawn; i++)
		{
			if (m_ProgressSegmentEvery == m_ProgressSegment)
			{
				SpawnRandomFromPool(ref m_ProgressSegments);
				m_ProgressSegment = 1;
			}
			else
			{
				SpawnRandomFromPool(ref m_LevelSegments);
			}
		}

		// Half a segment is already counted, so the first replacement comes after half a segment
		// of movement.
		m_SegmentDistanceDelta = m_SegmentLength * 0.5f;
		m_LastTrackedDistance = 0f;

		m_EndSegmentSpawned = false;
		m_EndSegment = null;
	}

	public void EndGame()
	{
		// Kills each live segment in queue order, leaving the queue empty.
		for (int i = 0, c = m_CurrentSegments.Count; i < c; i++)
		{
			cPooledObstacle segment = m_CurrentSegments.Dequeue();
			segment.Kill();
		}
		m_CurrentSegments.Clear();
	}

	/// <summary>
	/// Needs an end segment to have been spawned, because StartGame sets m_EndSegment to null.
	/// </summary>
	public void OnLevelEnd()
	{
		m_EndSegment.OnLevelEnd();
	}
}
