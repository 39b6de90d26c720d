/*
 * In Awake, applies quality-dependent cuts once and then disables itself. It can deactivate the
 * object, swap its shader on LOW and turn off shadows below HIGH.
 */
using UnityEngine;

public class cDisableOnQuality : MonoBehaviour
{
    public bool m_bDisableOnLow;
    public bool m_bDisableOnMedium;
    public Shader m_ShaderToSwap;
    public bool m_bDisableShadowsOnLowEnd;

    void Awake()
    {
        cQualityManager.eQuality QualityLevel = Main.QualityManager.GetQualityLevel();

        Renderer ParentRenderer = GetComponent<Renderer>();

        if (m_bDisableOnLow && QualityLevel == cQualityManager.eQuality.LOW)
        {
            gameObject.SetActive(false);
        }

        // Anything below HIGH counts, so this flag deactivates the object on LOW too.
        // SetActive(false) does not stop Awake, so the later steps still run.
        if (m_bDisableOnMedium && QualityLevel != cQualityManager.eQuality.HIGH)
        {
            gameObject.SetActive(false);
        }

        //Shader replacement
        if (QualityLevel == cQualityManager.eQuality.LOW && ParentRenderer != null && m_ShaderToSwap != null)
        {
            // sharedMaterial is the shared asset, so every renderer using this material gets the
            // swapped shader.
            ParentRenderer.sharedMaterial.shader = m_ShaderToSwap;
            cMaterialTimeProperty MaterialTimeProperty = GetComponent<cMaterialTimeProperty>();
            if (MaterialTimeProperty != null)
            {
                MaterialTimeProperty.enabled = false;
            }
        }

        //Shadow casting
        if (m_bDisableShadowsOnLowEnd && QualityLevel != cQualityManager.eQuality.HIGH && ParentRenderer != null)
        {
            ParentRenderer.shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
            ParentRenderer.receiveShadows = false;
        }

        // All the work happens in Awake, so the component turns itself off afterwards.
        enabled = false;
    }
}
