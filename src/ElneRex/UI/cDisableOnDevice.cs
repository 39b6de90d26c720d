/*
 * Deactivates its GameObject once, at Awake, according to inspector flags: when running on an
 * Android player, or in any build that is not a development build.
 */
using UnityEngine;

namespace ElneRex.UI
{
	public class cDisableOnDevice : MonoBehaviour
	{
		#region VARIABLES
		//-----------------------------------------------------------------
		public bool m_DisableOnAndroid;

		public bool m_DisableOniOS;

		public bool m_DisableOnStoreBuild;
		//-----------------------------------------------------------------
		#endregion VARIABLES
		#region UNITY_CALLS
		//-----------------------------------------------------------------
		private void Awake()
		{
			if (m_DisableOnAndroid && Application.platform == RuntimePlatform.Android)
			{
				gameObject.SetActive(false);
			}

			// In the editor isDebugBuild is true, so this flag only hides the object in
			// non-development player builds.
			if (m_DisableOnStoreBuild && !Debug.isDebugBuild)
			{
				gameObject.SetActive(false);
			}
		}
		//-----------------------------------------------------------------
		#endregion UNITY_CALLS
	}
}
