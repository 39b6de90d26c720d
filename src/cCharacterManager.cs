using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Soomla.Store;
using ElneRex;
using ElneRex.SaveData;
using GameAnalyticsSDK;

/// <summary>
/// Class that handles all changes to character availability as well as random character items and giving characters for free.
/// </summary>
public class cCharacterManager : MonoBehaviour
{
	#region Editor Variables

	/// <summary>
	/// Class for grouping a colour with a weighting chance.
	/// </summary>
	[System.Serializable]
	public class cBodyPartColour
	{
		/// <summary>
		/// Weighting chance of being given this colour.
		/// </summary>
		public int m_iChance = 1;

		/// <summary>
		/// The Colour.
		/// Note: Should not have alpha activated.
		/// </summary>
		public Color m_Colour = Color.grey;
	}

	/// <summary>
	/// Array of all possible skin colours available for generating a base character with.
	/// </summary>
	[Header("Colours")]
	public cBodyPartColour[] m_GenericSkinColours;

	/// <summary>
	/// Array of all possible hair colours available for generating a base character with.
	/// </summary>
	public cBodyPartColour[] m_GenericHairColours;

	/// <summary>
	/// Array of all characters in the order they should appear on the Learn page.
	/// </summary>
	[HideInInspector]
	public List<cCharacterData> m_OrderedCharacters;

	/// <summary>
	/// The list of characters, ordered by their rarity.
	/// </summary>
	[Header("Characters")]
	public List<cCharacterData> m_Characters;

	/// <summary>
	/// Index of character to start with when first starting the game.
	/// </summary>
	[Header("Starter character")]
	public int m_StarterCharacterIndex;

	/// <summary>
	/// Class constructor for packs
	/// </summary>
	[System.Serializable]
	public class cCharacterPack
	{
		/// <summary>
		/// The soomla identifier.
		/// </summary>
		public string m_SoomlaID;

		/// <summary>
		/// Array of characters with a rarity that matches this pack.
		/// </summary>
		public cCharacterData[] m_Characters;

		/// <summary>
		/// The rarity of the characters that are in this pack.
		/// </summary>
		public eCharacterRarity m_Rarity = eCharacterRarity.NOT_SET;
	}

	/// <summary>
	/// The packs of characters, an array of cCharacterPack.
	/// </summary>
	[Header("Packs")]
	public cCharacterPack[] m_CharacterPacks;

	#endregion

	#region Accessors

	/// <summary>
	/// Cached last character awarded to the player.
	/// </summary>
	private cCharacterData m_LastAwardedCharacter;

	/// <summary>
	/// The expecteded purchase character.
	/// </summary>
	private cCharacterData m_ExpectedPurchaseCharacter;

	/// <summary>
	/// The last character that was unlocked and bought when cache miss occurred.
	/// </summary>
	private cCharacterData m_CharacterToSelectOnUnlock;

	/// <summary>
	/// The number of unlocked characters counter.
	/// </summary>
	private int m_NumUnlockedCharacters;

	#endregion

	#region Private Attributes

	/// <summary>
	/// Shuffled character bag that has priority of characters that the player hasn't unlocked.
	/// </summary>
	private cShuffleBag<cCharacterData.sLootData> m_PriorityCharacterBag = new cShuffleBag<cCharacterData.sLootData>();

	/// <summary>
	/// Shuffled character bag that has all of the characters.
	/// </summary>
	private cShuffleBag<cCharacterData.sLootData> m_CharacterBag = new cShuffleBag<cCharacterData.sLootData>();

	/// <summary>
	/// The soomla identifier to character index.
	/// </summary>
	private Dictionary<string, int> m_SoomlaIDToCharacterIndex = new Dictionary<string, int>();

	/// <summary>
	/// The character index to soomla identifier.
	/// </summary>
	private Dictionary<int, string> m_CharacterIndexToSoomlaID = new Dictionary<int, string>();

	/// <summary>
	/// The soomla identifier to pack index.
	/// </summary>
	private Dictionary<string, int> m_SoomlaIDToPackIndex = new Dictionary<string, int>();

	#endregion

	#region Public Interface

