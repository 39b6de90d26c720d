using System.Text;
using System.Xml;

namespace ElneRex.RemoteData
{
	/// <summary>
	/// One remote data set, by name, as last downloaded. JSON sets are read whole through
	/// GetJsonString; XML sets through GetNodeFromXML and the Get*FromXml readers, where a value
	/// is the text of a child element of that name, e.g. &lt;initialCoins&gt;100&lt;/initialCoins&gt;.
	/// Each value read is listed under the headers added, for the log once the set is processed.
	/// </summary>
	public class cRemoteData
	{
		private string m_Name;
		private string m_Contents = string.Empty;
		private XmlDocument m_XmlDocument;
		private StringBuilder m_TweakableLog = new StringBuilder();

		public cRemoteData( string name )
		{
			m_Name = name;
		}

		public string GetName()
		{
			return m_Name;
		}

		/// <summary>
		/// Stores newly downloaded contents; false when they are the same as before.
		/// </summary>
		public bool SetContents( string contents )
		{
			if ( contents == m_Contents )
			{
				return false;
			}

			m_Contents = contents;
			m_XmlDocument = null;
			return true;
		}

		/// <summary>
		/// Empty until the set has been downloaded.
		/// </summary>
		public string GetJsonString()
		{
			return m_Contents;
		}

		/// <summary>
		/// The child element of that name under parent, or under the document when parent is null;
		/// null if there is none.
		/// </summary>
		public XmlNode GetNodeFromXML( string nodeName, XmlNode parent )
		{
			if ( parent == null )
			{
				if ( m_XmlDocument == null )
				{
					m_XmlDocument = new XmlDocument();
					m_XmlDocument.LoadXml( m_Contents );
				}
				parent = m_XmlDocument;
			}
			return parent[nodeName];
		}

		/// <summary>
		/// The text of the child element, or null if node or element is missing.
		/// </summary>
		public string GetStringFromXml( string name, XmlNode node )
		{
			XmlElement element = ( node != null ) ? node[name] : null;
			return ( element != null ) ? element.InnerText.Trim() : null;
		}

		public int GetIntFromXml( string name, XmlNode node, int defaultValue )
		{
			string text = GetStringFromXml( name, node );
			int value = ( text != null ) ? XmlConvert.ToInt32( text ) : defaultValue;
			LogTweakable( name, value.ToString() );
			return value;
		}

		public float GetFloatFromXml( string name, XmlNode node, float defaultValue )
		{
			string text = GetStringFromXml( name, node );
			float value = ( text != null ) ? XmlConvert.ToSingle( text ) : defaultValue;
			LogTweakable( name, XmlConvert.ToString( value ) );
			return value;
		}

		/// <summary>
		/// "true"/"false" or "1"/"0".
		/// </summary>
		public bool GetBoolFromXml( string name, XmlNode node, bool defaultValue )
		{
			string text = GetStringFromXml( name, node );
			bool value = ( text != null ) ? XmlConvert.ToBoolean( text ) : defaultValue;
			LogTweakable( name, value ? "true" : "false" );
			return value;
		}

		public void AddTweakableHeader( string header )
		{
			m_TweakableLog.AppendLine( header );
		}

		private void LogTweakable( string name, string value )
		{
			m_TweakableLog.Append( name ).Append( " = " ).AppendLine( value );
		}

		/// <summary>
		/// The headers and values read since the last call.
		/// </summary>
		public string TakeTweakableLog()
		{
			string log = m_TweakableLog.ToString();
			m_TweakableLog.Clear();
			return log;
		}
	}
}
