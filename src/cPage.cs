/*
 * Runs one UI page. At Awake it registers itself with the UI manager under m_Page, gathers child
 * buttons, sliders, animations and text updaters, and deactivates its first child, which holds the
 * content. Show and Hide switch that child on and fire Animator triggers. Animator states carrying
 * cPageStaticOn or cPageStaticOff then call TransitionInComplete or TransitionOutComplete. Buttons
 * and sliders stay non-interactable for the whole transition, and two flags make repeated calls
 * no-ops while letting Show interrupt a running hide.
 */
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;

public class cPage : MonoBehaviour
{
    public delegate void ButtonInteractableOverrideMethod(bool bInteractable);

    /// <summary>
    /// Once any handler is subscribed, SetButtonsInteractable passes the flag to it and skips its
    /// own loop, so the subscriber takes over all button toggling for this page.
    /// </summary>
    public event ButtonInteractableOverrideMethod m_OnButtonInteractableOverride;

    public enum ePage
    {
        NOT_SET,
        CHARACTER_SELECT_SCREEN,
        CHARACTER_WON_SCREEN,
        CONTINUE_SCREEN,
        CREDITS_SCREEN,
        DISABLE_ADS_SCREEN,
        FRAMERATE_OVERLAY_SCREEN,
        FREE_GIFT_SCREEN,
        ELNEREX_MESSAGE_SCREEN,
        GENERIC_CREDITS_SCREEN,
        GENERIC_CURRENCY_SCREEN,
        GENERIC_FULL_SCREEN_LAYOUT,
        GENERIC_HUD_BOTTOM_LEFT_SCREEN,
        GENERIC_HUD_BOTTOM_RIGHT_SCREEN,
        GENERIC_ITEM_SCREEN,
        GENERIC_LOCKER_SCREEN,
        GENERIC_POPUP_SCREEN,
        GENERIC_RESULTS_SCREEN,
        GENERIC_SELECT_EQUIP_SCREEN,
        GENERIC_SETTINGS_SCREEN,
        GENERIC_TITLE_SCREEN,
        GENERIC_TRANSITION_SCREEN,
        LOCKER_SCREEN,
        PURCHASE_IN_PROGRESS_SCREEN,
        RATE_ME_SCREEN,
        RESULTS_SCREEN,
        SETTINGS_SCREEN,
        TITLE_SCREEN,
        TRANSITION_SCREEN,
        VIDEO_LOADING_SCREEN,
        ALLOW_NOTIFICATIONS_SCREEN,
        LANGUAGE_SELECT_SCREEN,
        NO_ADVERTS_SCREEN,
        ADVERTS_TEST_SCREEN,
        DEBUG_MENU_SCREEN,
        IPHONEX_MASK_SCREEN,
        GAMEPLAY_SCREEN,
        PICKUP_SCREEN,
        FIND_THE_ROBBER_SCREEN,
        CHARACTER_SCREEN,
        ENVIRONMENT_SCREEN,
        IDENTITY_PARADE_SCREEN,
        LOOT_BAG_RESULTS_SCREEN,
        ACHIEVEMENT_SCREEN,
        STORE_SCREEN,
        NOT_ENOUGH_COINS_SCREEN,
        TOP_BAR_SCREEN,
        BOTTOM_BAR_SCREEN,
        NEW_SCREEN,
        TOP_AD_PREVIEW_SCREEN,
        IDENTITY_PARADE_FAIL_SCREEN,
        CRIME_LORD_FOUND_SCREEN,
        TUTORIAL_SCREEN,
        HELPER_TEXT_SCREEN,
        PRIVACY_SCREEN,
        HIT_THE_ROBBER_SCREEN
    }
    /// <summary>
    /// Key this page registers under and reports to the game manager on every transition; the field
    /// defaults to NOT_SET.
    /// </summary>
    [HideInInspector]
    public ePage m_Page;

    /// <summary>
    /// First child of this transform; Show and Hide activate and deactivate it.
    /// </summary>
    private GameObject m_PageObject;

    private Animator m_Animator;

    public RuntimeAnimatorController m_AnimatorController;


