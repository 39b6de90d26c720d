/*
 * Controls the object that pickups fly to. It registers itself with the pickup manager on Awake.
 * Each arriving pickup fires the event with its amount, plays animation and particles, and can
 * wind the object up by whole turns that unwind back to rest along a curve, with time stacking
 * across pickups. When no rotation is running it can sway back and forth. Both motions write
 * m_fRotation, which Update applies to the local y angle.
 */
using UnityEngine;

public class cPickupDestination : MonoBehaviour
{
    public delegate void PickupKilledEvent(int nAmount);
    public event PickupKilledEvent m_OnPickupKilledEvent;

    [HideInInspector] public Transform m_Transform;

    public ParticleSystem m_Particles;
    public Animation m_Animation;

    [Header("Rotation")]
    public ParticleSystem m_RotationParticles;
    public AnimationCurve m_RotationCurve;
    public float m_DurationPerPickup;
    public int m_RotationsPerPickup;
    public bool m_Rotate;

    [Header("Sway")]
    public ParticleSystem m_SwayParticles;
    public AnimationCurve m_SwayCurve;
    public float m_SwayDuration;
    public float m_SwayAmount;
    public bool m_Sway;

    /// <summary>
    /// The rest angle that rotation unwinds to and that sway swings around.
    /// </summary>
    private float m_fStartingRotation;
    /// <summary>
    /// The angle to ease away from during rotation, or the sway extreme while idle.
    /// </summary>
    private float m_fCurrentRotation;
    private float m_fRotation;
    private float m_fDuration;
    /// <summary>
    /// Counts down the time left in the current rotate or sway phase, and m_fDuration holds that
    /// phase's full length.
    /// </summary>
    private float m_fTimer;

    [Header("Misc")]
    public cPickupManager.ePickupDestination m_PickupDestination = cPickupManager.ePickupDestination.NOT_SET;

    private enum eState
    {
        ROTATE = 0,
        IDLE
    }
    private eState m_State = eState.IDLE;

    void Awake()
    {
        Main.PickupManager.RegisterPickupDestination(this);
        m_Transform = transform;
        // Captures the authored yaw before any motion changes it.
        m_fStartingRotation = m_Transform.localEulerAngles.y;
        m_fCurrentRotation = m_fStartingRotation;
        m_fRotation = m_fStartingRotation;
    }

    void OnEnable()
    {
        if (m_RotationParticles != null)
        {
            m_RotationParticles.Stop(true);
        }

        if (m_SwayParticles != null)
        {
            m_SwayParticles.Play(true);
        }

        if (m_Particles != null)
        {
            m_Particles.Stop(true);
        }
    }

    void Update()
    {
        m_fTimer -= Time.deltaTime;

        if (m_Rotate == true && m_State == eState.ROTATE)
        {
            if (m_fTimer > 0f)
            {
                if (m_RotationsPerPickup > 0f)
                {
                    // The fraction of the phase elapsed: with a duration of 1 and a timer of 0.25
                    // it is 0.75. LerpUnclamped lets a curve overshoot past either angle.
                    float fPreTime = 1f - (m_fTimer / m_fDuration);
                    float fCurveTime = m_RotationCurve.Evaluate(fPreTime);
                    m_fRotation = Mathf.LerpUnclamped(m_fCurrentRotation, m_fStartingRotation, fCurveTime);
                }
            }
            else
            {
                if (m_RotationParticles != null)
                {
                    m_RotationParticles.Stop(true);
                }

                if (m_SwayParticles != null)
                {
                    m_SwayParticles.Play(true);
                }

                // Zeroing the timer makes the sway branch below start a fresh cycle on the same
                // frame.
                m_State = eState.IDLE;
                m_fTimer = 0f;
            }
        }

        if (m_Sway == true && m_State == eState.IDLE)
        {
            if (m_fTimer <= 0f)
            {
                // Each sway cycle blends from the rest angle toward rest minus m_SwayAmount; the
                // curve's shape decides whether it comes back.
                m_fCurrentRotation = m_fStartingRotation - m_SwayAmount;
                m_fDuration = m_SwayDuration;
                m_fRotation = m_fStartingRotation;
                m_fTimer = m_fDuration;
            }

            float fPreTime = 1f - (m_fTimer / m_fDuration);
            float fCurveTime = m_SwayCurve.Evaluate(fPreTime);
            m_fRotation = Mathf.LerpUnclamped(m_fStartingRotation, m_fCurrentRotation, fCurveTime);
        }

        // Writes the angle only when rotation or sway drives it; otherwise the transform's yaw is
        // left alone.
        if ((m_Rotate == true && m_RotationsPerPickup > 0f) || m_Sway == true)
        {
            Vector3 vRot = m_Transform.localEulerAngles;
            vRot.y = m_fRotation;
            m_Transform.localEulerAngles = vRot;
        }
    }

    public void PickupKilled(int nAmount)
    {
        if (m_OnPickupKilledEvent != null)
        {
            m_OnPickupKilledEvent(nAmount);
        }

        if (m_Rotate == true)
        {
            if (m_State == eState.IDLE)
            {
                if (m_RotationParticles != null)
                {
                    m_RotationParticles.Play(true);
                }

                if (m_SwayParticles != null)
                {
                    m_SwayParticles.Stop(true);
                }

                // Coming from idle, leftover sway time is discarded so the rotate phase lasts only
                // for this pickup.
                m_fTimer = 0f;
            }

            if (m_RotationsPerPickup > 0f)
            {
                // Adding whole turns does not change the visible orientation: two rotations add
                // 720 degrees, and the object then unwinds from there back to the rest angle.
                m_fRotation += (m_RotationsPerPickup * 360f);

                Vector3 vRot = m_Transform.localEulerAngles;
                vRot.y = m_fRotation;
                m_Transform.localEulerAngles = vRot;

                m_fCurrentRotation = m_fRotation;
            }

            // Time stacks: a second pickup arriving with 0.3 s left and a duration of 0.5 per
            // pickup gives a 0.8 s phase that unwinds every accumulated turn.
            m_fTimer += m_DurationPerPickup;
            m_fDuration = m_fTimer;
            m_State = eState.ROTATE;
        }

        if (m_Animation != null)
        {
            m_Animation.Play(PlayMode.StopAll);
            m_Animation.enabled = false;
            m_Animation.enabled = true;
        }

        if (m_Particles != null)
        {
            m_Particles.Play(true);
        }
    }
}
