/*
 * Marks a pool member as alive or dead, records its lane, and forwards lifecycle calls from the
 * pool to one registered listener, such as cObstacle or cProgressSegment. Spawn activates the
 * object and calls the listener's Spawn before marking it alive. Kill deactivates the object, then
 * calls the listener's Kill and clears the flag.
 */
using UnityEngine;

public class cPooledObstacle : MonoBehaviour {

    [HideInInspector]
    public IPooledObstacleListener m_Listener;

    [HideInInspector]
    public Transform m_Transform;

    /// <summary>
    /// The pool reads this flag to pick free members and to decide which members get updates.
    /// </summary>
    [HideInInspector]
    public bool m_bAlive;

    [HideInInspector]
    public eLane m_Lane = eLane.MID;


    void Awake() {

        m_Transform = transform;
    }


    public void RegisterListener( IPooledObstacleListener listener ) {

        m_Listener = listener;
    }


    public void ClearListener() {

        m_Listener = null;
    }


    public void Spawn( Vector3 localPosition, eLane lane ) {

        m_Transform.localPosition = localPosition;
        m_Lane = lane;

        Spawn();
    }


    public void Spawn( Vector3 localPosition ) {

        // Spawning without a lane records MID.
        Spawn( localPosition, eLane.MID );
    }


    public void Spawn() {

        if ( gameObject.activeSelf == false ) {

            // Activation comes first, so the listener's Spawn runs on an active object at its new
            // position.
            gameObject.SetActive( true );
        }

        if ( m_Listener != null ) {

            m_Listener.Spawn( m_Transform.localPosition );
        }

        m_bAlive = true;
    }


    public void DoUpdate( float fDeltaTime ) {

        if ( m_Listener != null ) {

            m_Listener.DoUpdate( fDeltaTime );
        }
    }


    public void Kill() {

        // Deactivation happens before the listener's Kill, so the listener resets an already
        // hidden object.
        if ( gameObject.activeSelf == true ) {

            gameObject.SetActive( false );
        }

        if ( m_Listener != null ) {

            m_Listener.Kill();
        }

        m_bAlive = false;
    }


    public void OnPlayerDeath() {

        if ( m_Listener != null ) {

            m_Listener.OnPlayerDeath();
        }
    }


    public void OnLevelEnd() {

        if ( m_Listener != null ) {

            m_Listener.OnLevelEnd();
        }
    }


    public void Continue() {

        if ( m_Listener != null ) {

            m_Listener.Continue();
        }
    }


    public void Resume() {

        if ( m_Listener != null ) {

            m_Listener.Resume();
        }
    }


    public void Pause() {

        if ( m_Listener != null ) {

            m_Listener.Pause();
        }
    }
}