	/// <summary>
	/// Start this instance.
	/// </summary>
	private void Awake()
	{
		// Kept across scene loads so the store subscriptions made in Start and the cached lookup
		// tables stay alive for the whole session.
		DontDestroyOnLoad(gameObject);
		// Published before SetupCharacters so other managers woken later in the same frame can
		// already reach this instance.
		Main.CharacterManager = this;
		SetupCharacters();
	}

	/// <summary>
	/// Setup the data for the characters.
	/// </summary>
	private void SetupCharacters()
	{
		cCharacterData characterData = null;

		// Fill a dictionary with a list from character rarity.
		Dictionary<int, List<cCharacterData>> characterCollection = new Dictionary<int, List<cCharacterData>>();

		// We want to iterate over all characters and fill data structures.
		int numCharacters = m_Characters.Count;
		// Loops over the count of m_Characters but also indexes m_OrderedCharacters, so the
		// ordered list must hold at least as many entries as m_Characters.
		for(int i = 0; i < numCharacters; i++)
		{
			// Duplicate to new order.
			characterData = m_OrderedCharacters[i];
			// Order is the position on the Learn page; Index, set below, is the position in the
			// rarity-sorted list, and the two differ.
			characterData.m_Order = i;

			characterData = m_Characters[i];

			// Cache the soomla ids to character index.
			m_SoomlaIDToCharacterIndex.Add(characterData.m_SoomlaID, i);
			m_CharacterIndexToSoomlaID.Add(i, characterData.m_SoomlaID);
			// Every character starts locked; the store's ALREADY_UNLOCKED events are what restore
			// the true state and the unlocked counter.
			characterData.m_Unlocked = false;

			// Update the index in the class, to track the index in the list.
			characterData.m_Index = i;

			// Setup collections.
			int key = (int)characterData.m_Rarity;
			// Rarities are grouped by their integer value so each pack can be filled from its
			// rarity key below.
			if(!characterCollection.ContainsKey(key))
			{
				characterCollection.Add(key, new List<cCharacterData>());
			}

			// Add data to list.
			characterCollection[key].Add(characterData);
		}


		// Order characters into rarity packs.
		for(int i = 0; i <= 2; i++)
		{
		    // Assumes packs 0, 1 and 2 line up with rarity values 0, 1 and 2 and that every one of
		    // those rarities has at least one character; a missing rarity throws
		    // KeyNotFoundException.
		    m_CharacterPacks[i].m_Characters = characterCollection[i].ToArray();
		}

		// Cache soomla id to pack index.
		int count = m_CharacterPacks.Length;
		for(int i = 0; i < count; i++)
	    {
			// Pack soomla ids must be unique, since Dictionary.Add throws on duplicates.
			m_SoomlaIDToPackIndex.Add(m_CharacterPacks[i].m_SoomlaID, i);
		}

		// Give the starting character.
		if (Main.Characters != null)
		{
			// The starter index is into the rarity-sorted m_Characters list, not the Learn page
			// order.
			Main.Characters.StartingItem = m_Characters[m_StarterCharacterIndex].m_SoomlaID;
		}
	}

	/// <summary>
	/// 	Setup character data and subscribe to store events.
	/// </summary>
	private void Start()
	{
		// All four subscriptions are guarded only by Main.Characters, so the three pack categories
		// are expected to exist whenever it does.
		if (Main.Characters != null)
		{
			Main.CommonCharacterPack.Subscribe(OnCharacterPackStoreEvent);
			Main.RareCharacterPack.Subscribe(OnCharacterPackStoreEvent);
			Main.EpicCharacterPack.Subscribe(OnCharacterPackStoreEvent);

			Main.Characters.Subscribe(OnCharacterStoreEvent);
		}
	}

	/// <summary>
	/// Called when the objects destroyed
	/// </summary>
	private void OnDestroy()
	{
		if (Main.Characters != null)
		{
			// Mirrors Start exactly so the same handlers are removed and nothing calls into a
			// destroyed manager.
			Main.CommonCharacterPack.Unsubscribe(OnCharacterPackStoreEvent);
			Main.RareCharacterPack.Unsubscribe(OnCharacterPackStoreEvent);
			Main.EpicCharacterPack.Unsubscribe(OnCharacterPackStoreEvent);
			Main.Characters.Unsubscribe(OnCharacterStoreEvent);
		}
	}

