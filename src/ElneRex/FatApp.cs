using System;
using UnityEngine;
using UnityEngine.Apple.ReplayKit;

namespace ElneRex
{
	/// <summary>
	/// The app framework's device side: versions, reachability, native alerts, store links, screen
	/// edge protection and ReplayKit. It sits on the object named "FatApp", which the native alert
	/// callback is sent to. The Android calls (trunk and alerts) are made only on an Android device.
	/// </summary>
	public class FatApp : MonoBehaviour
	{
		public enum eOnlineStatus
		{
			NO_CONNECTION,
			CARRIER_DATA,
			WIFI
		}

		public enum eNativeMessageType
		{
			NATIVE_MESSAGE_STANDARD
		}

		/// <summary>
		/// Raised when reachability changes, with the new status and whether the app was offline
		/// before. The app counts as offline until the first check, so a connection at launch is
		/// reported too.
		/// </summary>
		public static event Action<eOnlineStatus, bool> OnReachabilityChanged = delegate { };

		[Tooltip( "The changelist the build was made from, written in by the build" )]
		public int m_P4Version;

		private eOnlineStatus m_OnlineStatus = eOnlineStatus.NO_CONNECTION;
		private eNativeMessageType m_NativeAlertType;
		private bool m_bScreenEdgeProtection;

		void Awake()
		{
			Main.FatApp = this;

			if ( IsAndroidDevice() )
			{
				FatAppTrunkInterface.clientAwake();
			}
		}

		void Update()
		{
			eOnlineStatus status = GetOnlineStatus();
			if ( status != m_OnlineStatus )
			{
				bool bWasOffline = m_OnlineStatus == eOnlineStatus.NO_CONNECTION;
				m_OnlineStatus = status;
				OnReachabilityChanged( status, bWasOffline );
			}
		}

		void OnApplicationPause( bool pauseStatus )
		{
			if ( IsAndroidDevice() )
			{
				FatAppTrunkInterface.clientPause( pauseStatus );
			}
		}

		void OnDestroy()
		{
			if ( IsAndroidDevice() )
			{
				FatAppTrunkInterface.clientDestroy();
			}
		}

		private static bool IsAndroidDevice()
		{
			return Application.platform == RuntimePlatform.Android;
		}

		public string GetBundleVersion()
		{
			return Application.version;
		}

		public int GetP4Version()
		{
			return m_P4Version;
		}

		public eOnlineStatus GetOnlineStatus()
		{
			switch ( Application.internetReachability )
			{
				case NetworkReachability.ReachableViaLocalAreaNetwork:
					return eOnlineStatus.WIFI;
				case NetworkReachability.ReachableViaCarrierDataNetwork:
					return eOnlineStatus.CARRIER_DATA;
				default:
					return eOnlineStatus.NO_CONNECTION;
			}
		}

		/// <summary>
		/// The answer comes back through onNativeAlertCallback: 0 for the cancel button, 1 for the
		/// other one. Off an Android device there is no native alert, so it is only logged.
		/// </summary>
		public void ShowNativeAlert( eNativeMessageType type, string title, string message, string cancelButton, string otherButton = null )
		{
			m_NativeAlertType = type;
			Debug.Log( "Native alert (" + type + "): " + title + " - " + message );

			if ( IsAndroidDevice() )
			{
				FatApp_AndroidJava.ShowNativeAlert( title, message, cancelButton, otherButton );
			}
		}

		/// <summary>
		/// Sent by the native side to the "FatApp" object with the code of the button pressed.
		/// </summary>
		public void onNativeAlertCallback( string data )
		{
			Debug.Log( "Native alert (" + m_NativeAlertType + ") closed with button " + data );
		}

		/// <summary>
		/// Opens the publisher's page on the store.
		/// </summary>
		public static void OpenElneRexOnAppStore()
		{
			URLBuilder.ShowMoreGames();
		}

		/// <summary>
		/// Only iOS defers the system gestures at the screen edge; Android has no such setting, so
		/// the wish is only kept.
		/// </summary>
		public void EnableScreenEdgeProtection( bool bEnable )
		{
			m_bScreenEdgeProtection = bEnable;
		}

		public bool IsReplayKitAvailable()
		{
			return ReplayKit.APIAvailable;
		}

		public bool IsReplayKitRecording()
		{
			return ReplayKit.isRecording;
		}

		public void ReplayKitStartRecording( bool bEnableMicrophone )
		{
			ReplayKit.StartRecording( bEnableMicrophone );
		}

		public void ReplayKitStopRecording()
		{
			ReplayKit.StopRecording();
		}
	}
}
