/*
 * Holds references to a debug category button and its text.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class cDebugCategoryButton : MonoBehaviour
{
    public Button m_CategoryButton;
    public TextMeshProUGUI m_CategoryText;
}