	/// <summary>
	/// 	When a character pack has changed.
	/// </summary>
	/// <param name="eventType">Event type.</param>
	/// <param name="itemID">Item name.</param>
	private void OnCharacterPackStoreEvent(cSimpleStoreItem.EventType eventType, string itemID)
    {
		// Check pack exists.
		if (m_SoomlaIDToPackIndex.ContainsKey(itemID))
		{
			// Only item ids found in the pack table are handled; any other store item is ignored.
			int index = m_SoomlaIDToPackIndex[itemID];

			// Pack record, contains characters.
			cCharacterPack characterPackRecord = m_CharacterPacks[index];

			// Give all the characters in there for free, will only affect stuff that is not unlocked, but is in pack.
			int count = m_Characters.Count;
			// Gives every character of the pack's rarity, even ones not listed in the pack's own
			// array; GiveCharacterForFree skips those already unlocked.
			for(int j = 0; j < count; j++)
			{
				// Check whether the character is of the correct rarity in order to process all unlocked.
				if (m_Characters[j].m_Rarity == characterPackRecord.m_Rarity)
				{
					// select is false, so a pack purchase never queues a character for
					// auto-selection or a won popup.
					GiveCharacterForFree(m_Characters[j].m_SoomlaID, "PackPurchase", false);
				}
			}

			// Also give the characters held by the pack itself.
			count = characterPackRecord.m_Characters.Length;
			for (int j = 0; j < count; j++)
			{
				// Covers pack entries that may not match the pack's rarity; duplicates with the
				// loop above are skipped once they are unlocked.
				GiveCharacterForFree(characterPackRecord.m_Characters[j].m_SoomlaID, "PackPurchase", false);
			}
		}
    }

	/// <summary>
	/// 	Called when a change has happend to characters.
	/// </summary>
	/// <param name="eventType">Event type.</param>
	/// <param name="itemID">Item name.</param>
	private void OnCharacterStoreEvent(cSingleSelectionCategory.EventType eventType, string itemId)
    {
		// Returns -1 for ids that are not characters, so the same category event stream can carry
		// other items.
		int charIndex = GetCharacterIndexWithSoomlaID(itemId);

	    if (charIndex == -1)
	    {
		    // Not a character
		    return;
	    }
	    
	    // Get character record.
	    cCharacterData charRecord = m_Characters[charIndex];

	    if(charRecord != null)
	    {
		    switch(eventType)
			{
				// Character has become locked
				case cSingleSelectionCategory.EventType.NEWLY_LOCKED:
					charRecord.m_Unlocked = false;
					// The counter relies on the store sending exactly one lock or unlock event per
					// change; a repeated event makes it drift.
					m_NumUnlockedCharacters--;
					break;

				// Character has become unlocked (either already bought or just bought)
				case cSingleSelectionCategory.EventType.NEWLY_UNLOCKED:
				// ALREADY_UNLOCKED arrives for owned characters at startup, which rebuilds the
				// count that SetupCharacters reset to zero.
				case cSingleSelectionCategory.EventType.ALREADY_UNLOCKED:
					charRecord.m_Unlocked = true;
					// Adds one for each event, so with a rookie starter the count without it is
					// this value minus one.
					m_NumUnlockedCharacters++;						

					// Check if we need to mark all of it's loot item as Unlocked.
					for(int i = 0; i < cGlobalData.NUM_LOOT_ITEMS; i++)
					{
						// Marks the first three loot slots as collected regardless of how many
						// slots the character has, so unlocked characters drop out of the priority
						// bag.
						Main.SaveDataPlayer.SetCharacterLootItemUnlocked(charIndex, i, true);
					}
					
					// Process milestones and achievements.
					ProcessCharacterUnlockAchievements();

				    // Only a fresh unlock caches the character, may pop up and logs;
				    // ALREADY_UNLOCKED at startup does none of these.
				    if(eventType == cSingleSelectionCategory.EventType.NEWLY_UNLOCKED)
				    {
						// Cache, will be used in show popup.
						m_LastAwardedCharacter = charRecord;

						// Only show a popup when we awarded.
						bool showPopup = false;

						// Is awaiting that this specific one is bought. i.e a purchase.
						if(m_ExpectedPurchaseCharacter == charRecord)
						{
							// A purchase started with select set expects this character, so the
							// win popup is shown for it.
							showPopup = true;
						}

						// Is awaiting that this specific one is selected. i.e a cache miss.
						if(m_CharacterToSelectOnUnlock == charRecord)
						{
							// A free give with select set, such as from loot or an achievement,
							// also expects this character.
							showPopup = true;
						}

						// Do we show the popup
						if(showPopup)
						{
							// Show the popup
							Main.PopupManager.TryShowPopup(cPopupManager.ePopup.CHARACTER_WON, true, false, false);
						}

						// Log unlock.
						Main.AnalyticsManager.LogCharacterUnlocked(charRecord);
					}
					break;
			}
	    }

		// When character is newly unlocked, mark the rate me manager flag to true.
		if (eventType == cSingleSelectionCategory.EventType.NEWLY_UNLOCKED)
		{
			// Runs for any newly unlocked category item, including ones that are not characters.
			Main.RateMeManager.SetHasPassedAdditionalConditions(true);
		}
	}

