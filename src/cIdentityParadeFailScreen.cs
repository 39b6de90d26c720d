/*
 * Registers with Main on awake and offers two setters that fill the title and panel texts with
 * localized strings: one for a wrong suspect pick and one for time running out.
 */
using TMPro;
using UnityEngine;
using I2.Loc;

public class cIdentityParadeFailScreen : MonoBehaviour, IAwake
{
    public TextMeshProUGUI m_TitleText;
    public TextMeshProUGUI m_PanelText;

    public void OnAwake()
    {
        Main.IdentityParadeFailScreen = this;
    }

    public void SetWrongSuspect()
    {
        m_TitleText.SetText(ScriptLocalization.UI_IdentityParade.Wrong);
        m_PanelText.SetText(ScriptLocalization.UI_IdentityParade.SupsectInncocent);
    }

    public void SetTimeUp()
    {
        m_TitleText.SetText(ScriptLocalization.UI_IdentityParade.TimeUp);
        m_PanelText.SetText(ScriptLocalization.UI_IdentityParade.OutOfTime);
    }
}
