/*
 * Each time the object is enabled, fills a TextMeshPro label with the bundle version and the
 * GetP4Version value, joined by " - ".
 */
using TMPro;

using UnityEngine;

namespace ElneRex.UI
{
    public class cGetVersionForCredits : MonoBehaviour
    {
        #region VARIABLES
        //-----------------------------------------------------------------
        public TextMeshProUGUI m_CreditsText;
        //-----------------------------------------------------------------
        #endregion VARIABLES
        #region UNITY_CALLS
        //----------------------------------------------------------------------------------------------------
        private void OnEnable()
        {
            // With no label assigned in the inspector, uses one on this GameObject; if neither
            // exists, the text is left untouched.
            if (m_CreditsText == null)
            {
                m_CreditsText = GetComponent<TextMeshProUGUI>();
            }

            if (m_CreditsText != null)
            {
                // For example, a bundle version of 1.2 and a GetP4Version value of 345 give "1.2 -
                // 345".
                var versionBuilder = new System.Text.StringBuilder();
                versionBuilder.Append(Main.FatApp.GetBundleVersion());
                versionBuilder.Append(" - ");
                versionBuilder.Append(Main.FatApp.GetP4Version());

                m_CreditsText.text = versionBuilder.ToString();
            }
        }
        //----------------------------------------------------------------------------------------------------
        #endregion UNITY_CALLS
    }
}
