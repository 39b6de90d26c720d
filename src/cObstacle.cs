/*
 * Drives one pooled lane obstacle whose type is set by m_Obstacle; the code handles HENCHMAN and
 * OFFICER. It registers as the listener of its cPooledObstacle, so the pool's Spawn, DoUpdate and
 * Kill calls arrive here through that component. Spawn picks a speed from the game data and enters
 * RUNNING or STANDING. DoUpdate moves and bobs the body while RUNNING, and while SPINNING or
 * FALLING it counts down a clip-length timer, after which the obstacle returns itself to the pool.
 * Trigger callbacks react only while STANDING or RUNNING, and state changes go through SetState,
 * which also switches the collider and resets the jump pose.
 */
using UnityEngine;
using System;

public class cObstacle : MonoBehaviour, IPooledObstacleListener {

    public enum eMoveDirection {

        DOWN,
        UP
    }


    public enum eState {

        STANDING,
        RUNNING,
        SPINNING,
        FALLING,
        IDLE
    }


    [HideInInspector]
    public Transform m_Transform;

    [Header( "Obstacle" )]
    public eObstacle m_Obstacle;
    public Transform m_ExclamationParent;
    public Transform m_SmokeParent;
    public bool m_ExclamationOnCollision = true;
    public bool m_SmokeOnCollision = true;
    public bool m_DropPickupOnDeath;

    [Header( "Movement" )]
    public eMoveDirection m_MoveDirection;
    public AnimationCurve m_JumpCurve;
    public bool m_Move;

    [Header( "Animation" )]
    public Animation m_Animation;
    public AnimationClip m_ResetAnimClip;
    public AnimationClip m_IdleAnimClip;
    public AnimationClip m_SpinRightAnimClip;
    public AnimationClip m_SpinLeftAnimClip;
    public AnimationClip m_FallAnimClip;
    public AnimationClip m_RunAnimClip;

    [Header( "Modifiers" )]
    public float m_AnimSpeedModifier;
    public float m_RotationModifier;
    public float m_ScaleModifier;
    public float m_JumpModifier;

    [Header( "Layers" )]
    public LayerMask m_RobberLayerMask;
    public LayerMask m_MergeLayerMask;
    public LayerMask m_SpinLayerMask;
    public LayerMask m_RewardLayerMask;
    public LayerMask m_KillLayerMask;

    [HideInInspector]
    public float m_Speed;

    /// <summary>
    /// Starts IDLE, so triggers are ignored and DoUpdate does nothing until Spawn sets RUNNING or
    /// STANDING.
    /// </summary>
    private cObstacle.eState m_State = eState.IDLE;
    /// <summary>
    /// Sign of the yaw wobble. It starts at 0, so the first hop has no wobble; the first flip sets
    /// it to 1, and after that it alternates between 1 and -1.
    /// </summary>
    private float m_RotationOffset;
    /// <summary>
    /// Phase within the current hop, advanced by speed and wrapped by subtracting 1 once it passes
    /// 1.
    /// </summary>
    private float m_JumpTimer;
    private cPooledObstacle m_PooledObstacle;
    private Collider m_Collider;
    private cCharacter m_Character;
    /// <summary>
    /// Seconds left of the spin or fall clip before the obstacle hands itself back to the pool.
    /// </summary>
    private float m_KillTimer;


    /* private methods */

    void Awake() {

        // The exclamation and smoke effects fall back to this object's own transform when no
        // anchor is assigned.
        if ( m_ExclamationParent == null ) {

            m_ExclamationParent = transform;
        }

        if ( m_SmokeParent == null ) {

            m_SmokeParent = transform;
        }

        m_PooledObstacle = GetComponent<cPooledObstacle>();
        // This needs a cPooledObstacle on the same object, and Awake fails without one;
        // registering makes that component forward its lifecycle calls here.
        m_PooledObstacle.RegisterListener( this );

        m_Collider = GetComponent<Collider>();

        m_Transform = transform;

        // The collider stays off until SetState enters STANDING or RUNNING, so an obstacle that
        // has not been spawned raises no triggers.
        m_Collider.enabled = false;

        // note: get the child so we dont calc the controller in the pooled obstacle etc
        m_Character = GetComponentInChildren<cCharacter>( true );

        if ( m_Character != null ) {

            m_Character.Init();
        }
    }


