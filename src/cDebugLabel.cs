/*
 * Holds the name and value texts of a debug label entry.
 */
using UnityEngine;
using TMPro;

public class cDebugLabel : MonoBehaviour
{
    public TextMeshProUGUI m_NameText;
    public TextMeshProUGUI m_ValueText;
}
