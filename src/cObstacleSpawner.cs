/*
 * Spawns henchmen and officers in rows ahead of the player, one row every 3 distance units,
 * keeping rows generated until the next row lies more than 25 units past the player's z. During
 * the game tutorial it places only the scripted stage obstacles. Otherwise it draws lanes and
 * types from shuffle bags filled from the current difficulty stage. The two pools come from the
 * current environment data, and StartGame must run before play because it sets the stage values
 * and enables the component.
 */
using UnityEngine;
using System.Collections.Generic;

public class cObstacleSpawner : MonoBehaviour {

    [Header( "Spawning" )]
    public eLane[] m_StartingLanes;
    public eLane[] m_Lanes;

    public float m_StartingDistance;

    [Header( "FTUE" )]
    public cFTUEStageData[] m_FTUEStages;

    [HideInInspector]
    public HashSet<cFTUEStageData> m_FTUECache = new HashSet<cFTUEStageData>();

    /// <summary>
    /// Weighted bag of obstacle types, refilled with the counts of each difficulty stage.
    /// </summary>
    private cShuffleBag<eObstacle> m_RandomObstacles = new cShuffleBag<eObstacle>();
    private cShuffleBag<eLane> m_StartingLanesBag = new cShuffleBag<eLane>();
    private cShuffleBag<eLane> m_LanesBag = new cShuffleBag<eLane>();
    private cObstaclePool m_Henchmen;
    private cObstaclePool m_Officers;
    private int m_CurrentDistance;
    /// <summary>
    /// Fractional accumulator of extra obstacles, whose whole part is spent on each row.
    /// </summary>
    private float m_ObstaclesThisRow;
    private float m_ObstaclesPerRow;
    private int m_NumHenchmen;
    private int m_NumOfficers;
    private float m_DistanceUntilNextDifficultyStage;
    private int m_CurrentDifficultyStage;
    private cCharacterController m_CharacterController;
    /// <summary>
    /// Lanes already filled in the current row, which limits each row to one obstacle per lane.
    /// </summary>
    private HashSet<eLane> m_SpawnData = new HashSet<eLane>();


    /* private methods */
    void Awake() {

        m_CharacterController = GetComponent<cCharacterController>();

        int FTUEcount = m_FTUEStages.Length;

        for ( int i = 0; i < FTUEcount; i++ ) {

            m_FTUECache.Add( m_FTUEStages[i] );
        }

        int startingLanesCount = m_StartingLanes.Length;

        for ( int i = 0; i < startingLanesCount; i++ ) {

            m_StartingLanesBag.Add( m_StartingLanes[i] );
        }

        int lanesCount = m_Lanes.Length;

        for ( int i = 0; i < lanesCount; i++ ) {

            m_LanesBag.Add( m_Lanes[i] );
        }


        Main.ObstacleSpawner = this;

        InitObstacles();

        // Stays disabled until StartGame.
        enabled = false;
    }


    /// <summary>
    /// The old pools are emptied first, which destroys their instances, and the spawner's transform
    /// is passed as the dummy parent for new ones.
    /// </summary>
    public void InitObstacles() {

        if ( m_Henchmen != null ) {

            m_Henchmen.EmptyPool();
        }

        if ( m_Officers != null ) {

            m_Officers.EmptyPool();
        }

        cEnvironmentData currentEnvData = Main.EnvironmentManager.GetCurrentEnvironmentData();
        m_Henchmen = currentEnvData.m_Henchmen;
        m_Officers = currentEnvData.m_Officers;

        m_Henchmen.Init( transform );
        m_Officers.Init( transform );
    }


    public int GetCurrentDifficultyStage() {

        return m_CurrentDifficultyStage;
    }


