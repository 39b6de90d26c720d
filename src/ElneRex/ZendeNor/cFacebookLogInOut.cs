/*
 * UI actions that start a Facebook login or logout through Main.FacebookManager. Each does nothing
 * when that manager is null, and the toggle also does nothing while a login is running.
 */
using ElneRex.ZendeNor;
using UnityEngine;


namespace ElneRex.ZendeNor
{
	public class cFacebookLogInOut : MonoBehaviour
	{
		public void ToggleFacebookLoginState()
		{
			if ( Main.FacebookManager != null )
			{
				if ( Main.FacebookManager.IsLoggingIn() == false )
				{
					if ( Main.FacebookManager.IsLoggedIn() )
					{
						StartFacebookLogout();
					}
					else
					{
						StartFacebookLogin();
					}
				}
			}
		}

		public void StartFacebookLogin()
		{
			if ( Main.FacebookManager != null )
			{
				Main.FacebookManager.CallFBLogin();
			}
		}

		public void StartFacebookLogout()
		{
			if ( Main.FacebookManager != null )
			{
				Main.FacebookManager.CallFBLogout();
			}
		}
	}
}