    /// <summary>
    /// TransitionInComplete does nothing unless this is set; Hide clears it.
    /// </summary>
    private bool m_bIsTransitioningIN;

    /// <summary>
    /// While set, Show may restart the page mid-hide and a second Hide returns early.
    /// </summary>
    private bool m_bIsTransitioningOUT;

    /// <summary>
    /// Counts Show calls that passed the early return; nothing here resets it.
    /// </summary>
    private int m_nShownCount;

    private List<Animation> m_Animations = new List<Animation>(8);

    private List<cTextUpdater> m_TextToUpdate = new List<cTextUpdater>(8);


    private cSlider[] m_Sliders;

    /// <summary>
    /// Keyed by the cButton.eButton value cast to int; holds only buttons marked for global access,
    /// and the first found for each value wins.
    /// </summary>
    private Dictionary<int, cButton> m_ButtonReferences = new Dictionary<int, cButton>(16);

    private UnityEngine.UI.Button[] m_ButtonComponents;

    private Dictionary<int, cSlider> m_SliderReferences = new Dictionary<int, cSlider>(4);

    private cGameManager m_GameManager;

    private cUIManager m_UIManager;

    private int m_TransitionInTrigger = Animator.StringToHash("TransitionIn");

    private int m_TransitionOutTrigger = Animator.StringToHash("TransitionOut");

    void Awake()
    {
        m_GameManager = Main.GameManager;
        m_UIManager = Main.UIManager;
        m_UIManager.RegisterPage(m_Page, this);
        
        // GetChild(0) throws if the page has no child.
        m_PageObject = transform.GetChild(0).gameObject;

        m_Animator = gameObject.GetComponent<Animator>();

        if (m_Animator == null)
        {
            m_Animator = gameObject.AddComponent<Animator>();
        }

        // The second check logs again only when the Animator still has no controller, so an
        // existing Animator with its own controller passes it.
        if (m_AnimatorController == null)
        {
            Debug.LogError("Page " + m_Page + " Animator not assigned!", gameObject);
        }
        else
        {
            m_Animator.runtimeAnimatorController = m_AnimatorController;
        }

        if (m_Animator.runtimeAnimatorController == null)
        {
            Debug.LogError("Page " + m_Page + " Animator not assigned!", gameObject);
        }

        // Unscaled time keeps transitions playing even when Time.timeScale is 0.
        m_Animator.updateMode = AnimatorUpdateMode.UnscaledTime;
        // The Animator runs only during transitions: Show and Hide enable it, and the completion
        // callbacks disable it.
        m_Animator.enabled = false;

        // OnAwake runs on every IAwake under the page, inactive ones included, before references
        // are gathered and before the content is deactivated.
        AwakeScripts();
        SetupAllReferences();
        m_PageObject.SetActive(false);
    }

    /// <summary>
    /// Clears before rebuilding, so calling this again after children change adds no duplicates; it
    /// also leaves buttons and sliders non-interactable.
    /// </summary>
    public void SetupAllReferences()
    {
        m_ButtonReferences.Clear();
        m_SliderReferences.Clear();
        m_Animations.Clear();
        m_TextToUpdate.Clear();

        SetupButtonReferences();
        SetupSlidersReferences();
        SetupAnimationReferences();
        SetupTextToUpdate();
    }

    void Start()
    {
        // The content canvas takes this object's sibling index as its sorting order, so later
        // siblings draw on top. The content child needs a Canvas.
        m_PageObject.GetComponent<Canvas>().sortingOrder = transform.GetSiblingIndex();
        // Disabling the component only stops Unity callbacks; the public methods still work.
        enabled = false;
    }

