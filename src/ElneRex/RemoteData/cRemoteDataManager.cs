using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using UnityEngine;

namespace ElneRex.RemoteData
{
	/// <summary>
	/// The remote data sets (tweakables, the ad configuration, the publisher message...), one file
	/// each on the server, named by file name without its extension. The sets exist from Awake,
	/// empty; they are downloaded a frame after Start and again on each refresh. A set whose
	/// contents changed is processed: the components registered for its name are called back.
	/// The server here is a folder (m_ServerURL) whose files are read as if downloaded.
	/// </summary>
	public class cRemoteDataManager : MonoBehaviour
	{
		private struct sRegistration
		{
			public Action<cRemoteData, string> m_Callback;
			public string m_Name;
		}

		private static List<sRegistration> s_Registrations = new List<sRegistration>();

		private const string m_FFMessageShownKey = "pref_ff_message_shown_id";

		[Tooltip( "Where the remote data sets are downloaded from" )]
		public string m_ServerURL = string.Empty;
		[Tooltip( "The files of the remote data sets on the server" )]
		public string[] m_RemoteDataFiles = { "tweakables.xml", "adframework.json", "ffmessage.xml" };
		[Tooltip( "The set that holds the publisher message" )]
		public string m_FFMessageDataName = "ffmessage";

		private Dictionary<string, cRemoteData> m_RemoteDataSets = new Dictionary<string, cRemoteData>();
		private bool m_bDownloading;

		/// <summary>
		/// Calls back when the set of that name has been processed, with the set and its name.
		/// </summary>
		public static void RegisterComponent( Action<cRemoteData, string> callback, string crcName )
		{
			sRegistration registration = new sRegistration();
			registration.m_Callback = callback;
			registration.m_Name = crcName;
			s_Registrations.Add( registration );
		}

		public static void UnregisterComponent( Action<cRemoteData, string> callback )
		{
			s_Registrations.RemoveAll( r => r.m_Callback == callback );
		}

		void Awake()
		{
			Main.RemoteDataManager = this;

			foreach ( string file in m_RemoteDataFiles )
			{
				string name = Path.GetFileNameWithoutExtension( file );
				m_RemoteDataSets[name] = new cRemoteData( name );
			}
		}

		void Start()
		{
			DownloadRemoteData();
		}

		/// <summary>
		/// Fetches every set again, unless a download is already under way.
		/// </summary>
		public void DownloadRemoteData()
		{
			if ( !m_bDownloading )
			{
				StartCoroutine( Download() );
			}
		}

		private IEnumerator Download()
		{
			m_bDownloading = true;

			// The answer takes a frame at least, as a download does.
			yield return null;

			foreach ( string file in m_RemoteDataFiles )
			{
				string path = Path.Combine( m_ServerURL, file );
				if ( !File.Exists( path ) )
				{
					Debug.LogWarning( "Remote data: could not download " + path );
					continue;
				}

				cRemoteData remoteData = m_RemoteDataSets[Path.GetFileNameWithoutExtension( file )];
				if ( remoteData.SetContents( File.ReadAllText( path ) ) )
				{
					ProcessRemoteData( remoteData );
				}
			}

			m_bDownloading = false;
		}

		private void ProcessRemoteData( cRemoteData remoteData )
		{
			string name = remoteData.GetName();

			// A copy, as a callback may register or unregister.
			foreach ( sRegistration registration in s_Registrations.ToArray() )
			{
				if ( registration.m_Name == name )
				{
					registration.m_Callback( remoteData, name );
				}
			}

			string log = remoteData.TakeTweakableLog();
			Debug.Log( "Remote data '" + name + "' processed" + ( log.Length > 0 ? ":\n" + log : "." ) );
		}

		/// <summary>
		/// The set of that name, or null if there is no such set.
		/// </summary>
		public cRemoteData GetRemoteDataSetWithName( string name )
		{
			cRemoteData remoteData;
			m_RemoteDataSets.TryGetValue( name, out remoteData );
			return remoteData;
		}

		//=============================================================================================
		// Publisher message: <ffmessage><id/><title/><body/><link/></ffmessage>. A message with no id
		// is no message.
		//=============================================================================================
		private XmlNode GetFFMessageNode( out cRemoteData remoteData )
		{
			remoteData = GetRemoteDataSetWithName( m_FFMessageDataName );
			if ( remoteData == null || remoteData.GetJsonString().Length == 0 )
			{
				return null;
			}
			return remoteData.GetNodeFromXML( m_FFMessageDataName, null );
		}

		private string GetFFMessageId()
		{
			cRemoteData remoteData;
			XmlNode node = GetFFMessageNode( out remoteData );
			return ( node != null ) ? ( remoteData.GetStringFromXml( "id", node ) ?? string.Empty ) : string.Empty;
		}

		/// <summary>
		/// True while there is a message that has not been shown yet.
		/// </summary>
		public bool HasGotNewFFMessage()
		{
			string id = GetFFMessageId();
			return id.Length > 0 && id != PlayerPrefs.GetString( m_FFMessageShownKey );
		}

		/// <summary>
		/// The message's title, body and link; empty strings for what it lacks.
		/// </summary>
		public void GetFFMessageContents( out string title, out string body, out string link )
		{
			cRemoteData remoteData;
			XmlNode node = GetFFMessageNode( out remoteData );
			title = string.Empty;
			body = string.Empty;
			link = string.Empty;
			if ( node != null )
			{
				title = remoteData.GetStringFromXml( "title", node ) ?? string.Empty;
				body = remoteData.GetStringFromXml( "body", node ) ?? string.Empty;
				link = remoteData.GetStringFromXml( "link", node ) ?? string.Empty;
			}
		}

		/// <summary>
		/// Remembers the current message as shown, across restarts.
		/// </summary>
		public void SetFFMessageShown()
		{
			PlayerPrefs.SetString( m_FFMessageShownKey, GetFFMessageId() );
			PlayerPrefs.Save();
		}
	}
}
