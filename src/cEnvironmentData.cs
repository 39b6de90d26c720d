/*
 * Describes one environment as an editor-created asset: localisation term keys that the getters
 * resolve through I2's ScriptLocalization, the prefabs, segment pools and materials used to build
 * it, and optional colour palettes for characters. The colour getters pick from the environment's
 * weighted palette through the shared cRandomWeightedValue. They fall back to the character
 * manager's own random colours when the palette is empty, or when the flags exclude henchmen or
 * officers.
 */
using UnityEngine;
using System;
using I2.Loc;


[Serializable]
[CreateAssetMenu(fileName = "EnvironmentData", menuName = "Scriptable Objects/Environment Data")]
public class cEnvironmentData : ScriptableObject, IRemoteAsset
{
	#region VARIABLES


	// Nested classes
	[Serializable]
	public class cCrimeLordData
	{
		[TermsPopup]
		public string m_Name;


		/// <summary>
		/// m_Name holds a localisation term, resolved to text for the current language on each
		/// call.
		/// </summary>
		public string GetName()
		{
			return ScriptLocalization.Get(m_Name);
		}
	};

	public eEnvironment m_EnvironmentType = eEnvironment.NOT_SET;
	public string m_EnvironmentTokenName = "NONE";
	[TermsPopup]
	public string m_EnvironmentName = "NONE";
	[TermsPopup]
	public string m_EnvironmentNameCaps = "NONE";
	[TermsPopup]
	public string m_EnvironmentDescription = "NONE";
	[TermsPopup]
	public string m_EnvironmentLockedDescription = "NONE";
	[TermsPopup]
	public string m_DefaultCharacterLockedText = "NONE";
	[TermsPopup]
	public string m_DefaultCharacterUnlockedText = "NONE";
	/// <summary>
	/// Reached only through GetRobberName and GetRobberNamesCount; the first and last name lists
	/// may differ in length.
	/// </summary>
	[SerializeField]
	[TermsPopup]
	private string[] m_RobberFirstNames;
	[SerializeField]
	[TermsPopup]
	private string[] m_RobberLastNames;
	[TermsPopup]
	public string[] m_AlternateWinningHeadlines;
	[TermsPopup]
	public string[] m_AlternateLosingHeadlines;


	// Prefabs
	[Header ( "RobberPrefab" )]
	public GameObject m_RobberPrefab;

	public GameObject m_FTRBackgroundPrefab;

	public cTrashCan m_FTRTrashCanPrefab;

	public GameObject m_CrimeLordPrefab;

	public cJail m_JailPrefab;

	public GameObject m_GameLightingPrefab;


	public cEnvironmentData.cCrimeLordData[] m_CrimeLords;	// Ordered by unlocked index

	public cObstaclePool[] m_ProgressSegments;

	public cObstaclePool[] m_LevelSegments;

	public cObstaclePool[] m_LevelEnds;

	public cObstaclePool m_Henchmen;

	public cObstaclePool m_Officers;

	public cAudioManager.eAmbient m_Ambient;
	
	public bool m_bStreakerImage;


	[Header("UI Materials")]
	public Material m_UIPanelMaterial;
	public Material m_UIInsetMaterial;
	public Material m_UISpaceUnmaskedMaterial;


	[Header("Alternative Colours")]
	public float m_fDarkenHairFromSkin;
	/// <summary>
	/// Read by both colour getters; false keeps that obstacle type on the character manager's
	/// default colours.
	/// </summary>
	public bool m_bAffectOfficers;
	public bool m_bAffectHenchmen;

	public cCharacterManager.cBodyPartColour[] m_AlternativeSkinColours;
	public cCharacterManager.cBodyPartColour[] m_AlternativeHairColours;

	#endregion

	#region PROPERTIES

	public int CrimeLordsToUnlockNext
	{
		get{ return m_CrimeLords.Length; }
	}

	#endregion

	#region FUNCTIONS


	public string GetName()
	{
		return ScriptLocalization.Get(m_EnvironmentName);
	}

	public string GetNameCaps()
	{
		return ScriptLocalization.Get(m_EnvironmentNameCaps);
	}