    void OnDestroy() {

        // Drops the reference so the pooled component stops forwarding calls to this destroyed
        // listener.
        m_PooledObstacle.ClearListener();
    }


    void OnTriggerEnter( Collider other ) {

        // Spinning, falling and idle obstacles ignore further hits, so one obstacle cannot start a
        // second death animation.
        if ( m_State != eState.STANDING && m_State != eState.RUNNING ) {

            return;
        }

        // Turns the layer index into a one-bit mask for testing against each LayerMask. The checks
        // below are separate ifs, so a layer found in several masks runs every matching branch.
        int otherLayer = 1 << other.gameObject.layer;

        if ( ( m_MergeLayerMask.value & otherLayer ) != 0 ) {

            cObstacle obstacle = other.GetComponent<cObstacle>();

            if ( obstacle != null ) {

                float otherSpeedAbs = Mathf.Abs( obstacle.m_Speed );
                float thisSpeedAbs = Mathf.Abs( m_Speed );

                // Each obstacle of a merging pair gets its own callback; the faster one changes
                // speed and the slower one falls. Example: this speed 6 and other speed 4 give
                // diff 4, so a same-direction hit makes this speed 10 and an opposite-direction
                // hit makes it 2. With equal absolute speeds both fall.
                if ( thisSpeedAbs > otherSpeedAbs ) {

                    float diff = ( m_Speed - obstacle.m_Speed ) * 2f;

                    if ( obstacle.m_MoveDirection == m_MoveDirection ) {

                        m_Speed += diff;
                    }

                    else {

                        m_Speed -= diff;
                    }
                }

                else {

                    SetState( eState.FALLING );
                    Main.AudioManager.TryPlaySound( cAudioManager.eSound.COLLISION_AI, null, true );
                }
            }
        }


        // A character whose collider is on the spin layer knocks the obstacle aside toward its
        // last lane move; NONE leaves the obstacle untouched.
        if ( ( m_SpinLayerMask.value & otherLayer ) != 0 ) {

            cCharacterController characterController = other.GetComponentInParent<cCharacterController>();

            if ( characterController != null ) {

                eLaneDirection laneDirection = characterController.m_Movement.m_LastDirection;

                if ( laneDirection != eLaneDirection.NONE ) {

                    if ( laneDirection == eLaneDirection.RIGHT ) {

                        // The kill timer matches the clip length, so ProcessDeath returns the
                        // obstacle to the pool as the spin ends.
                        m_KillTimer = m_SpinRightAnimClip.length;

                        m_Animation.clip = m_SpinRightAnimClip;
                        m_Animation.Play();
                        m_Animation.enabled = false;
                        m_Animation.enabled = true;
                    }

                    else {

                        m_KillTimer = m_SpinLeftAnimClip.length;

                        m_Animation.clip = m_SpinLeftAnimClip;
                        m_Animation.Play();
                        m_Animation.enabled = false;
                        m_Animation.enabled = true;
                    }

                    SetState( eState.SPINNING );
                }
            }
        }


        if ( ( m_RewardLayerMask.value & otherLayer ) != 0 ) {

            cReward reward = other.GetComponent<cReward>();

            if ( reward != null ) {

                // Any pickup the obstacle touches is removed.
                reward.Kill();
            }
        }


        // Unlike the merge and robber falls, which only play a sound, a kill-layer hit also spawns
        // the exclamation and smoke effects and may drop a points pickup.
        if ( ( m_KillLayerMask.value & otherLayer ) != 0 ) {

            SetState( eState.FALLING );
            Main.AudioManager.TryPlaySound( cAudioManager.eSound.COLLISION_AI, null, true );
            DoExclamation();
            DoSmoke();
            DropPickup();
        }
    }


