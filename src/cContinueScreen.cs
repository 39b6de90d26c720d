/*
 * Runs the countdown of the continue popup. SetupTimer picks a message from how the current score
 * compares with the saved high score, then starts the timer. Update shrinks the timer bar until
 * time runs out, then hides the popup and logs a declined continue. The countdown only advances in
 * WAITING_FOR_INPUT, so PauseTimer, ResumeTimer and VideoWatched steer it, and WasVideoWatched
 * reports the outcome to callers.
 */
using UnityEngine;
using TMPro;

public class cContinueScreen : MonoBehaviour, IAwake
{
    public enum eState
    {
        WAITING_FOR_INPUT,
        TIMER_PAUSED,
        VIDEO_WATCHED,
        TIME_RAN_OUT
    };

    [Header("Score")]
    public TextMeshProUGUI m_BodyText = null;
    public Animation m_ScoreAnimation = null;
    public int m_ScoreThreshold;

    [Header("Timer")]
    public RectTransform m_TimerBackground = null;
    public RectTransform m_TimerBar = null;
    public float m_ContinueTime;

    private eState m_State = eState.WAITING_FOR_INPUT;

    private float m_fTimer = 0.0f;

    public void OnAwake()
    {
        Main.ContinueScreen = this;
    }

    private void OnEnable()
    {
        // Re-showing the popup after a pause resumes the countdown; other states are kept.
        if (m_State == eState.TIMER_PAUSED)
        {
            m_State = eState.WAITING_FOR_INPUT;
        }
    }


    public void SetupTimer()
    {
        int nHighScore = Main.SaveDataPlayer.GetHighScore();
        int nCurrentScore = Main.CharacterController.GetScore();
        if (nCurrentScore <= nHighScore)
        {
            int nDiff = nHighScore - nCurrentScore;
            if (nDiff > m_ScoreThreshold)
            {
                m_BodyText.SetText(I2.Loc.ScriptLocalization.UI_Continue.Rally_LowScore);

                // When the score is far below the high score, the score animation is posed at its
                // first frame and held still.
                m_ScoreAnimation.clip.SampleAnimation(m_ScoreAnimation.gameObject, 0.0f);
                m_ScoreAnimation.Stop();
            }
            else
            {
                // nDiff + 1 is the smallest gain that passes the high score: with a high score of
                // 100 and a score of 95, it shows 6.
                m_BodyText.SetText(I2.Loc.ScriptLocalization.UI_Continue.Rally_CloseToHighScore, nDiff + 1);
                m_ScoreAnimation.Play(PlayMode.StopAll);
            }
        }
        else
        {
            m_BodyText.SetText(I2.Loc.ScriptLocalization.UI_Continue.Rally_NewHighScore);
            m_ScoreAnimation.Play(PlayMode.StopAll);
        }



        m_State = eState.WAITING_FOR_INPUT;
        m_fTimer = m_ContinueTime;
    }


    private void Update()
    {
        if(m_State == eState.WAITING_FOR_INPUT && m_fTimer > 0.0f)
        {
            m_fTimer -= Time.deltaTime;
            
            if(m_fTimer <= 0.0f)
            {
                Main.PopupManager.HidePopup(cPopupManager.ePopup.CONTINUE);
                m_State = eState.TIME_RAN_OUT;
                Main.AnalyticsManager.LogContinue(false);
            }

            // Bar width is the remaining fraction of the background width: 2.5 of 5 seconds on a
            // 400-wide background gives 200. After time runs out, the fraction clamps to 0.
            float fSize = Mathf.Clamp01(m_fTimer / m_ContinueTime);
            float fSizeX = m_TimerBackground.sizeDelta.x;
            float fSizeNew = fSizeX * fSize;

            m_TimerBar.sizeDelta = new Vector2(fSizeNew, m_TimerBar.sizeDelta.y);
        }
    }


    public bool WasVideoWatched()
    {
        return (m_State == eState.VIDEO_WATCHED);
    }


    public void ResumeTimer()
    {
        if(m_State == eState.TIMER_PAUSED)
        {
            m_State = eState.WAITING_FOR_INPUT;
        }
    }


    public void PauseTimer()
    {
        m_State = eState.TIMER_PAUSED;
    }


    public void VideoWatched()
    {
        m_State = eState.VIDEO_WATCHED;
    }
}
