/*
 * Deactivates its GameObject at Awake unless the native social agent matches what the inspector
 * flags require. Each of the three platform flags names one agent type, so setting two of them
 * hides the object whatever agent is set.
 */
using UnityEngine;

namespace ElneRex.UI
{
	public class cDisableWithoutNativeSocial : MonoBehaviour
	{
		#region VARIABLES
		//-----------------------------------------------------------------
		public bool m_DisableWithoutAny;

		public bool m_DisableWithoutGameCenter;

		public bool m_DisableWithoutGooglePlay;

		public bool m_DisableWithoutAmazonGames;
		//-----------------------------------------------------------------
		#endregion VARIABLES
		#region UNITY_CALLS
		//-----------------------------------------------------------------
		private void Awake()
		{
			if (ZendeNor.cNativeSocial.AgentSet)
			{
				var socialAgent = ZendeNor.cNativeSocial.Agent;
				if (m_DisableWithoutGameCenter && !(socialAgent is ZendeNor.cGameCenterManager))
				{
					gameObject.SetActive(false);
				}

				if (m_DisableWithoutGooglePlay && !(socialAgent is ZendeNor.cGoogleServicesManager))
				{
					gameObject.SetActive(false);
				}

				if (m_DisableWithoutAmazonGames && !(socialAgent is ZendeNor.cGameCircleManager))
				{
					gameObject.SetActive(false);
				}
			}
			else
			{
				// With no agent set, any flag hides the object; with every flag clear, the object
				// stays active in both branches.
				if (m_DisableWithoutAny || m_DisableWithoutGameCenter || m_DisableWithoutGooglePlay || m_DisableWithoutAmazonGames)
				{
					gameObject.SetActive(false);
				}
			}
		}
		//-----------------------------------------------------------------
		#endregion UNITY_CALLS
	}
}
