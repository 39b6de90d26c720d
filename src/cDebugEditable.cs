/*
 * Holds the left and right buttons plus the name and value texts of an editable debug entry.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class cDebugEditable : MonoBehaviour
{
    public Button m_LeftButton;
    public Button m_RightButton;
    public TextMeshProUGUI m_NameText;
    public TextMeshProUGUI m_ValueText;
}
