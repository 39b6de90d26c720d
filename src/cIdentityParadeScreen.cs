using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class cIdentityParadeScreen : MonoBehaviour, IAwake
{
    public enum eState
    {
        TRANSITION_IN = 0,
        INTRO,
        REVEAL_SUSPECTS,
        CAMERA_PAN,
        PICKING,
        IDLE,
        SUCCESS
    }

    [System.Serializable]
    public class cHighlightData
    {
        public float m_Greyscale = 0;
        public float m_Emissive = 0;
        public float m_Tint = 0;
    }

    [System.Serializable]
    public class cRevealData
    {
        public float m_GlassTransparent = 0;
        public float m_GlassDarkness = 0;
        public Color m_TintColor;
    }

    [Header("Suspects")]
    public cSuspectPanel[] m_SuspectPanels;
    public GameObject[] m_PickingObjects;
    public ScrollRect m_ScrollView;
    public AnimationClip m_ArrestedAnimClip;
    public Animation m_ArrestedAnimation;
    public GameObject m_ArrestedObject;

    [Header("Clues")]
    public GameObject[] m_ClueRootObjects;
    public cSuspectPanel[] m_ClueParents;

    [Header("Timer")]
    public RectTransform m_TimerBackground;
    public RectTransform m_TimerBar;
    public float m_IntroDelayTime;
    public float m_TimePerClueIntro;
    public float m_RevealDelayTime;
    public float m_RevealTime;
    public float m_CameraDelayTime;
    public float m_PickingDelayTime;
    public float m_PanicTime;
    public GameObject m_Vignette;

    [Header("Animation")]
    public Animation m_CameraPanAnimation;

    [Header("Highlight")]
    public cHighlightData m_NormalHighlight = null;
    public cHighlightData m_OffHighlight = null;
    public cHighlightData m_OnHighlight = null;

    [Header("Reveal")]
    public Material m_GlassMaterial;
    public Material m_LightMaterial;
    public cRevealData m_Visible = null;
    public cRevealData m_Hidden = null;
    
    [Header("Scrolling")]
    [SerializeField]
    private cScrollViewScroller m_Scroller;
    [SerializeField]
    private float m_fSnapVelocity = 0.15f;
    private bool m_bDragging = false;
    private bool m_bDraggingEnded = false;

    [Header("FTUE")]
    public cFTUEStageData m_FailWrongStageData;
    public cFTUEStageData m_FailTimerStageData;

    private eState m_State = eState.IDLE;
    private cShuffleBag<int> m_SuspectsBag = new cShuffleBag<int>();
    private Dictionary<cSuspectItemData, cIdentikitObject> m_ClueMappings = null;
    private cSuspectColourData m_MainSuspectSkinColourData = null;
    private cSuspectColourData m_MainSuspectHairColourData = null;
    
    private int m_MainSuspectIndex = 0;
    private int m_LastPickedSuspectIndex;
    private int m_LastTimerText = 0;
    private int m_LastTimerHalfSecondText = 0;
    private int m_LastTimerFullSecondText = 0;
    private float m_Timer = 0;
    private float m_Time = 0;
    private bool m_WillResetScrollView = false;
    private bool m_ResetScrollView = false;
    private bool m_RandomiseSuspects = false;
    private float m_HighlightTimer = 0;
    private cHighlightData m_Highlight = new cHighlightData();
    private bool m_FailTimer = false;

    public void OnAwake()
    {
        int numSuspectPanels = m_SuspectPanels.Length;
        for (int i = 0; i < numSuspectPanels; i++)
        {
            cSuspectPanel suspectPanel = m_SuspectPanels[i];
            m_SuspectsBag.Add(i);
            suspectPanel.Init(i);
        }

        numSuspectPanels = m_ClueParents.Length;
        for (int i = 0; i < numSuspectPanels; i++)
        {
            cSuspectPanel suspectPanel = m_ClueParents[i];
            suspectPanel.Init(i);
        }

        m_ClueMappings = new Dictionary<cSuspectItemData, cIdentikitObject>(numSuspectPanels);
        
        Main.IdentityParadeScreen = this;
    }

    void OnDisable()
    {
        Clear();
    }

    void OnEnable()
    {
        SetState(eState.TRANSITION_IN);
    }

    // Update is called once per frame
    void Update()
    {
        switch (m_State)
        {
            case eState.INTRO:
                {
                    m_Timer -= Time.deltaTime;
                    if (m_Timer <= 0)
                    {
                        SetState(eState.REVEAL_SUSPECTS);
                    }
                    break;
                }
            case eState.REVEAL_SUSPECTS:
                {
                    m_Timer -= Time.deltaTime;
                    if (m_Timer > 0)
                    {
                        float fPercentage = 1.0f - Mathf.Clamp01((m_Timer - m_CameraDelayTime) / m_RevealTime);
                        ProcessReveal(fPercentage);
                    }
                    else
                    {
                        SetState(eState.CAMERA_PAN);
                    }
                    break;
                }
            case eState.CAMERA_PAN:
                {
                    m_Timer -= Time.deltaTime;
                    if (m_Timer <= 0)
                    {
                        SetState(eState.PICKING);
                    }
                    break;
                }
            case eState.PICKING:
                {
                    bool bIgnoreTimer = false;

                    if (Main.FTUEManager.IsFTUEActive(cFTUEManager.eFTUEType.PICK_WRONG_DIRECTIONS))
                    {
                        m_HighlightTimer += Time.deltaTime;

                        CalculateHighlight();

                        int numSuspectPanels = m_SuspectPanels.Length;
                        for (int i = 0; i < numSuspectPanels; i++)
                        {
                            m_SuspectPanels[i].UpdateHighlighting(m_OffHighlight, m_Highlight);
                        }
                        
                        int numClueParents = m_ClueParents.Length;
                        for (int i = 0; i < numClueParents; i++)
                        {
                            m_ClueParents[i].UpdateHighlighting(m_OffHighlight, m_Highlight);
                        }

                        cFTUEStageData currentStage = Main.FTUEManager.GetCurrentStageData();
                        if (currentStage.m_DisableTimer)
                        {
                            bIgnoreTimer = true;
                        }

                        if (m_FailTimer)
                        {
                            bIgnoreTimer = true;
                        }
                    }

                    if (!bIgnoreTimer)
                    {
                        m_Timer -= Time.deltaTime;
                    }

                    if (m_PanicTime >= m_Timer)
                    {
                        int halfSecond = Mathf.CeilToInt(m_Timer / 0.5f);
                        if (m_LastTimerHalfSecondText != halfSecond)
                        {
                            Main.AudioManager.TryPlaySound(cAudioManager.eSound.TIMER_BEEP);
                            m_LastTimerHalfSecondText = halfSecond;
                        }

                        if (!m_Vignette.activeSelf)
                        {
                            m_Vignette.SetActive(true);
                        }
                    }
                    else
                    {
                        int timerText = Mathf.CeilToInt(m_Timer);

                        if (m_LastTimerFullSecondText != timerText)
                        {
                            Main.AudioManager.TryPlaySound(cAudioManager.eSound.TIMER_BEEP_NORMAL);
                            m_LastTimerFullSecondText = timerText;
                        }
                    }

                    if (m_Timer <= 0)
                    {
                        if (Main.FTUEManager.IsFTUEActive(cFTUEManager.eFTUEType.PICK_WRONG_DIRECTIONS) && !m_FailTimer)
                        {
                            Main.FTUEManager.StartConditionalStage(m_FailTimerStageData);
                            m_FailTimer = true;
                            VideoWatched();
                        }
                        else
                        {
#if (UNITY_IOS || UNITY_ANDROID) && !(UNITY_STANDALONE || UNITY_EDITOR)
                            iOSHapticFeedback.Instance.Trigger(iOSHapticFeedback.iOSFeedbackType.Failure);
#endif
                            m_LastPickedSuspectIndex = -1;
                            Fail();
                            Main.AudioManager.TryPlaySound(cAudioManager.eSound.OUT_OF_TIME);

                        }

#if (UNITY_IOS || UNITY_ANDROID) && !(UNITY_STANDALONE || UNITY_EDITOR)
                        iOSHapticFeedback.Instance.Trigger(iOSHapticFeedback.iOSFeedbackType.Failure);
#endif
                        m_LastPickedSuspectIndex = -1;
                    }

                    Vector2 scaleDelta = m_TimerBar.sizeDelta;
                    float value = m_Timer / m_Time;
                    scaleDelta.x = m_TimerBackground.sizeDelta.x * value;
                    m_TimerBar.sizeDelta = scaleDelta;

                    // if we have released the scroll rect and its velocity is low enough (set in editor)
                    if ((m_bDragging == false) && (m_bDraggingEnded == true))
                    {
                        bool bVelocityLow = Mathf.Abs(m_Scroller.m_ScrollRect.velocity.x) <= m_fSnapVelocity;
                        if (bVelocityLow == true)
                        {
                            m_bDraggingEnded = false;

                            ScrollToNearestSuspect();
                        }
                    }

                    break;
                }
            case eState.SUCCESS:
                {
                    m_Timer -= Time.deltaTime;
                    if (m_Timer <= 0)
                    {
                        Main.PopupManager.TryShowPopup(cPopupManager.ePopup.IDENTITY_SUCCESS, true);
                        Main.UIManager.HidePage(cPage.ePage.IDENTITY_PARADE_SCREEN);

                        SetState(eState.IDLE);
                    }
                    break;
                }
        }

        if (m_ResetScrollView)
        {
            m_ResetScrollView = false;
            ResetScrollViewLater();
        }
    }
    
    void LateUpdate()
    {
        if (m_RandomiseSuspects)
        {
            m_RandomiseSuspects = false;

            m_ResetScrollView = true;
            RandomiseAllSuspects();
        }
    }

    void SetState(eState state)
    {
        switch (state)
        {
            case eState.TRANSITION_IN:
                {
                    Main.AnalyticsManager.LogParadeEntered();
                    
                    int numSuspectPanels = m_SuspectPanels.Length;
                    for (int i = 0; i < numSuspectPanels; i++)
                    {
                        m_SuspectPanels[i].gameObject.SetActive(true);
                    }

                    numSuspectPanels = m_ClueRootObjects.Length;
                    for (int i = 0; i < numSuspectPanels; i++)
                    {
                        m_ClueRootObjects[i].SetActive(true);
                    }

                    int numPickingObjects = m_PickingObjects.Length;
                    for (int i = 0; i < numPickingObjects; i++)
                    {
                        m_PickingObjects[i].SetActive(false);
                    }

                    m_ArrestedObject.SetActive(false);
                    m_Vignette.SetActive(false);

                    m_LastPickedSuspectIndex = -1;
                    m_RandomiseSuspects = true;

                    m_bDragging = false;
                    m_bDraggingEnded = false;

                    m_FailTimer = false;

                    SetClueHighlighting(m_NormalHighlight);
                    SetHighlighting(m_OffHighlight);
                    ProcessReveal(0);

                    break;
                }
            case eState.INTRO:
                {
                    Main.SaveDataPlayer.ResetClues();

                    int numClueParents = m_ClueParents.Length;
                    for (int i = 0; i < numClueParents; i++)
                    {
                        cPickupManager.ePickupDestination destination = cPickupManager.ePickupDestination.TOP_BAR_CLUE_0 + i;
                        float fDelayTime = m_IntroDelayTime + (m_TimePerClueIntro * i);

                        Main.PickupManager.SpawnUIPickup(cPickupManager.ePickupType.CLUE_ITEM,
                                                         destination,
                                                         cPickupManager.ePickupSource.TOP_BAR_CLUE,
                                                         1,
                                                         fDelayTime);

                        Main.AudioManager.TryPlaySound(cAudioManager.eSound.IDENTITY_PARADE_EVIDENCE_REVEAL, fDelayTime);
                    }

                    m_Timer = (m_TimePerClueIntro * numClueParents) + m_IntroDelayTime + m_RevealDelayTime;

                    break;
                }
            case eState.REVEAL_SUSPECTS:
                {
                    Main.TopBarScreen.Hide();
                    m_Timer = m_CameraDelayTime + m_RevealTime;
                    break;
                }
            case eState.CAMERA_PAN:
                {
                    m_Timer = m_CameraPanAnimation.clip.length + m_PickingDelayTime;
                    m_CameraPanAnimation.Play();
                    ProcessReveal(1);
                    break;
                }
            case eState.PICKING:
                {
                    int numPickingObjects = m_PickingObjects.Length;
                    for (int i = 0; i < numPickingObjects; i++)
                    {
                        m_PickingObjects[i].SetActive(true);
                    }

                    m_Vignette.SetActive(false);

#if (UNITY_IOS || UNITY_ANDROID) && !(UNITY_STANDALONE || UNITY_EDITOR)
                    iOSHapticFeedback.Instance.Trigger(iOSHapticFeedback.iOSFeedbackType.Warning);
#endif

                    if (Main.FTUEManager.IsFTUEActive(cFTUEManager.eFTUEType.PICK_WRONG_DIRECTIONS))
                    {
                        m_Time = Main.GameManager.m_EconomyData.m_FTUESecondsToIdentifyCrimeLord;
                    }
                    else
                    {
                        m_Time = Main.GameManager.m_EconomyData.m_SecondsToIdentifyCrimeLord;
                    }

                    m_Timer = m_Time;
                    m_HighlightTimer = 0;

                    m_LastTimerText = -1;
                    m_LastTimerHalfSecondText = -1;
                    break;
                }
            case eState.IDLE:
                {
                    int numPickingObjects = m_PickingObjects.Length;
                    for (int i = 0; i < numPickingObjects; i++)
                    {
                        m_PickingObjects[i].SetActive(false);
                    }
                    m_Vignette.SetActive(false);

                    SetClueHighlighting(m_NormalHighlight);
                    SetHighlighting(m_NormalHighlight);
                    break;
                }
            case eState.SUCCESS:
                {
                    m_Timer = m_ArrestedAnimClip.length;

                    m_ArrestedObject.SetActive(true);
                    m_ArrestedAnimation.Play();
                    // have to re-enable for editor version, because animation never plays the first time
                    // fixes animation weirdness for the arrested graphic
                    m_ArrestedAnimation.enabled = false;
                    m_ArrestedAnimation.enabled = true;

                    Main.AudioManager.TryPlaySound(cAudioManager.eSound.GAVEL, 0.65f);
                    break;
                }
        }

        m_State = state;
    }

    public void RandomiseAllSuspects()
    {
        Clear();

        List<cSuspectItemData> suspectItems = Main.GameManager.m_SuspectData.GetRandomMainSuspectItems();

        int suspectsIndex = m_SuspectsBag.GetNext();
        cSuspectPanel suspectsPanel = m_SuspectPanels[suspectsIndex];
        m_MainSuspectIndex = suspectsIndex;

        suspectsPanel.SetItems(ref suspectItems);
        int numSuspectItems = suspectItems.Count;
        for (int i = 0; i < numSuspectItems; i++)
        {
            if (m_MainSuspectSkinColourData == null)
            {
                m_MainSuspectSkinColourData = suspectItems[i].GetSkinColour();
            }

            if (m_MainSuspectHairColourData == null)
            {
                m_MainSuspectHairColourData = suspectItems[i].GetHairColour();
            }
        }

        int numClueParents = m_ClueParents.Length;
        suspectItems = Main.GameManager.m_SuspectData.GetClues(numClueParents);
        suspectsPanel.GetClues(ref suspectItems, ref m_ClueMappings);

        numClueParents = Mathf.Min(suspectItems.Count, numClueParents);
        for (int i = 0; i < numClueParents; i++)
        {
            cSuspectItemData clueItemData = suspectItems[i];
            if (m_ClueMappings.ContainsKey(clueItemData) == false)
            {
                continue;
            }

            cIdentikitObject clueIdentikitObject = m_ClueMappings[clueItemData];

            suspectsPanel = m_ClueParents[i];
            suspectsPanel.SetClue(clueItemData.m_ClueParentItem, clueItemData, clueIdentikitObject);
        }

        int numSuspectPanels = m_SuspectPanels.Length - 1;
        for (int i = 0; i < numSuspectPanels; i++)
        {
            int numItemsInCommon = Main.GameManager.m_SuspectData.GetNumItemsInCommon(i);
            suspectItems = Main.GameManager.m_SuspectData.GetRandomFakeSuspectItems(numItemsInCommon);
            suspectsIndex = m_SuspectsBag.GetNext();
            suspectsPanel = m_SuspectPanels[suspectsIndex];
            suspectsPanel.SetItems(ref suspectItems);
        }

        m_SuspectsBag.Reset();

        int numClueRoots = m_ClueRootObjects.Length;
        for (int i = 0; i < numClueRoots; i++)
        {
            m_ClueRootObjects[i].SetActive(false);
        }
    }

    public void PickSuspect(cButton button)
    {
        if (m_State != eState.PICKING)
        {
            return;
        }

        cSuspectPanel pickedSuspect = GetNearestSuspect(true);
        
        if (pickedSuspect == null)
        {
            return;
        }

        m_LastPickedSuspectIndex = pickedSuspect.m_nIndex;

        if (m_MainSuspectIndex == m_LastPickedSuspectIndex)
        {
            Success();
        }
        else
        {
            if (Main.FTUEManager.IsFTUEActive(cFTUEManager.eFTUEType.PICK_WRONG_DIRECTIONS))
            {
                Main.FTUEManager.StartConditionalStage(m_FailWrongStageData);
                VideoWatched();
            }
            else
            {
                Fail();
            }

            Main.AudioManager.TryPlaySound(cAudioManager.eSound.IDENTITY_PARADE_INCORRECT_STING);
        }
    }

    public void Success()
    {
        Main.AnalyticsManager.LogParadeResult(true, false, (m_Time - m_Timer));
        
        cEnvironmentData environmentData = Main.EnvironmentManager.GetLastUnlockedEnvironment();
        int crimeLord = Main.SaveDataPlayer.GetCrimeLordsCaught(environmentData.m_EnvironmentType);
        Main.EnvironmentManager.CrimeLordCaught(environmentData.m_EnvironmentType, true);

        int skinIndex = Main.GameManager.m_SuspectData.FindSuspectColourIndex(m_MainSuspectSkinColourData);
        Main.SaveDataPlayer.SetCrimeLordSkinColour(environmentData.m_EnvironmentType, crimeLord, skinIndex);

        int hairIndex = Main.GameManager.m_SuspectData.FindSuspectColourIndex(m_MainSuspectHairColourData);
        Main.SaveDataPlayer.SetCrimeLordHairColour(environmentData.m_EnvironmentType, crimeLord, hairIndex);

        Main.CrimeLordFoundScreen.SetEnvironment(environmentData.m_EnvironmentType);
        
        m_SuspectPanels[m_MainSuspectIndex].TriggerCaughtAnimation();

        SetState(eState.IDLE);
        m_ScrollView.StopMovement();

        if (Main.FTUEManager.IsFTUEActive(cFTUEManager.eFTUEType.PICK_WRONG_DIRECTIONS))
        {
            Main.FTUEManager.ProgressCurrentStage();
        }

        SetState(eState.SUCCESS);
    }

    public void Fail()
    {
        Main.PopupManager.TryShowPopup(cPopupManager.ePopup.IDENTITY_FAIL);

        if (m_Timer > 0)
        {
            Main.SaveDataComponentAchievements.SetAchievementProgress(ElneRex.SaveData.cSaveDataComponent_Achievements.cAchievements.eAchievements.ACCUSE_INNOCENT_SUSPECT_ACCUSER, 1, true);
            Main.IdentityParadeFailScreen.SetWrongSuspect();
        }
        else
        {
            Main.IdentityParadeFailScreen.SetTimeUp();
        }

        Main.AnalyticsManager.LogParadeResult(false, m_Timer <= 0, (m_Time - m_Timer));

        SetState(eState.IDLE);
        m_ScrollView.StopMovement();

        if (Main.FTUEManager.IsFTUEActive(cFTUEManager.eFTUEType.PICK_WRONG_DIRECTIONS))
        {
            Main.FTUEManager.ProgressCurrentStage();
        }
    }

    public void VideoWatched()
    {
        if ((m_LastPickedSuspectIndex >= 0) && (m_LastPickedSuspectIndex < m_SuspectPanels.Length))
        {
            m_SuspectPanels[m_LastPickedSuspectIndex].gameObject.SetActive(false);
        }

        m_LastPickedSuspectIndex = -1;

        SetState(eState.PICKING);
    }

    void Clear()
    {
        Main.GameManager.m_SuspectData.ClearAll();

        int numSuspectsPanels = m_SuspectPanels.Length;
        for (int i = 0; i < numSuspectsPanels; i++)
        {
            m_SuspectPanels[i].Clear();
        }
        
        int numClueParents = m_ClueParents.Length;
        for (int i = 0; i < numClueParents; i++)
        {
            m_ClueParents[i].Clear();
        }
        
        m_ClueMappings.Clear();
        m_MainSuspectSkinColourData = null;
        m_MainSuspectHairColourData = null;
    }

    public void ResetScrollViewLater()
    {
        if (gameObject.activeInHierarchy && !m_WillResetScrollView)
        {
            StartCoroutine(ResetScrollView());
            m_WillResetScrollView = true;
        }
    }

    public void ResetScrollViewNow()
    {
        m_ScrollView.horizontalNormalizedPosition = 1;
        m_ScrollView.StopMovement();
    }

    System.Collections.IEnumerator ResetScrollView()
    {
        yield return null;
        m_WillResetScrollView = false;

        ResetScrollViewNow();
    }

    public void OnDragEnded()
    {
        m_bDragging = false;
        m_bDraggingEnded = true;
    }

    public void OnDragStarted()
    {
        m_bDragging = true;
    }

    void ScrollToNearestSuspect()
    {
        cSuspectPanel panel = GetNearestSuspect(false);
        GameObject target = panel.gameObject;
        m_Scroller.ScrollToElement(target);
    }

    cSuspectPanel GetNearestSuspect(bool bIncludeInactive)
    {
        Vector3 comparePosition = m_Scroller.m_ScrollRectRectTrans.transform.position;

        int numSuspect = m_SuspectPanels.Length;
        float fNearestDist = float.MaxValue;
        int nearestSuspect = numSuspect / 2;

        for (int index = 0; index < numSuspect; index++)
        {
            if (m_SuspectPanels[index].gameObject.activeSelf == false && bIncludeInactive == false)
            {
                continue;
            }

            Transform tr = m_SuspectPanels[index].m_Transform;
            Vector3 pos = tr.position;

            float dist = (comparePosition - pos).sqrMagnitude;
            if (dist < fNearestDist)
            {
                nearestSuspect = index;
                fNearestDist = dist;
            }
        }

        cSuspectPanel nearestPanel = m_SuspectPanels[nearestSuspect];
        if (nearestPanel.gameObject.activeSelf == false)
        {
            if (bIncludeInactive)
            {
                return null;
            }
        }

        return nearestPanel;
    }

    void CalculateHighlight()
    {
        if (m_Highlight.m_Greyscale > m_NormalHighlight.m_Greyscale)
        {
            m_Highlight.m_Greyscale = Mathf.PingPong(m_HighlightTimer, m_OnHighlight.m_Greyscale - m_NormalHighlight.m_Greyscale) + m_NormalHighlight.m_Greyscale;
        }
        else
        {
            m_Highlight.m_Greyscale = m_OnHighlight.m_Greyscale;
        }

        if (m_Highlight.m_Emissive > m_NormalHighlight.m_Emissive)
        {
            m_Highlight.m_Emissive = Mathf.PingPong(m_HighlightTimer, m_OnHighlight.m_Emissive - m_NormalHighlight.m_Emissive) + m_NormalHighlight.m_Emissive;
        }
        else
        {
            m_Highlight.m_Emissive = m_OnHighlight.m_Emissive;
        }

        if (m_Highlight.m_Tint > m_NormalHighlight.m_Tint)
        {
            m_Highlight.m_Tint = Mathf.PingPong(m_HighlightTimer, m_OnHighlight.m_Tint - m_NormalHighlight.m_Tint) + m_NormalHighlight.m_Tint;
        }
        else
        {
            m_Highlight.m_Tint = m_OnHighlight.m_Tint;
        }
    }

    void SetClueHighlighting(cHighlightData highlightData)
    {
        int numClueParents = m_ClueParents.Length;
        for (int i = 0; i < numClueParents; i++)
        {
            m_ClueParents[i].SetHighlighting(highlightData);
        }
    }

    void SetHighlighting(cHighlightData highlightData)
    {
        int numSuspectPanels = m_SuspectPanels.Length;
        for (int i = 0; i < numSuspectPanels; i++)
        {
            m_SuspectPanels[i].SetHighlighting(highlightData);
        }
    }

    void ProcessReveal(float fPercentage)
    {
        m_Highlight.m_Greyscale = Mathf.Lerp(m_OffHighlight.m_Greyscale, m_NormalHighlight.m_Greyscale, fPercentage);
        m_Highlight.m_Emissive = Mathf.Lerp(m_OffHighlight.m_Emissive, m_NormalHighlight.m_Emissive, fPercentage);
        m_Highlight.m_Tint = Mathf.Lerp(m_OffHighlight.m_Tint, m_NormalHighlight.m_Tint, fPercentage);

        SetHighlighting(m_Highlight);

        float fGlassTransparent = Mathf.Lerp(m_Hidden.m_GlassTransparent, m_Visible.m_GlassTransparent, fPercentage);
        float fGlassDarkness = Mathf.Lerp(m_Hidden.m_GlassDarkness, m_Visible.m_GlassDarkness, fPercentage);
        Color tintColor = Color.Lerp(m_Hidden.m_TintColor, m_Visible.m_TintColor, fPercentage);

        m_GlassMaterial.SetFloat("_Transparent", fGlassTransparent);
        m_GlassMaterial.SetFloat("_Darkness", fGlassDarkness);
        m_LightMaterial.SetColor("_TintColor", tintColor);
    }

    public void StartIntro()
    {
        SetState(eState.INTRO);
    }
}
