/*
 * Shows one UI element per loot bag slot, reading each slot's rarity and timer from
 * Main.LootBagManager and switching buttons, clock, highlights, animations and timer text between
 * an empty, a counting-down and a ready look. OnEnable fetches the reward value for
 * "LootBagTimerReduce" and redraws every slot through RefreshAll. Update then checks all slots
 * about once a second, writes the formatted time, and, when m_AutoUpdateState is set, redraws a
 * slot whose computed state or colour differs from what was last drawn. RefreshUI picks SetNone,
 * SetTimerActive or SetReady, and each of these stores the resulting state on the element so later
 * checks can compare against it. Element i is always paired with manager slot i.
 */
using I2.Loc;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using static cLootBagManager;

public class cLootBagScreen : MonoBehaviour
{
    #region Inspector Variables

    /// <summary>
    /// One entry per slot, in slot order; its length sets how many slots Update and RefreshAll
    /// visit.
    /// </summary>
    [Header("Loot Bags")] public cLootBagElement[] m_LootBagElements;

    /// <summary>
    /// Timers above this many seconds use the normal colour, and timers at or below it use the low
    /// colour; for example, with 600, a bag with 450 seconds left shows LOW.
    /// </summary>
    public float m_SecondsForLow;
    /// <summary>
    /// When false, Update only rewrites the timer text, so a change such as a timer reaching zero
    /// is drawn only on the next RefreshAll.
    /// </summary>
    public bool m_AutoUpdateState;

    [Header("Colours")] public Color m_NormalColour;
    public Color m_LowColour;

    #endregion Inspector Variables

    #region Member Variables

    /// <summary>
    /// Countdown to the next per-second check in Update; zero makes the next frame check.
    /// </summary>
    float m_SecondTimer = 0.0f;

    /// <summary>
    /// Seconds that one watched video takes off a timer; timers below it get the skip state instead
    /// of the reduce state.
    /// </summary>
    float m_fTimeReduceAmount;

    /// <summary>
    /// Colour a counting timer shows; INVALID is only the starting value in Update's checks.
    /// </summary>
    public enum eColourState
    {
        INVALID = 0,
        NORMAL,
        LOW,
    }

    /// <summary>
    /// Which look a slot has: counting with a reducing video, counting with a finishing video,
    /// ready to open, or empty.
    /// </summary>
    public enum eState
    {
        INVALID = 0,
        TIMER_REDUCE,
        TIMER_SKIP,
        READY,
        NONE,
    }

    /// <summary>
    /// Scene references for one slot, plus the state and colour last drawn, which are hidden from
    /// the inspector. Most references are null-checked before use, but the entries inside
    /// m_LootBags and m_Highlights are not.
    /// </summary>
    [System.Serializable]
    public class cLootBagElement
    {
        [HideInInspector]
        public eColourState m_ColourState;

        [HideInInspector]
        public eState m_State;

        public TextMeshProUGUI m_Timer;
        public Animation m_LootBagAnimation;
        public GameObject m_WatchButton;
        public GameObject m_OpenButton;
        public GameObject m_EmptyButton;
        public TextMeshProUGUI m_WatchButtonText;
        public Animation m_ClockObject;
        /// <summary>
        /// One object per rarity, indexed by the rarity's integer value; RefreshUI hides all of
        /// them and then shows the matching one.
        /// </summary>
        public GameObject[] m_LootBags;
        public GameObject[] m_Highlights;
        public GameObject m_LootBag;
        public GameObject m_EmptyObject;
    };

    #endregion Member Variables

    #region Monobehaviour Functions

    void OnEnable()
    {
        // Must be read before RefreshAll, because SetTimerActive compares timers against it.
        m_fTimeReduceAmount = Main.AdFrameworkInterface.GetRewardValueForLocation("LootBagTimerReduce");

        RefreshAll();
    }

