/*
 * Holds the text of a debug menu spacer.
 */
using UnityEngine;
using TMPro;

public class cDebugSpacer : MonoBehaviour
{
    public TextMeshProUGUI m_Text;
}
