/*
 * Defines a Unity asset describing one character: prefab, environment, rarity, unlock rules, loot
 * items and emissive colours for locked and unlocked states. Three runtime-only fields sit beside
 * the authored data, and the display name is resolved through localization.
 */
using UnityEngine;

[System.Serializable]
[CreateAssetMenu(fileName = "CharacterData", menuName = "Scriptable Objects/Character Data")]
public class cCharacterData : ScriptableObject, IRemoteAsset
{
	[System.Serializable]
	public class cCharacterLootItem
	{
		public string m_Name;
		public Sprite m_Icon;
	};

	public struct sLootData
	{
		public int	m_CharacterIndex;
		public int  m_CharacterItem;
	};

    /// <summary>
    /// NonSerialized keeps these three values out of the asset, so they start at their defaults on
    /// every load and must be filled in at runtime.
    /// </summary>
    [System.NonSerialized] [HideInInspector]
    public bool m_Unlocked;

	[System.NonSerialized] [HideInInspector]
	public int  m_Index;

	[System.NonSerialized] [HideInInspector]
	public int  m_Order;

	public string   		m_SoomlaID;
	[I2.Loc.TermsPopup]
    public string 			m_CharacterName;
	public cCharacterLootItem[] m_CharacterLootItems;
    public GameObject 		m_CharacterPrefab;
	public cEnvironmentData m_Environment;
	public eCharacterRarity m_Rarity;
    public bool             m_DefaultUnlocked;
    public bool             m_AchievementUnlocked;

	public Color m_EmissiveUnlockedColour = Color.white;
	public Color m_EmissiveLockedColour = Color.black;

    public string GetCharacterName()
    {
        return I2.Loc.ScriptLocalization.Get( m_CharacterName );
    }
}
