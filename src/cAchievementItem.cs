/*
 * Drives one row of the achievements list for one achievement value: its localized title and
 * description, a progress readout and bar, and a collect-coins button. Init stores the
 * achievement, flags whether it reports a percentage, wires the button and does a first refresh.
 * UpdateText reruns on enable and on every localization change, and each run ends in
 * UpdateAchievement, which reads progress and the collected flag from Main's save data. Pressing
 * collect records the reward as taken, deposits coins, spawns a coin pickup and refreshes the row.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

using I2.Loc;

public class cAchievementItem : MonoBehaviour
{
    //General
    [Header("General")]
    [SerializeField]
    private TextMeshProUGUI[] m_TitleText;
    [SerializeField]
    private TextMeshProUGUI[] m_DescriptionText;
    [SerializeField]
    private TextMeshProUGUI m_ProgressText;
    [SerializeField]
    private Image m_ProgressBar;
    [SerializeField]
    private GameObject m_CompletedHolder;
    [SerializeField]
    private GameObject m_IncompleteHolder;

    //Reward Collect
    [Header("Collect Reward")]
    [SerializeField]
    private cEconomyData m_EconomyData;
    [SerializeField]
    private GameObject m_RewardCollectHolder;
    [SerializeField]
    private Button m_RewardCollectButton;
    [SerializeField]
    private TextMeshProUGUI[] m_CollectValueText;

    //Achievement
    private ElneRex.SaveData.cSaveDataComponent_Achievements.cAchievements.eAchievements m_Achievement;
    /// <summary>
    /// Set by Init for achievements counted towards a target; those rows show a percentage instead
    /// of the localized incomplete label.
    /// </summary>
    private bool m_bAProgressAchievement;

    void Awake()
    {
        // The handler is subscribed on Awake, and unsubscribed when the row is destroyed.
        LocalizationManager.OnLocalizeEvent += UpdateText;
    }

    void OnDestroy()
    {
        LocalizationManager.OnLocalizeEvent -= UpdateText;
    }

    void OnEnable()
    {
        UpdateText();
    }

    private void UpdateText()
    {
        for(int i = 0; i < m_TitleText.Length; ++i)
        {
            // The key uses the enum value plus one, so value 0 reads
            // Achievements/Achievement1_Title and value 4 reads Achievements/Achievement5_Title.
            m_TitleText[i].SetText(ScriptLocalization.Get("Achievements/Achievement" + ((int)m_Achievement + 1) + "_Title"));
        }
        // Chained here so a language change also redraws the description and progress texts.
        UpdateAchievement();
    }

    public void Init(ElneRex.SaveData.cSaveDataComponent_Achievements.cAchievements.eAchievements achievement)
    {
        //Check if its an achievement that uses a progress bar to reach (1/2) for example.
        if(achievement == ElneRex.SaveData.cSaveDataComponent_Achievements.cAchievements.eAchievements.CATCH_100_ROBBERS_CHIEF ||
            achievement == ElneRex.SaveData.cSaveDataComponent_Achievements.cAchievements.eAchievements.CATCH_50_ROBBERS_OFFICER ||
            achievement == ElneRex.SaveData.cSaveDataComponent_Achievements.cAchievements.eAchievements.CATCH_10_ROBBERS_CADET ||
            achievement == ElneRex.SaveData.cSaveDataComponent_Achievements.cAchievements.eAchievements.COLLECT_3_CLUES_AGENT ||
            achievement == ElneRex.SaveData.cSaveDataComponent_Achievements.cAchievements.eAchievements.IDENTIFY_10_CRIME_LORDS_SUPERINTENDENT ||
            achievement == ElneRex.SaveData.cSaveDataComponent_Achievements.cAchievements.eAchievements.IDENTIFY_15_CRIME_LORDS_SHERIFF ||
            achievement == ElneRex.SaveData.cSaveDataComponent_Achievements.cAchievements.eAchievements.IDENTIFY_5_CRIME_LORDS_MAJOR ||
            achievement == ElneRex.SaveData.cSaveDataComponent_Achievements.cAchievements.eAchievements.UNLOCK_10_CHARACTERS_HOBBYIST ||
            achievement == ElneRex.SaveData.cSaveDataComponent_Achievements.cAchievements.eAchievements.UNLOCK_20_CHARACTERS_COLLECTOR ||
            achievement == ElneRex.SaveData.cSaveDataComponent_Achievements.cAchievements.eAchievements.UNLOCK_30_CHARACTERS_HOARDER ||
            achievement == ElneRex.SaveData.cSaveDataComponent_Achievements.cAchievements.eAchievements.UNLOCK_3_AREAS_GLOBETROTTER)
        {
            m_bAProgressAchievement = true;
        }

        // Must be stored before UpdateText, which builds its localization keys from it.
        m_Achievement = achievement;

        UpdateText();

        // Clearing first keeps a repeated Init from adding a second handler, which would run the
        // collect logic twice per press.
        m_RewardCollectButton.onClick.RemoveAllListeners();
        m_RewardCollectButton.onClick.AddListener(OnCollectRewardButtonPressed);
    }

    public void UpdateAchievement()
    {
        // Returns early, leaving the row as it was, while the save data or any of these listed
        // references is missing.
        if(Main.SaveDataAchievements == null || m_ProgressText == null || m_CompletedHolder == null || m_IncompleteHolder == null || m_ProgressBar == null || m_RewardCollectHolder == null) { return; }

        //Determine whether we've passed the achievement.
        float fProgress = Main.SaveDataAchievements.m_AchievementProgressData[(int)m_Achievement];

        // The stored progress is a percentage; counted achievements print it without decimals,
        // e.g. 40 shows as "40%".
        if(m_bAProgressAchievement)
        {
            m_ProgressText.SetText("{0:0}%", fProgress);
        }
        else
        {
            m_ProgressText.SetText(ScriptLocalization.UI_Achievements.Incomplete);
        }
        // Converted to a fraction: 40 becomes 0.4 for the bar and the completion test, and
        // completion needs 1.0 or more.
        fProgress = fProgress / 100.0f;

        bool bCompleted = fProgress >= 1.0f;
        m_CompletedHolder.SetActive(bCompleted);
        m_IncompleteHolder.SetActive(!bCompleted);
        // Sets only the bar's maximum x anchor, so 0.4 puts its right edge 40% across its parent;
        // the y anchor is kept.
        m_ProgressBar.rectTransform.anchorMax = new Vector2(fProgress, m_ProgressBar.rectTransform.anchorMax.y);

        //Update the description.
        if(fProgress >= 1.0f)
        {
            // Completed rows use the unlocked description key, others the plain description key,
            // with the same plus-one numbering.
            for(int i = 0; i < m_DescriptionText.Length; ++i)
            {
                m_DescriptionText[i].SetText(ScriptLocalization.Get("Achievements/Achievement" + ((int)m_Achievement + 1) + "_UnlockedDescription"));
            }
        }
        else
        {
            for (int i = 0; i < m_DescriptionText.Length; ++i)
            {
                m_DescriptionText[i].SetText(ScriptLocalization.Get("Achievements/Achievement" + ((int)m_Achievement + 1) + "_Description"));
            }
        }

        //Determine whether we should show the coin thing.
        bool bCollected = Main.SaveDataComponentAchievements.HasCollectedAchievementReward(m_Achievement);
        // The collect holder shows only for a completed achievement whose reward has not been
        // taken; after collection it stays hidden.
        m_RewardCollectHolder.SetActive(bCompleted && !bCollected);

        //Update the coin value.
        string sValue = string.Format("+{0}", m_EconomyData.GetAchievementRewardValue());
        for(int i = 0; i < m_CollectValueText.Length; ++i)
        {
            // Rewritten on each refresh, e.g. "+50" for a reward value of 50.
            m_CollectValueText[i].SetText(sValue);
        }
    }

    /// <summary>
    /// The collected flag is written before the deposit and the refresh, so UpdateAchievement then
    /// sees the reward as taken and hides the collect holder. The deposited amount comes from
    /// Main.GameManager's economy data, while the row's label uses its own serialized economy data.
    /// </summary>
    private void OnCollectRewardButtonPressed()
    {
        //Mark as collected.
        Main.SaveDataComponentAchievements.SetCollectedAchievementState(m_Achievement, true);

        //Deposit coins.
        int nRewardValueECU = Main.GameManager.m_EconomyData.GetAchievementRewardValue();
        Main.Coins.DepositReward(nRewardValueECU, "Achievement Reward");
        Main.PickupManager.SpawnUIPickup(cPickupManager.ePickupType.COINS, cPickupManager.ePickupDestination.COINS, m_RewardCollectButton.transform, nRewardValueECU, 0.0f);

        //Update the item instance.
        UpdateAchievement();

        //Play sound.
        Main.AudioManager.TryPlaySound(cAudioManager.eSound.BUTTON_PRESS);
    }
}
