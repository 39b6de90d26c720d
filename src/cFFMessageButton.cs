/*
 * Keeps a button's look and interactivity in line with whether Main.FFMessageManager can show an
 * interstitial: the button is darkened and not interactable when it cannot. The state is read on
 * enable, then rechecked every second of unscaled time, starting 0.1 seconds after enable.
 */
using UnityEngine;
using UnityEngine.UI;
 
public class cFFMessageButton : MonoBehaviour 
{
    public string m_NormalTrigger = "Normal";
    public string m_DarkenTrigger = "Darken";
    private bool m_bIsDarkened;
    private Button m_Button;
    private float m_CheckTimer;

    private void Awake()
    {
        m_Button = GetComponent<Button>();
    }

    private void OnEnable()
    {
        m_bIsDarkened = !Main.FFMessageManager.CanShowInterstitial(true);
        m_Button.animationTriggers.normalTrigger = !m_bIsDarkened ? m_NormalTrigger : m_DarkenTrigger;
        m_Button.animationTriggers.disabledTrigger = m_DarkenTrigger;
        m_Button.gameObject.SetActive(true);
        m_Button.interactable = !m_bIsDarkened;
        m_CheckTimer = 0.1f;
    }

    private void Update()
    {
        m_CheckTimer -= Time.unscaledDeltaTime;
        if (m_CheckTimer < 0f)
        {
            m_CheckTimer = 1f;

            bool showInterstitial = Main.FFMessageManager.CanShowInterstitial(true);
            // Equal values mean the state has flipped: the button is darkened while an
            // interstitial is now allowed, or the reverse.
            if (showInterstitial == m_bIsDarkened)
            {
                m_bIsDarkened = !showInterstitial;
                m_Button.animationTriggers.normalTrigger = !m_bIsDarkened ? m_NormalTrigger : m_DarkenTrigger;
                m_Button.gameObject.SetActive(true);
            }

            m_Button.interactable = !m_bIsDarkened;
        }
    }

   
}