    void Update()
    {
        m_SecondTimer -= Time.deltaTime;

        if (m_SecondTimer < 0.0f)
        {
            int nNumBags = m_LootBagElements.Length;
            for (int nSlot = 0; nSlot < nNumBags; nSlot++)
            {
                cLootBag slot = Main.LootBagManager.GetLootBag(nSlot);
                cLootBagElement element = m_LootBagElements[nSlot];

                eColourState colourState = eColourState.INVALID;
                eState state = eState.INVALID;

                // Uses the same thresholds as SetTimerActive, so the computed pair matches what a
                // redraw would store.
                if (slot.m_Rarity != eLootBagRarity.NOT_SET)
                {
                    if (slot.m_Timer > 0.0f)
                    {
                        if(element.m_Timer != null)
                            element.m_Timer.SetFormattedTime(slot.m_Timer, true);

                        if (slot.m_Timer > m_SecondsForLow)
                        {
                            colourState = eColourState.NORMAL;
                        }
                        else
                        {
                            colourState = eColourState.LOW;
                        }

                        // For example, with a reduce amount of 1800, 1200 seconds left gives
                        // TIMER_SKIP and 3600 gives TIMER_REDUCE.
                        if (slot.m_Timer < m_fTimeReduceAmount)
                        {
                            state = eState.TIMER_SKIP;
                        }
                        else
                        {
                            state = eState.TIMER_REDUCE;
                        }
                    }
                    else
                    {
                        colourState = eColourState.NORMAL;
                        state = eState.READY;
                    }
                }
                else
                {
                    colourState = eColourState.NORMAL;
                    state = eState.NONE;
                }

                if(m_AutoUpdateState)
                {
                    // Compares against the pair stored by the last SetNone, SetTimerActive or
                    // SetReady call for this slot.
                    if (element.m_State != state || element.m_ColourState != colourState)
                    {
                        RefreshUI(nSlot);
                    }
                }
            }
          
            // Adding instead of setting to one keeps the overshoot, so checks stay about a second
            // apart; for example, -0.02 becomes 0.98.
            m_SecondTimer += 1.0f;
        }

    }
    #endregion Monobehaviour Functions

    #region Member Functions

    /// <summary>
    /// Redraws each slot, then zeroes the countdown so the next Update runs a check straight away.
    /// </summary>
    public void RefreshAll()
    {
        int nNumBags = m_LootBagElements.Length;
        for (int nSlot = 0; nSlot < nNumBags; nSlot++)
        {
            RefreshUI(nSlot);
        }

        m_SecondTimer = 0.0f;
    }

    /// <summary>
    /// Hides every rarity object first. A filled slot then shows its timer and bag, hides the empty
    /// object, and takes the counting or ready look; a NOT_SET slot takes the empty look.
    /// </summary>
    void RefreshUI(int nSlot)
    {
        cLootBag lootBag = Main.LootBagManager.GetLootBag(nSlot);

        cLootBagElement element = m_LootBagElements[nSlot];

        // Set to -1 when the array is null, so both this loop and the range check below do
        // nothing.
        int bagLength = (element.m_LootBags == null) ? -1 : element.m_LootBags.Length;
        for (int i = 0; i < bagLength; i++)
        {
            element.m_LootBags[i].SetActive(false);
        }

        if (lootBag.m_Rarity != eLootBagRarity.NOT_SET)
        {
            if(element.m_Timer != null)
                element.m_Timer.gameObject.SetActive(true);

            if (element.m_LootBag != null)
                element.m_LootBag.SetActive(true);

            if (element.m_EmptyObject != null)
                element.m_EmptyObject.SetActive(false);

            if (lootBag.m_Timer > 0.0f)
            {
                SetTimerActive(lootBag, element);
            }
            else
            {
                SetReady(lootBag, element);
            }

            // Only rarities that index into m_LootBags show an object; for example, with three
            // objects, a rarity value of 3 shows none.
            if ((int)lootBag.m_Rarity >= 0 && (int)lootBag.m_Rarity < bagLength)
            {
                element.m_LootBags[(int)lootBag.m_Rarity].SetActive(true);
            }
        }
        else
        {
            SetNone(lootBag, element);
        }
    }

