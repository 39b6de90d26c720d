/*
 * Drives the pre-run intro screen. StartIntro shows either the loot bag matching the rarity from
 * economy data or a bags-full notice, and fills the stage text. It then arms a camera countdown
 * and a start countdown. Update ticks both each frame: when the camera countdown ends the camera
 * switches to PLAY, and when the start countdown ends LevelManager.StartGame runs. StartContinue
 * reuses the start countdown with visible digits, and StartHitTheRobber rearms only the camera
 * countdown. PlayHighScoreParticles sets a flag that Update turns into a one-shot burst plus a
 * looping effect.
 */
using UnityEngine;
using I2.Loc;
using TMPro;
using UnityEngine.UI;

public class cGameplayScreen : MonoBehaviour, IAwake
{
    [Header("Intro")]
    public GameObject[] m_LootBags;
    public GameObject m_LootBagsObject;
    public GameObject m_BagsFullObject;
    public TextMeshProUGUI m_LargeIntroText;
    public TextMeshProUGUI m_SmallIntroText;
    public TextMeshProUGUI m_AltLargeIntroText;
    public TextMeshProUGUI m_AltSmallIntroText;
    public TextMeshProUGUI m_AltBestText;
    public Image m_StripeImage;
    public GameObject m_AltStripe;
    public TextMeshProUGUI m_TimerText;
    public float m_CameraTransitionTime;
    public float m_IntroTime;
    public float m_ContinueTime;
    public ParticleSystem m_HighScoreParticles;
    public ParticleSystem m_HighScoreLoop;

    /// <summary>
    /// Seconds left before the camera is set to PLAY; zero or less means the countdown is idle.
    /// </summary>
    private float m_CameraTimer;
    /// <summary>
    /// Seconds left before StartGame is called; both the intro and the continue countdowns use it.
    /// </summary>
    private float m_Timer;
    /// <summary>
    /// Last whole second written to the timer text, so the text is only rebuilt when the displayed
    /// number changes.
    /// </summary>
    private int m_LastTime;
    private bool m_HighScoreOneShotPlayed;
    /// <summary>
    /// Cleared, together with the one-shot flag, only when StartIntro sets up stage 1.
    /// </summary>
    private bool m_HighScore;
    private int m_StageNumber;

    /// <summary>
    /// The timer text stays hidden until StartContinue shows it.
    /// </summary>
    public void OnAwake()
    {
        m_TimerText.gameObject.SetActive(false);
        Main.GameplayScreen = this;
    }

    private void Update()
    {
        float lDeltaTime = Time.deltaTime;
        // Only a positive timer is decremented, so StartGame fires once each time the timer is
        // armed.
        if (m_Timer > 0f)
        {
            m_Timer -= lDeltaTime;
            if (m_Timer <= 0f)
            {
                m_TimerText.gameObject.SetActive(false);
                Main.LevelManager.StartGame();
            }
            else
            {
                if (m_TimerText.gameObject.activeSelf)
                {
                    // Rounds up, so 2.4 seconds left shows 3, and 1 stays on screen until the
                    // timer reaches zero.
                    int currentTime = Mathf.CeilToInt(m_Timer);
                    if (m_LastTime != currentTime)
                    {
                        m_TimerText.SetText("{0}", currentTime);
                        m_LastTime = currentTime;
                    }
                }
            }
        }
        if (m_CameraTimer > 0f)
        {
            m_CameraTimer -= lDeltaTime;
            if (m_CameraTimer <= 0f)
            {
                Main.CameraManager.SetState(cCameraManager.eState.PLAY);
            }
        }
        // The effects wait until the loop's object is active. The burst plays once per flag reset,
        // and the loop is restarted whenever it stops.
        if (m_HighScoreLoop.gameObject.activeSelf && m_HighScore)
        {
            if (m_HighScoreOneShotPlayed == false)
            {
                m_HighScoreOneShotPlayed = true;
                m_HighScoreParticles.Play();
            }
            if (m_HighScoreLoop.isPlaying == false)
            {
                m_HighScoreLoop.Play();
            }
        }
    }