    /// <summary>
    /// This uses Stay rather than Enter, so a robber that is already overlapping when it starts
    /// running still knocks the obstacle over.
    /// </summary>
    void OnTriggerStay( Collider other ) {

        if ( m_State != eState.STANDING && m_State != eState.RUNNING ) {

            return;
        }

        int otherLayer = 1 << other.gameObject.layer;

        if ( ( m_RobberLayerMask.value & otherLayer ) != 0 ) {

            cRobber robber = other.GetComponentInParent<cRobber>();

            if ( robber != null && robber.IsRunning() ) {

                SetState( eState.FALLING );
                Main.AudioManager.TryPlaySound( cAudioManager.eSound.COLLISION_AI, null, true );
            }
        }
    }


    /* public methods */
    public void DoUpdate( float fDeltaTime ) {

        // Called through cPooledObstacle only for alive pool members; STANDING and IDLE need no
        // per-frame work.
        if ( m_State == eState.RUNNING ) {

            ProcessMoving( fDeltaTime );
        }

        else if ( m_State == eState.SPINNING || m_State == eState.FALLING ) {

            ProcessDeath( fDeltaTime );
        }
    }


    private void ProcessMoving( float fDeltaTime ) {

        Vector3 rotation = m_Transform.localEulerAngles;
        Vector3 position = m_Transform.localPosition;
        Vector3 scale = m_Transform.localScale;

        if ( m_Move ) {

            float moveAmount = fDeltaTime * m_Speed;

            // DOWN moves toward negative local z and UP toward positive.
            if ( m_MoveDirection == eMoveDirection.DOWN ) {

                position.z -= moveAmount;
            }

            else {

                position.z += moveAmount;
            }
        }

        // Returns the obstacle to the pool once it is more than one segment behind the player,
        // except during END_GAME. Example: player z 100 and segment length 30 put an obstacle at z
        // 69 at a gap of 31, so it is killed.
        if ( Main.CharacterController.m_Movement.m_CurrentZPosition - position.z > Main.LevelSpawner.m_SegmentLength && Main.CharacterController.m_State != cCharacterController.eState.END_GAME ) {

            // The return skips the transform writes below because the object has just been
            // deactivated.
            m_PooledObstacle.Kill();
            return;
        }

        // Hop rate follows speed: at speed 2 the phase passes 1 twice per second, giving two hops
        // per second.
        m_JumpTimer += fDeltaTime * m_Speed;

        if ( m_JumpTimer > 1f ) {

            m_RotationOffset = m_RotationOffset > 0f ? -1f : 1f;

            // Subtracting rather than zeroing keeps the leftover fraction of the phase.
            m_JumpTimer -= 1f;
        }

        float jumpCalc = m_JumpCurve.Evaluate( m_JumpTimer );

        // The angle runs from 180 to 360 degrees over one hop, so the sine goes 0, -1, 0. At
        // mid-hop the yaw is -m_RotationModifier times the current sign.
        rotation.y = Mathf.Sin( ( 180f + ( 180f * m_JumpTimer ) ) * Mathf.Deg2Rad ) * m_RotationModifier * m_RotationOffset;
        // Height and vertical stretch both follow the jump curve; the scale is 1 plus the curve
        // value times m_ScaleModifier.
        position.y = jumpCalc * m_JumpModifier;
        scale.y = 1f + ( jumpCalc * m_ScaleModifier );

        m_Transform.localEulerAngles = rotation;
        m_Transform.localPosition = position;
        m_Transform.localScale = scale;
    }


    private void ProcessDeath( float fDeltaTime ) {

        // A zero or negative timer is never counted down, so a zero-length clip triggers no kill
        // from here.
        if ( m_KillTimer > 0f ) {

            m_KillTimer -= fDeltaTime;

            if ( m_KillTimer <= 0f ) {

                // The pooled Kill deactivates the object and calls back into Kill here, which sets
                // IDLE.
                m_PooledObstacle.Kill();
            }
        }
    }


