/*
 * Animates one pickup icon through a timed sequence. It waits out a delay, bursts from its source
 * to a random point within a radius, pauses, then flies to a destination, where it reports to the
 * pickup manager and deactivates. Init must run before Spawn because both Spawn and LateUpdate
 * read curves, scales and flight time from the stored pickup data. The single timer carries
 * leftover time from one state into the next. Visibility is switched by enabling every child
 * renderer and UI graphic, and only while the pickup is between explode and flight.
 */
using UnityEngine;
using UnityEngine.UI;

public class cPickup : MonoBehaviour
{
    /// <summary>
    /// The order matters: LateUpdate treats every value from EXPLODE through FLIGHT as the visible
    /// range.
    /// </summary>
    public enum eState
    {
        DELAY = 0,
        EXPLODE,
        WAIT,
        FLIGHT,
        DEAD
    }

    [HideInInspector] public cPickupManager.ePickupDestination m_PickupDestination;
    [HideInInspector] public cPickupManager.ePickupType m_PickupType;
    [HideInInspector] public RectTransform m_RectTransform;
    [HideInInspector] public eState m_State;

    public Transform m_ParticleParent;
    public Image m_OverwriteImage;
    public float m_RotateSpeed;
    public bool m_Rotate;

    private Renderer[] m_Renderers;
    private Graphic[] m_Graphics;
    private cPickupManager.cPickupData m_PickupData;

    private Vector3 m_SourcePosition;
    private Vector3 m_ExplodePosition;
    private Vector3 m_DestPosition;
    private float m_fDelayTime;
    private float m_fExplodeTime;
    private float m_fWaitTime;
    private int m_nPerPickup;
    private bool m_bFirst;
    /// <summary>
    /// Caches the last applied visibility so SetVisible loops over components only when the value
    /// changes.
    /// </summary>
    private bool m_bVisible;

    private float m_fTimer;

    void Awake()
    {
        // Passing true includes inactive children, so components are found even while the object
        // starts hidden.
        m_Renderers = GetComponentsInChildren<Renderer>(true);
        m_Graphics = GetComponentsInChildren<Graphic>(true);
        m_RectTransform = GetComponent<RectTransform>();

        // Forced because m_bVisible starts false, and an unforced call with false would skip the
        // loops and leave components enabled.
        SetVisible(false, true);
        // Kill(false) deactivates without notifying the manager, so a fresh pickup waits dead
        // until Spawn.
        Kill(false);
    }

    void LateUpdate()
    {
        m_fTimer += Time.deltaTime;

        switch (m_State)
        {
            case eState.DELAY:
                {
                    if (m_fTimer >= m_fDelayTime)
                    {
                        m_State = eState.EXPLODE;
                        // Subtracting instead of zeroing carries the overshoot: with a delay of
                        // 0.5 and a timer of 0.52, explode starts at 0.02.
                        m_fTimer -= m_fDelayTime;
                    }
                }
                break;

            case eState.EXPLODE:
                {
                    if (m_fTimer < m_fExplodeTime)
                    {
                        // Each curve's output is the lerp factor; halfway through a 0.4 s explode,
                        // fTime is 0.5 and the curve decides how far along the path that puts the
                        // icon.
                        float fTime = Mathf.Clamp01(m_fTimer / m_fExplodeTime);
                        float fCurve = m_PickupData.m_ExplodeMovementCurve.Evaluate(fTime);
                        Vector3 vNewPosition = Vector3.Lerp(m_SourcePosition, m_ExplodePosition, fCurve);
                        m_RectTransform.position = vNewPosition;

                        fCurve = m_PickupData.m_ExplodeScaleCurve.Evaluate(fTime);
                        float fScale = Mathf.Lerp(m_PickupData.m_StartScale, m_PickupData.m_ExplodeScale, fCurve);
                        Vector3 vNewScale = new Vector3(fScale, fScale, fScale);
                        m_RectTransform.localScale = vNewScale;
                    }
                    else
                    {
                        // Snaps to the exact end values, because the last in-progress frame
                        // usually stops short of factor 1.
                        m_RectTransform.localScale = new Vector3(m_PickupData.m_ExplodeScale, m_PickupData.m_ExplodeScale, m_PickupData.m_ExplodeScale);
                        m_RectTransform.position = m_ExplodePosition;
                        m_State = eState.WAIT;
                        m_fTimer -= m_fExplodeTime;
                    }
                }
                break;

            case eState.WAIT:
                {
                    if (m_fTimer >= m_fWaitTime)
                    {
                        m_State = eState.FLIGHT;
                        m_fTimer -= m_fWaitTime;
                    }
                }
                break;

            case eState.FLIGHT:
                {
                    if (m_fTimer < m_PickupData.m_FlightTime)
                    {
                        float fTime = Mathf.Clamp01(m_fTimer / m_PickupData.m_FlightTime);
                        float fCurve = m_PickupData.m_FlightMovementCurve.Evaluate(fTime);
                        Vector3 vNewPosition = Vector3.Lerp(m_ExplodePosition, m_DestPosition, fCurve);
                        m_RectTransform.position = vNewPosition;

                        fCurve = m_PickupData.m_FlightScaleCurve.Evaluate(fTime);
                        float fScale = Mathf.Lerp(m_PickupData.m_ExplodeScale, m_PickupData.m_FlightScale, fCurve);
                        Vector3 vNewScale = new Vector3(fScale, fScale, fScale);
                        m_RectTransform.localScale = vNewScale;
                    }
                    else
                    {
                        // Once the timer passes the flight time the pickup is not snapped to the
                        // destination; Kill reports the arrival and sets DEAD, after which later
                        // frames only keep it hidden.
                        Kill(true);
                    }
                }
                break;
        }

        // Spinning and showing happen only in the visible range, so the icon stays hidden during
        // DELAY.
        if (m_State >= eState.EXPLODE && m_State <= eState.FLIGHT)
        {
            if (m_Rotate == true)
            {
                Vector3 vRot = m_RectTransform.localEulerAngles;
                vRot.y += (m_RotateSpeed * Time.deltaTime);
                m_RectTransform.localEulerAngles = vRot;
            }

            SetVisible(true);
        }
        else
        {
            SetVisible(false);
        }
    }

