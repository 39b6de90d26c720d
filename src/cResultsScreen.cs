/*
 * Fills in the end-of-run results: a score tally, the best score, the coins earned with a
 * double-coins option, and a completed-runs count that goes up by one on each enable. On a new
 * high score, Update follows the tally and raises the best text as the count passes the previous
 * record, starting the high-score animation and effect once. m_nLastHighscore holds the record
 * from before the run; it is read in OnAwake and OnDisable and raised only while tallying.
 * m_bDoubledCoins stays set across enables until ResetResults.
 */
using I2.Loc;
using UnityEngine;
using TMPro;

public class cResultsScreen : MonoBehaviour, IAwake
{
    //--Bools-------
    bool m_bDoubledCoins = false;

    //--Components--
    [SerializeField] private TextMeshProUGUI m_GameOverText;
    [SerializeField] private TextMeshProUGUI m_ScoreText;
    [SerializeField] private TextMeshProUGUI m_HighScoreText;
    [SerializeField] private TextMeshProUGUI m_CoinsCollectedText;
    [SerializeField] private GameObject m_DoubleCoinsHolder;
    [SerializeField] private GameObject m_DoubleCoinsDoneHolder;
    [SerializeField] private GameObject m_TipsHolder;
    [SerializeField] private GameObject m_Confetti;
    [SerializeField] private cTallyUp m_TallyUp;
    [SerializeField] private Animation m_HighScoreAnimation;
    [SerializeField] private GameObject m_HighScorePFX;

    //--Variables---

    private int m_nLastHighscore;
    /// <summary>
    /// Set in SetScores and cleared by Update once the tally stops running.
    /// </summary>
    private bool m_bNewHighscore = false;

    //-Engine--------------------------------------------------------------------------------------

    public void OnAwake()
    {
        Main.ResultsScreen = this;
        // The first results of a session count up from the best score saved before it.
        m_nLastHighscore = Main.SaveDataPlayer.GetHighScore();
    }

    void OnEnable()
    {
        SetScores();

        // XP - Increment player games played total
        int nPlayerGamesPlayed = Main.SaveDataStats.GetNumberOfCompletedRuns();
        // Counts on every enable, so showing the screen twice for one run counts twice.
        nPlayerGamesPlayed++;
        Main.SaveDataStats.SetNumberOfCompletedRuns(nPlayerGamesPlayed);

        m_HighScorePFX.SetActive(false);
        // Returns the high-score animation to its first pose from any previous showing.
        m_HighScoreAnimation.clip.SampleAnimation(m_HighScoreAnimation.gameObject, 0.0f);
        m_HighScoreAnimation.Stop();

        SetCoins();
    }

    void OnDisable()
    {
        m_Confetti.SetActive(false);

        m_nLastHighscore = Main.SaveDataPlayer.GetHighScore();
    }

    void Update()
    {
        if(m_bNewHighscore)
        {
            int currentValue = m_TallyUp.GetCurrentValue();

            // For example, with a previous best of 500, a tally value of 480 changes nothing,
            // while 510 starts the effect and shows 510.
            if(currentValue > m_nLastHighscore)
            {

                // The effect's active flag makes the animation start only once per showing;
                // OnEnable turns it off.
                if(!m_HighScorePFX.activeSelf)
                {
                    m_HighScoreAnimation.Play();
                    m_HighScoreAnimation.enabled = false;
                    m_HighScoreAnimation.enabled = true;
                    m_HighScorePFX.SetActive(true);
                }

                m_nLastHighscore = currentValue;
                m_HighScoreText.SetText(ScriptLocalization.UI_TitleScreen.Best_, m_nLastHighscore);
            }

            // Placed after the update above, so the final tallied value is applied before tracking
            // stops.
            if(!m_TallyUp.IsRunning())
            {
                m_bNewHighscore = false;
            }
        }
    }
    //-Member Functions----------------------------------------------------------------------------

