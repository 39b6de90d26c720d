/*
 * Holds references to a debug action's button and its text.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class cDebugAction : MonoBehaviour
{
    public Button m_Button;
    public TextMeshProUGUI m_Text;
}
