/*
 * References the root, text label and continue marker for one tutorial screen type.
 */
using UnityEngine;
using TMPro;

public class cFTUEScreenType : MonoBehaviour {
	public GameObject m_RootObject;
	public TextMeshProUGUI m_Text;
	public GameObject m_Continue;
}