	/// <summary>
	/// Processes the character when it is won.
	/// </summary>
	public void ProcessCharacterWon()
	{
		// If we were expecting a purchase for this character, then automatically choose it.
		if (m_ExpectedPurchaseCharacter == m_LastAwardedCharacter)
		{
			// Choose new character.
			Main.Characters.Select(m_LastAwardedCharacter.m_SoomlaID);

			// Clean up expectation.
			m_ExpectedPurchaseCharacter = null;
		}

		// Checked apart from the purchase case so a character expected both ways clears both
		// expectations.
		if (m_CharacterToSelectOnUnlock == m_LastAwardedCharacter)
		{
			// Choose new character.
			Main.Characters.Select(m_LastAwardedCharacter.m_SoomlaID);

			// Clean up expectation.
			m_CharacterToSelectOnUnlock = null;
		}
	}

	/// <summary>
	/// Gets the number of unlocked characters.
	/// </summary>
	/// <returns>The number unlocked characters.</returns>
	/// <param name="includeRookie">If the rookie should be included.</param>
	public int GetNumUnlockedCharacters(bool includeRookie = true)
	{
		// Assumes exactly one character is always owned from the start, the starter, when
		// subtracting it.
		if (includeRookie)
		{
			return m_NumUnlockedCharacters;
		}
		else
		{
			// Gives -1 before any unlock events have arrived.
			return m_NumUnlockedCharacters - 1;
		}
	}

	/// <summary>
	/// Gets the total number of characters.
	/// </summary>
	/// <returns>The number of characters.</returns>
	public int GetNumOfCharacters()
	{
		return m_Characters.Count;
	}

	/// <summary>
	/// 	Processes character achievements for milestones.
	/// </summary>
	private void ProcessCharacterUnlockAchievements()
	{
		// Get number of unlocked characters.
		int numUnlockedCharacters = GetNumUnlockedCharacters(false);
		
		// Collector milestone achievements.
		Main.SaveDataComponentAchievements.SetAchievementProgress(cSaveDataComponent_Achievements.cAchievements.eAchievements.UNLOCK_1_CHARACTER_NEWCOMER, numUnlockedCharacters / 1f, false);
		// Progress is a fraction of the target; for example 5 unlocked characters gives 0.5 toward
		// the 10 character achievement.
		Main.SaveDataComponentAchievements.SetAchievementProgress(cSaveDataComponent_Achievements.cAchievements.eAchievements.UNLOCK_10_CHARACTERS_HOBBYIST, numUnlockedCharacters / 10f, false);
		Main.SaveDataComponentAchievements.SetAchievementProgress(cSaveDataComponent_Achievements.cAchievements.eAchievements.UNLOCK_20_CHARACTERS_COLLECTOR, numUnlockedCharacters / 20f, false);
		Main.SaveDataComponentAchievements.SetAchievementProgress(cSaveDataComponent_Achievements.cAchievements.eAchievements.UNLOCK_30_CHARACTERS_HOARDER, numUnlockedCharacters / 30f, false);

		// The progress values above are set without submitting and are sent together in this one
		// call.
		Main.SaveDataComponentAchievements.SubmitAchievements();
	}

