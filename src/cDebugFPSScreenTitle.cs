/*
 * Caches the first active TextMeshPro text on this object or its children at Awake and lets
 * callers replace its text, so SetText needs Awake to have run.
 */
using UnityEngine;

using TMPro;

public class cDebugFPSScreenTitle : MonoBehaviour
{
	#region PRIVATE
	//-----------------------------------------------------------------
	private TextMeshProUGUI m_Text;
	//-----------------------------------------------------------------
	#endregion PRIVATE
	#region UNITY_CALLS
	//-----------------------------------------------------------------
	private void Awake()
	{
		m_Text = GetComponentInChildren<TextMeshProUGUI>();
	}

	public void SetText(string text)
	{
		m_Text.SetText(text);
	}
	//-----------------------------------------------------------------
	#endregion UNITY_CALLS
}
