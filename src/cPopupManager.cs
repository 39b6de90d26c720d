/*
 * Shows one popup at a time as a UI page and sets the game manager to SHOWING_POPUP, restoring the
 * earlier state on hide. A request made while a popup is up is refused, queued in arrival order,
 * or, with priority, shown at once while the interrupted popup goes on a stack. Hiding a popup
 * resumes the stack first, then the queue. A pinned popup keeps its page open when interrupted, so
 * resuming it only restores the bookkeeping.
 */
using System.Collections.Generic;

using UnityEngine;

public class cPopupManager : MonoBehaviour
{
    public enum ePopup
    {
        NOT_SHOWN,
        RATE_ME_SCREEN_TITLE,
        ALLOW_NOTIFICATIONS_SCREEN,
        OFFER_WALL_GEMS,
        NO_AD_POPUP,
        LOOT_BAG_RESULTS,
        NOT_ENOUGH_COINS,
        CONTINUE,
        IDENTITY_SUCCESS,
        IDENTITY_FAIL,
        CHARACTER_WON,
    }

    private ePopup m_CurrentPopup;

    /// <summary>
    /// State from before the first popup in a chain; ShowPopup leaves it alone while already in
    /// SHOWING_POPUP, so nested popups restore the original state.
    /// </summary>
    private cGameManager.eState m_PreviousState = cGameManager.eState.NONE;

    private Queue<ePopup> m_PopupQueue = new Queue<ePopup>();

    /// <summary>
    /// Popups interrupted by a priority request, resumed most recent first and before anything
    /// queued.
    /// </summary>
    private Stack<ePopup> m_PopupStack = new Stack<ePopup>();

    /// <summary>
    /// Popups whose page stays open when interrupted; an entry is dropped when that popup is
    /// hidden.
    /// </summary>
    private HashSet<ePopup> m_Pinned = new HashSet<ePopup>();

    //----------------------------------------------------------------------------------------------------
    private void Awake()
    {
        Main.PopupManager = this;
    }

    public bool IsAnyPopupShown()
    {
        return m_CurrentPopup != ePopup.NOT_SHOWN;
    }

    public bool IsPopupShown(ePopup popup)
    {
        return m_CurrentPopup == popup;
    }

    private void ShowPopup(ePopup popup)
    {
        if (Main.GameManager.m_State != cGameManager.eState.SHOWING_POPUP)
        {
            m_PreviousState = Main.GameManager.m_State;
        }

        m_CurrentPopup = popup;

        switch (popup)
        {
            case ePopup.RATE_ME_SCREEN_TITLE:
                Main.UIManager.ShowPage(cPage.ePage.RATE_ME_SCREEN);
                break;
            case ePopup.ALLOW_NOTIFICATIONS_SCREEN:
                Main.UIManager.ShowPage(cPage.ePage.ALLOW_NOTIFICATIONS_SCREEN);
                break;
            // No page is tied to this popup, yet it still becomes current and sets the popup
            // state.
            case ePopup.OFFER_WALL_GEMS:
                break;
            case ePopup.NO_AD_POPUP:
                Main.UIManager.ShowPage(cPage.ePage.NO_ADVERTS_SCREEN);
                break;
            case ePopup.LOOT_BAG_RESULTS:
                Main.UIManager.ShowPage(cPage.ePage.LOOT_BAG_RESULTS_SCREEN);
                break;
            case ePopup.NOT_ENOUGH_COINS:
                Main.UIManager.ShowPage(cPage.ePage.NOT_ENOUGH_COINS_SCREEN);
                break;
            case ePopup.CONTINUE:
            {
                Main.UIManager.ShowPage(cPage.ePage.CONTINUE_SCREEN);
                break;
            }
            case ePopup.IDENTITY_SUCCESS:
            {
                Main.UIManager.ShowPage(cPage.ePage.CRIME_LORD_FOUND_SCREEN);
                break;
            }
            case ePopup.IDENTITY_FAIL:
            {
                Main.UIManager.ShowPage(cPage.ePage.IDENTITY_PARADE_FAIL_SCREEN);
                break;
            }
            case ePopup.CHARACTER_WON:
            {
                Main.UIManager.ShowPage(cPage.ePage.CHARACTER_WON_SCREEN);
                break;
            }
        }

        Main.GameManager.m_State = cGameManager.eState.SHOWING_POPUP;
    }

