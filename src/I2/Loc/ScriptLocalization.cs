/*
 * Gives scripts named, read-only access to localized strings. Each static property passes a fixed
 * term path to Get, and every Get overload hands its arguments unchanged to
 * LocalizationManager.GetTermTranslation, which produces the text. Nested static classes group the
 * properties by the path before the term's last segment, so ScriptLocalization.UI_General.Yes
 * reads "UI/General/Yes". The class holds no fields, so nothing here is cached and no call order
 * has to be kept: each property read looks its term up again. Because every property uses the
 * single-argument Get, right-to-left handling follows LocalizationManager.IsRight2Left at the
 * moment of the read.
 */
using UnityEngine;

namespace I2.Loc
{
	/// <summary>
	/// Declared static, so it can't be instantiated and is reached as ScriptLocalization.Something
	/// from any script. A property name only has to be unique within its own nested class. That is
	/// why names such as Name1, Title or Score appear in several nested classes without clashing,
	/// each reading a different term.
	/// </summary>
	public static class ScriptLocalization
	{
		/// <summary>
		/// Every property in this class calls this overload. It reads
		/// LocalizationManager.IsRight2Left at call time and forwards that value as the
		/// right-to-left flag. While a right-to-left language is current the flag is true, and
		/// otherwise it is false, so the caller never chooses it. Use one of the longer overloads
		/// when that choice must be fixed regardless of the current language.
		/// </summary>
		public static string Get( string Term ) 															{ return LocalizationManager.GetTermTranslation(Term, LocalizationManager.IsRight2Left); }
		/// <summary>
		/// The lookup is the same as the single-argument form, but the flag comes from the caller
		/// instead of from IsRight2Left. For example, passing false forwards false even while a
		/// right-to-left language is active. None of the properties below use this form, so calling
		/// it is the only way to override the flag for a term.
		/// </summary>
		public static string Get( string Term, bool FixForRTL ) 											{ return LocalizationManager.GetTermTranslation(Term, FixForRTL); }
		/// <summary>
		/// Adds maxLineLengthForRTL, which is forwarded unchanged alongside the caller's flag. No
		/// range check happens here, so a value of 0 or a negative number reaches
		/// GetTermTranslation exactly as passed, and LocalizationManager decides how it is handled.
		/// </summary>
		public static string Get( string Term, bool FixForRTL, int maxLineLengthForRTL ) 					{ return LocalizationManager.GetTermTranslation(Term, FixForRTL, maxLineLengthForRTL); }
		/// <summary>
		/// The widest overload, in which all four arguments go straight to the matching
		/// GetTermTranslation overload. None of the four Get forms adds logic of its own. Any
		/// change to how the text is produced or adjusted therefore belongs in LocalizationManager,
		/// not in this class.
		/// </summary>
		public static string Get( string Term, bool FixForRTL, int maxLineLengthForRTL, bool ignoreNumbers) { return LocalizationManager.GetTermTranslation(Term, FixForRTL, maxLineLengthForRTL, ignoreNumbers); }
		
		#region Terms
		/// <summary>
		/// Terms in this region have no category segment, so the literal is just the property name;
		/// App_Name, for example, reads "App_Name". These properties sit directly on
		/// ScriptLocalization rather than in a nested class, and they are accessed as
		/// ScriptLocalization.App_Name.
		/// </summary>
		public static string App_Name { get { return Get ("App_Name"); } }
		/// <summary>
		/// This is a separate term from App_Name, so each can hold its own text in every language.
		/// Nothing here links the two, so choosing which one to show is left entirely to the
		/// caller.
		/// </summary>
		public static string App_Name_2Lines { get { return Get ("App_Name_2Lines"); } }
		/// <summary>
		/// Read through the default Get, so this term also takes the right-to-left flag from
		/// IsRight2Left. A caller that needs this text without that treatment must call
		/// Get("ExtraCharacters", false) directly, because the property offers no such option.
		/// </summary>
		public static string ExtraCharacters { get { return Get ("ExtraCharacters"); } }
		/// <summary>
		/// The lower-case name mirrors the term exactly. The lookup uses the string literal, not
		/// the property name. Renaming the property alone therefore leaves the looked-up term
		/// unchanged, while editing only the literal points the property at a different term.
		/// </summary>
		public static string logo_text_english { get { return Get ("logo_text_english"); } }
		#endregion

		/// <summary>
		/// Every term in this class starts with "Achievements/", followed by the property name
		/// unchanged. The class holds three properties per achievement number from 1 to 24, 72
		/// properties in all: a description, a title and an unlocked description. This class is
		/// unrelated in path to UI_Achievements, whose terms start with "UI/Achievements/".
		/// </summary>
		public static class Achievements
		{
			/// <summary>
			/// Members are listed in ordinal string order, not numeric order. "Achievement10_…"
			/// sorts before "Achievement1_…" because the character '0' comes before '_', so the
			/// Achievement1 entries appear after Achievement19, further down. Keep this in mind
			/// when inserting a new number or scanning for one.
			/// </summary>
			public static string Achievement10_Description { get { return ScriptLocalization.Get ("Achievements/Achievement10_Description"); } }
			public static string Achievement10_Title { get { return ScriptLocalization.Get ("Achievements/Achievement10_Title"); } }
			public static string Achievement10_UnlockedDescription { get { return ScriptLocalization.Get ("Achievements/Achievement10_UnlockedDescription"); } }
			public static string Achievement11_Description { get { return ScriptLocalization.Get ("Achievements/Achievement11_Description"); } }
			public static string Achievement11_Title { get { return ScriptLocalization.Get ("Achievements/Achievement11_Title"); } }
			public static string Achievement11_UnlockedDescription { get { return ScriptLocalization.Get ("Achievements/Achievement11_UnlockedDescription"); } }
			public static string Achievement12_Description { get { return ScriptLocalization.Get ("Achievements/Achievement12_Description"); } }
			public static string Achievement12_Title { get { return ScriptLocalization.Get ("Achievements/Achievement12_Title"); } }
			public static string Achievement12_UnlockedDescription { get { return ScriptLocalization.Get ("Achievements/Achievement12_UnlockedDescription"); } }
			public static string Achievement13_Description { get { return ScriptLocalization.Get ("Achievements/Achievement13_Description"); } }
			public static string Achievement13_Title { get { return ScriptLocalization.Get ("Achievements/Achievement13_Title"); } }
			public static string Achievement13_UnlockedDescription { get { return ScriptLocalization.Get ("Achievements/Achievement13_UnlockedDescription"); } }
			public static string Achievement14_Description { get { return ScriptLocalization.Get ("Achievements/Achievement14_Description"); } }
			public static string Achievement14_Title { get { return ScriptLocalization.Get ("Achievements/Achievement14_Title"); } }
			public static string Achievement14_UnlockedDescription { get { return ScriptLocalization.Get ("Achievements/Achievement14_UnlockedDescription"); } }
			public static string Achievement15_Description { get { return ScriptLocalization.Get ("Achievements/Achievement15_Description"); } }
			public static string Achievement15_Title { get { return ScriptLocalization.Get ("Achievements/Achievement15_Title"); } }
			public static string Achievement15_UnlockedDescription { get { return ScriptLocalization.Get ("Achievements/Achievement15_UnlockedDescription"); } }
			public static string Achievement16_Description { get { return ScriptLocalization.Get ("Achievements/Achievement16_Description"); } }
			public static string Achievement16_Title { get { return ScriptLocalization.Get ("Achievements/Achievement16_Title"); } }
			public static string Achievement16_UnlockedDescription { get { return ScriptLocalization.Get ("Achievements/Achievement16_UnlockedDescription"); } }
			public static string Achievement17_Description { get { return ScriptLocalization.Get ("Achievements/Achievement17_Description"); } }
			public static string Achievement17_Title { get { return ScriptLocalization.Get ("Achievements/Achievement17_Title"); } }
			public static string Achievement17_UnlockedDescription { get { return ScriptLocalization.Get ("Achievements/Achievement17_UnlockedDescription"); } }
			public static string Achievement18_Description { get { return ScriptLocalization.Get ("Achievements/Achievement18_Description"); } }
			public static string Achievement18_Title { get { return ScriptLocalization.Get ("Achievements/Achievement18_Title"); } }
			public static string Achievement18_UnlockedDescription { get { return ScriptLocalization.Get ("Achievements/Achievement18_UnlockedDescription"); } }
			public static string Achievement19_Description { get { return ScriptLocalization.Get ("Achievements/Achievement19_Description"); } }
			public static string Achievement19_Title { get { return ScriptLocalization.Get ("Achievements/Achievement19_Title"); } }
			public static string Achievement19_UnlockedDescription { get { return ScriptLocalization.Get ("Achievements/Achievement19_UnlockedDescription"); } }
			/// <summary>
			/// These three terms are placed between 19 and 20 by the ordinal ordering. Each one
			/// reads "Achievements/" plus its own property name; for example, Achievement1_Title
			/// reads "Achievements/Achievement1_Title". The title, description and unlocked
			/// description are three independent terms.
			/// </summary>
			public static string Achievement1_Description { get { return ScriptLocalization.Get ("Achievements/Achievement1_Description"); } }
			public static string Achievement1_Title { get { return ScriptLocalization.Get ("Achievements/Achievement1_Title"); } }
			public static string Achievement1_UnlockedDescription { get { return ScriptLocalization.Get ("Achievements/Achievement1_UnlockedDescription"); } }
			public static string Achievement20_Description { get { return ScriptLocalization.Get ("Achievements/Achievement20_Description"); } }
			public static string Achievement20_Title { get { return ScriptLocalization.Get ("Achievements/Achievement20_Title"); } }
			public static string Achievement20_UnlockedDescription { get { return ScriptLocalization.Get ("Achievements/Achievement20_UnlockedDescription"); } }
			public static string Achievement21_Description { get { return ScriptLocalization.Get ("Achievements/Achievement21_Description"); } }
			public static string Achievement21_Title { get { return ScriptLocalization.Get ("Achievements/Achievement21_Title"); } }
			public static string Achievement21_UnlockedDescription { get { return ScriptLocalization.Get ("Achievements/Achievement21_UnlockedDescription"); } }
			public static string Achievement22_Description { get { return ScriptLocalization.Get ("Achievements/Achievement22_Description"); } }
			public static string Achievement22_Title { get { return ScriptLocalization.Get ("Achievements/Achievement22_Title"); } }
			public static string Achievement22_UnlockedDescription { get { return ScriptLocalization.Get ("Achievements/Achievement22_UnlockedDescription"); } }
			public static string Achievement23_Description { get { return ScriptLocalization.Get ("Achievements/Achievement23_Description"); } }
			public static string Achievement23_Title { get { return ScriptLocalization.Get ("Achievements/Achievement23_Title"); } }
			public static string Achievement23_UnlockedDescription { get { return ScriptLocalization.Get ("Achievements/Achievement23_UnlockedDescription"); } }
			public static string Achievement24_Description { get { return ScriptLocalization.Get ("Achievements/Achievement24_Description"); } }
			public static string Achievement24_Title { get { return ScriptLocalization.Get ("Achievements/Achievement24_Title"); } }
			public static string Achievement24_UnlockedDescription { get { return ScriptLocalization.Get ("Achievements/Achievement24_UnlockedDescription"); } }
			public static string Achievement2_Description { get { return ScriptLocalization.Get ("Achievements/Achievement2_Description"); } }
			public static string Achievement2_Title { get { return ScriptLocalization.Get ("Achievements/Achievement2_Title"); } }
			public static string Achievement2_UnlockedDescription { get { return ScriptLocalization.Get ("Achievements/Achievement2_UnlockedDescription"); } }
			public static string Achievement3_Description { get { return ScriptLocalization.Get ("Achievements/Achievement3_Description"); } }
			public static string Achievement3_Title { get { return ScriptLocalization.Get ("Achievements/Achievement3_Title"); } }
			public static string Achievement3_UnlockedDescription { get { return ScriptLocalization.Get ("Achievements/Achievement3_UnlockedDescription"); } }
			public static string Achievement4_Description { get { return ScriptLocalization.Get ("Achievements/Achievement4_Description"); } }
			public static string Achievement4_Title { get { return ScriptLocalization.Get ("Achievements/Achievement4_Title"); } }
			public static string Achievement4_UnlockedDescription { get { return ScriptLocalization.Get ("Achievements/Achievement4_UnlockedDescription"); } }
			public static string Achievement5_Description { get { return ScriptLocalization.Get ("Achievements/Achievement5_Description"); } }
			public static string Achievement5_Title { get { return ScriptLocalization.Get ("Achievements/Achievement5_Title"); } }
			public static string Achievement5_UnlockedDescription { get { return ScriptLocalization.Get ("Achievements/Achievement5_UnlockedDescription"); } }
			public static string Achievement6_Description { get { return ScriptLocalization.Get ("Achievements/Achievement6_Description"); } }
			public static string Achievement6_Title { get { return ScriptLocalization.Get ("Achievements/Achievement6_Title"); } }
			public static string Achievement6_UnlockedDescription { get { return ScriptLocalization.Get ("Achievements/Achievement6_UnlockedDescription"); } }
			public static string Achievement7_Description { get { return ScriptLocalization.Get ("Achievements/Achievement7_Description"); } }
			public static string Achievement7_Title { get { return ScriptLocalization.Get ("Achievements/Achievement7_Title"); } }
			public static string Achievement7_UnlockedDescription { get { return ScriptLocalization.Get ("Achievements/Achievement7_UnlockedDescription"); } }
			public static string Achievement8_Description { get { return ScriptLocalization.Get ("Achievements/Achievement8_Description"); } }
			public static string Achievement8_Title { get { return ScriptLocalization.Get ("Achievements/Achievement8_Title"); } }
			public static string Achievement8_UnlockedDescription { get { return ScriptLocalization.Get ("Achievements/Achievement8_UnlockedDescription"); } }
			public static string Achievement9_Description { get { return ScriptLocalization.Get ("Achievements/Achievement9_Description"); } }
			public static string Achievement9_Title { get { return ScriptLocalization.Get ("Achievements/Achievement9_Title"); } }
			public static string Achievement9_UnlockedDescription { get { return ScriptLocalization.Get ("Achievements/Achievement9_UnlockedDescription"); } }
		}

