/*
 * Shows a badge for one call-to-action type. The object registers itself with Main.CTAManager on
 * Awake and deregisters on OnDestroy. UpdateCTA, which also runs on every enable, asks the manager
 * whether m_Type should show. When it should, SetText fills the badge with a fixed mark or with a
 * count worked out from the coin balance, a bag cost or achievement progress, and the badge image
 * is turned on or off to match.
 */
using UnityEngine;
using TMPro;

public class cCTANotification : MonoBehaviour
{
    public cCTAManager.eCTAType m_Type;
    [SerializeField] private TextMeshProUGUI m_Text = null;
    [SerializeField] private GameObject m_NotificationImage = null;


    private void Awake()
    {
        Main.CTAManager.RegisterNotification(this);
    }


    private void OnEnable()
    {
        UpdateCTA();
    }


    private void OnDestroy()
    {
        Main.CTAManager.DeRegisterNotification(this);
    }


    /// <summary>
    /// Public so callers can refresh the badge while it stays enabled; the text is only rewritten
    /// when the badge will be visible, so a hidden badge keeps its old text.
    /// </summary>
    public void UpdateCTA()
    {
        bool bShouldShow = Main.CTAManager.ShouldShowNotification(m_Type);

        if(bShouldShow)
        {
            SetText();
        }

        m_NotificationImage.SetActive(bShouldShow);
    }


    private void SetText()
    {
        // Types not listed here leave the text as it was.
        switch(m_Type)
        {
            case cCTAManager.eCTAType.CHARACTERS:
                m_Text.SetText("1");
                break;

            case cCTAManager.eCTAType.ENVIRONMENT:
                m_Text.SetText("1");
                break;

            case cCTAManager.eCTAType.SHOP:
                m_Text.SetText("!");
                break;

            case cCTAManager.eCTAType.LOOT_BAG_COMMON:
                {
                    int nCoins = Main.Coins.BalanceToReport;
                    int nCost = Main.GameManager.m_EconomyData.GetBlindBagCost(eLootBagRarity.COMMON);
                    // Integer division gives the number of whole bags affordable: 250 coins at a
                    // cost of 100 shows 2.
                    int nBagCount = nCoins / nCost;

                    m_Text.SetText("{0}", nBagCount);
                }
                break;

            case cCTAManager.eCTAType.LOOT_BAG_RARE:
                {
                    int nCoins = Main.Coins.BalanceToReport;
                    int nCost = Main.GameManager.m_EconomyData.GetBlindBagCost(eLootBagRarity.RARE);
                    int nBagCount = nCoins / nCost;

                    m_Text.SetText("{0}", nBagCount);
                }
                break;

            case cCTAManager.eCTAType.LOOT_BAG_EPIC:
                {
                    int nCoins = Main.Coins.BalanceToReport;
                    int nCost = Main.GameManager.m_EconomyData.GetBlindBagCost(eLootBagRarity.EPIC);
                    int nBagCount = nCoins / nCost;

                    m_Text.SetText("{0}", nBagCount);
                }
                break;

            case cCTAManager.eCTAType.ACHIEVEMENTS:
                {
                    int nAchievementsCount = Main.SaveDataComponentAchievements.GetCompletedCount();
                    int nAchievementsSeen = Main.SaveDataPlayer.GetAchievementsSeen();

                    // Completed achievements not yet seen: 7 completed and 5 seen shows 2.
                    int nDiff = nAchievementsCount - nAchievementsSeen;

                    m_Text.SetText("{0}", nDiff);
                }
                break;
        }
    }
}