    public void Show()
    {
        // A page that is mid-hide passes this check, so Show reverses the transition.
        if (m_PageObject.activeInHierarchy && !m_bIsTransitioningOUT)
        {
            return;
        }
        
        Main.GameManager.PageTransitionInStarted(m_Page);
        
        m_PageObject.SetActive(true);
        
        SetButtonsInteractable(false);
        SetSlidersInteractable(false);

        // Animations play whether or not their renderers are visible while shown;
        // TransitionOutComplete sets BasedOnRenderers again.
        SetAnimationsCulling(AnimationCullingType.AlwaysAnimate);

        for (int iIndex = 0, iLen = m_TextToUpdate.Count; iIndex < iLen; iIndex++)
        {
            m_TextToUpdate[iIndex].Update();
        }
        
        if (m_Animator)
        {
            m_Animator.enabled = true;
            // Clearing the out trigger stops a pending Hide trigger from firing after the in
            // transition.
            m_Animator.ResetTrigger(m_TransitionOutTrigger);
            m_Animator.SetTrigger(m_TransitionInTrigger);

            m_bIsTransitioningIN = true;
            m_bIsTransitioningOUT = false;
        }

        m_nShownCount++;

        // Only the transition screen turns the game event system input blocker on; showing any
        // other page turns it off.
        if (m_Page == ePage.TRANSITION_SCREEN)
        {
            Main.InputManager.SetInputBlockerActive(cInputManager.InputBlocker.GameEventSystem, true);
        }
        else
        {
            Main.InputManager.SetInputBlockerActive(cInputManager.InputBlocker.GameEventSystem, false);
        }
    }

    public void Hide()
    {
        if (!m_PageObject.activeInHierarchy || m_bIsTransitioningOUT)
        {
            return;
        }

        Main.GameManager.PageTransitionOutStarted(m_Page);
        
        // Without an Animator, the content is switched off immediately instead of animating out.
        if (m_Animator)
        {
            m_Animator.enabled = true;
            m_Animator.ResetTrigger(m_TransitionInTrigger);
            m_Animator.SetTrigger(m_TransitionOutTrigger);
            m_bIsTransitioningOUT = true;
        }
        else
        {
            m_PageObject.SetActive(false);
        }

        SetButtonsInteractable(false);
        SetSlidersInteractable(false);

        // This makes a late TransitionInComplete from a cut-short in-animation do nothing.
        m_bIsTransitioningIN = false;
    }

    /// <summary>
    /// cPageStaticOn calls this on each state update; the flag lets only the first call act, and
    /// disabling the Animator ends further updates.
    /// </summary>
    public void TransitionInComplete()
    {
        if (m_bIsTransitioningIN)
        {
            SetButtonsInteractable(true);
            SetSlidersInteractable(true);

            m_GameManager.PageTransitionInEnded(m_Page);

            m_bIsTransitioningIN = false;

            if (m_Animator)
            {
                m_Animator.enabled = false;
            }
        }
    }

    /// <summary>
    /// Runs unconditionally each time cPageStaticOff calls it; disabling the Animator first ends
    /// those repeated state updates.
    /// </summary>
    public void TransitionOutComplete()
    {
        if (m_Animator)
        {
            m_Animator.enabled = false;
        }

        m_GameManager.PageTransitionOutEnded(m_Page);
        
        m_bIsTransitioningOUT = false;

        if (m_PageObject)
        {
            m_PageObject.SetActive(false);
        }
        
        SetAnimationsCulling(AnimationCullingType.BasedOnRenderers);
    }

    public bool IsInTransition()
    {
        return m_bIsTransitioningIN || m_bIsTransitioningOUT;
    }

    public bool IsPageActive()
    {
        return m_PageObject && m_PageObject.activeInHierarchy;
    }

    public int GetShownCount()
    {
        return m_nShownCount;
    }

    public Animator GetAnimator()
    {
        return m_Animator;
    }
    
    public cButton TryGetButton(cButton.eButton type)
    {
        int iType = (int)type;

        if (m_ButtonReferences.ContainsKey(iType))
        {
            return m_ButtonReferences[iType];
        }

        return null;
    }

    public cSlider TryGetSlider(cSlider.eSlider type)
    {
        int iType = (int)type;

        if (m_SliderReferences.ContainsKey(iType))
        {
            return m_SliderReferences[iType];
        }
        
        return null;
    }
    