	/// <summary>
	/// 	Gives a character for free.
	/// </summary>
	/// <param name="soomlaID">Soomla identifier.</param>
	/// <param name="why">Why it is given.</param>
	/// <param name="select">Also select it as currency, if true.</param>
	public void GiveCharacterForFree(string soomlaID, string why, bool select)
	{
		// Get the character record.
		cCharacterData characterRecord = GetCharacterWithSoomlaID(soomlaID);

		// Check it is not null.
		if(characterRecord != null)
		{
			// Skip if unlocked.
			if (characterRecord.m_Unlocked)
			{
				// Already owned characters get nothing, so repeated pack or loot grants do not
				// give duplicates or log analytics again.
				return;
			}

			// This is a cache miss condition, i.e. we don't have a expect purchase record.
			if (select)
			{
				// Set before granting because the store's NEWLY_UNLOCKED event may fire during the
				// grant and checks this field.
				m_CharacterToSelectOnUnlock = characterRecord;
			}

			// Give player item.
			Main.FatStoreManager.GiveItemForFree(soomlaID, 1, why, false);

			// Report to anylaytics.
			GameAnalytics.NewResourceEvent(GAResourceFlowType.Source, "Character", 1, why, characterRecord.m_CharacterName);
		}
	}

	/// <summary>
	/// 	Gives the remaining achievement characters, but with its default unlocked set to false.
	/// </summary>
	public void GiveAchievementUnlockableCharacters()
	{
		// Find the right character, and give it for free (first one to come across).
		int numCharacters = m_Characters.Count;
		// Only the first achievement character goes through GiveCharacterForFree, which may select
		// it and logs analytics; the rest are granted straight to the inventory.
		int counter = 0;
		for(int i = 0; i < numCharacters; i++)
		{
			if (m_Characters[i].m_AchievementUnlocked)
			{
				if (counter == 0)
				{
					GiveCharacterForFree(m_Characters[i].m_SoomlaID, "Achievement", true);
				}
				else
				{
					// A direct inventory grant skips the unlocked check, the selection hint and
					// analytics.
					StoreInventory.GiveItem(m_Characters[i].m_SoomlaID, 1);
				}

				// Only want one of these, there is over 30 of these for some reason.
				counter++;
			}
		}
	}

	/// <summary>
	/// 	Purchases a character.
	/// </summary>
	/// <param name="soomlaID">Soomla identifier.</param>
	/// <param name="select">Also select it, if true.</param>
	public void PurchaseCharacter(string soomlaID, bool select)
	{
		// Don't let the purchase continue if an in app purchase is already in progress.
		if (Main.InAppPurchasing.KnownToBeInProgress.Count > 0)
		{
			// Blocks a second purchase while any in-app purchase is known to be pending, so the
			// expected character is not overwritten mid-flow.
			return;
		}

		// Get the character record.
		cCharacterData characterRecord = GetCharacterWithSoomlaID(soomlaID);

		// Check it is not null.
		if(characterRecord != null)
		{
			// If already unlocked, then ignore.
			if(characterRecord.m_Unlocked)
			{
				return;
			}

			// This is a purchase condition, i.e. we have a expect purchase record.
			if(select)
			{
				// Recorded before the purchase starts so the unlock event it triggers can be
				// matched to this character.
				m_ExpectedPurchaseCharacter = characterRecord;
			}

			// Give player item.
			Main.FatStoreManager.StartPurchaseAttempt(soomlaID);
		}
	}

	/// <summary>
	/// 	Called when popup is closed, regardless of purchase result, clears the purchase expectation.
	/// </summary>
	public void StopExpectingPurchase()
	{
		// Remove item from expectation.
		m_ExpectedPurchaseCharacter = null;
	}