    /// <summary>
    /// Shows the watch button, hides the open and empty buttons, shows the clock, sets the timer
    /// colour and button text, writes the time, holds the bag animation still and hides the
    /// highlights.
    /// </summary>
    void SetTimerActive(cLootBag lootBag, cLootBagElement element)
    {
        if (element.m_WatchButton != null)
            element.m_WatchButton.SetActive(true);

        if (element.m_OpenButton != null)
            element.m_OpenButton.SetActive(false);

        if(element.m_EmptyButton != null)
            element.m_EmptyButton.SetActive(false);

        if (element.m_ClockObject != null)
        {
            element.m_ClockObject.gameObject.SetActive(true);
            element.m_ClockObject.enabled = false;
            element.m_ClockObject.enabled = true;
        }

        if (lootBag.m_Timer > m_SecondsForLow)
        {
            if (element.m_Timer != null)
                element.m_Timer.color = m_NormalColour;

            element.m_ColourState = eColourState.NORMAL;
        }
        else
        {
            if (element.m_Timer != null)
                element.m_Timer.color = m_LowColour;

            element.m_ColourState = eColourState.LOW;
        }

        if (lootBag.m_Timer < m_fTimeReduceAmount)
        {
            if (element.m_WatchButtonText != null)
                element.m_WatchButtonText.SetText(ScriptLocalization.UI_TitleScreen.LootBagFinishVideo);

            element.m_State = eState.TIMER_SKIP;
        }
        else
        {
            // In this branch the state stays TIMER_REDUCE even when the text below switches to the
            // finish wording; for example, with a reduce amount of 600 and 1000 seconds left.
            if(element.m_WatchButtonText != null)
            {
                string watchText = ScriptLocalization.UI_TitleScreen.LootBagWatchVideo;

                // A video takes off at least 30 minutes (cLootBagManager.VideoWatched). Example:
                // 1800 seconds or less gives 30 minutes and the "watch" text with that number; a
                // bag with no more than that left gets the "finish" text instead.
                int displayTimeMinutes = (int)(Mathf.Max(m_fTimeReduceAmount, 1800.0f) / 60.0f);
                // The minutes are truncated, so the comparison uses whole minutes; for example, a
                // reduce amount of 2000 gives 33 minutes, and the comparison is against 1980
                // seconds.
                if(lootBag.m_Timer > displayTimeMinutes * 60.0f)
                {
                    element.m_WatchButtonText.SetText(watchText, displayTimeMinutes);
                }
                else
                {
                    element.m_WatchButtonText.SetText(ScriptLocalization.UI_TitleScreen.LootBagFinishVideo);
                }
                
            }

            element.m_State = eState.TIMER_REDUCE;
        }

        if (element.m_Timer != null)
            element.m_Timer.SetFormattedTime(lootBag.m_Timer, true);

        if (element.m_LootBagAnimation != null)
        {
            // Sampling the clip at time zero before stopping leaves the bag in its first pose
            // instead of wherever it stopped.
            element.m_LootBagAnimation.clip.SampleAnimation(element.m_LootBagAnimation.gameObject, 0.0f);
            element.m_LootBagAnimation.Stop();
        }

        if (element.m_Highlights != null)
        {
            for (int i = 0; i < element.m_Highlights.Length; i++)
            {
                element.m_Highlights[i].SetActive(false);
            }
        }
    }

    /// <summary>
    /// Shows the open button, hides the clock, writes READY in the normal colour, plays the bag
    /// animation and shows the highlights.
    /// </summary>
    void SetReady(cLootBag lootBag, cLootBagElement element)
    {
        if (element.m_WatchButton != null)
            element.m_WatchButton.SetActive(false);

        if (element.m_OpenButton != null)
            element.m_OpenButton.SetActive(true);

        if (element.m_EmptyButton != null)
            element.m_EmptyButton.SetActive(false);

        if (element.m_ClockObject != null)
            element.m_ClockObject.gameObject.SetActive(false);

        if (element.m_Timer != null)
            element.m_Timer.color = m_NormalColour;

        element.m_ColourState = eColourState.NORMAL;
        element.m_State = eState.READY;

        if (element.m_Timer != null)
            element.m_Timer.SetText(ScriptLocalization.UI_General.READY);

        if (element.m_LootBagAnimation != null)
        {
            element.m_LootBagAnimation.Play();
            element.m_LootBagAnimation.enabled = false;
            element.m_LootBagAnimation.enabled = true;

            // A random start point means ready bags on screen are at different points of the loop.
            element.m_LootBagAnimation[element.m_LootBagAnimation.clip.name].normalizedTime = Random.Range(0.0f, 1.0f);
        }

        if (element.m_Highlights != null)
        {
            for (int i = 0; i < element.m_Highlights.Length; i++)
            {
                element.m_Highlights[i].SetActive(true);
            }
        }
    }

    /// <summary>
    /// Shows the empty button and empty object, and hides the watch and open buttons, the clock,
    /// the bag and the timer text.
    /// </summary>
    void SetNone(cLootBag lootBag, cLootBagElement element)
    {
        if (element.m_WatchButton != null)
            element.m_WatchButton.SetActive(false);

        if (element.m_OpenButton != null)
            element.m_OpenButton.SetActive(false);

        if (element.m_EmptyButton != null)
            element.m_EmptyButton.SetActive(true);

        if (element.m_ClockObject != null)
            element.m_ClockObject.gameObject.SetActive(false);

        if (element.m_LootBag != null)
            element.m_LootBag.SetActive(false);

        if (element.m_EmptyObject != null)
            element.m_EmptyObject.SetActive(true);

        if (element.m_Timer != null)
            element.m_Timer.color = m_NormalColour;

        element.m_ColourState = eColourState.NORMAL;
        element.m_State = eState.NONE;

        if (element.m_Timer != null)
            element.m_Timer.gameObject.SetActive(false);
    }

    /// <summary>
    /// Makes the next Update run the per-second check at once.
    /// </summary>
    public void ResetTimer()
    {
        m_SecondTimer = 0.0f;
    }

    #endregion Member Functions
}
