using UnityEngine;
using TMPro;

public class cFFMessageScreen : MonoBehaviour 
{
	public TextMeshProUGUI m_Title;
	public TextMeshProUGUI m_Body;

    public GameObject m_OneButtonLayout;
    public GameObject m_TwoButtonLayout;

    /// <summary>
    /// Fills the popup from the remote message and marks it as shown as soon as it opens.
    /// </summary>
    private void OnEnable()
    {
        string title;
        string body;
        string link;

        // Get the contents of the message
        Main.RemoteDataManager.GetFFMessageContents(out title, out body, out link);

        // Set it to shown since we're now showing the message
        Main.RemoteDataManager.SetFFMessageShown();

        // Set the screen's UI with the message contents
        if (m_Title != null)
        {
            m_Title.text = title;
        }

        if (m_Body != null)
        {
            m_Body.text = body;
        }

        // Uses one button when there is no link. If either layout is missing, it falls into
        // the else branch, which assumes both are assigned.
        if (string.IsNullOrEmpty(link) && m_OneButtonLayout != null && m_TwoButtonLayout != null)
        {
            // If there is no link, use the one button layout
            m_OneButtonLayout.SetActive(true);
            m_TwoButtonLayout.SetActive(false);
        }
        else
        {
            m_OneButtonLayout.SetActive(false);
            m_TwoButtonLayout.SetActive(true);
        }
    }
}