	/// <summary>
	/// Gets the last awarded character.
	/// </summary>
	/// <returns>The last awarded character.</returns>
	public cCharacterData GetLastAwardedCharacter()
	{
		return m_LastAwardedCharacter;
	}

	/// <summary>
	/// Gets the name of the character.
	/// </summary>
	/// <returns>The character name.</returns>
	/// <param name="characterID">Character identifier.</param>
	public string GetCharacterName(int characterID)
	{
		// The name comes from the store item, not from the character's m_CharacterName.
		return (Main.FatStoreManager.GetItemName(m_Characters[characterID].m_SoomlaID));
	}

	/// <summary>
	/// Gets the name of the character.
	/// </summary>
	/// <returns>The character name.</returns>
	/// <param name="soomlaId">Soomla identifier.</param>
	public string GetCharacterName(string soomlaId)
	{
		int index;
		if (m_SoomlaIDToCharacterIndex.TryGetValue(soomlaId, out index))
		{
			return (GetCharacterName(index));
		}
		else
		{
			// Unknown ids return a placeholder string instead of null so callers can display it as
			// is.
			return ("<NAME_NOT_FOUND>");
		}
	}

	/// <summary>
	/// Gets the name of the character item.
	/// </summary>
	/// <returns>The character item name.</returns>
	/// <param name="characterID">Character identifier.</param>
	/// <param name="slot">The slot.</param>
	public string GetCharacterItemName(int characterID, int slot)
	{
		// No bounds check; an invalid character index or slot throws.
		return m_Characters[characterID].m_CharacterLootItems[slot].m_Name;
	}

	/// <summary>
	/// Gets the name of the character item.
	/// </summary>
	/// <returns>The name of the character item.</returns>
	/// <param name="soomlaId">Soomla identifier.</param>
	/// <param name="slot">The slot index.</param>
	public string GetCharacterItemName(string soomlaId, int slot)
	{
		int index;
		if (m_SoomlaIDToCharacterIndex.TryGetValue(soomlaId, out index))
		{
			return (GetCharacterItemName(index, slot));
		}
		else
		{
			return ("<NAME_NOT_FOUND>");
		}
	}

	/// <summary>
	/// Gets the character record from soomla identifier.
	/// </summary>
	/// <returns>The character with soomla ID.</returns>
	/// <param name="soomlaID">Soomla identifier.</param>
	public cCharacterData GetCharacterWithSoomlaID(string soomlaID)
	{
		int index;
		if (m_SoomlaIDToCharacterIndex.TryGetValue(soomlaID, out index))
		{
			return m_Characters[index];
		}
		else
		{
			return null;
		}
	}

	/// <summary>
	/// Gets the character record from soomla identifier.
	/// </summary>
	/// <returns>The character with soomla ID.</returns>
	/// <param name="soomlaID">Soomla identifier.</param>
	public int GetCharacterIndexWithSoomlaID(string soomlaID)
	{
		int index;
		if (m_SoomlaIDToCharacterIndex.TryGetValue(soomlaID, out index))
		{
			return index;
		}
		else
		{
			return -1;
		}
	}

	/// <summary>
	/// Called when a character loot item has been unlocked.
	/// </summary>
	/// <param name="characterID">Character identifier.</param>
	public void CharacterItemUnlocked(int characterID)
	{
		// Bounds check.
		if (characterID < 0 || characterID >= m_Characters.Count)
		{
			// An out-of-range index is ignored without error.
			return;
		}

		// Skip if its already unlocked.
		if (m_Characters[characterID].m_Unlocked)
		{
			// Already owned characters are not given again when a further loot item arrives.
			return;
		}

		// Validate we have all unlocked.
		int count = m_Characters[characterID].m_CharacterLootItems.Length;
		// The character is granted only once every loot slot is recorded as collected; any missing
		// one exits.
		for(int i = 0; i < count; i++)
		{
			// If we don't have it unlocked, then cache miss.
			if (!Main.SaveDataPlayer.IsCharacterLootItemUnlocked(characterID, i))
			{
				return;
			}
		}

		// Cache the last one to be awarded.
		m_LastAwardedCharacter = m_Characters[characterID];

		// If we get this far, then give it out for free.
		GiveCharacterForFree(m_Characters[characterID].m_SoomlaID, "LootItem", true);
	}

