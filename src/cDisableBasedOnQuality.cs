/*
 * In Awake, switches off a chosen script, or else the whole object, when the current quality level
 * is below a threshold.
 */
using UnityEngine;

public class cDisableBasedOnQuality : MonoBehaviour
{
    [Header("If scirpt is not set then the whole game object will be disabled")]
    public MonoBehaviour m_ScriptToDisable;
    [Header("Only disables if game quality level is LOWER than selected value")]
    public cQualityManager.eQuality m_DisableBelow;

    void Awake()
    {
        cQualityManager.eQuality QualityLevel = Main.QualityManager.GetQualityLevel();

        // Strictly below, by enum order: a level equal to m_DisableBelow stays enabled.
        if (QualityLevel < m_DisableBelow)
        {
            if (m_ScriptToDisable)
            {
                m_ScriptToDisable.enabled = false; 
            }
            else
            {
                gameObject.SetActive(false);
            }
        }
    }

}
