/*
 * Keeps a serializable, inspector-configured pool of cPooledObstacle instances. Init fills it with
 * m_StartingCapacity inactive copies of the prefab. GetFreeObstacle hands out the next member that
 * is not alive, searching round-robin from the last hand-out and growing when m_AllowGrow is set.
 * The broadcast methods forward to alive members only, and every method except Init does nothing
 * or returns null while m_Pool is null, that is, before Init.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class cObstaclePool {

    /// <summary>
    /// Not serialized, so the list is built by Init at runtime rather than stored with the
    /// component.
    /// </summary>
    [NonSerialized]
    [HideInInspector]
    public List<cPooledObstacle> m_Pool;

    public cPooledObstacle m_Prefab;
    public int m_StartingCapacity;
    public bool m_AllowGrow = true;
    public Transform m_Parent;

    /// <summary>
    /// Index one past the last member handed out, where the next search starts.
    /// </summary>
    private int m_NextIndex;


    /// <summary>
    /// dummyParent is used only for instances created while m_Parent is null.
    /// </summary>
    public void Init( Transform dummyParent = null ) {

        m_Pool = new List<cPooledObstacle>( m_StartingCapacity );
        m_NextIndex = 0;

        for ( int i = 0 ; i < m_StartingCapacity ; i++ ) {

            CreateObstacle( dummyParent );
        }
    }


    public void EmptyPool() {

        // note: not the parent GameObject so will not get destroyed by cManager, so destroy it here instead
        if ( m_Pool == null ) {

            return;
        }

        // Each member is killed, which deactivates it and resets its listener, before it is
        // destroyed.
        for ( int i = 0, c = m_Pool.Count ; i < c ; i++ ) {

            m_Pool[i].Kill();
            GameObject.Destroy( m_Pool[i].gameObject );
        }

        m_Pool.Clear();
        m_NextIndex = 0;
    }


    public cPooledObstacle CreateObstacle( Transform dummyParent = null ) {

        if ( m_Pool == null ) {

            return null;
        }

        cPooledObstacle obstacle = null;

        if ( m_Parent != null ) {

            // Passing true to Instantiate keeps the prefab's world pose under the parent.
            obstacle = GameObject.Instantiate<cPooledObstacle>( m_Prefab, m_Parent, true );
        }

        else {

            obstacle = GameObject.Instantiate<cPooledObstacle>( m_Prefab, dummyParent, true );

            // The dummy parent is used only at creation; the instance is then detached to the
            // scene root, keeping its world pose.
            if ( dummyParent != null ) {

                obstacle.transform.SetParent( null );
            }
        }

        // New instances start inactive and not alive until a caller spawns them.
        obstacle.Kill();
        m_Pool.Add( obstacle );

        return obstacle;
    }


    public cPooledObstacle GetFreeObstacle() {

        if ( m_Pool == null ) {

            return null;
        }

        // Round-robin search: in a pool of 5 with m_NextIndex 3, this checks 3 and 4, then 0, 1
        // and 2.
        int startIndex = m_NextIndex;
        int count = m_Pool.Count;

        for ( int i = startIndex ; i < count ; i++ ) {

            if ( !m_Pool[i].m_bAlive ) {

                m_NextIndex = i + 1;
                return m_Pool[i];
            }
        }

        for ( int i = 0 ; i < m_NextIndex ; i++ ) {

            if ( !m_Pool[i].m_bAlive ) {

                m_NextIndex = i + 1;
                return m_Pool[i];
            }
        }

        // When growth is allowed, a new killed instance is added and returned without moving
        // m_NextIndex; the caller must still call Spawn on it.
        if ( m_AllowGrow ) {

            return CreateObstacle();
        }

        // This returns null when every member is alive and growth is off, so callers must check
        // for null.
        return null;
    }


    public void UpdateAlive( float fDeltaTime ) {

        if ( m_Pool == null ) {

            return;
        }

        // The count is read once, so a member added during the loop is not updated until the next
        // call.
        int count = m_Pool.Count;

        for ( int i = 0 ; i < count ; i++ ) {

            if ( m_Pool[i].m_bAlive ) {

                m_Pool[i].DoUpdate( fDeltaTime );
            }
        }
    }


    public void Kill() {

        if ( m_Pool == null ) {

            return;
        }

        int count = m_Pool.Count;

        for ( int i = 0 ; i < count ; i++ ) {

            if ( m_Pool[i].m_bAlive ) {

                m_Pool[i].Kill();
            }
        }
    }


    public void OnPlayerDeath() {

        if ( m_Pool == null ) {

            return;
        }

        int count = m_Pool.Count;

        for ( int i = 0 ; i < count ; i++ ) {

            if ( m_Pool[i].m_bAlive ) {

                m_Pool[i].OnPlayerDeath();
            }
        }
    }


    public void OnLevelEnd() {

        if ( m_Pool == null ) {

            return;
        }

        int count = m_Pool.Count;

        for ( int i = 0 ; i < count ; i++ ) {

            if ( m_Pool[i].m_bAlive ) {

                m_Pool[i].OnLevelEnd();
            }
        }
    }


    public void Continue() {

        if ( m_Pool == null ) {

            return;
        }

        int count = m_Pool.Count;

        for ( int i = 0 ; i < count ; i++ ) {

            if ( m_Pool[i].m_bAlive ) {

                m_Pool[i].Continue();
            }
        }
    }


    public void Resume() {

        if ( m_Pool == null ) {

            return;
        }

        int count = m_Pool.Count;

        for ( int i = 0 ; i < count ; i++ ) {

            if ( m_Pool[i].m_bAlive ) {

                m_Pool[i].Resume();
            }
        }
    }


    public void Pause() {

        if ( m_Pool == null ) {

            return;
        }

        int count = m_Pool.Count;

        for ( int i = 0 ; i < count ; i++ ) {

            if ( m_Pool[i].m_bAlive ) {

                m_Pool[i].Pause();
            }
        }
    }
}
