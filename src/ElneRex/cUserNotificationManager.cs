using System;
using UnityEngine;

namespace ElneRex
{
	/// <summary>
	/// Local notifications. The game's rules (Main.UserNotificationRules) say when to ask the
	/// player to allow them; the answer is kept in PlayerPrefs. While the app is paused the game's
	/// notifications are scheduled, if allowed, through LocalNotificationAgent, and they are
	/// cancelled again when it resumes. The OS is reached only on an Android device; each
	/// notification scheduled is logged either way.
	/// </summary>
	public class cUserNotificationManager : MonoBehaviour
	{
		/// <summary>
		/// A notification as scheduled.
		/// </summary>
		public class cLocalNotification
		{
			/// <summary>
			/// The text of a notification, as localization terms.
			/// </summary>
			[Serializable]
			public class cLocalNotificationContents
			{
				public string m_NotificationTitle;
				public string m_NotificationBody;
			}
		}

		private enum eResponse
		{
			NOT_ASKED,
			ALLOWED,
			DENIED
		}

		private const string m_ResponseKey = "pref_notif_response";

		void Awake()
		{
			Main.UserNotificationManager = this;
		}

		void Start()
		{
			Main.UserNotificationRules.SetupRules();

			// The app is open: nothing left from the last pause should fire over it.
			CancelAllNotifications();
		}

		void OnApplicationPause( bool bPaused )
		{
			if ( bPaused )
			{
				ScheduleAllNotifications();
			}
			else
			{
				CancelAllNotifications();
			}
		}

		void OnApplicationQuit()
		{
			ScheduleAllNotifications();
		}

		private static bool IsAndroidDevice()
		{
			return Application.platform == RuntimePlatform.Android;
		}

		private eResponse GetResponse()
		{
			return (eResponse)PlayerPrefs.GetInt( m_ResponseKey, (int)eResponse.NOT_ASKED );
		}

		private void SetResponse( eResponse response )
		{
			PlayerPrefs.SetInt( m_ResponseKey, (int)response );
			PlayerPrefs.Save();
		}

		/// <summary>
		/// Whether to ask the player now: never once allowed; otherwise as the game's rules say for
		/// a first request or, after a refusal, for asking again.
		/// </summary>
		public bool ShowLocalNotificationRequestPopup()
		{
			switch ( GetResponse() )
			{
				case eResponse.NOT_ASKED:
					return Main.UserNotificationRules.PassRulesForFirstRequest();
				case eResponse.DENIED:
					return Main.UserNotificationRules.PassRulesForReRequest();
				default:
					return false;
			}
		}

		public void PlayerResponse_AllowNotifications()
		{
			SetResponse( eResponse.ALLOWED );
		}

		public void PlayerResponse_DenyNotifications()
		{
			SetResponse( eResponse.DENIED );
		}

		/// <summary>
		/// Replaces whatever was scheduled with the game's notifications, if the player allowed
		/// them.
		/// </summary>
		private void ScheduleAllNotifications()
		{
			CancelAllNotifications();

			if ( GetResponse() == eResponse.ALLOWED )
			{
				Main.UserNotificationRules.ScheduleNotifications();
			}
		}

		private void CancelAllNotifications()
		{
			if ( IsAndroidDevice() )
			{
				LocalNotificationAgent.CancelAll();
			}
		}

		/// <summary>
		/// Schedules a notification to fire delaySeconds from now. The title and body are the
		/// text to show (already localized); on Android the app's name is the title. A deep link
		/// goes with it in the user info, for the game to read when it is opened from it.
		/// </summary>
		public void ScheduleNotification( string title, string body, int delaySeconds, bool bSetBadge = false, string deepLink = null )
		{
			if ( IsAndroidDevice() )
			{
				LocalNotification localNotification = new LocalNotification();
				localNotification.alertBody = body;
				localNotification.fireDate = DateTime.Now.AddSeconds( delaySeconds );
				localNotification.applicationIconBadgeNumber = bSetBadge ? 1 : 0;
				if ( deepLink != null )
				{
					localNotification.userInfo["deepLink"] = deepLink;
				}
				LocalNotificationAgent.Schedule( localNotification );
			}

			Debug.Log( "Notification scheduled in " + delaySeconds + "s: " + title + " - " + body );
		}
	}
}
