using UnityEngine;

/// <summary>
/// Arrest card that plays the free gift effects once the target progress is reached.
/// </summary>
public class cArrestCardDisplay : cArrestCardProgress
{
    [SerializeField]
    private Animation m_FreeGiftAnimation;
    [SerializeField]
    private Animation m_ArrestCardAnimation;

    [SerializeField]
    private GameObject m_FreeGiftPFX;

    public override void UpdateProgress(int robbersCaught = -1, bool instant = false)
    {
        // call the base implementation
        base.UpdateProgress(robbersCaught, instant);

        // play card animation if complete (the count the base resolved: -1 reads it from save data)
        if ((m_LastRobbersCaught > 0) && (m_fTargetProgress >= 1.0f))
        {
            m_FreeGiftAnimation.Play();
            m_ArrestCardAnimation.Play();
            m_FreeGiftPFX.SetActive(true);
        }
        else
        {
            m_FreeGiftAnimation.Stop();
            m_ArrestCardAnimation.Stop();
            m_FreeGiftPFX.SetActive(false);
        }
    }
}
