// Stand-in for I2 Localization: LocalizationManager, with the terms read from the language source file I2Languages.csv in the data folder.
using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityEngine;

namespace I2.Loc
{
	/// <summary>
	/// The language source is a CSV file: the first row is "Key" then one column per language,
	/// named with its code, e.g. "English [en]"; each row after it is a term and its translations.
	/// The chosen language is remembered in PlayerPrefs, as the library does; with none chosen the
	/// first language of the file is used.
	/// </summary>
	public static class LocalizationManager
	{
		public delegate void OnLocalizeCallback();

		/// <summary>Raised when the language changes, for everything shown to be translated again.</summary>
		public static event OnLocalizeCallback OnLocalizeEvent;

		/// <summary>
		/// Right-to-left fixing: the language source holds left-to-right languages only, so this
		/// stays false.
		/// </summary>
		public static bool IsRight2Left = false;

		const string LanguagePrefsKey = "I2 Language";

		static string s_DataFolder = "data";
		static List<string> s_LanguageNames = null;
		static List<string> s_LanguageCodes = null;
		static Dictionary<string, string[]> s_Terms = null;
		static int s_Language = 0;

		/// <summary>
		/// The folder holding I2Languages.csv, set by the host or a test. Setting it makes the next
		/// lookup read the file there again.
		/// </summary>
		public static string DataFolder
		{
			get { return s_DataFolder; }
			set
			{
				s_DataFolder = value;
				s_Terms = null;
			}
		}

		/// <summary>
		/// Setting a code that the language source has switches to that language, remembers it and
		/// raises OnLocalizeEvent; any other code, or the current one, changes nothing.
		/// </summary>
		public static string CurrentLanguageCode
		{
			get
			{
				InitializeIfNeeded();
				return s_LanguageCodes[s_Language];
			}
			set
			{
				InitializeIfNeeded();
				int language = s_LanguageCodes.IndexOf(value);
				if (language < 0 || language == s_Language)
					return;

				s_Language = language;
				PlayerPrefs.SetString(LanguagePrefsKey, s_LanguageNames[language]);
				if (OnLocalizeEvent != null)
					OnLocalizeEvent();
			}
		}

		/// <summary>
		/// The term's text in the current language, or null when the source has none.
		/// </summary>
		public static string GetTermTranslation(string Term, bool FixForRTL = true, int maxLineLengthForRTL = 0, bool ignoreRTLnumbers = true)
		{
			string translation;
			TryGetTermTranslation(Term, out translation, FixForRTL, maxLineLengthForRTL, ignoreRTLnumbers);
			return translation;
		}

		/// <summary>
		/// False, with Translation null, when the term has no row or no text in the current
		/// language.
		/// </summary>
		public static bool TryGetTermTranslation(string Term, out string Translation, bool FixForRTL = true, int maxLineLengthForRTL = 0, bool ignoreRTLnumbers = true)
		{
			Translation = null;
			if (string.IsNullOrEmpty(Term))
				return false;

			InitializeIfNeeded();
			string[] row;
			if (!s_Terms.TryGetValue(Term, out row) || s_Language + 1 >= row.Length || row[s_Language + 1] == string.Empty)
				return false;

			Translation = row[s_Language + 1];
			return true;
		}

		static void InitializeIfNeeded()
		{
			if (s_Terms != null)
				return;

			List<string[]> rows = ReadCsv(File.ReadAllText(Path.Combine(s_DataFolder, "I2Languages.csv")));

			s_LanguageNames = new List<string>();
			s_LanguageCodes = new List<string>();
			for (int i = 1; i < rows[0].Length; ++i)
			{
				// "English [en]" gives the name "English" and the code "en".
				string header = rows[0][i];
				int open = header.IndexOf('[');
				s_LanguageNames.Add(header.Substring(0, open).Trim());
				s_LanguageCodes.Add(header.Substring(open + 1, header.IndexOf(']') - open - 1).Trim());
			}

			s_Terms = new Dictionary<string, string[]>();
			for (int i = 1; i < rows.Count; ++i)
				s_Terms[rows[i][0]] = rows[i];

			s_Language = 0;
			if (PlayerPrefs.HasKey(LanguagePrefsKey) && s_LanguageNames.Contains(PlayerPrefs.GetString(LanguagePrefsKey)))
				s_Language = s_LanguageNames.IndexOf(PlayerPrefs.GetString(LanguagePrefsKey));
		}

		/// <summary>
		/// Rows of comma-separated fields; a field in double quotes may hold commas, line breaks
		/// and doubled quotes. Blank lines are skipped.
		/// </summary>
		static List<string[]> ReadCsv(string text)
		{
			List<string[]> rows = new List<string[]>();
			List<string> fields = new List<string>();
			StringBuilder field = new StringBuilder();
			bool quoted = false;

			for (int i = 0; i < text.Length; ++i)
			{
				char c = text[i];
				if (quoted)
				{
					if (c != '"')
						field.Append(c);
					else if (i + 1 < text.Length && text[i + 1] == '"')
						field.Append(text[++i]);
					else
						quoted = false;
				}
				else if (c == '"')
					quoted = true;
				else if (c == ',')
				{
					fields.Add(field.ToString());
					field.Clear();
				}
				else if (c == '\n' || c == '\r')
				{
					if (c == '\r' && i + 1 < text.Length && text[i + 1] == '\n')
						++i;
					EndRow(rows, fields, field);
				}
				else
					field.Append(c);
			}
			EndRow(rows, fields, field);

			return rows;
		}

		static void EndRow(List<string[]> rows, List<string> fields, StringBuilder field)
		{
			fields.Add(field.ToString());
			field.Clear();
			if (fields.Count > 1 || fields[0] != string.Empty)
				rows.Add(fields.ToArray());
			fields.Clear();
		}
	}
}
