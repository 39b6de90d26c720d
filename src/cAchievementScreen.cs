/*
 * Builds the achievements list once and refreshes it whenever the screen is shown. OnAwake turns
 * the template row itself into the first achievement and clones it under the same parent for each
 * further enum value, so rows follow enum order. On enable every row rereads save data, the
 * completed count is redrawn and, if all non-social achievements are done, the unlockable
 * characters are granted.
 */
using System.Collections.Generic;
using UnityEngine;
using TMPro;

public class cAchievementScreen : MonoBehaviour, IAwake
{
    public GameObject m_AchievementItemTemplate;
    public TextMeshProUGUI m_OverallProgressText;

    private List<cAchievementItem> m_Items = new List<cAchievementItem>();

    public void OnAwake()
    {
        cAchievementItem item = m_AchievementItemTemplate.GetComponent<cAchievementItem>();
        item.Init(ElneRex.SaveData.cSaveDataComponent_Achievements.cAchievements.eAchievements.CATCH_1_ROBBER_ROOKIE);
        m_Items.Add(item);

        for(int i = 1; i < (int)ElneRex.SaveData.cSaveDataComponent_Achievements.cAchievements.eAchievements.ACHIEVEMENT_COUNT; ++i)
        {
            GameObject obj = Instantiate(m_AchievementItemTemplate, m_AchievementItemTemplate.transform.parent);
            cAchievementItem item2 = obj.GetComponent<cAchievementItem>();
            item2.Init((ElneRex.SaveData.cSaveDataComponent_Achievements.cAchievements.eAchievements)i);
            m_Items.Add(item2);
        }
    }

    void OnEnable()
    {
        UpdateAchievements();
        UpdateCount();

        //Give characters if applicable.
        if(Main.SaveDataComponentAchievements.HasCompletedAllNonSocialAchievements())
        {
            Main.CharacterManager.GiveAchievementUnlockableCharacters();
        }
    }

    private void UpdateAchievements()
    {
        int nCount = m_Items.Count;
        for(int i = 0; i < nCount; ++i)
        {
            m_Items[i].UpdateAchievement();
        }
    }

    private void UpdateCount()
    {
        int nCount = m_Items.Count;
        int nCompletedCount = 0;
        for(int i = 0; i < nCount; ++i)
        {
            // Counts progress entries of 100 or more at indices 0 up to the row count; 7 such
            // entries among 20 rows shows "7/20".
            if(Main.SaveDataAchievements.m_AchievementProgressData[i] >= 100.0f)
            {
                nCompletedCount++;
            }
        }

        m_OverallProgressText.SetText("{0}/{1}", nCompletedCount, nCount);
    }
}