	/// <summary>
	/// Gets a random character item.
	/// </summary>
	/// <returns>The random character item.</returns>
	public cCharacterData.sLootData GetRandomCharacterItemForEnvironment(eEnvironment environment, eCharacterRarity rarity, cCharacterData.sLootData lootData, bool bAllowDuplicates)
	{
		// Clear bags.
		m_PriorityCharacterBag.Clear();
		// Both bags are rebuilt on every call so they reflect the current unlock and save state.
		m_CharacterBag.Clear();

		// Setup bag.
		cCharacterData characterData = null;
		cCharacterData.sLootData lootItems;

		int numCharacters = m_Characters.Count;
		for (int i = 0; i < numCharacters; i++)
		{
			// Cache character.
			characterData = m_Characters[i];

			// Add it into the bag if it's character and item is not same as input, this is for cache miss scenarios.
			if (lootData.m_CharacterIndex == i && lootData.m_CharacterItem == -1)
			{
				// Item index -1 with a set character index leaves that whole character out of the
				// draw.
				continue;
			}

			// Skip if character has default unlocked.
			if (characterData.m_DefaultUnlocked)
			{
				// Default unlocked characters come from unlocking environments and achievement
				// characters from achievements, so neither can drop as loot.
				continue;
			}

			// Skip if character can be unlocked by achievements.
			if (characterData.m_AchievementUnlocked)
			{
				continue;
			}

			// Add items from each part.
			int lootItemCount = characterData.m_CharacterLootItems.Length;
			for (int j = 0; j < lootItemCount; j++)
			{
				// Skip if forced environment, whilst character not from said environment.
				if (environment == eEnvironment.NOT_SET)
				{
					// Check that this character's environment is unlocked.
					if (!Main.SaveDataPlayer.IsEnvironmentUnlocked(characterData.m_Environment.m_EnvironmentType))
					{
						continue;
					}
				}
				else if (characterData.m_Environment.m_EnvironmentType != environment)
				{
					continue;
				}

				// Skip if not same rarity as required.
				if (characterData.m_Rarity != rarity)
				{
					continue;
				}

				// Skip if same as our input character and character item.
				// (duplicate loot shouldn't appear rule).
				if (lootData.m_CharacterIndex == i && lootData.m_CharacterItem == j)
				{
					// The item passed in is never drawn again, so one bag cannot give the same
					// piece twice in a row.
					continue;
				}

				// Build loot item record.
				lootItems = new cCharacterData.sLootData();
				lootItems.m_CharacterIndex = i;
				lootItems.m_CharacterItem = j;

				// Prioritise loot items that are not yet unlocked.
				if (!Main.SaveDataPlayer.IsCharacterLootItemUnlocked(i, j))
				{
					// Uncollected items go in both bags, so the normal bag can still land on them.
					m_PriorityCharacterBag.Add(lootItems);
				}

				// Add to normal bag anyway.
				m_CharacterBag.Add(lootItems);
			}
		}

		// Do we hard force the loot item to be unlocked.
		bool forceUnlockLootItem = false;
		
		// How often do we get an unlocked item vs a locked one.
		if (!forceUnlockLootItem && lootData.m_CharacterIndex != -1 && lootData.m_CharacterItem != -1 && UnityEngine.Random.Range(0, 100) < Main.GameManager.m_EconomyData.m_PriorityChance)
		{
			// When a previous item is given, PriorityChance is the percent chance, from 0 to 100,
			// of drawing only uncollected items; for example 30 means Range(0,100) below 30 on 30
			// of 100 values.
			forceUnlockLootItem = true;
		}
		
		// If we don't allow duplicates, then ensure that the piece isn't already in the inventory of the player.
		if (!forceUnlockLootItem && !bAllowDuplicates)
		{
			// With duplicates barred the priority bag is always preferred; it still falls back to
			// the full bag once every item is collected.
			forceUnlockLootItem = true;
		}
		
		// Bag to use.
		if (forceUnlockLootItem && m_PriorityCharacterBag.GetNumberOfElements() > 0)
		{
			// An empty bag after filtering depends on cShuffleBag.GetNext for its result, since
			// both bags may be empty for a rarity with no eligible characters.
			return m_PriorityCharacterBag.GetNext();
		}

		// Give a random character.
		return m_CharacterBag.GetNext();
	}