    public void Init(cPickupManager.cPickupData pickupData)
    {
        this.m_PickupData = pickupData;
    }

    /// <summary>
    /// With bWorld true, sourcePosition is applied as an anchored position, otherwise as a world
    /// position. Either way m_SourcePosition is read back in world space, so the explode and flight
    /// lerps all work in world coordinates.
    /// </summary>
    public void Spawn(Vector3 sourcePosition, Vector3 destPosition, float fDelayTime, float fExplodeTime, float fWaitTime, int nPerPickup, bool bWorld, bool bFirst)
    {
        this.gameObject.SetActive(true);
        SetVisible(false);

        Vector3 vScale = new Vector3(m_PickupData.m_StartScale, m_PickupData.m_StartScale, m_PickupData.m_StartScale);
        m_RectTransform.localScale = vScale;

        if (m_Rotate == true)
        {
            // Gives each rotating pickup a random starting yaw so a burst of them does not spin in
            // step.
            m_RectTransform.localEulerAngles = new Vector3(0f, Random.Range(0f, 360f), 0f);
        }

        if (bWorld == true)
        {
            m_RectTransform.anchoredPosition = sourcePosition;
        }
        else
        {
            m_RectTransform.position = sourcePosition;
        }

        m_SourcePosition = m_RectTransform.position;
        m_DestPosition = destPosition;

        // The offset spreads only in x and y within m_ExplodeRadius, and z keeps the source depth.
        Vector2 vRandomPosition = Random.insideUnitCircle * m_PickupData.m_ExplodeRadius;
        m_ExplodePosition = new Vector3(m_SourcePosition.x + vRandomPosition.x, m_SourcePosition.y + vRandomPosition.y, m_SourcePosition.z);

        this.m_fDelayTime = fDelayTime;
        this.m_fExplodeTime = fExplodeTime;
        this.m_fWaitTime = fWaitTime;
        this.m_nPerPickup = nPerPickup;
        this.m_bFirst = bFirst;
        // Restarting at DELAY with a zero timer begins the sequence on the next LateUpdate.
        m_State = eState.DELAY;
        m_fTimer = 0f;
    }

    public void OverwriteImage(Sprite overwriteSprite)
    {
        // If either is null the current sprite is left unchanged.
        if (m_OverwriteImage != null && overwriteSprite != null)
        {
            m_OverwriteImage.sprite = overwriteSprite;
        }
    }

    private void SetVisible(bool bValue, bool bForce = false)
    {
        if (m_bVisible != bValue || bForce == true)
        {
            int nRendererSize = m_Renderers.Length;

            for (int i = 0; i < nRendererSize; i++)
            {
                m_Renderers[i].enabled = bValue;
            }

            nRendererSize = m_Graphics.Length;

            for (int i = 0; i < nRendererSize; i++)
            {
                m_Graphics[i].enabled = bValue;
            }

            m_bVisible = bValue;
        }
    }

    private void Kill(bool bSendEvent)
    {
        // The manager is notified before the object deactivates, with the destination, type,
        // per-pickup amount and first flag set in Spawn.
        if (bSendEvent == true)
        {
            Main.PickupManager.PickupKilled(m_PickupDestination, m_PickupType, m_nPerPickup, m_bFirst);
        }

        this.gameObject.SetActive(false);
        SetVisible(false);

        m_State = eState.DEAD;
    }

    public void WillBeDestroyed()
    {
        
    }

    /// <summary>
    /// Sums the four phase lengths, for example 0.2 + 0.3 + 0.1 + 0.6 = 1.2 s, using the times from
    /// the latest Spawn and the flight time of the current data.
    /// </summary>
    public float GetTotalDuration()
    {
        return (m_fDelayTime + m_fExplodeTime + m_fWaitTime + m_PickupData.m_FlightTime);
    }
}
