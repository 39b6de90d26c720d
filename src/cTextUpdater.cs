/*
 * Keeps a TextMeshPro label in step with one game value chosen by m_TextType. Each Update first
 * asks HasValueChanged, which reads the current value as an int, caches it in m_nOldValue and
 * reports whether it differs. Only then does Update rewrite the text, using the cached number.
 * On/off settings are encoded as small ints so they use the same check, and a localization change
 * sets a force flag. Updaters that opt in also register with cUIManager, which can push numbers
 * through SetFormattedNumber.
 */
using UnityEngine;
using TMPro;
using ElneRex;
using I2.Loc;
using Soomla.Store;

public class cTextUpdater : MonoBehaviour
{
    public enum eText
    {
        NOT_SET,

        SETTINGS_MUSIC,
        SETTINGS_REPLAYKIT,
        SETTINGS_SFX,

        CLUES,
        HIGHSCORE,
        SCORE,
        ROBBERS,
        GAME_SCORE,
        MEGA_COINS_PACK,
        DISABLE_ADS_TIME,
        MEGA_COINS_VALUE,
        COUNT
    }

    public eText m_TextType;
    TextMeshProUGUI m_Text;
    /// <summary>
    /// Start copies this into enabled, so false stops per-frame polling after one initial refresh.
    /// </summary>
    public bool m_bUpdateEnabled = true;

    public bool m_bAccesFromManager;
    public bool m_bRefreshOnPageTransition;

    /// <summary>
    /// Last value seen by HasValueChanged. It is null until the first check, so the first call
    /// always reports a change.
    /// </summary>
    int? m_nOldValue;
    bool m_bForceUpdate;

    void Awake()
    {
        m_Text = GetComponent<TextMeshProUGUI>();

        // A missing type logs and returns before registration and before the localization
        // subscription, so such an updater never refreshes on a language change.
        if (m_TextType == eText.NOT_SET)
        {
            Debug.LogError("Text type not set!" + this.gameObject.name, this.gameObject);
            return;
        }
        else if (m_bAccesFromManager)
        {
            Main.UIManager.RegisterText(m_TextType, this);
        }

        LocalizationManager.OnLocalizeEvent += ForceUpdate;
    }

    void OnDestroy()
    {
        // Removing a handler that was never added has no effect, so this also covers updaters that
        // returned early in Awake.
        LocalizationManager.OnLocalizeEvent -= ForceUpdate;
    }

    private void Start()
    {
        enabled = m_bUpdateEnabled;
        // Calling Update directly gives the label its first text even when the component has just
        // been disabled.
        Update();
    }

    public void Update()
    {
        if (m_Text == null || Main.SaveDataPlayer == null)
        {
            return;
        }

        // HasValueChanged runs first: it fills m_nOldValue, which the cases below read through
        // .Value, so the cache is current even when only the force flag is set.
        if (!(HasValueChanged() || m_bForceUpdate))
        {
            return;
        }

        switch (m_TextType)
        {
            case eText.SETTINGS_MUSIC:
            {
                if (Main.SaveDataPlayer.GetPlayerSetting(cSaveDataComponent_Player.ePlayerSettings.PLAYER_HAS_DISBLED_AUDIO))
                {
                    m_Text.SetText(ScriptLocalization.UI_General.Off);
                }
                else
                {
                    m_Text.SetText(ScriptLocalization.UI_General.On);
                }
            }
            break;
            
            case eText.SETTINGS_SFX:
            {
                if (Main.SaveDataPlayer.GetPlayerSetting(cSaveDataComponent_Player.ePlayerSettings.PLAYER_HAS_DISBLED_SFX))
                {
                    m_Text.SetText(ScriptLocalization.UI_General.Off);
                }
                else
                {
                    m_Text.SetText(ScriptLocalization.UI_General.On);
                }
            }
            break;

            case eText.SETTINGS_REPLAYKIT:
            {
                
                if (!Main.FatApp.IsReplayKitAvailable())
                {
                    m_Text.text = ScriptLocalization.UI_General.NA;
                }
                else if (Main.SaveDataPlayer.GetPlayerSetting(cSaveDataComponent_Player.ePlayerSettings.PLAYER_HAS_ENABLED_REPLAYKIT))
                {
                    m_Text.text = ScriptLocalization.UI_General.On;
                }
                else
                {
                    m_Text.text = ScriptLocalization.UI_General.Off;
                }
            }
            break;

            case eText.CLUES:
            {
                // Numeric cases show the cached m_nOldValue rather than querying again, so the
                // number shown matches the one just compared.
                m_Text.SetText("{0}/{1}", m_nOldValue.Value, Main.GameManager.m_EconomyData.m_CluesNeededForIdentityParade);
            }
            break;

            case eText.HIGHSCORE:
            {
                m_Text.SetText(ScriptLocalization.UI_TitleScreen.Best_,m_nOldValue.Value);
            }
            break;

            case eText.SCORE:
            {
                m_Text.SetText("SCORE: {0}", m_nOldValue.Value);
            }
            break;

            case eText.ROBBERS:
            {
                int robbersNeeded = Main.GameManager.m_EconomyData.GetCaughtRobbersForLootBag();
                m_Text.SetText("{0}/{1}", m_nOldValue.Value, robbersNeeded);
            }
            break;

            case eText.GAME_SCORE:
            {
                m_Text.SetText("{0}", m_nOldValue.Value);
            }
            break;

            case eText.MEGA_COINS_PACK:
            {
                m_Text.SetText(ScriptLocalization.UI_Deals.MegaCoinPack, m_nOldValue.Value);
            }
            break;

            case eText.DISABLE_ADS_TIME:
            {
                m_Text.SetText(ScriptLocalization.UI_Adverts.DisableAdsDescription, m_nOldValue.Value);
            }
            break;

            case eText.MEGA_COINS_VALUE:
            {
                m_Text.SetText("{0}", m_nOldValue.Value);
            }
            break;
        }
    }