    /// <summary>
    /// m_State is assigned only at the end, so code in the switch, such as GetMinSpeed, still sees
    /// the state being left.
    /// </summary>
    public void SetState( eState state ) {

        switch ( state ) {

            case eState.STANDING:

                // Animation speed is the obstacle's speed relative to its type's minimum speed.
                // Example: modifier 1, speed 6 and minimum 4 give a playback speed of 1.5.
                float standingMinSpped = GetMinSpeed();
                float standingAnimSpeed = ( m_AnimSpeedModifier * m_Speed ) / standingMinSpped;


                m_Animation.clip = m_IdleAnimClip;
                m_Animation.Play();
                m_Animation.enabled = false;
                m_Animation.enabled = true;

                m_Animation[m_IdleAnimClip.name].speed = standingAnimSpeed;

                ResetJump();

                m_Collider.enabled = true;

                break;

            case eState.RUNNING:

                float runningMinSpped = GetMinSpeed();
                float runningAnimSpeed = ( m_AnimSpeedModifier * m_Speed ) / runningMinSpped;

                m_Animation.clip = m_RunAnimClip;
                m_Animation.Play();
                m_Animation.enabled = false;
                m_Animation.enabled = true;

                m_Animation[m_RunAnimClip.name].speed = runningAnimSpeed;

                ResetJump();

                m_Collider.enabled = true;

                break;

            case eState.SPINNING:

                ResetJump();

                m_Collider.enabled = false;

                break;

            case eState.FALLING:

                // Timer for ProcessDeath, which releases the obstacle once the fall clip has
                // played.
                m_KillTimer = m_FallAnimClip.length;

                m_Animation.clip = m_FallAnimClip;
                m_Animation.Play();
                m_Animation.enabled = false;
                m_Animation.enabled = true;

                ResetJump();

                m_Collider.enabled = false;

                break;

            case eState.IDLE:

                // Samples the last frame of the reset clip onto the animated object, putting its
                // pose back to a fixed state before the object is reused.
                m_ResetAnimClip.SampleAnimation( m_Animation.gameObject, m_ResetAnimClip.length );

                ResetJump();

                m_Collider.enabled = false;

                break;
        }

        m_State = state;
    }


    /// <summary>
    /// Clears only the y components of rotation, position and scale, plus the hop phase; x and z
    /// keep the lane and distance.
    /// </summary>
    public void ResetJump() {

        Vector3 rotation = m_Transform.localEulerAngles;
        Vector3 position = m_Transform.localPosition;
        Vector3 scale = m_Transform.localScale;

        rotation.y = 0f;
        position.y = 0f;
        scale.y = 1f;

        m_Transform.localEulerAngles = rotation;
        m_Transform.localPosition = position;
        m_Transform.localScale = scale;

        m_JumpTimer = 0f;
    }


    private void DoExclamation() {

        if ( m_ExclamationOnCollision ) {

            // The effect is positioned before Spawn, so its own listener sees the final position.
            cPooledObstacle exclamation = Main.LevelManager.m_Exclamations.GetFreeObstacle();

            exclamation.m_Transform.rotation = m_ExclamationParent.rotation;
            exclamation.m_Transform.position = m_ExclamationParent.position;

            exclamation.Spawn();
        }
    }


    private void DoSmoke() {

        if ( m_SmokeOnCollision ) {

            cPooledObstacle smoke = Main.LevelManager.m_Smoke.GetFreeObstacle();

            smoke.m_Transform.rotation = m_SmokeParent.rotation;
            smoke.m_Transform.position = m_SmokeParent.position;

            smoke.Spawn();
        }
    }


    private void DropPickup() {

        if ( m_DropPickupOnDeath ) {

            Vector3 localPos = m_Transform.localPosition;
            // The pickup sits on the ground at the obstacle's x and z, with its lifetime taken
            // from the game data.
            Vector3 rewardPosition = new Vector3( localPos.x, 0f, m_Transform.localPosition.z );
            float lifetime = Main.GameManager.m_GameData.m_PointsPickupKillTime;

            Main.RewardManager.SpawnReward( cRewardManager.eRewardType.POINTS, rewardPosition, lifetime );
        }
    }


    /// <summary>
    /// Returns 0 for any obstacle type other than HENCHMAN and OFFICER.
    /// </summary>
    private float GetMinSpeed() {

        float minSpeed = 0f;

        switch ( m_Obstacle ) {

            case eObstacle.HENCHMAN:

                // Because SetState calls this before updating m_State, a henchman leaving STANDING
                // is measured against the officer minimum speed.
                if ( m_State == eState.STANDING ) {

                    minSpeed = Main.GameManager.m_GameData.m_OfficerSpeed.minValue;
                }

                else {

                    minSpeed = Main.GameManager.m_GameData.m_HenchmenSpeed.minValue;
                }

                break;

            case eObstacle.OFFICER:

                minSpeed = Main.GameManager.m_GameData.m_OfficerSpeed.minValue;
                break;
        }

        return minSpeed;
    }


