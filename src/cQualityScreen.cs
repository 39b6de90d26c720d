/*
 * Ties a slider to the quality manager: it registers itself on OnAwake, sets the slider to the
 * current level on enable, and only applies a level that differs.
 */
using UnityEngine;
using UnityEngine.UI;

public class cQualityScreen : MonoBehaviour, IAwake
{

    [SerializeField] private Slider m_slider;

    public void OnAwake()
    {
        Main.QualityManager.m_QualitySlider = this;
    }

    private void OnEnable()
    {
        cQualityManager.eQuality eQuality = Main.QualityManager.GetQualityLevel();
        m_slider.value = (int)eQuality;
    }

    public void TryUpdateQuality()
    {
        cQualityManager.eQuality eOldQuality = Main.QualityManager.GetQualityLevel();

        // Rounds to the nearest level; for example, 1.6 becomes 2.
        cQualityManager.eQuality eNewQuality = (cQualityManager.eQuality)Mathf.RoundToInt(m_slider.value);

        if (eNewQuality != eOldQuality)
        {
            Main.QualityManager.SetQualityLevel(eNewQuality);
        }
    }
}
