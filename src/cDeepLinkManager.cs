using UnityEngine;

/// <summary>
/// Holds the deep link the app was opened with. The native side hands the link over with a
/// message to OnDeepLink; the tag is the part after "://", e.g. "FreeGift". A link arriving while
/// the game runs is also announced through OnDeepLinkReceived.
/// </summary>
public class cDeepLinkManager : MonoBehaviour
{
	public delegate void DeepLinkReceivedDelegate(string strDeepLink);
	public static DeepLinkReceivedDelegate OnDeepLinkReceived = (string s) => { };

	private string m_strDeepLinkTag = string.Empty;

	void Awake()
	{
		Main.DeepLinkManager = this;
	}

	/// <summary>
	/// The tag of the link not yet handled, or string.Empty; bClear marks it handled.
	/// </summary>
	public string GetDeepLinkTag(bool bClear)
	{
		string strTag = m_strDeepLinkTag;

		if (bClear)
		{
			m_strDeepLinkTag = string.Empty;
		}

		return strTag;
	}

	/// <summary>
	/// Called by the native side, by name, with the link's URL.
	/// </summary>
	public void OnDeepLink(string strUrl)
	{
		int nSchemeEnd = strUrl.IndexOf("://");
		string strTag = nSchemeEnd >= 0 ? strUrl.Substring(nSchemeEnd + 3) : strUrl;
		m_strDeepLinkTag = strTag.TrimEnd('/');

		OnDeepLinkReceived(m_strDeepLinkTag);
	}
}
