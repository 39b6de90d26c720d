/*
 * Decides when a full-screen message may be shown, and shows it. Start classifies each launch from
 * PlayerPrefs as first, post-update or ordinary, and counts sessions. CanShowInterstitial checks
 * that count and the per-session run count against tweakable thresholds. ShowInterstitial tries
 * the ad framework first, then an in-game message page, and URLBuilder builds store links from the
 * application identifier.
 */
using UnityEngine;

namespace ElneRex {
	internal static class URLBuilder {
		private const string app_format_android = "market://details?id={0}";
		private const string app_format_web = "http://play.google.com/store/apps/details?id={0}";

		public static void ShowMoreGames()
		{
			Application.OpenURL("market://search?q=pub:ElneRex");		
		}
		
		public static string GetAppInStoreURL(FatApp fatApp)
		{
			return string.Format (app_format_android, UnityEngine.Application.identifier);
		} 
		
		public static string GetShareAppURL(FatApp fatApp)
		{
			return string.Format (app_format_web, UnityEngine.Application.identifier);
		}
		
	}

    public class FFMessageManager : MonoBehaviour
    {

        private bool m_bAppHasBeenUpdated;
		private int m_nSessions;
		private int m_ShowCount;
		
		[Tooltip("Editor only setting to limit the number of views if it gets annoying. (<0 indicates no limit)")]			
		public int m_MaxEditorViews = -1;
		private string m_ff_message_noupdate_count = "crc_ff_message_no_update_count";
		private string m_ff_message_updated_count = "crc_ff_message_updated_count";
		private string m_ff_message_last_p4_key = "crc_ff_message_last_p4_key";
		/// <summary>
		/// -1 lets the first attempt pass the repeat check for any run count of 0 or more.
		/// </summary>
		private int m_LastSessionRunCount = -1;

		// Use this for initialization
		void Awake () {
			Main.FFMessageManager = this;
		}
		
		void Start ()
		{
			int P4Version = Main.FatApp.GetP4Version();
			{				
				// The checks run in order. No stored version means a first launch. An existing
				// updated count keeps rising on every later launch, whatever the version. A
				// changed version starts that count at 0. Otherwise the no-update count rises, so
				// three launches of one version give sessions 0, 1 and 2.
				if (!PlayerPrefs.HasKey (m_ff_message_last_p4_key)) {
					PlayerPrefs.SetInt (m_ff_message_noupdate_count, 0);
					m_bAppHasBeenUpdated = false;
					m_nSessions = 0;
				} else if (PlayerPrefs.HasKey (m_ff_message_updated_count)) {					
					m_nSessions = PlayerPrefs.GetInt (m_ff_message_updated_count) + 1;
					PlayerPrefs.SetInt (m_ff_message_updated_count, m_nSessions);
					m_bAppHasBeenUpdated = true;
				} else if (P4Version != PlayerPrefs.GetInt (m_ff_message_last_p4_key)) {
					PlayerPrefs.SetInt (m_ff_message_updated_count, 0);
					m_bAppHasBeenUpdated = true;
					m_nSessions = 0;
				} else {
					m_nSessions = PlayerPrefs.GetInt (m_ff_message_noupdate_count) + 1;
					PlayerPrefs.SetInt (m_ff_message_noupdate_count, m_nSessions);
					m_bAppHasBeenUpdated = false;
				}
				PlayerPrefs.SetInt (m_ff_message_last_p4_key, P4Version);
			}				
		}	
		
		public bool IsBusy()
		{
			return Main.UIManager.IsPageActive(cPage.ePage.ELNEREX_MESSAGE_SCREEN);
		}
		
		public int GetSessionCount()
		{
			return m_nSessions;
		}
		
		public bool CanShowInterstitial(bool bForced = false) {
			if (IsBusy()) {
				return false;
			}
			
			//Fixes an occasional overlap issue between Chartboost and CCC
			if(Main.AdFrameworkManager.IsActive()) {
				return false;
			}

			if (!bForced) {
				int RunsThisSession = PlayerPrefs.GetInt (cGlobalData.PREFS_KEY_RUNS_PER_SESSION);
				// E.g. with a threshold of 3, run 3 may show once, and after that run 4 is needed.
				if (RunsThisSession < Main.TweakablesManager.m_NumberOfRunsBeforeFFMessage ||
					RunsThisSession <= m_LastSessionRunCount) {
					return false;
				}

				if (m_bAppHasBeenUpdated) {
					if (m_nSessions < Main.TweakablesManager.m_NumberOfPostUpdateSessionsBeforeFFMessage) {
						return false;
					}
				}
				else if (m_nSessions < Main.TweakablesManager.m_NumberOfSessionsBeforeFFMessage) {
					return false;			
				}
				// A new remote message is enough on its own; otherwise the ad framework decides,
				// and it also decides forced requests.
				if (Main.RemoteDataManager.HasGotNewFFMessage ()) {
					return true;
				}
			}

			return Main.AdFrameworkInterface.CanShowFFMessage(bForced);

		}

        public bool ShowInterstitial(bool bForced = false)
		{
			if (CanShowInterstitial(bForced)) {
				// Recorded before showing, so a failed attempt also has to wait for the run count
				// to rise.
				m_LastSessionRunCount = PlayerPrefs.GetInt (cGlobalData.PREFS_KEY_RUNS_PER_SESSION);
				bool bShown = Main.AdFrameworkInterface.ShowFFMessage(bForced);
				if (bShown) {
					Main.AnalyticsManager.LogFFMessagePressed("Shown FFM2");															
					Main.InputManager.SetInputBlockerActive (cInputManager.InputBlocker.AdFramework, true);
					return true;
				} else if (Main.RemoteDataManager.HasGotNewFFMessage () && !bForced) {	
					Main.AnalyticsManager.LogFFMessagePressed("Shown FFM1");									
					Main.UIManager.ShowPage(cPage.ePage.ELNEREX_MESSAGE_SCREEN);
					return true;
				}
				Main.AnalyticsManager.LogFFMessagePressed("Show Failed");									
			}
			return false;
        }
    }
}
