/*
 * Drives the environment selection screen. The player pages through environments with buttons or
 * horizontal swipes, and each change calls Refresh to update the buttons, texts and jail cells;
 * PickEnvironment makes the shown one current. An unlock runs in two timed stages through shared
 * state. QueueUnlock stores an environment, the next Refresh moves it into m_QueuedEnvironment and
 * starts m_UnlockTime, and when that runs out Update selects it. The resulting Refresh then starts
 * the padlock animation and clears the queue, and once that clip's length has passed the padlock
 * is hidden. Swipes are ignored while an unlock is queued.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class cEnvironmentScreen : MonoBehaviour, IAwake
{
    [SerializeField] private Image m_BackgroundImage = null;
    [SerializeField] private Image m_BannerImage = null;
    [SerializeField] private TextMeshProUGUI m_CityText = null;
    [SerializeField] private TextMeshProUGUI m_DescriptionText = null;
    [SerializeField] private TextMeshProUGUI m_ProgressText = null;
    [SerializeField] private GameObject m_ButtonSelect = null;
    [SerializeField] private GameObject m_ButtonSelectInactive = null;
    [SerializeField] private GameObject m_SelectedText = null;
    [SerializeField] private cJailCellScreen m_JailCellScreen = null;
    [SerializeField] private Animation m_PadlockAnimation = null;
    [SerializeField] private GameObject m_Padlock = null;
    [SerializeField] private float m_UnlockTime;
    private Vector2 m_SwipeStart;
    private Vector2 m_SwipeEnd;
    private const float m_fMinimumSwipeDistance = 30.0f;

    [HideInInspector] public eEnvironment m_CurrentlySelectedEnvironment = eEnvironment.NOT_SET; //The environment the player is currently happening to view in the menus
    [HideInInspector] public eEnvironment m_EnvironmentToQueue = eEnvironment.NOT_SET; //Once we show this menu we will queue this stage to be unlocked
    [HideInInspector] public eEnvironment m_QueuedEnvironment = eEnvironment.NOT_SET; //The stage we will unlock once the timer has run out
    private float m_Timer = 0f;


    public void OnAwake()
    {
        Main.EnvironmentScreen = this;

        m_CurrentlySelectedEnvironment = Main.SaveDataPlayer.GetCurrentEnvironment();

        m_JailCellScreen.Init();
    }


    private void OnEnable()
    {
        // A queue left from a previous showing is dropped; the padlock sequence restarts only from
        // m_EnvironmentToQueue.
        m_QueuedEnvironment = eEnvironment.NOT_SET;
        m_Timer = 0;
        Refresh();
    }


    private void Update()
    {
        if (m_Timer > 0f)
        {
            m_Timer -= Time.deltaTime;

            // When the first stage expires, the queued environment is selected; when the second
            // expires, with the queue already cleared, the padlock is hidden.
            if (m_Timer <= 0f)
            {
                if (m_QueuedEnvironment != eEnvironment.NOT_SET)
                    SetEnvironment(m_QueuedEnvironment);
                else
                    m_Padlock.SetActive(false);
            }
        }

        // Timers still run while input is blocked, so the queued unlock can finish.
        if (IsBlockingInput())
            return;


        // Touch input
        if (Input.touchCount > 0)
        {
            Touch touch = Input.GetTouch(0);

            switch (touch.phase)
            {
                // Only the first touch is tracked; intermediate phases are ignored and the
                // distance is measured from where the touch began to where it ended.
                case TouchPhase.Began:
                    m_SwipeStart = touch.position;
                    m_SwipeEnd = m_SwipeStart;
                    break;
                case TouchPhase.Ended:
                case TouchPhase.Canceled:
                    m_SwipeEnd = touch.position;

                    Vector2 swipeDifference = (m_SwipeEnd - m_SwipeStart);
                    float swipeDistance = swipeDifference.magnitude;

                    // Swipes shorter than 30 pixels are ignored.
                    if (swipeDistance >= m_fMinimumSwipeDistance)
                    {
                        float directionDotRight = Vector2.Dot(swipeDifference.normalized, Vector2.right);

                        // A dot product of at least 0.5 means the swipe is within 60 degrees of
                        // horizontal: a swipe of (40, 30) is 50 long with a dot of 0.8 and counts.
                        if (Mathf.Abs(directionDotRight) >= 0.5f)
                        {
                            // A rightward swipe steps backward and a leftward swipe steps forward.
                            if (Mathf.Sign(directionDotRight) >= 0.0f)
                            {
                                NextEnvironment(false);
                            }
                            else
                            {
                                NextEnvironment(true);
                            }
                        }
                    }
                    break;
            }
        }
    }
    

    public void PickEnvironment()
    {
		Main.EnvironmentManager.ChangeEnvironment(m_CurrentlySelectedEnvironment);
        UpdateButtons();
        UpdateText();
    }


    public void NextEnvironment(bool forward)
    {
        int nEnvironmentCount = Main.EnvironmentManager.m_iEnvironmentCount;

        if (forward)
        {
            m_CurrentlySelectedEnvironment++;

            // Values wrap at both ends: with 4 environments, stepping forward from 3 gives 4 and
            // resets to ENVIRONMENT_1, and stepping back from 0 gives -1 and becomes 3.
            if ((sbyte)m_CurrentlySelectedEnvironment >= nEnvironmentCount)
            {
                m_CurrentlySelectedEnvironment = eEnvironment.ENVIRONMENT_1;
            }
        }
        else
        {
            m_CurrentlySelectedEnvironment--;

            if ((sbyte)m_CurrentlySelectedEnvironment <= -1)
            {
                m_CurrentlySelectedEnvironment = (eEnvironment)(nEnvironmentCount - 1);
            }
        }

        Main.AudioManager.TryPlaySound(cAudioManager.eSound.GENERIC_SMALL_SWOOSH);

        Refresh();
    }


    public void SetEnvironment(eEnvironment environment)
    {
        // Selecting the location already shown does nothing, so the padlock cannot be replayed,
        // unless its unlock is the one queued: then it refreshes to play the padlock.
        if (m_CurrentlySelectedEnvironment == environment && m_QueuedEnvironment != environment)
            return;

        m_CurrentlySelectedEnvironment = environment;
        Refresh();
    }


    public void QueueUnlock(eEnvironment environment)
    {
        m_EnvironmentToQueue = environment;
    }


    private void Refresh()
    {
        UpdateButtons();
        UpdateText();

        m_JailCellScreen.ShowCells(Main.EnvironmentManager.GetEnvironmentData(m_CurrentlySelectedEnvironment), Main.SaveDataPlayer.GetCrimeLordsCaught(m_CurrentlySelectedEnvironment));
    }


    private void UpdateButtons()
    {
        bool unlocked = Main.SaveDataPlayer.IsEnvironmentUnlocked(m_CurrentlySelectedEnvironment);
        bool isEquipped = (m_CurrentlySelectedEnvironment == Main.SaveDataPlayer.GetCurrentEnvironment());

        // Exactly one of the three controls is active: select for an unlocked environment,
        // inactive for a locked one, and the selected label for the current environment.
        m_ButtonSelect.SetActive(unlocked && !isEquipped);
        m_ButtonSelectInactive.SetActive(!unlocked && !isEquipped);
        m_SelectedText.SetActive(isEquipped);

        // Second stage: the queued environment is on screen, so the queue clears and the padlock
        // plays for its clip length.
        if (m_CurrentlySelectedEnvironment == m_QueuedEnvironment)
        {
            m_QueuedEnvironment = eEnvironment.NOT_SET;
            m_Timer = m_PadlockAnimation.clip.length;
            m_Padlock.SetActive(true);
            m_PadlockAnimation.Play();
            m_PadlockAnimation.enabled = false; m_PadlockAnimation.enabled = true; //Hacky fix to have it play at the right frame rate
        }
        else if (m_EnvironmentToQueue != eEnvironment.NOT_SET)
        {
            m_QueuedEnvironment = m_EnvironmentToQueue;
            m_EnvironmentToQueue = eEnvironment.NOT_SET;

            m_Padlock.SetActive(!unlocked);
            m_Timer = m_UnlockTime;
        }
        else
        {
            m_Padlock.SetActive(!unlocked); //Only show padlock if it's locked
        }

        // Locked environments hold the padlock at its first frame.
        if (!unlocked)
            m_PadlockAnimation.clip.SampleAnimation(m_PadlockAnimation.gameObject, 0.0f);

    }


    private void UpdateText()
    {
        m_CityText.SetText(Main.EnvironmentManager.GetEnvironmentData(m_CurrentlySelectedEnvironment).GetName());

        if (Main.SaveDataPlayer.IsEnvironmentUnlocked(m_CurrentlySelectedEnvironment))
        {
            m_DescriptionText.SetText(Main.EnvironmentManager.GetEnvironmentData(m_CurrentlySelectedEnvironment).GetDescription());
        }
        else
        {
            m_DescriptionText.SetText(
                Main.EnvironmentManager.GetEnvironmentData(m_CurrentlySelectedEnvironment).GetLockedDescription());
        }

        // Progress reads the crime lords caught over the count needed for the next unlock, such as
        // 2/5.
        m_ProgressText.SetText(
            "{0}/{1}",
            Main.SaveDataPlayer.GetCrimeLordsCaught(m_CurrentlySelectedEnvironment),
            Main.EnvironmentManager.GetEnvironmentData(m_CurrentlySelectedEnvironment).CrimeLordsToUnlockNext);
    }

    /// <summary>
    /// True for the whole first stage, from queueing until the queued environment is selected.
    /// </summary>
    public bool IsBlockingInput()
    {
        return m_QueuedEnvironment != eEnvironment.NOT_SET;
    }
}