    private void SetScores()
    {
        int nTotalScore = Main.SaveDataStats.GetStatAsInt(cSaveDataComponent_Stats.eStats.PLAYER_SCORE, cSaveDataComponent_Stats.eStatType.PREVIOUS_TEMP_STAT);
        // Counts from 0 up to the score stored as the previous temporary stat.
        m_TallyUp.TallyUp(0, nTotalScore);
        m_bNewHighscore = Main.CharacterController.HasNewHighscore();

        if (m_bNewHighscore)
        {
            m_Confetti.SetActive(true);
            m_GameOverText.SetText(ScriptLocalization.UI_Results.NewHighscore);

            // m_nLastHighscore still holds the best score saved when the screen last closed (or
            // when the game started), so the best text starts from the previous record.
            m_HighScoreText.SetText(ScriptLocalization.UI_TitleScreen.Best_, m_nLastHighscore);
        }
        else
        {
            m_GameOverText.SetText(ScriptLocalization.UI_Results.GameOver);

            int nHighscore = Main.SaveDataPlayer.GetHighScore();
            m_HighScoreText.SetText(ScriptLocalization.UI_TitleScreen.Best_, nHighscore);
        }
    }

    private void SetCoins()
    {
        // With no coins collected, both double-coin holders are hidden and the tips are shown
        // instead.
        if(GetCoinsCollected() <= 0)
        {
            m_DoubleCoinsHolder.SetActive(false);
            m_DoubleCoinsDoneHolder.SetActive(false);
            m_TipsHolder.SetActive(true);
        }
        else
        {
            if(m_bDoubledCoins)
            {
                m_DoubleCoinsHolder.SetActive(false);
                m_DoubleCoinsDoneHolder.SetActive(true);
            }
            else
            {
                m_DoubleCoinsHolder.SetActive(true);
                m_DoubleCoinsDoneHolder.SetActive(false);
            }

            m_TipsHolder.SetActive(false);
        }
        
        // Coins
        if(m_bDoubledCoins)
        {
            m_CoinsCollectedText.SetText("+ {0} (x2)", GetCoinsCollected());
        }
        else
        {
            m_CoinsCollectedText.SetText("+ {0}", GetCoinsCollected());
        }
    }

    private int GetCoinsCollected()
    {
        int nCoins = Main.SaveDataStats.GetStatAsInt(cSaveDataComponent_Stats.eStats.ROBBER_COINS_COLLECTED, cSaveDataComponent_Stats.eStatType.PREVIOUS_TEMP_STAT);
        nCoins += Main.SaveDataStats.GetStatAsInt(cSaveDataComponent_Stats.eStats.FIND_THE_ROBBER_COINS_COLLECTED, cSaveDataComponent_Stats.eStatType.PREVIOUS_TEMP_STAT);

        return nCoins;
    }

    public void DoubleCoinsVideoWatched()
    {
        // This is the same sum as GetCoinsCollected; depositing it again doubles what the run
        // paid.
        int nRobberCoins = Main.SaveDataStats.GetStatAsInt(cSaveDataComponent_Stats.eStats.ROBBER_COINS_COLLECTED, cSaveDataComponent_Stats.eStatType.PREVIOUS_TEMP_STAT);
        nRobberCoins += Main.SaveDataStats.GetStatAsInt(cSaveDataComponent_Stats.eStats.FIND_THE_ROBBER_COINS_COLLECTED, cSaveDataComponent_Stats.eStatType.PREVIOUS_TEMP_STAT);

        Main.PickupManager.SpawnUIPickup(cPickupManager.ePickupType.COINS, cPickupManager.ePickupDestination.COINS, cPickupManager.ePickupSource.RESULTS_VIDEO, nRobberCoins, 0.0f);
        Main.Coins.DepositReward(nRobberCoins, "Doubled reward on results");

        m_DoubleCoinsHolder.SetActive(false);
        m_DoubleCoinsDoneHolder.SetActive(true); 
        // Makes SetCoins show the done holder and the "(x2)" text until ResetResults clears it.
        m_bDoubledCoins = true;

        SetCoins();

        GameAnalyticsSDK.GameAnalytics.NewResourceEvent(GameAnalyticsSDK.GAResourceFlowType.Source, "Coins", nRobberCoins, "DoubleCoin", "ResultsPage");
    }

    public void ResetResults()
    {
        // Without this call, the next showing keeps the doubled look and hides the double-coins
        // offer.
        m_bDoubledCoins = false;
    }
}