	public string GetDescription()
	{
		return ScriptLocalization.Get(m_EnvironmentDescription);
	}

	public string GetLockedDescription()
	{
		return ScriptLocalization.Get(m_EnvironmentLockedDescription);
	}

	public string GetDefaultCharacterLockedText()
	{
		return ScriptLocalization.Get(m_DefaultCharacterLockedText);
	}

	public string GetDefaultCharacterUnlockedText()
	{
		return ScriptLocalization.Get(m_DefaultCharacterUnlockedText);
	}

	/// <summary>
	/// index must lie within the list for nameType, bounded by GetRobberNamesCount; a name type
	/// other than FIRST or LAST returns the literal ERROR rather than a term.
	/// </summary>
	public string GetRobberName(int index, eRobberNameType nameType)
	{
		switch(nameType)
		{
			case eRobberNameType.FIRST:
				return ScriptLocalization.Get(m_RobberFirstNames[index]);
			
			case eRobberNameType.LAST:
				return ScriptLocalization.Get(m_RobberLastNames[index]);
		};

		return "ERROR";
	}

	/// <summary>
	/// Returns 0 for unmatched name types, so a loop bounded by it never calls GetRobberName with
	/// them.
	/// </summary>
	public int GetRobberNamesCount(eRobberNameType nameType)
	{
		switch(nameType)
		{
			case eRobberNameType.FIRST:
				return m_RobberFirstNames.Length;
			
			case eRobberNameType.LAST:
				return m_RobberLastNames.Length;
		};

		return 0;
	}


	/// <summary>
	/// An excluded henchman or officer always gets the character manager's colour, while every
	/// other obstacle type goes straight to the palette check; the length read first is used only
	/// after that test.
	/// </summary>
	public Color GetRandomHairColour(eObstacle obstacleType)
	{
		// Check whether this obstacle type uses the alternative colours
		int iLength = m_AlternativeHairColours.Length;
		if( (obstacleType == eObstacle.HENCHMAN && !m_bAffectHenchmen) || (obstacleType == eObstacle.OFFICER && !m_bAffectOfficers) )
			return Main.CharacterManager.GetRandomHairColour();

		// Check for alternative colours first
		if(iLength > 0)
		{
			// Get the random colour
			cRandomWeightedValue.Reset();
			for(int i = 0; i < iLength; ++i)
			{
				// Each palette entry's m_iChance is its weight, added in array order so the
				// returned index selects the matching colour.
				cRandomWeightedValue.AddWeighting(m_AlternativeHairColours[i].m_iChance);
			}

			// Use the weighted value to select our colour
			int index = cRandomWeightedValue.GetRandomItem();
			return m_AlternativeHairColours[index].m_Colour;
		}

		// Otherwise return the standard random hair colour
		return Main.CharacterManager.GetRandomHairColour();
	}

	/// <summary>
	/// Same flow as GetRandomHairColour over the skin palette, so m_bAffectHenchmen and
	/// m_bAffectOfficers govern hair and skin together.
	/// </summary>
	public Color GetRandomSkinColour(eObstacle obstacleType)
	{
		// Check whether this obstacle type uses the alternative colours
		if( (obstacleType == eObstacle.HENCHMAN && !m_bAffectHenchmen) || (obstacleType == eObstacle.OFFICER && !m_bAffectOfficers) )
			return Main.CharacterManager.GetRandomSkinColour();

		// Check for alternative colours first
		int iLength = m_AlternativeSkinColours.Length;
		if(iLength > 0)
		{
			// Get the random colour
			cRandomWeightedValue.Reset();
			for(int i = 0; i < iLength; ++i)
			{
				cRandomWeightedValue.AddWeighting(m_AlternativeSkinColours[i].m_iChance);
			}

			// Use the weighted value to select our colour
			int index = cRandomWeightedValue.GetRandomItem();
			return m_AlternativeSkinColours[index].m_Colour;
		}
		
		// Otherwise return the standard random skin colour
		return Main.CharacterManager.GetRandomSkinColour();
	}

	#endregion
}