    public void SetButtonsInteractable(bool bInteractable)
    {
        if (m_OnButtonInteractableOverride != null)
        {
            m_OnButtonInteractableOverride.Invoke(bInteractable);
        }
        else
        {
            if (m_ButtonComponents == null)
                return;

            for (int i = 0, l = m_ButtonComponents.Length; i < l; i++)
            {
                if (m_ButtonComponents[i] != null)
                {
                    m_ButtonComponents[i].interactable = bInteractable;
                }
            }
        }

    }

    public void SetSlidersInteractable(bool bInteractable)
    {
        if (m_Sliders == null)
            return;

        for (int i = 0, l = m_Sliders.Length; i < l; i++)
        {
            if (m_Sliders[i] != null)
            {
                m_Sliders[i].SetInteractable(bInteractable);
            }
        }
    }

    private void SetupAnimationReferences()
    {
        Animation[] animations = GetComponentsInChildren<Animation>(true);

        for (int i = 0, l = animations.Length; i < l; i++)
        {
            // Animations on objects tagged KeepAnimationCullingType keep their own culling type
            // and are left out of the Show and Hide culling switch.
            if (animations[i].gameObject.CompareTag("KeepAnimationCullingType") == false)
            {
                animations[i].cullingType = AnimationCullingType.BasedOnRenderers;
                m_Animations.Add(animations[i]);
            }
        }
    }

    private void SetupButtonReferences()
    {
        m_ButtonComponents = GetComponentsInChildren<UnityEngine.UI.Button>(true);
        for (int iIndex = 0, iLen = m_ButtonComponents.Length; iIndex < iLen; iIndex++)
        {
            cButton button = m_ButtonComponents[iIndex].GetComponent<cButton>();
            if (button == null)
            {
                continue;
            }

            if (!button.m_bAccessButtonGlobally)
            {
                continue;
            }

            // The first button of each type in hierarchy order is the one TryGetButton returns.
            if (!m_ButtonReferences.ContainsKey((int)button.m_Button))
            {
                m_ButtonReferences.Add((int)button.m_Button, button);
            }
        }

        SetButtonsInteractable(false);
    }

    private void SetupSlidersReferences()
    {
        // SetSlidersInteractable toggles every cSlider found here, inactive ones included; only
        // those marked for global access are also indexed by type.
        m_Sliders = GetComponentsInChildren<cSlider>(true);
        for (int iIndex = 0, iLen = m_Sliders.Length; iIndex < iLen; iIndex++)
        {
            cSlider slider = m_Sliders[iIndex];

            if (!slider.m_bAccessSliderGlobally)
            {
                continue;
            }

            if (!m_SliderReferences.ContainsKey((int)slider.m_Slider))
            {
                m_SliderReferences.Add((int)slider.m_Slider, slider);
            }
        }

        SetSlidersInteractable(false);
    }

    private void SetupTextToUpdate()
    {
        cTextUpdater[] aTextUpdaters = GetComponentsInChildren<cTextUpdater>(true);

        for (int iIndex = 0, iLen = aTextUpdaters.Length; iIndex < iLen; iIndex++)
        {
            if (aTextUpdaters[iIndex].m_bRefreshOnPageTransition)
            {
                m_TextToUpdate.Add(aTextUpdaters[iIndex]);
            }
        }
    }

    private void SetAnimationsCulling(AnimationCullingType cullingType)
    {
        for (int iIndex = 0, iLen = m_Animations.Count; iIndex < iLen; iIndex++)
        {
            m_Animations[iIndex].cullingType = cullingType;
        }
    }

    /// <summary>
    /// Appends one RectTransform per Button, including those without a cButton, without clearing
    /// the list. Awake must have run first.
    /// </summary>
    public void GetButtonsRectTransforms(ref List<RectTransform> buttonsRectTransform)
    {
        for (int iIndex = 0, iLen = m_ButtonComponents.Length; iIndex < iLen; iIndex++)
        {
            buttonsRectTransform.Add(m_ButtonComponents[iIndex].GetComponent<RectTransform>());
        }
    }

    public void AwakeScripts()
    {
        IAwake[] aAwaken = GetComponentsInChildren<IAwake>(true);

        for (int iIndex = 0, iLen = aAwaken.Length; iIndex < iLen; iIndex++)
        {
            aAwaken[iIndex].OnAwake();
        }
    }
}
