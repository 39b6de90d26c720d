// Stand-in for Facebook sign-in: nobody is signed in and a log-in does not succeed.
using UnityEngine;

namespace ElneRex.ZendeNor
{
	public class cFacebookManager : MonoBehaviour
	{
		void Awake()
		{
			Main.FacebookManager = this;
		}

		public bool IsLoggingIn()
		{
			return false;
		}

		public bool IsLoggedIn()
		{
			return false;
		}

		public void CallFBLogin()
		{
			Debug.Log( "Facebook: log-in failed, the service cannot be reached" );
		}

		public void CallFBLogout()
		{
			Debug.Log( "Facebook: not logged in" );
		}
	}
}