    public void Spawn( Vector3 localPosition ) {

        switch ( m_Obstacle ) {

            case eObstacle.HENCHMAN:

                // Speed is set before SetState because SetState uses m_Speed to scale the
                // animation.
                SetSpeed( Main.GameManager.m_GameData.m_HenchmenSpeed );
                SetState( eState.RUNNING );

                break;

            case eObstacle.OFFICER:

                SetSpeed( Main.GameManager.m_GameData.m_OfficerSpeed );
                SetState( eState.STANDING );

                break;
        }

        if ( m_Character != null ) {

            // Skin and hair colours are drawn again from the current environment on every spawn.
            Color skinColour = Main.EnvironmentManager.GetCurrentEnvironmentData().GetRandomSkinColour( m_Obstacle );
            m_Character.SetSkinColour( skinColour );

            Color hairColour = Main.EnvironmentManager.GetCurrentEnvironmentData().GetRandomHairColour( m_Obstacle );

            float darkenHairFromSkin = Main.EnvironmentManager.GetCurrentEnvironmentData().m_fDarkenHairFromSkin;
            // A nonzero setting derives the hair from the skin instead: the offset is added to
            // each RGB channel and the result is clamped to 0..1, while alpha keeps the skin
            // value. Example: red 0.8 with offset -0.3 gives 0.5.
            if ( darkenHairFromSkin != 0.0f ) {

                hairColour = skinColour;
                hairColour.r = Math.Max( 0.0f, hairColour.r + darkenHairFromSkin );
                hairColour.r = Math.Min( 1.0f, hairColour.r );
                hairColour.g = Math.Max( 0.0f, hairColour.g + darkenHairFromSkin );
                hairColour.g = Math.Min( 1.0f, hairColour.g );
                hairColour.b = Math.Max( 0.0f, hairColour.b + darkenHairFromSkin );
                hairColour.b = Math.Min( 1.0f, hairColour.b );
            }
            
            m_Character.SetHairColour( hairColour );
        }

        ResetJump();
    }


    /// <summary>
    /// During a game tutorial stage listed in the spawner's FTUE set, the minimum speed is used;
    /// otherwise the speed is random within the range.
    /// </summary>
    private void SetSpeed( RangedFloat speed ) {

        bool useMinSpeed = false;

        // note: this will break down if we change a way to remove the first stage
        if ( Main.FTUEManager.IsFTUEActive( cFTUEManager.eFTUEType.GAME ) ) {

            cFTUEStageData FTUEData = Main.FTUEManager.GetCurrentStageData();

            if ( Main.ObstacleSpawner.m_FTUECache.Contains( FTUEData ) ) {

                m_Speed = speed.minValue;
                useMinSpeed = true;
            }
        }

        if ( !useMinSpeed ) {

            m_Speed = speed.Random();
        }
    }


    /// <summary>
    /// Called back from cPooledObstacle.Kill; IDLE disables the collider and resets the pose.
    /// </summary>
    public void Kill() {

        SetState( eState.IDLE );
    }


    /// <summary>
    /// Running henchmen stop and stand when the player dies; Continue later sets standing henchmen
    /// running again.
    /// </summary>
    public void OnPlayerDeath() {

        if ( m_Obstacle == eObstacle.HENCHMAN && m_State == eState.RUNNING ) {

            SetState( eState.STANDING );
        }
    }


    public void OnLevelEnd() {

    }


    /// <summary>
    /// Officers spawn STANDING and are left alone here; only henchmen resume.
    /// </summary>
    public void Continue() {

        if ( m_Obstacle == eObstacle.HENCHMAN && m_State == eState.STANDING ) {

            SetState( eState.RUNNING );
        }
    }


    public void Resume() {

        m_Animation.enabled = true;
    }


    /// <summary>
    /// Only the Animation component is toggled, so motion in ProcessMoving depends on whether
    /// DoUpdate keeps being called.
    /// </summary>
    public void Pause() {

        m_Animation.enabled = false;
    }
}