    public void StartIntro()
    {
        if (Main.LootBagManager.IsAvailableSlot())
        {
            eLootBagRarity lootBagRarity = Main.GameManager.m_EconomyData.GetFindTheRobberLootBagRarity();
            int maxBags = m_LootBags.Length;
            for (int n = 0; n < maxBags; n++)
            {
                m_LootBags[n].SetActive(false);
            }
            // The rarity value indexes m_LootBags directly. For example, a rarity of 2 with four
            // bags shows bag 2, while a value outside the array leaves every bag hidden.
            if ((sbyte)lootBagRarity >= 0 && (sbyte)lootBagRarity < maxBags)
            {
                m_LootBags[(int)lootBagRarity].SetActive(true);
            }
            m_LootBagsObject.SetActive(true);
            m_BagsFullObject.SetActive(false);
        }
        else
        {
            m_LootBagsObject.SetActive(false);
            m_BagsFullObject.SetActive(true);
        }

        cEnvironmentData currentEnvironmentData = Main.EnvironmentManager.GetCurrentEnvironmentData();
        int currentDifficulty = Main.GameManager.m_DifficultyData.GetCurrentDifficulty();
        // Difficulty is zero-based, so difficulty 0 gives stage 1 and uses the first-stage layout.
        m_StageNumber = currentDifficulty + 1;
        if (m_StageNumber <= 1)
        {
            m_LargeIntroText.gameObject.SetActive(true);
            m_SmallIntroText.gameObject.SetActive(true);
            m_StripeImage.enabled = true;
            m_AltStripe.SetActive(false);
            m_LargeIntroText.SetText(ScriptLocalization.UI_Gameplay.Stage, m_StageNumber);
            m_SmallIntroText.SetText(ScriptLocalization.Get(currentEnvironmentData.m_EnvironmentName));
            m_HighScoreOneShotPlayed = false;
            m_HighScore = false;
        }
        else
        {
            m_LargeIntroText.gameObject.SetActive(false);
            m_SmallIntroText.gameObject.SetActive(false);
            m_StripeImage.enabled = false;
            m_AltStripe.SetActive(true);
            m_AltLargeIntroText.SetText(ScriptLocalization.UI_Gameplay.Stage, m_StageNumber);
            m_AltSmallIntroText.SetText(ScriptLocalization.UI_Gameplay.Score, Main.CharacterController.GetScore());
            m_AltBestText.SetText(ScriptLocalization.UI_TitleScreen.Best_, Main.SaveDataPlayer.GetHighScore());
        }
        m_TimerText.gameObject.SetActive(false);

        m_CameraTimer = m_CameraTransitionTime;
        m_Timer = m_IntroTime;

        // The start sound is timed one second before the intro ends; StartContinue times it
        // the same way from m_ContinueTime.
        Main.AudioManager.TryPlaySound(cAudioManager.eSound.RUN_START, m_IntroTime - 1f, true);

        // Resets any effects from an earlier run. Update plays them again if m_HighScore is still
        // set.
        m_HighScoreParticles.Clear();
        m_HighScoreParticles.Stop();
        m_HighScoreLoop.Clear();
        m_HighScoreLoop.Stop();
    }

    public int GetStageNumber()
    {
        return m_StageNumber;
    }

    public void StartContinue()
    {
        m_TimerText.gameObject.SetActive(true);
        m_Timer = m_ContinueTime;
        Main.AudioManager.TryPlaySound(cAudioManager.eSound.RUN_START, m_ContinueTime - 1f, true);
        // Re-enables the component so that Update runs the countdown.
        enabled = true;
    }

    public void StartHitTheRobber()
    {
        // Only the camera countdown is armed here, so StartGame is not triggered.
        m_CameraTimer = m_CameraTransitionTime;
    }

    public void PlayHighScoreParticles()
    {
        m_HighScore = true;
    }
}
