/*
 * Each time the store screen is enabled, hides the holder of each of the first three character
 * packs whose characters are all unlocked. A pack with no characters counts as fully unlocked.
 * This code only ever hides holders and never shows them again.
 */
using UnityEngine;

using ElneRex.Store;

public class cStoreScreen : MonoBehaviour
{
	public GameObject m_CommonCharacterPackHolder;
	public GameObject m_RareCharacterPackHolder;
	public GameObject m_EpicCharacterPackHolder;

	private void OnEnable()
	{
		bool bValid = true;
		foreach ( cCharacterData character in  Main.CharacterManager.m_CharacterPacks[ 0 ].m_Characters )
		{
			if ( character.m_Unlocked == false )
			{
				bValid = false;
				break;
			}
		}

		if ( bValid )
		{
			m_CommonCharacterPackHolder.SetActive( false );
		}

		bValid = true;
		foreach ( cCharacterData character in  Main.CharacterManager.m_CharacterPacks[ 1 ].m_Characters )
		{
			if ( character.m_Unlocked == false )
			{
				bValid = false;
				break;
			}
		}

		if ( bValid )
		{
			m_RareCharacterPackHolder.SetActive( false );
		}

		bValid = true;
		foreach ( cCharacterData character in  Main.CharacterManager.m_CharacterPacks[ 2 ].m_Characters )
		{
			if ( character.m_Unlocked == false )
			{
				bValid = false;
				break;
			}
		}

		if ( bValid )
		{
			m_EpicCharacterPackHolder.SetActive( false );
		}
	}
}