		/// <summary>
		/// Only terms directly under "Characters/" live here. Deeper paths such as
		/// "Characters/Canada/…" get their own sibling classes, Characters_Canada and
		/// Characters_WorldCup, rather than classes nested inside this one. The term hierarchy is
		/// flattened into top-level nested classes named after the full path.
		/// </summary>
		public static class Characters
		{
			/// <summary>
			/// Each property's name is identical to the final segment of its term. To find the
			/// property for a term, take the text after "Characters/"; in the other direction,
			/// prefix the property name with that path.
			/// </summary>
			public static string Abigail { get { return ScriptLocalization.Get ("Characters/Abigail"); } }
			public static string Alvis { get { return ScriptLocalization.Get ("Characters/Alvis"); } }
			public static string AmericanPolice { get { return ScriptLocalization.Get ("Characters/AmericanPolice"); } }
			public static string Annie { get { return ScriptLocalization.Get ("Characters/Annie"); } }
			public static string Baller { get { return ScriptLocalization.Get ("Characters/Baller"); } }
			public static string Barry { get { return ScriptLocalization.Get ("Characters/Barry"); } }
			public static string BigApe { get { return ScriptLocalization.Get ("Characters/BigApe"); } }
			public static string BisonBen { get { return ScriptLocalization.Get ("Characters/BisonBen"); } }
			public static string CaptainUSA { get { return ScriptLocalization.Get ("Characters/CaptainUSA"); } }
			public static string Charlie { get { return ScriptLocalization.Get ("Characters/Charlie"); } }
			public static string DappingtonBear { get { return ScriptLocalization.Get ("Characters/DappingtonBear"); } }
			public static string DarkFather { get { return ScriptLocalization.Get ("Characters/DarkFather"); } }
			public static string Davy { get { return ScriptLocalization.Get ("Characters/Davy"); } }
			public static string Doug { get { return ScriptLocalization.Get ("Characters/Doug"); } }
			public static string EnglishPolice { get { return ScriptLocalization.Get ("Characters/EnglishPolice"); } }
			public static string FrankStein { get { return ScriptLocalization.Get ("Characters/FrankStein"); } }
			public static string GoldBobbty { get { return ScriptLocalization.Get ("Characters/GoldBobbty"); } }
			public static string HoodedRobin { get { return ScriptLocalization.Get ("Characters/HoodedRobin"); } }
			public static string Jokes { get { return ScriptLocalization.Get ("Characters/Jokes"); } }
			public static string LukeLuck { get { return ScriptLocalization.Get ("Characters/LukeLuck"); } }
			public static string MaryBobbins { get { return ScriptLocalization.Get ("Characters/MaryBobbins"); } }
			public static string MedievalKing { get { return ScriptLocalization.Get ("Characters/MedievalKing"); } }
			public static string MikeJ { get { return ScriptLocalization.Get ("Characters/MikeJ"); } }
			public static string MrBeanie { get { return ScriptLocalization.Get ("Characters/MrBeanie"); } }
			public static string NotinChains { get { return ScriptLocalization.Get ("Characters/NotinChains"); } }
			public static string Omer { get { return ScriptLocalization.Get ("Characters/Omer"); } }
			public static string Ponto { get { return ScriptLocalization.Get ("Characters/Ponto"); } }
			public static string Queen { get { return ScriptLocalization.Get ("Characters/Queen"); } }
			public static string QueensGuard { get { return ScriptLocalization.Get ("Characters/QueensGuard"); } }
			public static string RonaldQuack { get { return ScriptLocalization.Get ("Characters/RonaldQuack"); } }
			public static string Sheriff { get { return ScriptLocalization.Get ("Characters/Sheriff"); } }
			public static string ShermanHolmes { get { return ScriptLocalization.Get ("Characters/ShermanHolmes"); } }
			public static string SherrifWoods { get { return ScriptLocalization.Get ("Characters/SherrifWoods"); } }
			public static string TallJordan { get { return ScriptLocalization.Get ("Characters/TallJordan"); } }
			public static string Tango { get { return ScriptLocalization.Get ("Characters/Tango"); } }
			public static string YosemiteSaul { get { return ScriptLocalization.Get ("Characters/YosemiteSaul"); } }
		}
		/// <summary>
		/// Covers terms under "Characters/Canada/". The slash between the two path segments becomes
		/// an underscore in the class name, so Characters_Canada.Beaver reads
		/// "Characters/Canada/Beaver". The class holds eleven properties.
		/// </summary>
		public static class Characters_Canada
		{
			public static string BabyOoh { get { return ScriptLocalization.Get ("Characters/Canada/BabyOoh"); } }
			public static string Beaver { get { return ScriptLocalization.Get ("Characters/Canada/Beaver"); } }
			public static string CanadianPolice { get { return ScriptLocalization.Get ("Characters/Canada/CanadianPolice"); } }
			public static string Claws { get { return ScriptLocalization.Get ("Characters/Canada/Claws"); } }
			public static string HockeyPlayer { get { return ScriptLocalization.Get ("Characters/Canada/HockeyPlayer"); } }
			public static string Lumberjack { get { return ScriptLocalization.Get ("Characters/Canada/Lumberjack"); } }
			public static string MapleSyrup { get { return ScriptLocalization.Get ("Characters/Canada/MapleSyrup"); } }
			public static string Moose { get { return ScriptLocalization.Get ("Characters/Canada/Moose"); } }
			public static string ReanuKeeves { get { return ScriptLocalization.Get ("Characters/Canada/ReanuKeeves"); } }
			public static string Sasquatch { get { return ScriptLocalization.Get ("Characters/Canada/Sasquatch"); } }
			public static string TrailerBoy { get { return ScriptLocalization.Get ("Characters/Canada/TrailerBoy"); } }
		}
		/// <summary>
		/// Follows the same pattern for "Characters/WorldCup/", with eleven properties. A property
		/// name shared with Characters or Characters_Canada would not clash, because each nested
		/// class is its own scope and its terms differ in the path segment.
		/// </summary>
		public static class Characters_WorldCup
		{
			public static string Bobby { get { return ScriptLocalization.Get ("Characters/WorldCup/Bobby"); } }
			public static string Carlo { get { return ScriptLocalization.Get ("Characters/WorldCup/Carlo"); } }
			public static string Dieogo { get { return ScriptLocalization.Get ("Characters/WorldCup/Dieogo"); } }
			public static string Edson { get { return ScriptLocalization.Get ("Characters/WorldCup/Edson"); } }
			public static string FatRon { get { return ScriptLocalization.Get ("Characters/WorldCup/FatRon"); } }
			public static string GoldenBoy { get { return ScriptLocalization.Get ("Characters/WorldCup/GoldenBoy"); } }
			public static string Robbie { get { return ScriptLocalization.Get ("Characters/WorldCup/Robbie"); } }
			public static string Ronnie { get { return ScriptLocalization.Get ("Characters/WorldCup/Ronnie"); } }
			public static string RussianPolice { get { return ScriptLocalization.Get ("Characters/WorldCup/RussianPolice"); } }
			public static string Steward { get { return ScriptLocalization.Get ("Characters/WorldCup/Steward"); } }
			public static string Zeezee { get { return ScriptLocalization.Get ("Characters/WorldCup/Zeezee"); } }
		}
		/// <summary>
		/// Crimelord terms are keyed by position rather than by a descriptive name: Name1 to Name6
		/// under "Crimelords/Canada/". The same six property names recur in the London, WildWest
		/// and WorldCup classes. Each one reads a distinct term, because the location segment of
		/// the path differs.
		/// </summary>
		public static class Crimelords_Canada
		{
			public static string Name1 { get { return ScriptLocalization.Get ("Crimelords/Canada/Name1"); } }
			public static string Name2 { get { return ScriptLocalization.Get ("Crimelords/Canada/Name2"); } }
			public static string Name3 { get { return ScriptLocalization.Get ("Crimelords/Canada/Name3"); } }
			public static string Name4 { get { return ScriptLocalization.Get ("Crimelords/Canada/Name4"); } }
			public static string Name5 { get { return ScriptLocalization.Get ("Crimelords/Canada/Name5"); } }
			public static string Name6 { get { return ScriptLocalization.Get ("Crimelords/Canada/Name6"); } }
		}
		/// <summary>
		/// This class has the same shape as the Canada class, reading "Crimelords/London/Name1"
		/// through "Crimelords/London/Name6". Code that picks a crimelord by location and index can
		/// therefore choose the class by location and the property by index.
		/// </summary>
		public static class Crimelords_London
		{
			public static string Name1 { get { return ScriptLocalization.Get ("Crimelords/London/Name1"); } }
			public static string Name2 { get { return ScriptLocalization.Get ("Crimelords/London/Name2"); } }
			public static string Name3 { get { return ScriptLocalization.Get ("Crimelords/London/Name3"); } }
			public static string Name4 { get { return ScriptLocalization.Get ("Crimelords/London/Name4"); } }
			public static string Name5 { get { return ScriptLocalization.Get ("Crimelords/London/Name5"); } }
			public static string Name6 { get { return ScriptLocalization.Get ("Crimelords/London/Name6"); } }
		}
		/// <summary>
		/// This class has only three entries, Name1 to Name3, against six in each of the other four
		/// crimelord classes. Code that picks an index from 1 to 6 for every location finds no
		/// property for 4, 5 or 6 here.
		/// </summary>
		public static class Crimelords_NewYork
		{
			public static string Name1 { get { return ScriptLocalization.Get ("Crimelords/NewYork/Name1"); } }
			public static string Name2 { get { return ScriptLocalization.Get ("Crimelords/NewYork/Name2"); } }
			public static string Name3 { get { return ScriptLocalization.Get ("Crimelords/NewYork/Name3"); } }
		}
		/// <summary>
		/// This class has six entries without gaps, like the Canada and London classes. Each one
		/// reads "Crimelords/WildWest/" followed by the property name.
		/// </summary>
		public static class Crimelords_WildWest
		{
			public static string Name1 { get { return ScriptLocalization.Get ("Crimelords/WildWest/Name1"); } }
			public static string Name2 { get { return ScriptLocalization.Get ("Crimelords/WildWest/Name2"); } }
			public static string Name3 { get { return ScriptLocalization.Get ("Crimelords/WildWest/Name3"); } }
			public static string Name4 { get { return ScriptLocalization.Get ("Crimelords/WildWest/Name4"); } }
			public static string Name5 { get { return ScriptLocalization.Get ("Crimelords/WildWest/Name5"); } }
			public static string Name6 { get { return ScriptLocalization.Get ("Crimelords/WildWest/Name6"); } }
		}
		/// <summary>
		/// This class also has six entries, Name1 to Name6, without gaps. Together with Canada,
		/// London and WildWest, it is one of four crimelord classes that accept any index from 1 to
		/// 6.
		/// </summary>
		public static class Crimelords_WorldCup
		{
			public static string Name1 { get { return ScriptLocalization.Get ("Crimelords/WorldCup/Name1"); } }
			public static string Name2 { get { return ScriptLocalization.Get ("Crimelords/WorldCup/Name2"); } }
			public static string Name3 { get { return ScriptLocalization.Get ("Crimelords/WorldCup/Name3"); } }
			public static string Name4 { get { return ScriptLocalization.Get ("Crimelords/WorldCup/Name4"); } }
			public static string Name5 { get { return ScriptLocalization.Get ("Crimelords/WorldCup/Name5"); } }
			public static string Name6 { get { return ScriptLocalization.Get ("Crimelords/WorldCup/Name6"); } }
		}
		/// <summary>
		/// Per-location environment texts come in four kinds: description, locked description, name
		/// and name in capitals. Descriptions, names and capital names exist for five locations:
		/// Canada, London, NewYork, WildWest and WorldCup. Locked descriptions exist for only four
		/// of them, with no NewYork entry, so code that picks a locked description by location has
		/// no property to read for NewYork.
		/// </summary>
		public static class Environments
		{
			public static string EnvironmentDescriptionCanada { get { return ScriptLocalization.Get ("Environments/EnvironmentDescriptionCanada"); } }
			public static string EnvironmentDescriptionLondon { get { return ScriptLocalization.Get ("Environments/EnvironmentDescriptionLondon"); } }
			public static string EnvironmentDescriptionNewYork { get { return ScriptLocalization.Get ("Environments/EnvironmentDescriptionNewYork"); } }
			public static string EnvironmentDescriptionWildWest { get { return ScriptLocalization.Get ("Environments/EnvironmentDescriptionWildWest"); } }
			public static string EnvironmentDescriptionWorldCup { get { return ScriptLocalization.Get ("Environments/EnvironmentDescriptionWorldCup"); } }
			/// <summary>
			/// There are four locked-description properties, in the same location order as the
			/// descriptions above. For a location without one, a caller that builds the term string
			/// itself and passes it to Get gets whatever GetTermTranslation returns for that path.
			/// </summary>
			public static string EnvironmentLockedDescriptionCanada { get { return ScriptLocalization.Get ("Environments/EnvironmentLockedDescriptionCanada"); } }
			public static string EnvironmentLockedDescriptionLondon { get { return ScriptLocalization.Get ("Environments/EnvironmentLockedDescriptionLondon"); } }
			public static string EnvironmentLockedDescriptionWildWest { get { return ScriptLocalization.Get ("Environments/EnvironmentLockedDescriptionWildWest"); } }
			public static string EnvironmentLockedDescriptionWorldCup { get { return ScriptLocalization.Get ("Environments/EnvironmentLockedDescriptionWorldCup"); } }
			public static string EnvironmentNameCanada { get { return ScriptLocalization.Get ("Environments/EnvironmentNameCanada"); } }
			/// <summary>
			/// Capitalised names are separate terms, not an upper-cased copy of the EnvironmentName
			/// entries, so each language controls its own capital form. The Caps entries sort
			/// between the Canada and London names because "Caps" compares below "London" at the
			/// first letter.
			/// </summary>
			public static string EnvironmentNameCapsCanada { get { return ScriptLocalization.Get ("Environments/EnvironmentNameCapsCanada"); } }
			public static string EnvironmentNameCapsLondon { get { return ScriptLocalization.Get ("Environments/EnvironmentNameCapsLondon"); } }
			public static string EnvironmentNameCapsNewYork { get { return ScriptLocalization.Get ("Environments/EnvironmentNameCapsNewYork"); } }
			public static string EnvironmentNameCapsWildWest { get { return ScriptLocalization.Get ("Environments/EnvironmentNameCapsWildWest"); } }
			public static string EnvironmentNameCapsWorldCup { get { return ScriptLocalization.Get ("Environments/EnvironmentNameCapsWorldCup"); } }
			public static string EnvironmentNameLondon { get { return ScriptLocalization.Get ("Environments/EnvironmentNameLondon"); } }
			public static string EnvironmentNameNewYork { get { return ScriptLocalization.Get ("Environments/EnvironmentNameNewYork"); } }
			public static string EnvironmentNameWildWest { get { return ScriptLocalization.Get ("Environments/EnvironmentNameWildWest"); } }
			public static string EnvironmentNameWorldCup { get { return ScriptLocalization.Get ("Environments/EnvironmentNameWorldCup"); } }
		}
		/// <summary>
		/// A term path can also be a font entry. The returned string is whatever the active
		/// language stores for that term, and this class does nothing with it beyond returning it.
		/// </summary>
		public static class Fonts
		{
			/// <summary>
			/// The hyphen in the term's last segment can't appear in a C# identifier. The property
			/// name replaces it with an underscore, while the string literal keeps the hyphen, and
			/// the lookup goes by the literal.
			/// </summary>
			public static string RifficFree_Bold { get { return ScriptLocalization.Get ("Fonts/RifficFree-Bold"); } }
		}
		/// <summary>
		/// The class name comes from the three-segment prefix "Fonts/Materials/&lt;font&gt;/", with
		/// both slashes and the font name's hyphen turned into underscores. Each property then
		/// appends its own segment; for example, Shadow reads ".../RifficFree-Bold/Shadow".
		/// </summary>
		public static class Fonts_Materials_RifficFree_Bold
		{
			public static string Default { get { return ScriptLocalization.Get ("Fonts/Materials/RifficFree-Bold/Default"); } }
			public static string Outline_Blue { get { return ScriptLocalization.Get ("Fonts/Materials/RifficFree-Bold/Outline_Blue"); } }
			public static string Outline_BlueAlpha { get { return ScriptLocalization.Get ("Fonts/Materials/RifficFree-Bold/Outline_BlueAlpha"); } }
			public static string Outline_Green { get { return ScriptLocalization.Get ("Fonts/Materials/RifficFree-Bold/Outline_Green"); } }
			public static string Shadow { get { return ScriptLocalization.Get ("Fonts/Materials/RifficFree-Bold/Shadow"); } }
			public static string TextShine_Blue { get { return ScriptLocalization.Get ("Fonts/Materials/RifficFree-Bold/TextShine_Blue"); } }
			public static string TextShine_Red { get { return ScriptLocalization.Get ("Fonts/Materials/RifficFree-Bold/TextShine_Red"); } }
		}
		/// <summary>
		/// This class holds a single property. Even a category with one term gets its own nested
		/// class, so the access path always mirrors the term path: Leaderboards.Title reads
		/// "Leaderboards/Title".
		/// </summary>
		public static class Leaderboards
		{
			public static string Title { get { return ScriptLocalization.Get ("Leaderboards/Title"); } }
		}
		/// <summary>
		/// The plain and capitalised forms of each rarity are separate terms. The capitalised ones
		/// use a hyphen in the term, as in "LootBag/Common-Caps", which becomes an underscore in
		/// the property name. Free has no capitalised partner in this class.
		/// </summary>
		public static class LootBag
		{
			public static string Common { get { return ScriptLocalization.Get ("LootBag/Common"); } }
			/// <summary>
			/// The property name Common_Caps and the literal "Common-Caps" differ in one character.
			/// Searching the code for the term text will not find the property unless the hyphen is
			/// swapped for the underscore.
			/// </summary>
			public static string Common_Caps { get { return ScriptLocalization.Get ("LootBag/Common-Caps"); } }
			public static string Epic { get { return ScriptLocalization.Get ("LootBag/Epic"); } }
			public static string Epic_Caps { get { return ScriptLocalization.Get ("LootBag/Epic-Caps"); } }
			/// <summary>
			/// This is the only rarity-free entry in the class, and it has no Caps variant. A
			/// caller that switches between plain and capitalised forms by a flag needs a separate
			/// path for this one.
			/// </summary>
			public static string Free { get { return ScriptLocalization.Get ("LootBag/Free"); } }
			public static string Rare { get { return ScriptLocalization.Get ("LootBag/Rare"); } }
			public static string Rare_Caps { get { return ScriptLocalization.Get ("LootBag/Rare-Caps"); } }
		}
		/// <summary>
		/// Holds three numbered families: Daily1 to Daily7, Gift1 to Gift5 and LootBag1 to
		/// LootBag4. Numbers run without gaps within each family, so code that picks an index
		/// within those ranges always has a property to read.
		/// </summary>
		public static class Notification
		{
			public static string Daily1 { get { return ScriptLocalization.Get ("Notification/Daily1"); } }
			public static string Daily2 { get { return ScriptLocalization.Get ("Notification/Daily2"); } }
			public static string Daily3 { get { return ScriptLocalization.Get ("Notification/Daily3"); } }
			public static string Daily4 { get { return ScriptLocalization.Get ("Notification/Daily4"); } }
			public static string Daily5 { get { return ScriptLocalization.Get ("Notification/Daily5"); } }
			public static string Daily6 { get { return ScriptLocalization.Get ("Notification/Daily6"); } }
			public static string Daily7 { get { return ScriptLocalization.Get ("Notification/Daily7"); } }
			/// <summary>
			/// The Gift family starts again at 1, independent of the Daily numbering. Gift1 and
			/// Daily1 are different terms that differ only in the segment's prefix.
			/// </summary>
			public static string Gift1 { get { return ScriptLocalization.Get ("Notification/Gift1"); } }
			public static string Gift2 { get { return ScriptLocalization.Get ("Notification/Gift2"); } }
			public static string Gift3 { get { return ScriptLocalization.Get ("Notification/Gift3"); } }
			public static string Gift4 { get { return ScriptLocalization.Get ("Notification/Gift4"); } }
			public static string Gift5 { get { return ScriptLocalization.Get ("Notification/Gift5"); } }
			public static string LootBag1 { get { return ScriptLocalization.Get ("Notification/LootBag1"); } }
			public static string LootBag2 { get { return ScriptLocalization.Get ("Notification/LootBag2"); } }
			public static string LootBag3 { get { return ScriptLocalization.Get ("Notification/LootBag3"); } }
			public static string LootBag4 { get { return ScriptLocalization.Get ("Notification/LootBag4"); } }
		}
		/// <summary>
		/// First-name and last-name parts are separate terms, to be combined by the caller.
		/// FirstName runs from 1 to 11 without gaps, listed in ordinal order so that 10 and 11
		/// follow 1. LastName has only 1, 2, 4, 5, 6 and 8, so an index drawn from 1 to 8 finds no
		/// property at 3 or 7.
		/// </summary>
		public static class RobberNames_Canada
		{
			public static string FirstName1 { get { return ScriptLocalization.Get ("RobberNames/Canada/FirstName1"); } }
			public static string FirstName10 { get { return ScriptLocalization.Get ("RobberNames/Canada/FirstName10"); } }
			public static string FirstName11 { get { return ScriptLocalization.Get ("RobberNames/Canada/FirstName11"); } }
			public static string FirstName2 { get { return ScriptLocalization.Get ("RobberNames/Canada/FirstName2"); } }
			public static string FirstName3 { get { return ScriptLocalization.Get ("RobberNames/Canada/FirstName3"); } }
			public static string FirstName4 { get { return ScriptLocalization.Get ("RobberNames/Canada/FirstName4"); } }
			public static string FirstName5 { get { return ScriptLocalization.Get ("RobberNames/Canada/FirstName5"); } }
			public static string FirstName6 { get { return ScriptLocalization.Get ("RobberNames/Canada/FirstName6"); } }
			public static string FirstName7 { get { return ScriptLocalization.Get ("RobberNames/Canada/FirstName7"); } }
			public static string FirstName8 { get { return ScriptLocalization.Get ("RobberNames/Canada/FirstName8"); } }
			public static string FirstName9 { get { return ScriptLocalization.Get ("RobberNames/Canada/FirstName9"); } }
			/// <summary>
			/// These six last-name properties cover the numbers 1, 2, 4, 5, 6 and 8 only. Code that
			/// needs a contiguous range should map a position 0 to 5 onto these six properties
			/// rather than using the number directly.
			/// </summary>
			public static string LastName1 { get { return ScriptLocalization.Get ("RobberNames/Canada/LastName1"); } }
			public static string LastName2 { get { return ScriptLocalization.Get ("RobberNames/Canada/LastName2"); } }
			public static string LastName4 { get { return ScriptLocalization.Get ("RobberNames/Canada/LastName4"); } }
			public static string LastName5 { get { return ScriptLocalization.Get ("RobberNames/Canada/LastName5"); } }
			public static string LastName6 { get { return ScriptLocalization.Get ("RobberNames/Canada/LastName6"); } }
			public static string LastName8 { get { return ScriptLocalization.Get ("RobberNames/Canada/LastName8"); } }
		}
		/// <summary>
		/// This class has FirstName1 to FirstName8 and LastName1 to LastName9, both without gaps.
		/// Unlike the Canada and NewYork classes, it has no FirstName9 to FirstName11, so
		/// first-name ranges can't be shared across locations.
		/// </summary>
		public static class RobberNames_London
		{
			public static string FirstName1 { get { return ScriptLocalization.Get ("RobberNames/London/FirstName1"); } }
			public static string FirstName2 { get { return ScriptLocalization.Get ("RobberNames/London/FirstName2"); } }
			public static string FirstName3 { get { return ScriptLocalization.Get ("RobberNames/London/FirstName3"); } }
			public static string FirstName4 { get { return ScriptLocalization.Get ("RobberNames/London/FirstName4"); } }
			public static string FirstName5 { get { return ScriptLocalization.Get ("RobberNames/London/FirstName5"); } }
			public static string FirstName6 { get { return ScriptLocalization.Get ("RobberNames/London/FirstName6"); } }
			public static string FirstName7 { get { return ScriptLocalization.Get ("RobberNames/London/FirstName7"); } }
			public static string FirstName8 { get { return ScriptLocalization.Get ("RobberNames/London/FirstName8"); } }
			public static string LastName1 { get { return ScriptLocalization.Get ("RobberNames/London/LastName1"); } }
			public static string LastName2 { get { return ScriptLocalization.Get ("RobberNames/London/LastName2"); } }
			public static string LastName3 { get { return ScriptLocalization.Get ("RobberNames/London/LastName3"); } }
			public static string LastName4 { get { return ScriptLocalization.Get ("RobberNames/London/LastName4"); } }
			public static string LastName5 { get { return ScriptLocalization.Get ("RobberNames/London/LastName5"); } }
			public static string LastName6 { get { return ScriptLocalization.Get ("RobberNames/London/LastName6"); } }
			public static string LastName7 { get { return ScriptLocalization.Get ("RobberNames/London/LastName7"); } }
			public static string LastName8 { get { return ScriptLocalization.Get ("RobberNames/London/LastName8"); } }
			public static string LastName9 { get { return ScriptLocalization.Get ("RobberNames/London/LastName9"); } }
		}
		/// <summary>
		/// This class uses the same numbers as the Canada class: FirstName1 to FirstName11, and
		/// LastName 1, 2, 4, 5, 6 and 8. An index table built for one of these two classes fits the
		/// other, but it does not fit London, WildWest or WorldCup.
		/// </summary>
		public static class RobberNames_NewYork
		{
			public static string FirstName1 { get { return ScriptLocalization.Get ("RobberNames/NewYork/FirstName1"); } }
			public static string FirstName10 { get { return ScriptLocalization.Get ("RobberNames/NewYork/FirstName10"); } }
			public static string FirstName11 { get { return ScriptLocalization.Get ("RobberNames/NewYork/FirstName11"); } }
			public static string FirstName2 { get { return ScriptLocalization.Get ("RobberNames/NewYork/FirstName2"); } }
			public static string FirstName3 { get { return ScriptLocalization.Get ("RobberNames/NewYork/FirstName3"); } }
			public static string FirstName4 { get { return ScriptLocalization.Get ("RobberNames/NewYork/FirstName4"); } }
			public static string FirstName5 { get { return ScriptLocalization.Get ("RobberNames/NewYork/FirstName5"); } }
			public static string FirstName6 { get { return ScriptLocalization.Get ("RobberNames/NewYork/FirstName6"); } }
			public static string FirstName7 { get { return ScriptLocalization.Get ("RobberNames/NewYork/FirstName7"); } }
			public static string FirstName8 { get { return ScriptLocalization.Get ("RobberNames/NewYork/FirstName8"); } }
			public static string FirstName9 { get { return ScriptLocalization.Get ("RobberNames/NewYork/FirstName9"); } }
			public static string LastName1 { get { return ScriptLocalization.Get ("RobberNames/NewYork/LastName1"); } }
			public static string LastName2 { get { return ScriptLocalization.Get ("RobberNames/NewYork/LastName2"); } }
			public static string LastName4 { get { return ScriptLocalization.Get ("RobberNames/NewYork/LastName4"); } }
			public static string LastName5 { get { return ScriptLocalization.Get ("RobberNames/NewYork/LastName5"); } }
			public static string LastName6 { get { return ScriptLocalization.Get ("RobberNames/NewYork/LastName6"); } }
			public static string LastName8 { get { return ScriptLocalization.Get ("RobberNames/NewYork/LastName8"); } }
		}
		/// <summary>
		/// FirstName covers 1 to 6, 8, 10 and 11, with no 7 or 9, while LastName covers 1 to 7
		/// without gaps. These gaps differ from every other robber-name class, so any per-location
		/// index list must be built for this class separately.
		/// </summary>
		public static class RobberNames_WildWest
		{
			public static string FirstName1 { get { return ScriptLocalization.Get ("RobberNames/WildWest/FirstName1"); } }
			public static string FirstName10 { get { return ScriptLocalization.Get ("RobberNames/WildWest/FirstName10"); } }
			public static string FirstName11 { get { return ScriptLocalization.Get ("RobberNames/WildWest/FirstName11"); } }
			public static string FirstName2 { get { return ScriptLocalization.Get ("RobberNames/WildWest/FirstName2"); } }
			public static string FirstName3 { get { return ScriptLocalization.Get ("RobberNames/WildWest/FirstName3"); } }
			public static string FirstName4 { get { return ScriptLocalization.Get ("RobberNames/WildWest/FirstName4"); } }
			public static string FirstName5 { get { return ScriptLocalization.Get ("RobberNames/WildWest/FirstName5"); } }
			public static string FirstName6 { get { return ScriptLocalization.Get ("RobberNames/WildWest/FirstName6"); } }
			public static string FirstName8 { get { return ScriptLocalization.Get ("RobberNames/WildWest/FirstName8"); } }
			public static string LastName1 { get { return ScriptLocalization.Get ("RobberNames/WildWest/LastName1"); } }
			public static string LastName2 { get { return ScriptLocalization.Get ("RobberNames/WildWest/LastName2"); } }
			public static string LastName3 { get { return ScriptLocalization.Get ("RobberNames/WildWest/LastName3"); } }
			public static string LastName4 { get { return ScriptLocalization.Get ("RobberNames/WildWest/LastName4"); } }
			public static string LastName5 { get { return ScriptLocalization.Get ("RobberNames/WildWest/LastName5"); } }
			public static string LastName6 { get { return ScriptLocalization.Get ("RobberNames/WildWest/LastName6"); } }
			public static string LastName7 { get { return ScriptLocalization.Get ("RobberNames/WildWest/LastName7"); } }
		}
		/// <summary>
		/// This class has six first names and six last names, each numbered 1 to 6 without gaps. It
		/// is the only robber-name class where both families have the same count, so one index from
		/// 1 to 6 fits either.
		/// </summary>
		public static class RobberNames_WorldCup
		{
			public static string FirstName1 { get { return ScriptLocalization.Get ("RobberNames/WorldCup/FirstName1"); } }
			public static string FirstName2 { get { return ScriptLocalization.Get ("RobberNames/WorldCup/FirstName2"); } }
			public static string FirstName3 { get { return ScriptLocalization.Get ("RobberNames/WorldCup/FirstName3"); } }
			public static string FirstName4 { get { return ScriptLocalization.Get ("RobberNames/WorldCup/FirstName4"); } }
			public static string FirstName5 { get { return ScriptLocalization.Get ("RobberNames/WorldCup/FirstName5"); } }
			public static string FirstName6 { get { return ScriptLocalization.Get ("RobberNames/WorldCup/FirstName6"); } }
			public static string LastName1 { get { return ScriptLocalization.Get ("RobberNames/WorldCup/LastName1"); } }
			public static string LastName2 { get { return ScriptLocalization.Get ("RobberNames/WorldCup/LastName2"); } }
			public static string LastName3 { get { return ScriptLocalization.Get ("RobberNames/WorldCup/LastName3"); } }
			public static string LastName4 { get { return ScriptLocalization.Get ("RobberNames/WorldCup/LastName4"); } }
			public static string LastName5 { get { return ScriptLocalization.Get ("RobberNames/WorldCup/LastName5"); } }
			public static string LastName6 { get { return ScriptLocalization.Get ("RobberNames/WorldCup/LastName6"); } }
		}
		/// <summary>
		/// Each share text is one term read as stored. Get takes no format arguments, so anything
		/// to be inserted into the text, such as a score value for ShareScore, must be added by the
		/// caller after the lookup.
		/// </summary>
		public static class Sharing
		{
			public static string ShareCharacter { get { return ScriptLocalization.Get ("Sharing/ShareCharacter"); } }
			public static string ShareCrimeLord { get { return ScriptLocalization.Get ("Sharing/ShareCrimeLord"); } }
			public static string ShareScore { get { return ScriptLocalization.Get ("Sharing/ShareScore"); } }
		}
		/// <summary>
		/// Keyword1 to Keyword11 all exist, and the ordinal listing puts Keyword10 and Keyword11
		/// straight after Keyword1. AlternateName1 and Description are single terms in the same
		/// category.
		/// </summary>
		public static class Spotlight
		{
			public static string AlternateName1 { get { return ScriptLocalization.Get ("Spotlight/AlternateName1"); } }
			public static string Description { get { return ScriptLocalization.Get ("Spotlight/Description"); } }
			public static string Keyword1 { get { return ScriptLocalization.Get ("Spotlight/Keyword1"); } }
			public static string Keyword10 { get { return ScriptLocalization.Get ("Spotlight/Keyword10"); } }
			public static string Keyword11 { get { return ScriptLocalization.Get ("Spotlight/Keyword11"); } }
			public static string Keyword2 { get { return ScriptLocalization.Get ("Spotlight/Keyword2"); } }
			public static string Keyword3 { get { return ScriptLocalization.Get ("Spotlight/Keyword3"); } }
			public static string Keyword4 { get { return ScriptLocalization.Get ("Spotlight/Keyword4"); } }
			public static string Keyword5 { get { return ScriptLocalization.Get ("Spotlight/Keyword5"); } }
			public static string Keyword6 { get { return ScriptLocalization.Get ("Spotlight/Keyword6"); } }
			public static string Keyword7 { get { return ScriptLocalization.Get ("Spotlight/Keyword7"); } }
			public static string Keyword8 { get { return ScriptLocalization.Get ("Spotlight/Keyword8"); } }
			public static string Keyword9 { get { return ScriptLocalization.Get ("Spotlight/Keyword9"); } }
		}
		/// <summary>
		/// This nested class is named System. Inside ScriptLocalization, an unqualified System
		/// therefore resolves to this class rather than to the System namespace. Any code added
		/// within ScriptLocalization that needs the namespace must write global::System.
		/// </summary>
		public static class System
		{
			/// <summary>
			/// The term segment keeps its upper-case, underscore and numbered form unchanged,
			/// because each of those characters is already legal in a C# identifier. The property
			/// name is altered only when a segment contains other characters or starts with a
			/// digit.
			/// </summary>
			public static string GP_GAMEHELPER_FAIL_01 { get { return ScriptLocalization.Get ("System/GP_GAMEHELPER_FAIL_01"); } }
			public static string GP_GAMEHELPER_ISSUE_01 { get { return ScriptLocalization.Get ("System/GP_GAMEHELPER_ISSUE_01"); } }
			public static string GP_GAMEHELPER_LICENSE_ERROR_01 { get { return ScriptLocalization.Get ("System/GP_GAMEHELPER_LICENSE_ERROR_01"); } }
			public static string GP_GAMEHELPER_MISCONFIGURED_01 { get { return ScriptLocalization.Get ("System/GP_GAMEHELPER_MISCONFIGURED_01"); } }
			public static string GP_GAMEHELPER_UNKNOWN_ERROR_01 { get { return ScriptLocalization.Get ("System/GP_GAMEHELPER_UNKNOWN_ERROR_01"); } }
			public static string SYS_CANCEL_01 { get { return ScriptLocalization.Get ("System/SYS_CANCEL_01"); } }
			public static string SYS_ERR_01 { get { return ScriptLocalization.Get ("System/SYS_ERR_01"); } }
			public static string SYS_FB_UPDATE_BODY_01 { get { return ScriptLocalization.Get ("System/SYS_FB_UPDATE_BODY_01"); } }
			public static string SYS_FB_UPDATE_BUTTON_01 { get { return ScriptLocalization.Get ("System/SYS_FB_UPDATE_BUTTON_01"); } }
			public static string SYS_FB_UPDATE_BUTTON_02 { get { return ScriptLocalization.Get ("System/SYS_FB_UPDATE_BUTTON_02"); } }
			public static string SYS_FB_UPDATE_HEADING_01 { get { return ScriptLocalization.Get ("System/SYS_FB_UPDATE_HEADING_01"); } }
			public static string SYS_NEW_VERSION_01 { get { return ScriptLocalization.Get ("System/SYS_NEW_VERSION_01"); } }
			public static string SYS_NEW_VERSION_02 { get { return ScriptLocalization.Get ("System/SYS_NEW_VERSION_02"); } }
			public static string SYS_NEW_VERSION_03 { get { return ScriptLocalization.Get ("System/SYS_NEW_VERSION_03"); } }
			public static string SYS_NOTIF_01 { get { return ScriptLocalization.Get ("System/SYS_NOTIF_01"); } }
			public static string SYS_NOTIF_02 { get { return ScriptLocalization.Get ("System/SYS_NOTIF_02"); } }
			/// <summary>
			/// This variant is a separate term rather than a parameter of SYS_NOTIF_02. Choosing
			/// between the two, and between the numbered variants elsewhere in this class, happens
			/// in the caller; nothing here selects one automatically.
			/// </summary>
			public static string SYS_NOTIF_02_GP { get { return ScriptLocalization.Get ("System/SYS_NOTIF_02_GP"); } }
			public static string SYS_NOTNOW_01 { get { return ScriptLocalization.Get ("System/SYS_NOTNOW_01"); } }
			public static string SYS_OK_01 { get { return ScriptLocalization.Get ("System/SYS_OK_01"); } }
			public static string SYS_PUR_ERR_01 { get { return ScriptLocalization.Get ("System/SYS_PUR_ERR_01"); } }
			public static string SYS_PUR_ERR_02 { get { return ScriptLocalization.Get ("System/SYS_PUR_ERR_02"); } }
			public static string SYS_PUR_ERR_03 { get { return ScriptLocalization.Get ("System/SYS_PUR_ERR_03"); } }
			public static string SYS_RK_BUT_01 { get { return ScriptLocalization.Get ("System/SYS_RK_BUT_01"); } }
			public static string SYS_RK_BUT_02 { get { return ScriptLocalization.Get ("System/SYS_RK_BUT_02"); } }
			public static string SYS_RK_ERR_01 { get { return ScriptLocalization.Get ("System/SYS_RK_ERR_01"); } }
			public static string SYS_RK_ERR_02 { get { return ScriptLocalization.Get ("System/SYS_RK_ERR_02"); } }
			public static string SYS_SAVE_01 { get { return ScriptLocalization.Get ("System/SYS_SAVE_01"); } }
			public static string SYS_SETTINGS_01 { get { return ScriptLocalization.Get ("System/SYS_SETTINGS_01"); } }
			public static string SYS_SHARE_IMAGE { get { return ScriptLocalization.Get ("System/SYS_SHARE_IMAGE"); } }
			public static string SYS_SHARE_OTHER { get { return ScriptLocalization.Get ("System/SYS_SHARE_OTHER"); } }
			public static string SYS_SHARE_TEXT { get { return ScriptLocalization.Get ("System/SYS_SHARE_TEXT"); } }
			public static string SYS_WALL_SAVE_ERR_01 { get { return ScriptLocalization.Get ("System/SYS_WALL_SAVE_ERR_01"); } }
			public static string SYS_WARNING_01 { get { return ScriptLocalization.Get ("System/SYS_WARNING_01"); } }
		}
		/// <summary>
		/// Covers terms under "UI/Achievements/", which are unrelated in path to the top-level
		/// Achievements class. The UI_ prefix comes from the first path segment, so Title here and
		/// Title in the other UI_ classes read different terms.
		/// </summary>
		public static class UI_Achievements
		{
			public static string Completed { get { return ScriptLocalization.Get ("UI/Achievements/Completed"); } }
			public static string Incomplete { get { return ScriptLocalization.Get ("UI/Achievements/Incomplete"); } }
			public static string Title { get { return ScriptLocalization.Get ("UI/Achievements/Title"); } }
		}
		/// <summary>
		/// Every term here starts with "UI/Adverts/". NoThanks in this class and NoThanks in
		/// UI_General are distinct terms, so picking the wrong class still compiles but reads the
		/// other entry.
		/// </summary>
		public static class UI_Adverts
		{
			public static string BottomDescription { get { return ScriptLocalization.Get ("UI/Adverts/BottomDescription"); } }
			public static string DisableAdsDescription { get { return ScriptLocalization.Get ("UI/Adverts/DisableAdsDescription"); } }
			public static string NoThanks { get { return ScriptLocalization.Get ("UI/Adverts/NoThanks"); } }
			public static string RemoveAdsTitle { get { return ScriptLocalization.Get ("UI/Adverts/RemoveAdsTitle"); } }
			public static string Title { get { return ScriptLocalization.Get ("UI/Adverts/Title"); } }
			public static string TopDescription { get { return ScriptLocalization.Get ("UI/Adverts/TopDescription"); } }
		}
		/// <summary>
		/// Locked and unlocked default-character texts come as one pair per location, ten
		/// properties in all. The New York pair uses "NewYorkCity" in its term, while other classes
		/// use "NewYork", so a location name can't be pasted into every term unchanged.
		/// </summary>
		public static class UI_CharacterSelect
		{
			public static string AchievementLocation { get { return ScriptLocalization.Get ("UI/CharacterSelect/AchievementLocation"); } }
			public static string DefaultCharacterCanadaLocked { get { return ScriptLocalization.Get ("UI/CharacterSelect/DefaultCharacterCanadaLocked"); } }
			public static string DefaultCharacterCanadaUnlocked { get { return ScriptLocalization.Get ("UI/CharacterSelect/DefaultCharacterCanadaUnlocked"); } }
			public static string DefaultCharacterLondonLocked { get { return ScriptLocalization.Get ("UI/CharacterSelect/DefaultCharacterLondonLocked"); } }
			public static string DefaultCharacterLondonUnlocked { get { return ScriptLocalization.Get ("UI/CharacterSelect/DefaultCharacterLondonUnlocked"); } }
			/// <summary>
			/// These two properties carry the "NewYorkCity" spelling in both the property name and
			/// the term. Code that builds names from a location key needs a special case here.
			/// </summary>
			public static string DefaultCharacterNewYorkCityLocked { get { return ScriptLocalization.Get ("UI/CharacterSelect/DefaultCharacterNewYorkCityLocked"); } }
			public static string DefaultCharacterNewYorkCityUnlocked { get { return ScriptLocalization.Get ("UI/CharacterSelect/DefaultCharacterNewYorkCityUnlocked"); } }
			public static string DefaultCharacterWildWestLocked { get { return ScriptLocalization.Get ("UI/CharacterSelect/DefaultCharacterWildWestLocked"); } }
			public static string DefaultCharacterWildWestUnlocked { get { return ScriptLocalization.Get ("UI/CharacterSelect/DefaultCharacterWildWestUnlocked"); } }
			public static string DefaultCharacterWorldCupLocked { get { return ScriptLocalization.Get ("UI/CharacterSelect/DefaultCharacterWorldCupLocked"); } }
			public static string DefaultCharacterWorldCupUnlocked { get { return ScriptLocalization.Get ("UI/CharacterSelect/DefaultCharacterWorldCupUnlocked"); } }
			public static string Description { get { return ScriptLocalization.Get ("UI/CharacterSelect/Description"); } }
			public static string LockedViaAchievements { get { return ScriptLocalization.Get ("UI/CharacterSelect/LockedViaAchievements"); } }
			public static string Select { get { return ScriptLocalization.Get ("UI/CharacterSelect/Select"); } }
			public static string Selected { get { return ScriptLocalization.Get ("UI/CharacterSelect/Selected"); } }
			public static string UnlockedViaAchievements { get { return ScriptLocalization.Get ("UI/CharacterSelect/UnlockedViaAchievements"); } }
		}
		public static class UI_CharacterUnlocked
		{
			public static string Description { get { return ScriptLocalization.Get ("UI/CharacterUnlocked/Description"); } }
			public static string MoreCharactersComingSoon { get { return ScriptLocalization.Get ("UI/CharacterUnlocked/MoreCharactersComingSoon"); } }
			public static string Title { get { return ScriptLocalization.Get ("UI/CharacterUnlocked/Title"); } }
		}
		/// <summary>
		/// Every term here starts with "UI/CoinStoreScreen/". BestSeller and BestValue are
		/// independent terms, and nothing in this class ties either one to a particular store item.
		/// </summary>
		public static class UI_CoinStoreScreen
		{
			public static string BestSeller { get { return ScriptLocalization.Get ("UI/CoinStoreScreen/BestSeller"); } }
			public static string BestValue { get { return ScriptLocalization.Get ("UI/CoinStoreScreen/BestValue"); } }
			/// <summary>
			/// The text is returned as stored. Get has no format parameters, so any percentage
			/// figure must be inserted by the caller, for example by replacing a placeholder in the
			/// returned string, if the text contains one.
			/// </summary>
			public static string PercentageOff { get { return ScriptLocalization.Get ("UI/CoinStoreScreen/PercentageOff"); } }
			public static string Title { get { return ScriptLocalization.Get ("UI/CoinStoreScreen/Title"); } }
		}
		/// <summary>
		/// CountDown_Ready and CountDown_Go are separate terms, so a countdown shows them in
		/// whatever order the caller reads them. The three Rally_ texts are likewise separate, and
		/// choosing one according to a score happens outside this class.
		/// </summary>
		public static class UI_Continue
		{
			public static string ContinueRun { get { return ScriptLocalization.Get ("UI/Continue/ContinueRun"); } }
			public static string CountDown_Go { get { return ScriptLocalization.Get ("UI/Continue/CountDown_Go"); } }
			public static string CountDown_Ready { get { return ScriptLocalization.Get ("UI/Continue/CountDown_Ready"); } }
			public static string EndRun { get { return ScriptLocalization.Get ("UI/Continue/EndRun"); } }
			/// <summary>
			/// This is one of the three Rally_ terms, which sort alphabetically here. The listing
			/// order says nothing about which score range each one is meant for.
			/// </summary>
			public static string Rally_CloseToHighScore { get { return ScriptLocalization.Get ("UI/Continue/Rally_CloseToHighScore"); } }
			public static string Rally_LowScore { get { return ScriptLocalization.Get ("UI/Continue/Rally_LowScore"); } }
			public static string Rally_NewHighScore { get { return ScriptLocalization.Get ("UI/Continue/Rally_NewHighScore"); } }
		}
		/// <summary>
		/// Each credits section has a heading term and a matching term ending in Staff or Details.
		/// The heading and its body must be read as two properties, because no single property
		/// returns both.
		/// </summary>
		public static class UI_CreditsScreen
		{
			/// <summary>
			/// A term segment that starts with a digit can't be used as an identifier as is, so the
			/// property gets a leading underscore. "UI/CreditsScreen/2DArt" is read by _2DArt,
			/// while the literal keeps the bare digit.
			/// </summary>
			public static string _2DArt { get { return ScriptLocalization.Get ("UI/CreditsScreen/2DArt"); } }
			public static string _2DArtStaff { get { return ScriptLocalization.Get ("UI/CreditsScreen/2DArtStaff"); } }
			public static string _3DArt { get { return ScriptLocalization.Get ("UI/CreditsScreen/3DArt"); } }
			public static string _3DArtStaff { get { return ScriptLocalization.Get ("UI/CreditsScreen/3DArtStaff"); } }
			public static string Animation { get { return ScriptLocalization.Get ("UI/CreditsScreen/Animation"); } }
			public static string AnimationStaff { get { return ScriptLocalization.Get ("UI/CreditsScreen/AnimationStaff"); } }
			public static string Audio { get { return ScriptLocalization.Get ("UI/CreditsScreen/Audio"); } }
			public static string AudioDetails { get { return ScriptLocalization.Get ("UI/CreditsScreen/AudioDetails"); } }
			public static string Code { get { return ScriptLocalization.Get ("UI/CreditsScreen/Code"); } }
			public static string CodeStaff { get { return ScriptLocalization.Get ("UI/CreditsScreen/CodeStaff"); } }
			public static string CreativeDirector { get { return ScriptLocalization.Get ("UI/CreditsScreen/CreativeDirector"); } }
			public static string CreativeDirectorStaff { get { return ScriptLocalization.Get ("UI/CreditsScreen/CreativeDirectorStaff"); } }
			public static string Credits { get { return ScriptLocalization.Get ("UI/CreditsScreen/Credits"); } }
			public static string Design { get { return ScriptLocalization.Get ("UI/CreditsScreen/Design"); } }
			public static string DesignStaff { get { return ScriptLocalization.Get ("UI/CreditsScreen/DesignStaff"); } }
			public static string Font { get { return ScriptLocalization.Get ("UI/CreditsScreen/Font"); } }
			public static string FontDetails { get { return ScriptLocalization.Get ("UI/CreditsScreen/FontDetails"); } }
			/// <summary>
			/// The ampersand in "IT&amp;Technical" becomes an underscore in the property name. The
			/// next property's term starts with "It&amp;" and a lower-case t, and its name mirrors
			/// that casing, so the heading and staff properties differ in case as well as suffix.
			/// </summary>
			public static string IT_Technical { get { return ScriptLocalization.Get ("UI/CreditsScreen/IT&Technical"); } }
			public static string It_TechnicalStaff { get { return ScriptLocalization.Get ("UI/CreditsScreen/It&TechnicalStaff"); } }
			public static string Marketing { get { return ScriptLocalization.Get ("UI/CreditsScreen/Marketing"); } }
			public static string MartketingStaff { get { return ScriptLocalization.Get ("UI/CreditsScreen/MartketingStaff"); } }
			public static string Production { get { return ScriptLocalization.Get ("UI/CreditsScreen/Production"); } }
			public static string ProductionStaff { get { return ScriptLocalization.Get ("UI/CreditsScreen/ProductionStaff"); } }
			public static string QA { get { return ScriptLocalization.Get ("UI/CreditsScreen/QA"); } }
			public static string QAStaff { get { return ScriptLocalization.Get ("UI/CreditsScreen/QAStaff"); } }
			public static string Telemetry { get { return ScriptLocalization.Get ("UI/CreditsScreen/Telemetry"); } }
			public static string TelemetryStaff { get { return ScriptLocalization.Get ("UI/CreditsScreen/TelemetryStaff"); } }
		}
		public static class UI_CrimeLordCaught
		{
			public static string Title { get { return ScriptLocalization.Get ("UI/CrimeLordCaught/Title"); } }
		}
		/// <summary>
		/// The singular and plural coin words are two terms. Choosing between them by count is left
		/// to the caller, for example 1 gives Coin and 2 gives Coins, because nothing here inspects
		/// a number.
		/// </summary>
		public static class UI_Currency
		{
			/// <summary>
			/// Coin and Coins differ by one letter in both the property name and the term.
			/// Autocomplete can easily pick the wrong one, and both compile and return text.
			/// </summary>
			public static string Coin { get { return ScriptLocalization.Get ("UI/Currency/Coin"); } }
			public static string Coins { get { return ScriptLocalization.Get ("UI/Currency/Coins"); } }
			public static string GetMore { get { return ScriptLocalization.Get ("UI/Currency/GetMore"); } }
			public static string NotEnoughCoins { get { return ScriptLocalization.Get ("UI/Currency/NotEnoughCoins"); } }
		}
		/// <summary>
		/// Term segments containing spaces or punctuation are mapped to underscores one character
		/// at a time. "Remove Ads" becomes Remove_Ads, "SALE!" becomes SALE_, and the same rule
		/// produces the longer name two lines below.
		/// </summary>
		public static class UI_Deals
		{
			public static string CoinDoubler { get { return ScriptLocalization.Get ("UI/Deals/CoinDoubler"); } }
			public static string CommonCharacterPack { get { return ScriptLocalization.Get ("UI/Deals/CommonCharacterPack"); } }
			public static string Description { get { return ScriptLocalization.Get ("UI/Deals/Description"); } }
			public static string EpicCharacterPack { get { return ScriptLocalization.Get ("UI/Deals/EpicCharacterPack"); } }
			public static string MegaCoinPack { get { return ScriptLocalization.Get ("UI/Deals/MegaCoinPack"); } }
			public static string RareCharacterPack { get { return ScriptLocalization.Get ("UI/Deals/RareCharacterPack"); } }
			/// <summary>
			/// Remove_Ads and Remove_Adverts are two separate terms that differ only in their last
			/// word. Each can carry different text, and changing one does not affect the other.
			/// </summary>
			public static string Remove_Ads { get { return ScriptLocalization.Get ("UI/Deals/Remove Ads"); } }
			public static string Remove_Adverts { get { return ScriptLocalization.Get ("UI/Deals/Remove Adverts"); } }
			/// <summary>
			/// The term is "Remove Adverts (line break)". The first space gives one underscore, the
			/// space and '(' give the double underscore, the next space gives one more, and ')'
			/// gives the trailing one.
			/// </summary>
			public static string Remove_Adverts__line_break_ { get { return ScriptLocalization.Get ("UI/Deals/Remove Adverts (line break)"); } }
			public static string RemoveAdsDescription { get { return ScriptLocalization.Get ("UI/Deals/RemoveAdsDescription"); } }
			public static string SALE_ { get { return ScriptLocalization.Get ("UI/Deals/SALE!"); } }
			public static string StoreTitle { get { return ScriptLocalization.Get ("UI/Deals/StoreTitle"); } }
			public static string TypeBags { get { return ScriptLocalization.Get ("UI/Deals/TypeBags"); } }
			public static string TypeCoins { get { return ScriptLocalization.Get ("UI/Deals/TypeCoins"); } }
			public static string TypePacks { get { return ScriptLocalization.Get ("UI/Deals/TypePacks"); } }
			public static string UnlockAllCommonCharacters { get { return ScriptLocalization.Get ("UI/Deals/UnlockAllCommonCharacters"); } }
			public static string UnlockAllEpicCharacters { get { return ScriptLocalization.Get ("UI/Deals/UnlockAllEpicCharacters"); } }
			public static string UnlockAllRareCharacters { get { return ScriptLocalization.Get ("UI/Deals/UnlockAllRareCharacters"); } }
		}
		/// <summary>
		/// Every term here starts with "UI/Feedback/". The numbered suffixes, such as Prison01 and
		/// Prison02, are part of the term segment and keep their leading zero, since the underscore
		/// rule leaves digits unchanged.
		/// </summary>
		public static class UI_Feedback
		{
			public static string Clues01 { get { return ScriptLocalization.Get ("UI/Feedback/Clues01"); } }
			public static string EmptyLoot01 { get { return ScriptLocalization.Get ("UI/Feedback/EmptyLoot01"); } }
			public static string Environment01 { get { return ScriptLocalization.Get ("UI/Feedback/Environment01"); } }
			public static string FreeGift01 { get { return ScriptLocalization.Get ("UI/Feedback/FreeGift01"); } }
			public static string Prison01 { get { return ScriptLocalization.Get ("UI/Feedback/Prison01"); } }
			public static string Prison02 { get { return ScriptLocalization.Get ("UI/Feedback/Prison02"); } }
		}
		/// <summary>
		/// Every term here starts with "UI/FindTheRobber/". BagsFull here and UI_Gameplay.BagsFull
		/// read different terms, and FailureCommon, FailureEpic and FailureRare each follow the
		/// same three rarities used in the LootBag class.
		/// </summary>
		public static class UI_FindTheRobber
		{
			public static string BagsFull { get { return ScriptLocalization.Get ("UI/FindTheRobber/BagsFull"); } }
			public static string Failure { get { return ScriptLocalization.Get ("UI/FindTheRobber/Failure"); } }
			public static string FailureCommon { get { return ScriptLocalization.Get ("UI/FindTheRobber/FailureCommon"); } }
			public static string FailureEpic { get { return ScriptLocalization.Get ("UI/FindTheRobber/FailureEpic"); } }
			public static string FailureRare { get { return ScriptLocalization.Get ("UI/FindTheRobber/FailureRare"); } }
			public static string PickingTitle { get { return ScriptLocalization.Get ("UI/FindTheRobber/PickingTitle"); } }
			public static string Success { get { return ScriptLocalization.Get ("UI/FindTheRobber/Success"); } }
			public static string Throw { get { return ScriptLocalization.Get ("UI/FindTheRobber/Throw"); } }
			public static string Unlucky { get { return ScriptLocalization.Get ("UI/FindTheRobber/Unlucky"); } }
		}
		/// <summary>
		/// RewardKey and RewardKeys are singular and plural terms, and choosing between them by
		/// count is the caller's job. Tap_To_Open maps the term "Tap To Open", with each space
		/// becoming an underscore.
		/// </summary>
		public static class UI_FreeGiftScreen
		{
			public static string AwardDoubled { get { return ScriptLocalization.Get ("UI/FreeGiftScreen/AwardDoubled"); } }
			public static string FreeGift { get { return ScriptLocalization.Get ("UI/FreeGiftScreen/FreeGift"); } }
			public static string RewardKey { get { return ScriptLocalization.Get ("UI/FreeGiftScreen/RewardKey"); } }
			/// <summary>
			/// This plural term is independent of RewardKey. A count of 1 would normally use the
			/// other property, but nothing here enforces that choice.
			/// </summary>
			public static string RewardKeys { get { return ScriptLocalization.Get ("UI/FreeGiftScreen/RewardKeys"); } }
			public static string Tap_To_Open { get { return ScriptLocalization.Get ("UI/FreeGiftScreen/Tap To Open"); } }
		}
		/// <summary>
		/// Every term here starts with "UI/FTUE/". MainGameplay and MainGameplay2 are separate
		/// terms, and reading them in sequence is up to the caller, because nothing in this class
		/// links the two.
		/// </summary>
		public static class UI_FTUE
		{
			public static string CatchRobber { get { return ScriptLocalization.Get ("UI/FTUE/CatchRobber"); } }
			public static string FindTheRobber1 { get { return ScriptLocalization.Get ("UI/FTUE/FindTheRobber1"); } }
			public static string IdentityParadeFailTimer { get { return ScriptLocalization.Get ("UI/FTUE/IdentityParadeFailTimer"); } }
			public static string IdentityParadeFailWrong { get { return ScriptLocalization.Get ("UI/FTUE/IdentityParadeFailWrong"); } }
			public static string IdentityParadeText { get { return ScriptLocalization.Get ("UI/FTUE/IdentityParadeText"); } }
			public static string JailText { get { return ScriptLocalization.Get ("UI/FTUE/JailText"); } }
			public static string MainGameplay { get { return ScriptLocalization.Get ("UI/FTUE/MainGameplay"); } }
			public static string MainGameplay2 { get { return ScriptLocalization.Get ("UI/FTUE/MainGameplay2"); } }
			public static string StolenItem { get { return ScriptLocalization.Get ("UI/FTUE/StolenItem"); } }
			public static string TapToContinue { get { return ScriptLocalization.Get ("UI/FTUE/TapToContinue"); } }
		}
		/// <summary>
		/// The RobberHas terms come in the same three rarities as the LootBag class, and choosing
		/// one by rarity happens outside this class. BagsFull here is distinct from the term of the
		/// same name in UI_FindTheRobber.
		/// </summary>
		public static class UI_Gameplay
		{
			public static string BagsFull { get { return ScriptLocalization.Get ("UI/Gameplay/BagsFull"); } }
			public static string RobberHasCommon { get { return ScriptLocalization.Get ("UI/Gameplay/RobberHasCommon"); } }
			public static string RobberHasEpic { get { return ScriptLocalization.Get ("UI/Gameplay/RobberHasEpic"); } }
			public static string RobberHasRare { get { return ScriptLocalization.Get ("UI/Gameplay/RobberHasRare"); } }
			public static string RobberLootBag { get { return ScriptLocalization.Get ("UI/Gameplay/RobberLootBag"); } }
			/// <summary>
			/// Score exists in UI_Gameplay, UI_General and UI_Results as three separate terms.
			/// Using the wrong class compiles without complaint and silently reads a different
			/// entry.
			/// </summary>
			public static string Score { get { return ScriptLocalization.Get ("UI/Gameplay/Score"); } }
			public static string Stage { get { return ScriptLocalization.Get ("UI/Gameplay/Stage"); } }
		}
		/// <summary>
		/// Every term here starts with "UI/General/". Names that would collide with C# keywords or
		/// contain punctuation are adjusted by the underscore rule. No and Yes are plain
		/// identifiers and are left unchanged.
		/// </summary>
		public static class UI_General
		{
			public static string Collect { get { return ScriptLocalization.Get ("UI/General/Collect"); } }
			/// <summary>
			/// The question mark in "Continue?" can't appear in an identifier, so the property ends
			/// in an underscore. The literal keeps the question mark, which is what the lookup
			/// uses.
			/// </summary>
			public static string Continue_ { get { return ScriptLocalization.Get ("UI/General/Continue?"); } }
			public static string Empty { get { return ScriptLocalization.Get ("UI/General/Empty"); } }
			public static string FreeIAP { get { return ScriptLocalization.Get ("UI/General/FreeIAP"); } }
			public static string Laterbutton { get { return ScriptLocalization.Get ("UI/General/Laterbutton"); } }
			public static string Loading { get { return ScriptLocalization.Get ("UI/General/Loading"); } }
			public static string Locked { get { return ScriptLocalization.Get ("UI/General/Locked"); } }
			public static string NA { get { return ScriptLocalization.Get ("UI/General/NA"); } }
			public static string NextButton { get { return ScriptLocalization.Get ("UI/General/NextButton"); } }
			public static string No { get { return ScriptLocalization.Get ("UI/General/No"); } }
			public static string NoThanks { get { return ScriptLocalization.Get ("UI/General/NoThanks"); } }
			public static string None { get { return ScriptLocalization.Get ("UI/General/None"); } }
			public static string NotNowButton { get { return ScriptLocalization.Get ("UI/General/NotNowButton"); } }
			public static string OKButton { get { return ScriptLocalization.Get ("UI/General/OKButton"); } }
			public static string Off { get { return ScriptLocalization.Get ("UI/General/Off"); } }
			public static string On { get { return ScriptLocalization.Get ("UI/General/On"); } }
			public static string Open { get { return ScriptLocalization.Get ("UI/General/Open"); } }
			public static string Play { get { return ScriptLocalization.Get ("UI/General/Play"); } }
			public static string READY { get { return ScriptLocalization.Get ("UI/General/READY"); } }
			public static string Score { get { return ScriptLocalization.Get ("UI/General/Score"); } }
			public static string Share { get { return ScriptLocalization.Get ("UI/General/Share"); } }
			/// <summary>
			/// The text is returned unformatted. Inserting a stage number, if the stored text
			/// expects one, is the caller's job, because the Get overloads accept no format values.
			/// </summary>
			public static string StageCount { get { return ScriptLocalization.Get ("UI/General/StageCount"); } }
			public static string Watch { get { return ScriptLocalization.Get ("UI/General/Watch"); } }
			public static string Yes { get { return ScriptLocalization.Get ("UI/General/Yes"); } }
		}
		/// <summary>
		/// This class holds only the headline title. The lost and won headline families live in
		/// sibling classes named after the longer paths "UI/Headlines/Lost/" and
		/// "UI/Headlines/Won/", rather than in classes nested inside this one.
		/// </summary>
		public static class UI_Headlines
		{
			public static string Title { get { return ScriptLocalization.Get ("UI/Headlines/Title"); } }
		}
		/// <summary>
		/// Lost1 to Lost24 are all present. In ordinal order, Lost10 to Lost19 follow Lost1, and
		/// Lost20 to Lost24 follow Lost2. Code that picks a random index from 1 to 24 has a
		/// property for every value.
		/// </summary>
		public static class UI_Headlines_Lost
		{
			public static string Lost1 { get { return ScriptLocalization.Get ("UI/Headlines/Lost/Lost1"); } }
			public static string Lost10 { get { return ScriptLocalization.Get ("UI/Headlines/Lost/Lost10"); } }
			public static string Lost11 { get { return ScriptLocalization.Get ("UI/Headlines/Lost/Lost11"); } }
			public static string Lost12 { get { return ScriptLocalization.Get ("UI/Headlines/Lost/Lost12"); } }
			public static string Lost13 { get { return ScriptLocalization.Get ("UI/Headlines/Lost/Lost13"); } }
			public static string Lost14 { get { return ScriptLocalization.Get ("UI/Headlines/Lost/Lost14"); } }
			public static string Lost15 { get { return ScriptLocalization.Get ("UI/Headlines/Lost/Lost15"); } }
			public static string Lost16 { get { return ScriptLocalization.Get ("UI/Headlines/Lost/Lost16"); } }
			public static string Lost17 { get { return ScriptLocalization.Get ("UI/Headlines/Lost/Lost17"); } }
			public static string Lost18 { get { return ScriptLocalization.Get ("UI/Headlines/Lost/Lost18"); } }
			public static string Lost19 { get { return ScriptLocalization.Get ("UI/Headlines/Lost/Lost19"); } }
			public static string Lost2 { get { return ScriptLocalization.Get ("UI/Headlines/Lost/Lost2"); } }
			public static string Lost20 { get { return ScriptLocalization.Get ("UI/Headlines/Lost/Lost20"); } }
			public static string Lost21 { get { return ScriptLocalization.Get ("UI/Headlines/Lost/Lost21"); } }
			public static string Lost22 { get { return ScriptLocalization.Get ("UI/Headlines/Lost/Lost22"); } }
			public static string Lost23 { get { return ScriptLocalization.Get ("UI/Headlines/Lost/Lost23"); } }
			public static string Lost24 { get { return ScriptLocalization.Get ("UI/Headlines/Lost/Lost24"); } }
			public static string Lost3 { get { return ScriptLocalization.Get ("UI/Headlines/Lost/Lost3"); } }
			public static string Lost4 { get { return ScriptLocalization.Get ("UI/Headlines/Lost/Lost4"); } }
			public static string Lost5 { get { return ScriptLocalization.Get ("UI/Headlines/Lost/Lost5"); } }
			public static string Lost6 { get { return ScriptLocalization.Get ("UI/Headlines/Lost/Lost6"); } }
			public static string Lost7 { get { return ScriptLocalization.Get ("UI/Headlines/Lost/Lost7"); } }
			public static string Lost8 { get { return ScriptLocalization.Get ("UI/Headlines/Lost/Lost8"); } }
			public static string Lost9 { get { return ScriptLocalization.Get ("UI/Headlines/Lost/Lost9"); } }
		}
		/// <summary>
		/// This class runs from Won1 to Won33 with no Won14 property, 32 properties in all. A
		/// random index from 1 to 33 that lands on 14 has no property here. Such code must either
		/// pass the string path to Get itself or draw from a list that leaves 14 out.
		/// </summary>
		public static class UI_Headlines_Won
		{
			public static string Won1 { get { return ScriptLocalization.Get ("UI/Headlines/Won/Won1"); } }
			public static string Won10 { get { return ScriptLocalization.Get ("UI/Headlines/Won/Won10"); } }
			public static string Won11 { get { return ScriptLocalization.Get ("UI/Headlines/Won/Won11"); } }
			public static string Won12 { get { return ScriptLocalization.Get ("UI/Headlines/Won/Won12"); } }
			public static string Won13 { get { return ScriptLocalization.Get ("UI/Headlines/Won/Won13"); } }
			/// <summary>
			/// Won15 directly follows Won13 in the listing, because 14 is the one missing number in
			/// the range 1 to 33.
			/// </summary>
			public static string Won15 { get { return ScriptLocalization.Get ("UI/Headlines/Won/Won15"); } }
			public static string Won16 { get { return ScriptLocalization.Get ("UI/Headlines/Won/Won16"); } }
			public static string Won17 { get { return ScriptLocalization.Get ("UI/Headlines/Won/Won17"); } }
			public static string Won18 { get { return ScriptLocalization.Get ("UI/Headlines/Won/Won18"); } }
			public static string Won19 { get { return ScriptLocalization.Get ("UI/Headlines/Won/Won19"); } }
			public static string Won2 { get { return ScriptLocalization.Get ("UI/Headlines/Won/Won2"); } }
			public static string Won20 { get { return ScriptLocalization.Get ("UI/Headlines/Won/Won20"); } }
			public static string Won21 { get { return ScriptLocalization.Get ("UI/Headlines/Won/Won21"); } }
			public static string Won22 { get { return ScriptLocalization.Get ("UI/Headlines/Won/Won22"); } }
			public static string Won23 { get { return ScriptLocalization.Get ("UI/Headlines/Won/Won23"); } }
			public static string Won24 { get { return ScriptLocalization.Get ("UI/Headlines/Won/Won24"); } }
			public static string Won25 { get { return ScriptLocalization.Get ("UI/Headlines/Won/Won25"); } }
			public static string Won26 { get { return ScriptLocalization.Get ("UI/Headlines/Won/Won26"); } }
			public static string Won27 { get { return ScriptLocalization.Get ("UI/Headlines/Won/Won27"); } }
			public static string Won28 { get { return ScriptLocalization.Get ("UI/Headlines/Won/Won28"); } }
			public static string Won29 { get { return ScriptLocalization.Get ("UI/Headlines/Won/Won29"); } }
			public static string Won3 { get { return ScriptLocalization.Get ("UI/Headlines/Won/Won3"); } }
			public static string Won30 { get { return ScriptLocalization.Get ("UI/Headlines/Won/Won30"); } }
			public static string Won31 { get { return ScriptLocalization.Get ("UI/Headlines/Won/Won31"); } }
			public static string Won32 { get { return ScriptLocalization.Get ("UI/Headlines/Won/Won32"); } }
			public static string Won33 { get { return ScriptLocalization.Get ("UI/Headlines/Won/Won33"); } }
			public static string Won4 { get { return ScriptLocalization.Get ("UI/Headlines/Won/Won4"); } }
			public static string Won5 { get { return ScriptLocalization.Get ("UI/Headlines/Won/Won5"); } }
			public static string Won6 { get { return ScriptLocalization.Get ("UI/Headlines/Won/Won6"); } }
			public static string Won7 { get { return ScriptLocalization.Get ("UI/Headlines/Won/Won7"); } }
			public static string Won8 { get { return ScriptLocalization.Get ("UI/Headlines/Won/Won8"); } }
			public static string Won9 { get { return ScriptLocalization.Get ("UI/Headlines/Won/Won9"); } }
		}
		/// <summary>
		/// This class has ten headlines, Lost1 to Lost10, without gaps, read from
		/// "UI/Headlines/WorldCup/Lost/". Ordinal order places Lost10 right after Lost1.
		/// </summary>
		public static class UI_Headlines_WorldCup_Lost
		{
			public static string Lost1 { get { return ScriptLocalization.Get ("UI/Headlines/WorldCup/Lost/Lost1"); } }
			public static string Lost10 { get { return ScriptLocalization.Get ("UI/Headlines/WorldCup/Lost/Lost10"); } }
			public static string Lost2 { get { return ScriptLocalization.Get ("UI/Headlines/WorldCup/Lost/Lost2"); } }
			public static string Lost3 { get { return ScriptLocalization.Get ("UI/Headlines/WorldCup/Lost/Lost3"); } }
			public static string Lost4 { get { return ScriptLocalization.Get ("UI/Headlines/WorldCup/Lost/Lost4"); } }
			public static string Lost5 { get { return ScriptLocalization.Get ("UI/Headlines/WorldCup/Lost/Lost5"); } }
			public static string Lost6 { get { return ScriptLocalization.Get ("UI/Headlines/WorldCup/Lost/Lost6"); } }
			public static string Lost7 { get { return ScriptLocalization.Get ("UI/Headlines/WorldCup/Lost/Lost7"); } }
			public static string Lost8 { get { return ScriptLocalization.Get ("UI/Headlines/WorldCup/Lost/Lost8"); } }
			public static string Lost9 { get { return ScriptLocalization.Get ("UI/Headlines/WorldCup/Lost/Lost9"); } }
		}
		/// <summary>
		/// This class matches its Lost counterpart, with Won1 to Won10 and no gaps. One index from
		/// 1 to 10 therefore fits either World Cup headline class, unlike the general Won class.
		/// </summary>
		public static class UI_Headlines_WorldCup_Won
		{
			public static string Won1 { get { return ScriptLocalization.Get ("UI/Headlines/WorldCup/Won/Won1"); } }
			public static string Won10 { get { return ScriptLocalization.Get ("UI/Headlines/WorldCup/Won/Won10"); } }
			public static string Won2 { get { return ScriptLocalization.Get ("UI/Headlines/WorldCup/Won/Won2"); } }
			public static string Won3 { get { return ScriptLocalization.Get ("UI/Headlines/WorldCup/Won/Won3"); } }
			public static string Won4 { get { return ScriptLocalization.Get ("UI/Headlines/WorldCup/Won/Won4"); } }
			public static string Won5 { get { return ScriptLocalization.Get ("UI/Headlines/WorldCup/Won/Won5"); } }
			public static string Won6 { get { return ScriptLocalization.Get ("UI/Headlines/WorldCup/Won/Won6"); } }
			public static string Won7 { get { return ScriptLocalization.Get ("UI/Headlines/WorldCup/Won/Won7"); } }
			public static string Won8 { get { return ScriptLocalization.Get ("UI/Headlines/WorldCup/Won/Won8"); } }
			public static string Won9 { get { return ScriptLocalization.Get ("UI/Headlines/WorldCup/Won/Won9"); } }
		}
		/// <summary>
		/// Every term here starts with "UI/IdentityParade/". OutOfTime, TimeUp, TryAgain and Wrong
		/// are separate terms, and choosing among them for a given outcome is left to the caller.
		/// </summary>
		public static class UI_IdentityParade
		{
			public static string Arrested { get { return ScriptLocalization.Get ("UI/IdentityParade/Arrested"); } }
			public static string Description { get { return ScriptLocalization.Get ("UI/IdentityParade/Description"); } }
			public static string OutOfTime { get { return ScriptLocalization.Get ("UI/IdentityParade/OutOfTime"); } }
			public static string Pick { get { return ScriptLocalization.Get ("UI/IdentityParade/Pick"); } }
			/// <summary>
			/// The property name mirrors the term's spelling letter for letter. Changing the
			/// spelling in only one of the two places makes the name and the looked-up term
			/// diverge.
			/// </summary>
			public static string SupsectInncocent { get { return ScriptLocalization.Get ("UI/IdentityParade/SupsectInncocent"); } }
			public static string TimeUp { get { return ScriptLocalization.Get ("UI/IdentityParade/TimeUp"); } }
			public static string TryAgain { get { return ScriptLocalization.Get ("UI/IdentityParade/TryAgain"); } }
			public static string Wrong { get { return ScriptLocalization.Get ("UI/IdentityParade/Wrong"); } }
		}
		/// <summary>
		/// Language names are themselves localized terms, so each entry's text follows the current
		/// language like any other term. This class does not switch the language, and it does not
		/// list which languages LocalizationManager has loaded.
		/// </summary>
		public static class UI_LanguageSelect
		{
			public static string BrazillianPortuguese { get { return ScriptLocalization.Get ("UI/LanguageSelect/BrazillianPortuguese"); } }
			public static string English { get { return ScriptLocalization.Get ("UI/LanguageSelect/English"); } }
			public static string French { get { return ScriptLocalization.Get ("UI/LanguageSelect/French"); } }
			public static string German { get { return ScriptLocalization.Get ("UI/LanguageSelect/German"); } }
			public static string Italian { get { return ScriptLocalization.Get ("UI/LanguageSelect/Italian"); } }
			public static string Japanese { get { return ScriptLocalization.Get ("UI/LanguageSelect/Japanese"); } }
			public static string Korean { get { return ScriptLocalization.Get ("UI/LanguageSelect/Korean"); } }
			public static string SimplifiedChinese { get { return ScriptLocalization.Get ("UI/LanguageSelect/SimplifiedChinese"); } }
			public static string Spanish { get { return ScriptLocalization.Get ("UI/LanguageSelect/Spanish"); } }
			public static string Title { get { return ScriptLocalization.Get ("UI/LanguageSelect/Title"); } }
			public static string TraditionalChinese { get { return ScriptLocalization.Get ("UI/LanguageSelect/TraditionalChinese"); } }
		}
		/// <summary>
		/// The class has two terms under "UI/LoadingVideoScreen/", each read independently with the
		/// usual right-to-left flag taken from IsRight2Left.
		/// </summary>
		public static class UI_LoadingVideoScreen
		{
			public static string LoadingVideo { get { return ScriptLocalization.Get ("UI/LoadingVideoScreen/LoadingVideo"); } }
			public static string PleaseWait { get { return ScriptLocalization.Get ("UI/LoadingVideoScreen/PleaseWait"); } }
		}
		/// <summary>
		/// This class has three title terms: TitleCongratulations, TitleDuplicate and TitleUnlucky.
		/// Choosing which one to show for a result happens in the caller. Continue here is a
		/// separate term from UI_LootBagResults.Continue.
		/// </summary>
		public static class UI_LockerScreen
		{
			public static string BetterLuckNextTime { get { return ScriptLocalization.Get ("UI/LockerScreen/BetterLuckNextTime"); } }
			public static string Continue { get { return ScriptLocalization.Get ("UI/LockerScreen/Continue"); } }
			public static string TitleCongratulations { get { return ScriptLocalization.Get ("UI/LockerScreen/TitleCongratulations"); } }
			public static string TitleDuplicate { get { return ScriptLocalization.Get ("UI/LockerScreen/TitleDuplicate"); } }
			public static string TitleUnlucky { get { return ScriptLocalization.Get ("UI/LockerScreen/TitleUnlucky"); } }
		}
		/// <summary>
		/// Every term here starts with "UI/LootBagResults/". The rarity-named bag terms parallel
		/// the LootBag class but are separate entries, and DuplicateItem and DuplicateItemCurrency
		/// are two distinct terms.
		/// </summary>
		public static class UI_LootBagResults
		{
			public static string Clue { get { return ScriptLocalization.Get ("UI/LootBagResults/Clue"); } }
			/// <summary>
			/// ClueDescription1 to ClueDescription3 have no gaps, so an index from 1 to 3 always
			/// has a property. Clue itself is a separate, unnumbered term.
			/// </summary>
			public static string ClueDescription1 { get { return ScriptLocalization.Get ("UI/LootBagResults/ClueDescription1"); } }
			public static string ClueDescription2 { get { return ScriptLocalization.Get ("UI/LootBagResults/ClueDescription2"); } }
			public static string ClueDescription3 { get { return ScriptLocalization.Get ("UI/LootBagResults/ClueDescription3"); } }
			public static string CommonLootBag { get { return ScriptLocalization.Get ("UI/LootBagResults/CommonLootBag"); } }
			public static string Continue { get { return ScriptLocalization.Get ("UI/LootBagResults/Continue"); } }
			public static string DoubleCoinsDescription { get { return ScriptLocalization.Get ("UI/LootBagResults/DoubleCoinsDescription"); } }
			public static string DuplicateItem { get { return ScriptLocalization.Get ("UI/LootBagResults/DuplicateItem"); } }
			public static string DuplicateItemCurrency { get { return ScriptLocalization.Get ("UI/LootBagResults/DuplicateItemCurrency"); } }
			public static string EpicLootBag { get { return ScriptLocalization.Get ("UI/LootBagResults/EpicLootBag"); } }
			public static string FreeGift { get { return ScriptLocalization.Get ("UI/LootBagResults/FreeGift"); } }
			public static string NewItem { get { return ScriptLocalization.Get ("UI/LootBagResults/NewItem"); } }
			public static string Open { get { return ScriptLocalization.Get ("UI/LootBagResults/Open"); } }
			public static string RareLootBag { get { return ScriptLocalization.Get ("UI/LootBagResults/RareLootBag"); } }
			public static string SwapVideo { get { return ScriptLocalization.Get ("UI/LootBagResults/SwapVideo"); } }
		}
		/// <summary>
		/// Every term here starts with "UI/NotificationScreen/". The class holds three independent
		/// terms and does nothing beyond returning their text.
		/// </summary>
		public static class UI_NotificationScreen
		{
			public static string AllowButton { get { return ScriptLocalization.Get ("UI/NotificationScreen/AllowButton"); } }
			public static string Notifications { get { return ScriptLocalization.Get ("UI/NotificationScreen/Notifications"); } }
			public static string NotifyFreeGift { get { return ScriptLocalization.Get ("UI/NotificationScreen/NotifyFreeGift"); } }
		}
		/// <summary>
		/// The class name comes from the three-segment path "UI/PrivacyScreen/Popup/", with each
		/// slash becoming an underscore. Confirm and Deny are separate terms for the two choices.
		/// </summary>
		public static class UI_PrivacyScreen_Popup
		{
			public static string BodyText { get { return ScriptLocalization.Get ("UI/PrivacyScreen/Popup/BodyText"); } }
			public static string Confirm { get { return ScriptLocalization.Get ("UI/PrivacyScreen/Popup/Confirm"); } }
			public static string Deny { get { return ScriptLocalization.Get ("UI/PrivacyScreen/Popup/Deny"); } }
			public static string Policy { get { return ScriptLocalization.Get ("UI/PrivacyScreen/Popup/Policy"); } }
			public static string Title { get { return ScriptLocalization.Get ("UI/PrivacyScreen/Popup/Title"); } }
		}
		/// <summary>
		/// Every term here starts with "UI/QualityScreen/". QualitySettings here is distinct from
		/// UI_SettingsScreen.QualitySettings, which reads "UI/SettingsScreen/QualitySettings", even
		/// though the last segment is the same.
		/// </summary>
		public static class UI_QualityScreen
		{
			public static string QualityCancel { get { return ScriptLocalization.Get ("UI/QualityScreen/QualityCancel"); } }
			public static string QualityDesc { get { return ScriptLocalization.Get ("UI/QualityScreen/QualityDesc"); } }
			public static string QualityDone { get { return ScriptLocalization.Get ("UI/QualityScreen/QualityDone"); } }
			public static string QualityHigh { get { return ScriptLocalization.Get ("UI/QualityScreen/QualityHigh"); } }
			public static string QualityLow { get { return ScriptLocalization.Get ("UI/QualityScreen/QualityLow"); } }
			public static string QualityMed { get { return ScriptLocalization.Get ("UI/QualityScreen/QualityMed"); } }
			public static string QualitySettings { get { return ScriptLocalization.Get ("UI/QualityScreen/QualitySettings"); } }
		}
		/// <summary>
		/// Every term here starts with "UI/RateMeScreen/". RateButtonYes and RateButtonNo are
		/// separate terms, so their texts are localized independently in each language.
		/// </summary>
		public static class UI_RateMeScreen
		{
			public static string HavingFun { get { return ScriptLocalization.Get ("UI/RateMeScreen/HavingFun"); } }
			public static string RateButtonNo { get { return ScriptLocalization.Get ("UI/RateMeScreen/RateButtonNo"); } }
			public static string RateButtonYes { get { return ScriptLocalization.Get ("UI/RateMeScreen/RateButtonYes"); } }
			public static string RateMe { get { return ScriptLocalization.Get ("UI/RateMeScreen/RateMe"); } }
			public static string WillgiveAGift { get { return ScriptLocalization.Get ("UI/RateMeScreen/WillgiveAGift"); } }
		}
		/// <summary>
		/// DoubleCoins and DoubledCoins differ by one letter and are separate terms. Both compile,
		/// so mixing them up is not caught.
		/// </summary>
		public static class UI_Results
		{
			public static string DoubleCoins { get { return ScriptLocalization.Get ("UI/Results/DoubleCoins"); } }
			public static string DoubledCoins { get { return ScriptLocalization.Get ("UI/Results/DoubledCoins"); } }
			public static string GameOver { get { return ScriptLocalization.Get ("UI/Results/GameOver"); } }
			public static string NewHighscore { get { return ScriptLocalization.Get ("UI/Results/NewHighscore"); } }
			public static string Score { get { return ScriptLocalization.Get ("UI/Results/Score"); } }
		}
		/// <summary>
		/// Every term here starts with "UI/SettingsScreen/". SignIn and SignOut are separate terms,
		/// so showing the right one depends on state the caller tracks. The two-word entry in this
		/// class gets an underscore for its space.
		/// </summary>
		public static class UI_SettingsScreen
		{
			public static string Achievements { get { return ScriptLocalization.Get ("UI/SettingsScreen/Achievements"); } }
			public static string Credits { get { return ScriptLocalization.Get ("UI/SettingsScreen/Credits"); } }
			public static string GameCenter { get { return ScriptLocalization.Get ("UI/SettingsScreen/GameCenter"); } }
			public static string Google_Play { get { return ScriptLocalization.Get ("UI/SettingsScreen/Google Play"); } }
			public static string HapticFeedback { get { return ScriptLocalization.Get ("UI/SettingsScreen/HapticFeedback"); } }
			public static string LanguageSelect { get { return ScriptLocalization.Get ("UI/SettingsScreen/LanguageSelect"); } }
			public static string Music { get { return ScriptLocalization.Get ("UI/SettingsScreen/Music"); } }
			public static string Privacy { get { return ScriptLocalization.Get ("UI/SettingsScreen/Privacy"); } }
			public static string QualitySettings { get { return ScriptLocalization.Get ("UI/SettingsScreen/QualitySettings"); } }
			public static string ReplayKit { get { return ScriptLocalization.Get ("UI/SettingsScreen/ReplayKit"); } }
			public static string Restore { get { return ScriptLocalization.Get ("UI/SettingsScreen/Restore"); } }
			public static string SFX { get { return ScriptLocalization.Get ("UI/SettingsScreen/SFX"); } }
			public static string Settings { get { return ScriptLocalization.Get ("UI/SettingsScreen/Settings"); } }
			public static string SignIn { get { return ScriptLocalization.Get ("UI/SettingsScreen/SignIn"); } }
			public static string SignOut { get { return ScriptLocalization.Get ("UI/SettingsScreen/SignOut"); } }
		}
		/// <summary>
		/// Every term here starts with "UI/Store/". CommonInfo, RareInfo and EpicInfo follow the
		/// same three rarities as the LootBag class, and choosing one by rarity is left to the
		/// caller.
		/// </summary>
		public static class UI_Store
		{
			public static string CommonInfo { get { return ScriptLocalization.Get ("UI/Store/CommonInfo"); } }
			public static string Description { get { return ScriptLocalization.Get ("UI/Store/Description"); } }
			public static string EpicInfo { get { return ScriptLocalization.Get ("UI/Store/EpicInfo"); } }
			public static string RareInfo { get { return ScriptLocalization.Get ("UI/Store/RareInfo"); } }
			public static string Title { get { return ScriptLocalization.Get ("UI/Store/Title"); } }
		}
		/// <summary>
		/// Tips exist only for 1 to 5, 8 and 9, with no Tip6 or Tip7 properties. Code that cycles
		/// through tips by number must skip 6 and 7 or use a list of these seven properties.
		/// </summary>
		public static class UI_Tips
		{
			public static string Tip1 { get { return ScriptLocalization.Get ("UI/Tips/Tip1"); } }
			public static string Tip2 { get { return ScriptLocalization.Get ("UI/Tips/Tip2"); } }
			public static string Tip3 { get { return ScriptLocalization.Get ("UI/Tips/Tip3"); } }
			public static string Tip4 { get { return ScriptLocalization.Get ("UI/Tips/Tip4"); } }
			public static string Tip5 { get { return ScriptLocalization.Get ("UI/Tips/Tip5"); } }
			/// <summary>
			/// Tip8 follows Tip5 directly in the listing, because 6 and 7 have no property.
			/// </summary>
			public static string Tip8 { get { return ScriptLocalization.Get ("UI/Tips/Tip8"); } }
			public static string Tip9 { get { return ScriptLocalization.Get ("UI/Tips/Tip9"); } }
		}
		/// <summary>
		/// Two term segments here contain characters outside identifiers. "Best:" becomes Best_,
		/// and "TAP TO START" becomes TAP_TO_START, with each space giving an underscore and the
		/// upper case kept.
		/// </summary>
		public static class UI_TitleScreen
		{
			/// <summary>
			/// The colon is part of the term, so the stored text for this term may already include
			/// any trailing punctuation. The caller should not add its own colon without checking
			/// the returned string.
			/// </summary>
			public static string Best_ { get { return ScriptLocalization.Get ("UI/TitleScreen/Best:"); } }
			public static string LootBagFinishVideo { get { return ScriptLocalization.Get ("UI/TitleScreen/LootBagFinishVideo"); } }
			public static string LootBagWatchVideo { get { return ScriptLocalization.Get ("UI/TitleScreen/LootBagWatchVideo"); } }
			public static string TAP_TO_START { get { return ScriptLocalization.Get ("UI/TitleScreen/TAP TO START"); } }
		}
		/// <summary>
		/// Every term here starts with "UI/Video/". UnavailableTitle and UnavailableDescription
		/// form a title-and-body pair, while VideoUnavailable is a separate term with its own text.
		/// </summary>
		public static class UI_Video
		{
			public static string UnavailableDescription { get { return ScriptLocalization.Get ("UI/Video/UnavailableDescription"); } }
			public static string UnavailableTitle { get { return ScriptLocalization.Get ("UI/Video/UnavailableTitle"); } }
			public static string VideoNoVideo { get { return ScriptLocalization.Get ("UI/Video/VideoNoVideo"); } }
			public static string VideoSkip { get { return ScriptLocalization.Get ("UI/Video/VideoSkip"); } }
			public static string VideoUnavailable { get { return ScriptLocalization.Get ("UI/Video/VideoUnavailable"); } }
			public static string VideoWait { get { return ScriptLocalization.Get ("UI/Video/VideoWait"); } }
		}
	}
}
