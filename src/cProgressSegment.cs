/*
 * A pooled marker whose Spawn writes the remaining distance in yards from the start of the current
 * segment into its text; its other listener calls do nothing.
 */
using UnityEngine;
using TMPro;

public class cProgressSegment : MonoBehaviour, IPooledObstacleListener {
  
    public TextMeshPro m_ProgressText;

    
    void Awake() {

        cPooledObstacle pooledObstacle = GetComponent<cPooledObstacle>();
        pooledObstacle.RegisterListener( this );
    }


    public void Spawn( Vector3 localPosition ) {

        // Example: segment 4 of length 30 starts at 120, so a maximum distance of 300 leaves 180,
        // which at 2 per yard shows 90.
        float distanceAtStart = Main.LevelSpawner.m_SegmentNumber * Main.LevelSpawner.m_SegmentLength;
        float yards = Main.CharacterController.m_MaxDistance - distanceAtStart;
        int yardsRounding = Mathf.RoundToInt( yards / Main.GameManager.m_GameData.m_DistancePerYard );

        m_ProgressText.SetText( "{0}", yardsRounding );
    }


    public void DoUpdate(float fDeltaTime) {

    }


    public void Kill() {

    }


    public void OnPlayerDeath() {

    }


    public void OnLevelEnd() {

    }


    public void Continue() {

    }


    public void Resume() {

    }


    public void Pause() {

    }
}
