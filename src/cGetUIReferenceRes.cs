/*
 * Keeps the CanvasScaler on its object in a static field from Start, so any code can read the
 * reference resolution.
 */
using UnityEngine;
using UnityEngine.UI;

public class cGetUIReferenceRes : MonoBehaviour
{
    [HideInInspector]
    public static CanvasScaler m_CanvasScaler;

    void Start()
    {
        m_CanvasScaler = this.GetComponent<CanvasScaler>();
    }

    /// <summary>
    /// Start must have run first, because until then the field holds no scaler.
    /// </summary>
    public static void GetReferenceResolution(ref Vector2 refScale)
    {
        refScale = m_CanvasScaler.referenceResolution;
    }
}
