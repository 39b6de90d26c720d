/*
 * Drives one row of a debug stats screen: a label text and a value text, with callers tinting the
 * value green, yellow or red. The integer overloads pass their numbers to TextMeshPro's formatted
 * SetText instead of concatenating strings.
 */
using UnityEngine;

using TMPro;

public class cDebugFPSScreenItem : MonoBehaviour
{
    #region VARIABLES
    //-----------------------------------------------------------------
    public TextMeshProUGUI m_Label;

    public TextMeshProUGUI m_Value;

    private Color YELLOW = Color.yellow;

    private Color RED = Color.red;

    private Color GREEN = Color.green;
    //-----------------------------------------------------------------
    #endregion VARIABLES
    #region UNITY_CALLS
    //-----------------------------------------------------------------
    private void Awake() { }

    /// <summary>
    /// Unlike the SetValue overloads, this requires m_Label to be assigned.
    /// </summary>
    public void SetLabel(string text)
    {
        m_Label.SetText(text);
    }

    public void SetValue(string text)
    {
        if (m_Value != null)
        {
            m_Value.SetText(text);
        }
    }

    public void SetValue(int value1)
    {
        if (m_Value != null)
        {
            m_Value.SetText("{0}", value1);
        }
    }

    public void SetValue(int value1, int value2)
    {
        if (m_Value != null)
        {
            // For example, SetValue(30, 60) shows "30/60".
            m_Value.SetText("{0}/{1}", value1, value2);
        }
    }

    public void CheckRules(float currentStats, float requiredStats)
    {
        // Green when the current figure meets or exceeds the requirement: 60 against 60 is green,
        // 59.9 is red. Needs m_Value assigned.
        m_Value.color = currentStats >= requiredStats ? GREEN : RED;
    }

    public void CheckRules(bool success)
    {
        m_Value.color = success ? GREEN : RED;
    }

    public void SetRed()
    {
        m_Value.color = RED;
    }

    public void SetYellow()
    {
        m_Value.color = YELLOW;
    }

    public void SetGreen()
    {
        m_Value.color = GREEN;
    }
    //-----------------------------------------------------------------
    #endregion UNITY_CALLS
}