    bool HasValueChanged()
    {
        // Each case turns its source into one int. A type without a case here keeps 0, so it
        // reports a change only on the first call.
        int value = 0;

        switch (m_TextType)
        {
            case eText.SETTINGS_MUSIC:
            {
                if (Main.SaveDataPlayer.GetPlayerSetting(cSaveDataComponent_Player.ePlayerSettings.PLAYER_HAS_DISBLED_AUDIO))
                {
                    value = 0;
                }
                else
                {
                    value = 1;
                }
            }
            break;
            
            case eText.SETTINGS_SFX:
            {
                if (Main.SaveDataPlayer.GetPlayerSetting(cSaveDataComponent_Player.ePlayerSettings.PLAYER_HAS_DISBLED_SFX))
                {
                    value = 0;
                }
                else
                {
                    value = 1;
                }
            }
            break;

            case eText.SETTINGS_REPLAYKIT:
            {
                // Three states, so a change in availability also triggers a refresh: -1 for
                // unavailable, 1 for enabled, 0 for disabled.
                if (!Main.FatApp.IsReplayKitAvailable())
                {
                    value = -1;
                }
                else if (Main.SaveDataPlayer.GetPlayerSetting(cSaveDataComponent_Player.ePlayerSettings.PLAYER_HAS_ENABLED_REPLAYKIT))
                {
                    value = 1;
                }
                else
                {
                    value = 0;
                }
            }
            break;

            case eText.CLUES:
            {
                // Saved clue count minus the CLUES pickup amount plus the CLUE_ITEM amount; for
                // example, 7 saved with amounts 2 and 1 gives 6.
                value = Main.SaveDataPlayer.GetClues() - Main.PickupManager.GetPickupAmount(cPickupManager.ePickupType.CLUES) + Main.PickupManager.GetPickupAmount(cPickupManager.ePickupType.CLUE_ITEM);
            }
            break;

            case eText.HIGHSCORE:
            {
                value = Main.SaveDataPlayer.GetHighScore();
            }
            break;

            case eText.SCORE:
            case eText.GAME_SCORE:
            {
                value = Main.CharacterController.GetScore();
            }
            break;

            case eText.ROBBERS:
            {
                // Saved robbers caught minus the ROBBERS pickup amount; for example, 10 and 3 give
                // 7.
                value = Main.SaveDataPlayer.GetRobbersCaught() - Main.PickupManager.GetPickupAmount(cPickupManager.ePickupType.ROBBERS);
            }
            break;

            case eText.MEGA_COINS_PACK:
            case eText.MEGA_COINS_VALUE:
            {
                VirtualItem megaCoinPack = StoreInfo.GetItemByItemId("bc_megacoins");

                // If the item is not a VirtualCurrencyPack, value stays 0. These two types return
                // true every time, so their text is rewritten on every enabled Update.
                if (megaCoinPack.GetType() == typeof(VirtualCurrencyPack))
                {
                    value = (megaCoinPack as VirtualCurrencyPack).CurrencyAmount;
                }

                if(m_nOldValue == null || m_nOldValue != value)
                {
                    m_nOldValue = value;
                }
                return true;
            }

            case eText.DISABLE_ADS_TIME:
            {
                value = Main.AdFrameworkInterface.GetRewardValueForLocation("DisableVideoAdsPopUp");
            }
            break;
        }

        if(m_nOldValue == null || m_nOldValue != value)
        {
            m_nOldValue = value;
            return true;
        }

        return false;
    }

    public void SetText(string text)
    {
        m_Text.SetText(text);
    }

    public void RefreshText()
    {
        Update();
    }

    /// <summary>
    /// Used by cUIManager.UpdateText to push a number straight into the label, bypassing the
    /// m_nOldValue check.
    /// </summary>
    public void SetFormattedNumber(int value)
    {
        cGlobalData.SetFormattedNumber(m_Text, value);
    }

    /// <summary>
    /// Raised through LocalizationManager.OnLocalizeEvent. The flag makes Update rewrite the text
    /// even when the value is unchanged.
    /// </summary>
    void ForceUpdate()
    {
        m_bForceUpdate = true;
    }
}