    public void DoUpdate( float fDeltaTime ) {

        // No more rows are generated within 6 units of the run's maximum distance.
        int endDistance = (int)m_CharacterController.m_MaxDistance - 6;

        // note: is reset when level resets
        if ( m_CurrentDistance >= endDistance ) {

            // This stops rows being generated near the end of the run.
            return;
        }

        // note: max amount of movement when frame is locked if match speed is 2
        while ( m_CurrentDistance - 25 <= (int)m_CharacterController.m_Movement.m_CurrentZPosition ) {

            // note: this will break down if we change a way to remove the first stage
            if ( Main.FTUEManager.IsFTUEActive( cFTUEManager.eFTUEType.GAME ) ) {

                // A scripted obstacle is placed once the row passes its stage distance; the row
                // advances 3 units either way, so rows with no scripted stage stay empty.
                cFTUEStageData data = Main.FTUEManager.GetCurrentStageData();
                if ( m_FTUECache.Contains( data ) && m_CurrentDistance - 25 >= data.m_Distance ) {

                    eObstacle obstacle = data.m_Obstacle;
                    eLane lane = data.m_Lane;

                    PlaceObstacle( obstacle, lane );
                    Main.FTUEManager.ProgressCurrentStage();
                    m_SpawnData.Clear();
                }

                m_CurrentDistance += 3;
            }

            else {

                // Each row adds ObstaclesPerRow - 1, and the loop below places the whole part plus
                // one. Example: with 1.5 per row, the rows place 1 and then 2 obstacles,
                // alternating.
                m_ObstaclesThisRow += (m_ObstaclesPerRow - 1);
                m_DistanceUntilNextDifficultyStage += 3;
                m_CurrentDistance += 3;

                // At most one stage advance happens per row, and subtracting the stage distance
                // keeps the overflow for the next stage.
                if ( m_DistanceUntilNextDifficultyStage >= Main.GameManager.m_GameData.m_DistancePerDifficultyStage ) {

                    cDifficultyStage stage = Main.GameManager.m_DifficultyData.GetDifficultyStage( m_CurrentDifficultyStage + 1 );

                    m_ObstaclesPerRow = stage.m_ObstaclesPerRow;
                    m_NumHenchmen = stage.m_NumHenchmen;
                    m_NumOfficers = stage.m_NumOfficers;

                    m_RandomObstacles.Clear();
                    m_RandomObstacles.Add( eObstacle.HENCHMAN, m_NumHenchmen );
                    m_RandomObstacles.Add( eObstacle.OFFICER, m_NumOfficers );

                    m_DistanceUntilNextDifficultyStage -= Main.GameManager.m_GameData.m_DistancePerDifficultyStage;
                    m_CurrentDifficultyStage++;
                }


                int obstaclesToPlace = (int)m_ObstaclesThisRow;

                m_ObstaclesThisRow -= obstaclesToPlace;


                for ( int i = 0; i <= obstaclesToPlace; i++ ) {

                    // Rows before m_StartingDistance take their lanes from the starting bag.
                    eLane lane = m_CurrentDistance < m_StartingDistance ? m_StartingLanesBag.GetNext() : m_LanesBag.GetNext();
                    eObstacle obstacle = m_RandomObstacles.GetNext();

                    // Duplicate lanes drawn from the bag are skipped in PlaceObstacle, so a row
                    // can hold fewer obstacles than planned.
                    PlaceObstacle( obstacle, lane );
                }

                m_SpawnData.Clear();
            }
        }
    }


    public void UpdatePools( float fDeltaTime ) {

        m_Henchmen.UpdateAlive( fDeltaTime );
        m_Officers.UpdateAlive( fDeltaTime );
    }


    private void PlaceObstacle( eObstacle obstacle, eLane lane ) {

        // A lane already filled in this row gets no second obstacle.
        if ( m_SpawnData.Contains( lane ) ) {

            return;
        }

        cPooledObstacle placeObstacle = null;

        switch ( obstacle ) {

            case eObstacle.HENCHMAN:

                placeObstacle = m_Henchmen.GetFreeObstacle();
                break;

            case eObstacle.OFFICER:

                placeObstacle = m_Officers.GetFreeObstacle();
                break;
        }

        // When the pool is full and cannot grow, nothing is placed and the lane stays free.
        if ( placeObstacle == null ) {

            return;
        }

        float xPos = Main.LevelManager.GetLanePosition( lane );
        // The obstacle sits half a unit before the row's distance.
        float zPos = m_CurrentDistance - 0.5f;

        Vector3 position = new Vector3( xPos, 0f, zPos );

        placeObstacle.Spawn( position, lane );

        m_SpawnData.Add( lane );
    }


    public void OnPlayerDeath() {

        m_Henchmen.OnPlayerDeath();
    }


    /// <summary>
    /// Kills every alive obstacle in either pool whose lane equals the player's target lane.
    /// </summary>
    public void PrepareContinue() {

        eLane playerLane = Main.CharacterController.m_Movement.m_TargetLane;

        KillObstacles( m_Henchmen, playerLane );
        KillObstacles( m_Officers, playerLane );
    }


    /// <summary>
    /// Only henchmen change state on continue; officers stay standing.
    /// </summary>
    public void Continue() {

        m_Henchmen.Continue();
    }


    private void KillObstacles( cObstaclePool obstaclePool, eLane lane ) {

        int count = obstaclePool.m_Pool.Count;

        for ( int i = 0; i < count; i++ ) {

            if ( obstaclePool.m_Pool[i].m_bAlive && obstaclePool.m_Pool[i].m_Lane == lane ) {

                obstaclePool.m_Pool[i].Kill();
            }
        }
    }


    public void StartGame() {

        cDifficultyStage stage = Main.GameManager.m_DifficultyData.GetDifficultyStage( 0 );

        m_ObstaclesPerRow = stage.m_ObstaclesPerRow;
        m_NumHenchmen = stage.m_NumHenchmen;
        m_NumOfficers = stage.m_NumOfficers;

        m_RandomObstacles.Clear();
        m_RandomObstacles.Add( eObstacle.HENCHMAN, m_NumHenchmen );
        m_RandomObstacles.Add( eObstacle.OFFICER, m_NumOfficers );

        m_ObstaclesThisRow = 0;
        // The first row is generated at distance 10.
        m_CurrentDistance = 10;
        m_DistanceUntilNextDifficultyStage = 0;
        m_CurrentDifficultyStage = 0;

        enabled = true;
    }


    public void EndGame() {

        // Disabling the component stops further rows before both pools are emptied.
        enabled = false;
        m_Henchmen.Kill();
        m_Officers.Kill();
    }


    public void Resume() {

        m_Henchmen.Resume();
        m_Officers.Resume();
    }


    public void Pause() {

        m_Henchmen.Pause();
        m_Officers.Pause();
    }
}