	/// <summary>
	/// Gets a random character item.
	/// </summary>
	/// <returns>The random character item.</returns>
	public cCharacterData.sLootData GetRandomCharacterItemForEnvironment(eEnvironment environment, eCharacterRarity rarity, int nCharacterIndex, int nCharacterItem, bool bAllowDuplicates)
	{
		// Build loot.
		cCharacterData.sLootData characterLootData = new cCharacterData.sLootData();

		// Passing -1 as the item index leaves out the whole character given by nCharacterIndex
		// rather than one item.
		characterLootData.m_CharacterIndex = nCharacterIndex;
		
		characterLootData.m_CharacterItem = nCharacterItem;

		// Call.
		return GetRandomCharacterItemForEnvironment(environment, rarity, characterLootData, bAllowDuplicates);
	}

	/// <summary>
	/// Gets a random character item.
	/// </summary>
	/// <returns>The random character item.</returns>
	public cCharacterData.sLootData GetRandomCharacterItemForEnvironment(eEnvironment environment, eCharacterRarity rarity, bool bAllowDuplicates = false)
	{
		// Build loot.
		cCharacterData.sLootData characterLootData = new cCharacterData.sLootData();

		// Both -1 means nothing is left out and the priority chance roll never happens.
		characterLootData.m_CharacterIndex = -1;
		characterLootData.m_CharacterItem = -1;

		// Call.
		return GetRandomCharacterItemForEnvironment(environment, rarity, characterLootData, bAllowDuplicates);
	}

	/// <summary>
	/// Called when an environment has been unlocked. Gives away the environment character.
	/// </summary>
	/// <param name="environment">Environment.</param>
	public void EnvironmentUnlocked(eEnvironment environment)
	{
		// Gets its character for free.
		int count = m_Characters.Count;

		for (int i = 0; i < count; i++)
		{
			// Only default unlocked characters of that environment are given; the null check
			// allows characters without an environment.
			if (m_Characters[i].m_Environment != null && m_Characters[i].m_Environment.m_EnvironmentType == environment && m_Characters[i].m_DefaultUnlocked)
			{
				// Only default unlocked characters, i.e. the environment ones are locked until unlock them.
				StoreInventory.GiveItem(m_Characters[i].m_SoomlaID, 1);
			}
		}
	}

	/// <summary>
	/// Gets the random skin colour.
	/// </summary>
	/// <returns>The random skin colour.</returns>
	public Color GetRandomSkinColour()
	{
		// cRandomWeightedValue is shared static state, so it is reset and refilled before each
		// pick.
		cRandomWeightedValue.Reset();
		int lootCount = m_GenericSkinColours.Length;
		for(int i = 0; i < lootCount; i++)
		{
			// Weights are relative; for example chances 1, 1 and 2 give the third colour half of
			// all picks.
			cRandomWeightedValue.AddWeighting(m_GenericSkinColours[i].m_iChance);
		}

		// Get a value.
		int index = cRandomWeightedValue.GetRandomItem();

		// Return result.
		return m_GenericSkinColours[index].m_Colour;
	}

	/// <summary>
	/// Gets the random hair colour.
	/// </summary>
	/// <returns>The random hair colour.</returns>
	public Color GetRandomHairColour()
	{
		// Reset again because the previous pick may have left the skin weights in the shared
		// picker.
		cRandomWeightedValue.Reset();
		int lootCount = m_GenericHairColours.Length;
		for(int i = 0; i < lootCount; i++)
		{
			cRandomWeightedValue.AddWeighting(m_GenericHairColours[i].m_iChance);
		}

		// Get a value.
		int index = cRandomWeightedValue.GetRandomItem();

		// Return result.
		return m_GenericHairColours[index].m_Colour;
	}

	#endregion
}