    public void HidePopup(ePopup popup, bool bProcessQueue = true)
    {
        // For a popup that is not current, no page changes, but the state restore and queue
        // processing below still run.
        if (m_CurrentPopup == popup)
        {
            m_CurrentPopup = ePopup.NOT_SHOWN;

            switch (popup)
            {
                case ePopup.RATE_ME_SCREEN_TITLE:
                    Main.UIManager.HidePage(cPage.ePage.RATE_ME_SCREEN);
                    break;
                case ePopup.ALLOW_NOTIFICATIONS_SCREEN:
                    Main.UIManager.HidePage(cPage.ePage.ALLOW_NOTIFICATIONS_SCREEN);
                    break;
                case ePopup.OFFER_WALL_GEMS:
                    break;
                case ePopup.NO_AD_POPUP:
                    Main.UIManager.HidePage(cPage.ePage.NO_ADVERTS_SCREEN);
                    break;
                case ePopup.LOOT_BAG_RESULTS:
                    Main.UIManager.HidePage(cPage.ePage.LOOT_BAG_RESULTS_SCREEN);
                    break;
                case ePopup.NOT_ENOUGH_COINS:
                    Main.UIManager.HidePage(cPage.ePage.NOT_ENOUGH_COINS_SCREEN);
                    break;
                case ePopup.CONTINUE:
                {
                    Main.UIManager.HidePage(cPage.ePage.CONTINUE_SCREEN);
                    break;
                }
                case ePopup.IDENTITY_SUCCESS:
                {
                    Main.UIManager.HidePage(cPage.ePage.CRIME_LORD_FOUND_SCREEN);
                    break;
                }
                case ePopup.IDENTITY_FAIL:
                {
                    Main.UIManager.HidePage(cPage.ePage.IDENTITY_PARADE_FAIL_SCREEN);
                    break;
                }
                case ePopup.CHARACTER_WON:
                {
                    Main.UIManager.HidePage(cPage.ePage.CHARACTER_WON_SCREEN);
                    break;
                }
            }
            
            if (m_Pinned.Contains(popup))
            {
                m_Pinned.Remove(popup);
            }
        }
        
        // This state is handed to FollowOnState instead of being restored directly.
        if (m_PreviousState == cGameManager.eState.ADS_SHOW_INTERSTITIAL_THEN_CARRY_ON)
        {
            Main.GameManager.FollowOnState();
        }
        else
        {
            Main.GameManager.m_State = m_PreviousState;
        }

        // While another popup still shows, the stacked and queued ones wait for it to be hidden.
        if (bProcessQueue && m_CurrentPopup == ePopup.NOT_SHOWN)
        {
            if (m_PopupStack.Count > 0)
            {
                ePopup nextPopup = m_PopupStack.Pop();

                // A pinned popup's page was never hidden when it was interrupted, so it becomes
                // current again without ShowPopup. Example: pinned A is up, priority B is shown
                // over it, and hiding B pops A and sets SHOWING_POPUP with A's page still open.
                if (m_Pinned.Contains(nextPopup))
                {
                    m_PreviousState = Main.GameManager.m_State;
                    m_CurrentPopup = nextPopup;
                    Main.GameManager.m_State = cGameManager.eState.SHOWING_POPUP;
                }
                else
                {
                    // An unpinned popup was hidden when interrupted and is shown again through the
                    // normal path.
                    TryShowPopup(nextPopup);
                }
                
            }
            else if (m_PopupQueue.Count > 0)
            {
                TryShowPopup(m_PopupQueue.Dequeue());
            }
        }
    }

    /// <summary>
    /// The queue and priority flags only matter while another popup is up; bPinned also marks a
    /// popup that is shown immediately.
    /// </summary>
    public bool TryShowPopup(ePopup popup, bool bQueue = false, bool bPriority = false, bool bPinned = false)
    {
        // A request for the current popup is refused, so it is neither shown again nor queued.
        if (popup == m_CurrentPopup)
        {
            return false;
        }

        bool bShowPopup = false;

        switch (popup)
        {
            // The sound plays on every request for this popup, including one that ends up queued
            // or refused.
            case ePopup.NOT_ENOUGH_COINS:
            {
                Main.AudioManager.TryPlaySound(cAudioManager.eSound.NOT_ENOUGH_CURRENCY, 
                    null, 
                    true, 
                    -1, 
                    true, 
                    1.0f, 
                    null, 
                    false);
                bShowPopup = true;
                break;
            }
            default:
                bShowPopup = true;
                break;
        }

        if (bShowPopup)
        {
            // While another popup is up: without bQueue the request is refused; bQueue alone
            // queues it and returns false; bQueue with bPriority shows it at once. bPriority
            // without bQueue is refused.
            if (m_CurrentPopup != ePopup.NOT_SHOWN)
            {
                if (bQueue)
                {
                    if (bPriority)
                    {
                        m_PopupStack.Push(m_CurrentPopup);
                        
                        // A pinned popup keeps its page open underneath. Others are hidden with
                        // queue processing off, so the queue is not drained just before the new
                        // popup is shown.
                        if (!m_Pinned.Contains(m_CurrentPopup))
                        {
                            HidePopup(m_CurrentPopup, false);
                        }
                    }
                    else
                    {
                        if (bPinned)
                        {
                            // Recorded now so the pin still applies when the queued popup is later
                            // shown through TryShowPopup's defaults.
                            m_Pinned.Add(popup);
                        }
                        m_PopupQueue.Enqueue(popup);
                        return false;
                    }
                }
                else
                {
                    return false;
                }
            }

            if (bPinned)
            {
                m_Pinned.Add(popup);
            }

            ShowPopup(popup);
        }

        // True only when the popup was shown now; queued or refused requests return false.
        return bShowPopup;
    }
}
