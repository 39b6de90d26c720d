using UnityEngine;

namespace ElneRex.RemoteData
{
	/// <summary>
	/// Keeps the player's A/B test group current. The server decides the group and sends its
	/// variant of the remote data sets, so a refresh fetches the sets again; a set that changed is
	/// processed, and the components that use it take the new values.
	/// </summary>
	public class cGameAnalyticsHelper : MonoBehaviour
	{
		void Awake()
		{
			Main.GameAnalyticsHelper = this;
		}

		public void RefreshABStatus()
		{
			Main.RemoteDataManager.DownloadRemoteData();
		}
	}
}
