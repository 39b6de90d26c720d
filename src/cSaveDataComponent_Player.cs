/*
 * Holds the player's persistent progress and the Unity component that owns it. The nested
 * cSaveDataPlayer stores settings flags, counters, loot bag slots, tutorial progress, robber name
 * usage and crime lord colours, mostly as fixed-size arrays indexed by enum values. Awake
 * registers the component in Main, creates default data and subscribes to store purchases. After a
 * load, AfterLoad first runs FixSaveData to rebuild any array whose shape no longer matches the
 * global sizes, then records the first boot time and credits pending offer wall gems. A first
 * real-money purchase sets a settings flag, which saves at once, and may notify the ad framework.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using ElneRex.SaveData;

/// <summary>
/// Unity requires a cSaveDataManager on the same GameObject as this component.
/// </summary>
[RequireComponent(typeof(cSaveDataManager))]
public class cSaveDataComponent_Player : cSaveDataComponent 
{
	#region Save Data
	
	/// <summary>
	/// Each value before PLAYER_SETTINGS_COUNT indexes m_PlayerSettings. PLAYER_SETTINGS_COUNT is
	/// the bound checked by GetPlayerSetting and SetPlayerSetting, not a setting.
	/// </summary>
	public enum ePlayerSettings
	{
		PLAYER_SETTINGS_HAS_SPENT_REAL_MONEY,
		PLAYER_HAS_DISBLED_AUDIO,
		PLAYER_HAS_ENABLED_REPLAYKIT,
		PLAYER_HAS_LIKED_FB_PAGE,
		PLAYER_HAS_DISBLED_SFX,
		PLAYER_HAS_DISBLED_HAPTIC,
		PLAYER_SETTINGS_COUNT
	};
	
	public enum eBoardState
	{
		LOCKED,
		UNCLAIMED,
		UNLOCKED,
	};

	/// <summary>
	/// [Serializable] marks the class for serialization, and the [SerializeField] private fields
	/// below are the state it carries.
	/// </summary>
	[System.Serializable]
	public class cSaveDataPlayer : cSaveData
	{
		#region Private enums, variables

		/// <summary>
		/// Capacity of m_PlayerSettings. With six settings before PLAYER_SETTINGS_COUNT, indices 6
		/// to 49 are spare slots.
		/// </summary>
		private const int		m_NumPlayerSettings							= 50;

		[SerializeField]
		private int				m_HighScore;
		[SerializeField]
		private bool[]			m_PlayerSettings							= new bool[m_NumPlayerSettings];
		[SerializeField]
		private bool[][]		m_CharacterLootItemsUnlocked;
		[SerializeField]
		private float[]			m_FindTheRobberWeightings;
		[SerializeField]
		private int				m_FindTheRobberCurrentIndex;
		/// <summary>
		/// Starts at -1 here and in ResetToDefault, and only SetFreeCoinsThreshold changes it.
		/// </summary>
		[SerializeField]
		private int				m_nFreeCoinsThreshold						= -1;
		[SerializeField]
		private int[]			m_LootBagRewardRaritiesReceived;
		[SerializeField]
		private int[]			m_LootBagRaritiesReceived;
		[SerializeField]
		private int[] 			m_FTUEAttempts;
		
		[SerializeField]
		private int				m_FreeGiftsReceived;
		[SerializeField]
		private int				m_LootBagRewardsReceived;
		[SerializeField]
		private int				m_LootBagsReceived;
		[SerializeField]
		private int				m_nFreeCoinsGameCount;
		[SerializeField]
		private int				m_nOfferWallGems;
		[SerializeField]
		private bool[]			m_EnvironmentsUnlocked;
		[SerializeField]
		private int 			m_CurrentEnvironment;
		[SerializeField]
		private int[][]			m_CrimeLordSkinColours;
		[SerializeField]
		private int[][]			m_CrimeLordHairColours;
		[SerializeField]
		private int[] 			m_CrimeLordsCaught;
		[SerializeField]
		private int[] 			m_LootBagEnvironments;
		[SerializeField]
		private int[] 			m_LootBagRarities;
		[SerializeField]
		private float[] 		m_LootBagTimers;
		[SerializeField]
		private int 			m_CurrentClues;
		[SerializeField]
		private string 			m_FirstSessionTimeStamp;	
		[SerializeField]
		private string			m_TimeStamp;
		[SerializeField]
		private int				m_RobbersCaught;
		[SerializeField]
		private int[]			m_LootBagCharacters;
		[SerializeField]
		private int[]			m_FTUEStages;
		[SerializeField]
		private bool			m_FindTheRobberVideoWatched;
		
		/// <summary>
		/// Indexed [environment][name type, 0 or 1][name index], true once that name has been
		/// handed out. UsedName clears a row when no counted name is left.
		/// </summary>
		[SerializeField]
		private bool[][][]		m_RobberNamesUsed;
		[SerializeField]
		private int				m_AchievementsSeen;
		
		/// <summary>
		/// Session counter captured when the loot bag tutorial reached DONE. A value of 0 means
		/// nothing has been captured yet.
		/// </summary>
		[SerializeField]
		private int				m_nSessionsAtLootBagTutorial;
		[SerializeField]
		private string 			m_TimeStampLootBag;
		[SerializeField]
		private int[]			m_FTUELogged;
		
		[SerializeField]
		private int				m_FindTheRobberAttempts;
		/// <summary>
		/// Whole days since a fixed reference date, paired with m_GamesPlayedToday so the count
		/// restarts when the day number changes.
		/// </summary>
		[SerializeField]
		private int				m_DaysThisMillennia;
		[SerializeField]
		private int				m_GamesPlayedToday;
		
		#endregion
		
		#region Public Methods

		/// <summary>
		/// Field initializers only allocate m_PlayerSettings, so the constructor relies on
		/// ResetToDefault to build every other array.
		/// </summary>
		public cSaveDataPlayer()
		{
			ResetToDefault();
		}

		/// <summary>
		/// Returns the record to a fresh-player state. m_PlayerSettings is cleared in place, every
		/// other array is reallocated, and -1 is the "none" value for colours, loot slot
		/// environments and rarities, loot bag characters and FTUE stages.
		/// </summary>
		public void ResetToDefault()
		{
			for (int i = 0; i < m_NumPlayerSettings; i++)
			{
				m_PlayerSettings[i]	= false;
			}
			
			m_CharacterLootItemsUnlocked						= new bool[cGlobalData.MAX_CHARACTERS][];
			m_FindTheRobberWeightings							= new float[3];
			m_LootBagRewardRaritiesReceived						= new int[4];
			m_LootBagRaritiesReceived							= new int[4];
			m_EnvironmentsUnlocked								= new bool[cGlobalData.MAX_ENVIRONMENTS];
			m_CrimeLordSkinColours								= new int[cGlobalData.MAX_ENVIRONMENTS][];
			m_CrimeLordHairColours								= new int[cGlobalData.MAX_ENVIRONMENTS][];
			m_CrimeLordsCaught									= new int[cGlobalData.MAX_ENVIRONMENTS];
			m_LootBagEnvironments								= new int[cGlobalData.NUM_LOOT_BAGS];
			m_LootBagRarities									= new int[cGlobalData.NUM_LOOT_BAGS];
			m_LootBagTimers										= new float[cGlobalData.NUM_LOOT_BAGS];
			m_LootBagCharacters									= new int[4];
			m_FTUEAttempts										= new int[7];
			m_FTUEStages										= new int[7];
			m_FTUELogged										= new int[7];
			m_RobberNamesUsed									= new bool[cGlobalData.MAX_ENVIRONMENTS][][];
			
			for (int iEnv = 0; iEnv < cGlobalData.MAX_ENVIRONMENTS; iEnv++)
			{
				// Two name types per environment, the same inner length FixSaveData checks and the
				// range eRobberNameType is cast into.
				m_RobberNamesUsed[iEnv]							= new bool[2][];
				
				for (int iRobberNameType = 0; iRobberNameType < 2; iRobberNameType++)
				{
					m_RobberNamesUsed[iEnv][iRobberNameType]	= new bool[cGlobalData.MAX_ROBBER_NAMES];
					
					for (int iRobberName = 0; iRobberName < cGlobalData.MAX_ROBBER_NAMES; iRobberName++)
					{
						m_RobberNamesUsed[iEnv][iRobberNameType][iRobberName] = false;
					}
				}
				
				// -1 marks an unset colour, kept apart from a real colour index 0.
				m_CrimeLordSkinColours[iEnv]					= new int[ cGlobalData.MAX_CRIME_LORDS];
				
				for (int iColour = 0; iColour < cGlobalData.MAX_CRIME_LORDS; iColour++)
				{
					m_CrimeLordSkinColours[iEnv][iColour]		= -1;
				}
				
				m_CrimeLordHairColours[iEnv]					= new int[ cGlobalData.MAX_CRIME_LORDS];
				
				for (int iColour = 0; iColour < cGlobalData.MAX_CRIME_LORDS; iColour++)
				{
					m_CrimeLordHairColours[iEnv][iColour]		= -1;
				}
				
				m_EnvironmentsUnlocked[iEnv]					= false;
				m_CrimeLordsCaught[iEnv]						= 0;
			}
			
			// Every character gets a row of NUM_LOOT_ITEMS flags, so IsCharacterLootItemUnlocked
			// can index any character and slot without null checks.
			for (int i = 0; i < cGlobalData.MAX_CHARACTERS; i++)
			{
				m_CharacterLootItemsUnlocked[i]					= new bool[cGlobalData.NUM_LOOT_ITEMS];
				
				for (int j = 0; j < cGlobalData.NUM_LOOT_ITEMS; j++)
				{
					m_CharacterLootItemsUnlocked[i][j]			= false;
				}
			}
			
			for (int i = 0; i < 3; i++)
			{
				m_FindTheRobberWeightings[i]					= 0.0f;
			}
			
			for (int i = 0; i < 4; i++)
			{
				m_LootBagRewardRaritiesReceived[i]				= 0;
				m_LootBagRaritiesReceived[i]					= 0;
				// m_LootBagCharacters has one entry per eLootBagRarity value, and -1 means no
				// character is assigned for that rarity.
				m_LootBagCharacters[i]							= -1;
			}
			
			for (int i = 0; i < cGlobalData.NUM_LOOT_BAGS; i++)
			{
				// -1 marks an empty loot bag slot. Cast back through GetLootBagEnvironmentForSlot
				// and GetLootBagRarityForSlot, it comes out as the enum value -1.
				m_LootBagEnvironments[i]						= -1;
				m_LootBagRarities[i]							= -1;
				m_LootBagTimers[i]								= 0.0f;
			}
			
			for (int iType = 0; iType < 7; iType++)
			{
				m_FTUEAttempts[iType]							= 0;
				// -1 means no stage recorded. GetFTUEStage casts it straight to eFTUEStage.
				m_FTUEStages[iType]								= -1;
				m_FTUELogged[iType]								= 0;
			}

			m_CurrentEnvironment								= 0;
			m_FindTheRobberCurrentIndex							= 0;
			m_FreeGiftsReceived									= 0;
			m_LootBagRewardsReceived							= 0;
			m_LootBagsReceived									= 0;
			m_nFreeCoinsThreshold								= -1;
			
			m_nFreeCoinsGameCount								= 0;
			m_HighScore											= 0;
			m_CurrentClues										= 0;
			m_RobbersCaught										= 0;
			m_FindTheRobberVideoWatched							= false;
			m_FindTheRobberAttempts								= 0;
			// Null timestamps let CreateFirstSessionTimeStamp write a new value on its next call.
			m_FirstSessionTimeStamp								= null;
			m_TimeStamp											= null;
			m_TimeStampLootBag									= null;
			
			m_nOfferWallGems									= 0;
			
			m_AchievementsSeen									= 0;
			m_nSessionsAtLootBagTutorial						= 0;
		}

		/// <summary>
		/// Called from AfterLoad to repair arrays that came back null or with a length that differs
		/// from the current global sizes. A mismatched array is replaced with defaults and loses
		/// its contents. For example, a 3-entry unlock array checked against 4 environments comes
		/// back all false. Arrays of the right length are kept as loaded.
		/// </summary>
		public void FixSaveData()
		{
			if (m_CharacterLootItemsUnlocked == null || m_CharacterLootItemsUnlocked.Length != cGlobalData.MAX_CHARACTERS)
			{
				m_CharacterLootItemsUnlocked					= new bool[cGlobalData.MAX_CHARACTERS][];
			}
			// Runs after the outer check, so each character row is checked on its own. Rows of the
			// right length keep their unlock flags even when another row is rebuilt.
			for (int i = 0; i < cGlobalData.MAX_CHARACTERS; i++)
			{
				if (m_CharacterLootItemsUnlocked[i] 			== null || 
					m_CharacterLootItemsUnlocked[i].Length 		!= cGlobalData.NUM_LOOT_ITEMS)
				{
					m_CharacterLootItemsUnlocked[i]					= new bool[cGlobalData.NUM_LOOT_ITEMS];
					
					for (int j = 0; j < cGlobalData.NUM_LOOT_ITEMS; j++)
					{
						m_CharacterLootItemsUnlocked[i][j]			= false;
					}
				}
			}
			
			if (m_CrimeLordSkinColours == null || 
				m_CrimeLordSkinColours.Length != cGlobalData.MAX_ENVIRONMENTS)
			{
				m_CrimeLordSkinColours							= new int[cGlobalData.MAX_ENVIRONMENTS][];
			}
			// If the outer array was just replaced, every row here is null and is rebuilt with -1
			// entries.
			for (int i = 0; i < cGlobalData.MAX_ENVIRONMENTS; i++)
			{
				if (m_CrimeLordSkinColours[i] 		== null || 
					m_CrimeLordSkinColours[i].Length != cGlobalData.MAX_CRIME_LORDS)
				{
					m_CrimeLordSkinColours[i]					= new int[cGlobalData.MAX_CRIME_LORDS];
					
					for (int j = 0; j < cGlobalData.MAX_CRIME_LORDS; j++)
					{
						m_CrimeLordSkinColours[i][j]			= -1;
					}
				}
			}
			
			if (m_CrimeLordHairColours == null || 
				m_CrimeLordHairColours.Length != cGlobalData.MAX_ENVIRONMENTS)
			{
				m_CrimeLordHairColours							= new int[cGlobalData.MAX_ENVIRONMENTS][];
			}
			for (int i = 0; i < cGlobalData.MAX_ENVIRONMENTS; i++)
			{
				if (m_CrimeLordHairColours[i] 			== null || 
					m_CrimeLordHairColours[i].Length 	!= cGlobalData.MAX_CRIME_LORDS)
				{
					m_CrimeLordHairColours[i]					= new int[cGlobalData.MAX_CRIME_LORDS];
					
					for (int j = 0; j < cGlobalData.MAX_CRIME_LORDS; j++)
					{
						m_CrimeLordHairColours[i][j]			= -1;
					}
				}
			}
			
			// The flat arrays below follow one pattern: a null or wrong-length array is rebuilt
			// with the same values ResetToDefault uses.
			if (m_FindTheRobberWeightings == null || 
				m_FindTheRobberWeightings.Length != 3)
			{
				m_FindTheRobberWeightings						= new float[3];
				
				for (int i = 0; i < 3; i++)
				{
					m_FindTheRobberWeightings[i]				= 0.0f;;
				}
			}
			
			if (m_LootBagRewardRaritiesReceived == null || 
				m_LootBagRewardRaritiesReceived.Length != 4)
			{
				m_LootBagRewardRaritiesReceived					= new int[4];
				
				for (int i = 0; i < 4; i++)
				{
					m_LootBagRewardRaritiesReceived[i]			= 0;
				}
			}
			
			if (m_LootBagRaritiesReceived == null || 
				m_LootBagRaritiesReceived.Length != 4)
			{
				m_LootBagRaritiesReceived						= new int[4];
				
				for (int i = 0; i < 4; i++)
				{
					m_LootBagRaritiesReceived[i]				= 0;
				}
			}
			
			if (m_EnvironmentsUnlocked == null || 
				m_EnvironmentsUnlocked.Length != cGlobalData.MAX_ENVIRONMENTS)
			{
				m_EnvironmentsUnlocked							= new bool[cGlobalData.MAX_ENVIRONMENTS];
				
				for (int i = 0; i < cGlobalData.MAX_ENVIRONMENTS; i++)
				{
					m_EnvironmentsUnlocked[i]					= false;
				}
			}
			
			if (m_CrimeLordsCaught == null || 
				m_CrimeLordsCaught.Length != cGlobalData.MAX_ENVIRONMENTS)
			{
				m_CrimeLordsCaught								= new int[cGlobalData.MAX_ENVIRONMENTS];
				
				for (int i = 0; i < cGlobalData.MAX_ENVIRONMENTS; i++)
				{
					m_CrimeLordsCaught[i]						= 0;
				}
			}
			
			if (m_LootBagEnvironments == null || 
				m_LootBagEnvironments.Length != cGlobalData.NUM_LOOT_BAGS)
			{
				m_LootBagEnvironments							= new int[cGlobalData.NUM_LOOT_BAGS];
				
				for (int i = 0; i < cGlobalData.NUM_LOOT_BAGS; i++)
				{
					m_LootBagEnvironments[i]					= -1;
				}
			}
			
			if (m_LootBagRarities == null || 
				m_LootBagRarities.Length != cGlobalData.NUM_LOOT_BAGS)
			{
				m_LootBagRarities								= new int[cGlobalData.NUM_LOOT_BAGS];
				
				for (int i = 0; i < cGlobalData.NUM_LOOT_BAGS; i++)
				{
					m_LootBagRarities[i]						= -1;
				}
			}
			
			if (m_LootBagTimers == null || 
				m_LootBagTimers.Length != cGlobalData.NUM_LOOT_BAGS)
			{
				m_LootBagTimers									= new float[cGlobalData.NUM_LOOT_BAGS];
				
				for (int i = 0; i < cGlobalData.NUM_LOOT_BAGS; i++)
				{
					m_LootBagTimers[i]							= 0.0f;
				}
			}
			
			if (m_LootBagCharacters == null || 
				m_LootBagCharacters.Length != 4)
			{
				m_LootBagCharacters								= new int[4];
				
				for (int i = 0; i < 4; i++)
				{
					m_LootBagCharacters[i]						= -1;
				}
			}
			
			if (m_FTUEAttempts == null || 
				m_FTUEAttempts.Length != 7)
			{
				m_FTUEAttempts									= new int[7];
				
				for (int i = 0; i < 7; i++)
				{
					m_FTUEAttempts[i]							= 0;
				}
			}
			
			if (m_FTUEStages == null || 
				m_FTUEStages.Length != 7)
			{
				m_FTUEStages									= new int[7];
				
				for (int i = 0; i < 7; i++)
				{
					m_FTUEStages[i]								= -1;
				}
			}

			if (m_FTUELogged == null || 
				m_FTUELogged.Length != 7)
			{
				m_FTUELogged									= new int[7];
				
				for (int i = 0; i < 7; i++)
				{
					m_FTUELogged[i]								= 0;
				}
			}

			// The name table is repaired row by row, as the loot items are, so rows that
			// match keep the names already used.
			if (m_RobberNamesUsed == null || 
				m_RobberNamesUsed.Length != cGlobalData.MAX_ENVIRONMENTS)
			{
				m_RobberNamesUsed								= new bool[cGlobalData.MAX_ENVIRONMENTS][][];
			}
			// The robber name table is repaired at all three levels, so a wrong-length middle
			// array also discards both of its name rows.
			for (int iEnv = 0; iEnv < cGlobalData.MAX_ENVIRONMENTS; iEnv++)
			{
				if (m_RobberNamesUsed[iEnv] 			== null || 
					m_RobberNamesUsed[iEnv].Length 		!= 2)
				{
					m_RobberNamesUsed[iEnv]						= new bool[2][];
				}
				for (int iRobberNameType = 0; iRobberNameType < 2; iRobberNameType++)
				{
					if (m_RobberNamesUsed[iEnv][iRobberNameType] 			== null || 
						m_RobberNamesUsed[iEnv][iRobberNameType].Length 	!= cGlobalData.MAX_ROBBER_NAMES)
					{
						// A new bool array is already all false, so unlike the other rows this one
						// needs no clearing loop.
						m_RobberNamesUsed[iEnv][iRobberNameType]	= new bool[cGlobalData.MAX_ROBBER_NAMES];
					}
				}
			}
		}

		/// <summary>
		/// The index is checked against the enum count, not the array length. Any value outside
		/// 0..PLAYER_SETTINGS_COUNT-1 reads as false, for example (ePlayerSettings)7.
		/// </summary>
		public bool GetPlayerSetting(ePlayerSettings playerSetting)
		{
			if (playerSetting >= 0 && (int) playerSetting < (int) ePlayerSettings.PLAYER_SETTINGS_COUNT)
			{
				return m_PlayerSettings[(int) playerSetting];
			}

			return false;
		}
		
		/// <summary>
		/// Unlike the other setters in this class, this one triggers a full SaveGame right after
		/// writing. Out-of-range settings are ignored and nothing is saved.
		/// </summary>
		public void SetPlayerSetting(ePlayerSettings playerSetting, bool setting)
		{
			if (playerSetting >= 0 && (int) playerSetting < (int) ePlayerSettings.PLAYER_SETTINGS_COUNT)
			{
				m_PlayerSettings[(int) playerSetting] = setting;
				Main.SaveDataManager.SaveGame();
			}
		}
		
		/// <summary>
		/// Records a stage as one bit in m_FTUELogged[index]. Non-negative stages use their own
		/// bit: stage 3 sets bit 3 (adds 8). Negative stages count down from bit 30: stage -1 sets
		/// bit 29 and stage -2 sets bit 28. index is not range-checked.
		/// </summary>
		public void CompleteFTUEType(int index, int stage)
		{
			int position;
			
			if (stage < 0)
			{
				position = 30 + stage;
			}
			else
			{
				position = stage;
			}

			m_FTUELogged[index] |= (1 << position);
		}
		
		public bool HasCompletedFTUEType(int index, int stage)
		{
			int position;
			
			if (stage < 0)
			{					
				position = 30 + stage;
			}
			else
			{
				position = stage;
			}
			// A negative index short-circuits to true without touching the array, so
			// HasCompletedFTUEType(-1, s) is true for any s.
			return ((index < 0) || ((m_FTUELogged[index] & (1 << position)) != 0));
		}

		/// <summary>
		/// The rarity is cast straight to an index into the 4-entry array. The companion getter and
		/// reset use the same indexing.
		/// </summary>
		public void IncrementLootBagRarityRewardsReceived(eLootBagRarity rarity)
		{
			int count											= m_LootBagRewardRaritiesReceived[(int) rarity] + 1;
			
			m_LootBagRewardRaritiesReceived[(int) rarity]		= count;
		}
		
		public int GetLootBagRarityRewardsReceived(eLootBagRarity rarity)
		{
			return m_LootBagRewardRaritiesReceived[(int) rarity];
		}
		
		public void ResetLootBagRarityRewardsReceived( eLootBagRarity rarity )
		{
			m_LootBagRewardRaritiesReceived[(int) rarity]		= 0;
		}
		
		/// <summary>
		/// A separate per-rarity tally from m_LootBagRewardRaritiesReceived, with the same indexing
		/// and reset behaviour.
		/// </summary>
		public void IncrementLootBagRarityReceived(eLootBagRarity rarity)
		{
			int count											= m_LootBagRaritiesReceived[(int) rarity] + 1;
			
			m_LootBagRaritiesReceived[(int) rarity]				= count;
		}
		
		public int GetLootBagRarityReceived(eLootBagRarity rarity)
		{
			return m_LootBagRaritiesReceived[(int) rarity];
		}
		
		public void ResetLootBagRarityReceived( eLootBagRarity rarity )
		{
			m_LootBagRaritiesReceived[(int) rarity]				= 0;
		}
		
		public int GetFreeGiftsReceived()
		{
			return m_FreeGiftsReceived;
		}
		
		public void IncrementFreeGiftsReceived()
		{
			m_FreeGiftsReceived++;
		}

		public int GetLootBagRewardsReceived()
		{
			return m_LootBagRewardsReceived;
		}
		
		public void IncrementLootBagRewardsReceived()
		{
			m_LootBagRewardsReceived++;
		}
		
		public void ResetLootBagRewardsReceived()
		{
			m_LootBagRewardsReceived = 0;
		}
		
		public int GetLootBagsReceived()
		{
			return m_LootBagsReceived;
		}
		
		public void IncrementLootBagsReceived()
		{
			m_LootBagsReceived++;
		}
		
		public void ResetLootBagsReceived()
		{
			m_LootBagsReceived = 0;
		}
		
		public int GetFreeCoinsGameCount()
		{
			return m_nFreeCoinsGameCount;
		}
		
		public void ResetFreeCoinsGameCount()
		{
			m_nFreeCoinsGameCount = 0;
		}

		public void IncreaseFreeCoinsGameCount()
		{
			m_nFreeCoinsGameCount++;
		}
		
		public int GetFreeCoinsThreshold()
		{
			return m_nFreeCoinsThreshold;
		}
		
		public void SetFreeCoinsThreshold(int threshold)
		{
			m_nFreeCoinsThreshold = threshold;
		}

		/// <summary>
		/// Gems add up until ConsumeOfferWallGems collects them. AfterLoad also feeds this with a
		/// pending reward.
		/// </summary>
		public void AddOfferWallGems(int nValue)
		{
			m_nOfferWallGems += nValue;
		}
		
		public int GetOfferWallGemCount()
		{
			return m_nOfferWallGems;
		}

		/// <summary>
		/// Returns the accumulated total and zeroes it, so a second call right after returns 0.
		/// Each amount is handed out once.
		/// </summary>
		public int ConsumeOfferWallGems()
		{
			int nValue = m_nOfferWallGems;
			
			m_nOfferWallGems = 0;
			
			return nValue;
		}
		
		/// <summary>
		/// Only a strictly higher score counts, so an equal score returns false with no side
		/// effects. On a new best, the score is posted to the social manager when a native social
		/// agent is set, the rate-me condition is marked as passed, and then the value is stored.
		/// </summary>
		public bool TrySetHighScore(int score)
		{
			if (score > m_HighScore)
			{
				if(ElneRex.ZendeNor.cNativeSocial.AgentSet)
				{
					Main.SocialPlayerManager.UpdateMyScore(score, "Main", 0, 0);
				}

				Main.RateMeManager.SetHasPassedAdditionalConditions(true);

				m_HighScore								= score;
				return true;
			}
			return false;
		}
		
		public int GetHighScore()
		{
			return m_HighScore;
		}
		
		/// <summary>
		/// Writes only while the stamp is null or empty, so the first call wins and later calls
		/// keep it. The text follows DateTime.ToString's current-culture format.
		/// </summary>
		public void CreateFirstSessionTimeStamp()
		{
			if (string.IsNullOrEmpty(m_FirstSessionTimeStamp))
			{
				m_FirstSessionTimeStamp = System.DateTime.Now.ToString();
			}
		}
		
		public string GetFirstSessionTimeStamp()
		{
			return m_FirstSessionTimeStamp;
		}
		
		/// <summary>
		/// Overwrites on every call, unlike the first-session stamp.
		/// </summary>
		public void CreateTimeStamp()
		{
			m_TimeStamp = System.DateTime.Now.ToString();
		}
		
		public string GetTimeStamp()
		{
			return m_TimeStamp;
		}
		
		public void CreateTimeStampLootBag()
		{
			m_TimeStampLootBag = System.DateTime.Now.ToString();
		}
		
		public string GetTimeStampLootBag()
		{
			return m_TimeStampLootBag;
		}

		/// <summary>
		/// The reward type is cast to an index into the 3-entry weighting array. Amounts add up
		/// until ResetFindTheRobberWeighting zeroes that entry.
		/// </summary>
		public void AddFindTheRobberWeighting(eFindTheRobberRewardType type, float amount)
		{
			m_FindTheRobberWeightings[(int) type] += amount;
		}
		
		public float GetFindTheRobberWeighting(eFindTheRobberRewardType type)
		{
			return m_FindTheRobberWeightings[(int) type];
		}
		
		public void ResetFindTheRobberWeighting(eFindTheRobberRewardType type)
		{
			m_FindTheRobberWeightings[(int) type] = 0.0f;
		}
		
		public void SetCurrentFindTheRobberIndex(int index)
		{
			m_FindTheRobberCurrentIndex = index;
		}
		
		public int GetCurrentFindTheRobberIndex()
		{
			return m_FindTheRobberCurrentIndex;
		}
		
		/// <summary>
		/// Slot indices run over NUM_LOOT_BAGS entries. The environment, rarity and timer arrays
		/// share one slot index.
		/// </summary>
		public void SetLootBagEnvironmentForSlot(int slot, eEnvironment environment)
		{
			m_LootBagEnvironments[slot] = (int) environment;
		}
		
		public eEnvironment GetLootBagEnvironmentForSlot(int slot)
		{
			return (eEnvironment) m_LootBagEnvironments[slot];
		}
		
		public void SetLootBagRarityForSlot(int slot, eLootBagRarity rarity)
		{
			m_LootBagRarities[slot] = (int) rarity;
		}
		
		public eLootBagRarity GetLootBagRarityForSlot(int slot)
		{
			return (eLootBagRarity) m_LootBagRarities[slot];
		}
		
		public void SetLootBagTimerForSlot(int slot, float time)
		{
			m_LootBagTimers[slot] = time;
		}
		
		public float GetLootBagTimerForSlot(int slot)
		{
			return m_LootBagTimers[slot];
		}
		
		public void SetCharacterLootItemUnlocked(int character, int slot, bool unlocked)
		{
			m_CharacterLootItemsUnlocked[character][slot] = unlocked;
		}
		
		public bool IsCharacterLootItemUnlocked(int character, int slot)
		{
			return m_CharacterLootItemsUnlocked[character][slot];
		}
		
		/// <summary>
		/// The count is stored before the achievement check runs, so the check sees the new total.
		/// </summary>
		public void IncrementCrimeLordsCaught(eEnvironment environment)
		{
			int count										= m_CrimeLordsCaught[(int) environment] + 1;
			
			m_CrimeLordsCaught[(int) environment]			= count;
			
			Main.SaveDataComponentAchievements.CheckCrimeLordAcheivements();
		}
		
		public int GetCrimeLordsCaught(eEnvironment environment)
		{
			return m_CrimeLordsCaught[(int) environment];
		}
		
		/// <summary>
		/// Sums over the array's own length, so every environment slot counts, whether or not it is
		/// unlocked.
		/// </summary>
		public int GetTotalCrimeLordsCaught()
		{
			int total										= 0;
			
			for (int i = 0; i < m_CrimeLordsCaught.Length; i++)
			{
				total += m_CrimeLordsCaught[i];
			}
			
			return total;
		}
		
		/// <summary>
		/// The day number is the whole days since the reference date, with fractions cut off. When
		/// it differs from the stored one, the count restarts. For example, stored day 8000, today
		/// 8001, previous count 5: the count becomes 0 and then 1.
		/// </summary>
		public void IncreaseGamesPlayedToday()
		{
			System.DateTime ref2000 						= System.DateTime.Parse("01-01-2000");
			System.DateTime currentTime						= System.DateTime.Now;
			System.TimeSpan difference						= currentTime.Subtract(ref2000);
			int daysThisMillennia							= (int) difference.TotalDays;
			
			if (m_DaysThisMillennia != daysThisMillennia)
			{
				m_GamesPlayedToday							= 0;
				m_DaysThisMillennia							= daysThisMillennia;
			}
			
			m_GamesPlayedToday++;
		}
		
		public int GetGamesPlayedToday()
		{
			return m_GamesPlayedToday;
		}
		
		public void SetEnvironmentUnlocked(eEnvironment environment, bool unlocked)
		{
			m_EnvironmentsUnlocked[(int) environment]		= unlocked;
		}
		
		/// <summary>
		/// The bound comes from EnvironmentManager's live count, not the array length. Negative or
		/// too-large environments report locked.
		/// </summary>
		public bool IsEnvironmentUnlocked(eEnvironment environment)
		{
			int nEnvironmentCount							= Main.EnvironmentManager.m_iEnvironmentCount;

			if ((int) environment < 0 || (int) environment >= nEnvironmentCount)
			{
				return false;
			}
			
			return m_EnvironmentsUnlocked[(int) environment];
		}
		
		public void SetCurrentEnvironment(eEnvironment environment)
		{
			m_CurrentEnvironment = (int) environment;
		}
		
		/// <summary>
		/// Counts unlocked flags only among the first m_iEnvironmentCount entries.
		/// </summary>
		public int GetEnvironmentUnlockedCount()
		{
			int nEnvironmentCount							= Main.EnvironmentManager.m_iEnvironmentCount;
			int nCount										= 0;
			
			for (int nIndex = 0; nIndex < nEnvironmentCount; nIndex++)
			{
				if (m_EnvironmentsUnlocked[nIndex])
				{
					nCount++;
				}
			}
			
			return nCount;
		}
		
		public eEnvironment GetCurrentEnvironment()
		{
			return (eEnvironment) m_CurrentEnvironment;
		}
		
		#endregion
		
		#region Debug
		
		/// <summary>
		/// The DebugMenu attributes attach these methods to entries by group and label. Plain
		/// callers use them like any other method.
		/// </summary>
		[DebugMenuSpacer("Clues")]
		
		[DebugMenuMethod("Economy", "Increment Clues", eDebugMenuType.ACTION)]
		public void IncrementClues()
		{
			m_CurrentClues += 1;
			Main.SaveDataStats.IncreaseSaveStat(cSaveDataComponent_Stats.eStats.CLUES_FOUND, 1);
		}
		
		[DebugMenuMethod("Economy", "Reset Clues", eDebugMenuType.ACTION)]
		public void ResetClues()
		{
			m_CurrentClues = 0;
		}
		
		[DebugMenuMethod("Economy", "Clues", eDebugMenuType.LABEL)]
		public int GetClues()
		{
			return m_CurrentClues;
		}
		
		[DebugMenuSpacer("Arrest Cards")]
		
		[DebugMenuMethod("Economy", "Increment Robbers Caught", eDebugMenuType.ACTION)]
		public void IncrementRobbersCaught()
		{
			m_RobbersCaught += 1;
			OnRobbersCaughtChanged(m_RobbersCaught, false);
		}
		
		/// <summary>
		/// Clamped at zero. Spending 8 with 5 held leaves 0, not -3.
		/// </summary>
		public void SpendRobbersCaught(int nAmount)
		{
			m_RobbersCaught = Mathf.Max(m_RobbersCaught - nAmount, 0);
			OnRobbersCaughtChanged(m_RobbersCaught, false);
		}

		[DebugMenuMethod("Economy", "Reset Robbers Caught", eDebugMenuType.ACTION)]
		public void ResetRobbersCaught()
		{
			m_RobbersCaught = 0;
			OnRobbersCaughtChanged(m_RobbersCaught, false);
		}
		
		[DebugMenuMethod("Economy", "Robbers Caught", eDebugMenuType.LABEL)]
		public int GetRobbersCaught()
		{
			return m_RobbersCaught;
		}
		
		/// <summary>
		/// Indexed by rarity into the 4-entry array. -1 means unassigned.
		/// </summary>
		public void SetLootBagCharacter(eLootBagRarity rarity, int nCharacter)
		{
			m_LootBagCharacters[(int) rarity] = nCharacter;
		}

		public int GetLootBagCharacter(eLootBagRarity rarity)
		{
			return m_LootBagCharacters[(int) rarity];
		}

		/// <summary>
		/// Static and shared by all instances. Starting it with an empty delegate lets the methods
		/// above invoke it without a null check.
		/// </summary>
		public static Action<int, bool> OnRobbersCaughtChanged = delegate { };
		
		#endregion
		
		#region Tutorial

		/// <summary>
		/// The first time the loot bag tutorial is set to DONE, the current session counter from
		/// PlayerPrefs is saved. Later DONE calls find a non-zero value and keep the first
		/// snapshot.
		/// </summary>
		public void SetFTUEStage(cFTUEManager.eFTUEType type, cFTUEManager.eFTUEStage stage)
		{
			if (type == cFTUEManager.eFTUEType.LOOT_BAGS && stage == cFTUEManager.eFTUEStage.DONE && m_nSessionsAtLootBagTutorial == 0)
			{
				m_nSessionsAtLootBagTutorial = PlayerPrefs.GetInt("RateMe_SessionsStarted");
			}

			m_FTUEStages[(int) type] = (int) stage;
		}

		/// <summary>
		/// True while the saved snapshot is at least the current counter. For example, snapshot 12
		/// and counter 12 give true, and counter 13 gives false. With no snapshot (0) and a
		/// positive counter, it is false.
		/// </summary>
		public bool IsSameSessionAsLootBagTutorial()
		{
			int nSessionsStarted = PlayerPrefs.GetInt("RateMe_SessionsStarted");
			
			return (m_nSessionsAtLootBagTutorial >= nSessionsStarted);
		}
		
		public cFTUEManager.eFTUEStage GetFTUEStage(cFTUEManager.eFTUEType type)
		{
			return (cFTUEManager.eFTUEStage) m_FTUEStages[(int) type];
		}
		
		public void IncrementFTUEAttempts(cFTUEManager.eFTUEType type)
		{
			int count									= m_FTUEAttempts[(int) type] + 1;
			
			m_FTUEAttempts[(int) type]					= count;
		}
		
		public int GetFTUEAttempts(cFTUEManager.eFTUEType type)
		{
			return m_FTUEAttempts[(int) type];
		}
		
		public void ResetFTUEAttempts(cFTUEManager.eFTUEType type)
		{
			m_FTUEAttempts[(int) type] = 0;
		}
		
		public void SetFindTheRobberVideoWatched(bool bValue)
		{
			m_FindTheRobberVideoWatched = bValue;
		}
		
		public bool GetFindTheRobberVideoWatched()
		{
			return m_FindTheRobberVideoWatched;
		}
		
		public void IncreaseFindTheRobberAttempts()
		{
			m_FindTheRobberAttempts++;
		}
		
		public int GetFindTheRobberAttempts()
		{
			return m_FindTheRobberAttempts;
		}
		
		#endregion
		
		#region Name Provider
		
		/// <summary>
		/// Checks only the first nNameCount names the environment data provides, not the whole
		/// MAX_ROBBER_NAMES row.
		/// </summary>
		public bool AreAnyNamesAvailable(eEnvironment environment, eRobberNameType nameType)
		{
			int nNameCount			= Main.EnvironmentManager.GetEnvironmentData(environment).GetRobberNamesCount(nameType);
			bool bFound				= false;
			
			for (int i = 0; i < nNameCount; i++)
			{
				if (!m_RobberNamesUsed[(int) environment][(int) nameType][i])
				{
					bFound = true;
					break;
				}
			}
			
			return bFound;
		}
		
		/// <summary>
		/// Clears the full MAX_ROBBER_NAMES row, including entries past the environment's own name
		/// count.
		/// </summary>
		public void ResetNames(eEnvironment environment, eRobberNameType nameType)
		{
			for (int i = 0; i < cGlobalData.MAX_ROBBER_NAMES; i++)
			{
				m_RobberNamesUsed[(int) environment][(int) nameType][i] = false;
			}
		}
		
		public bool HasUsedNameBefore(eEnvironment environment, eRobberNameType nameType, int index)
		{
			return m_RobberNamesUsed[(int) environment][(int) nameType][index];
		}
		
		/// <summary>
		/// Marks the name as used. If that leaves no unused name among the counted ones, the row is
		/// cleared so names cycle again. With 3 names and two already used, using the third resets
		/// all three to unused.
		/// </summary>
		public void UsedName(eEnvironment environment, eRobberNameType nameType, int index)
		{
			m_RobberNamesUsed[(int) environment][(int) nameType][index] = true;
			
			bool bFound = AreAnyNamesAvailable(environment, nameType);
			
			if (!bFound)
			{
				ResetNames(environment, nameType);
			}
		}
		
		public int GetAchievementsSeen()
		{
			return m_AchievementsSeen;
		}

		/// <summary>
		/// Snapshots the completed achievement count so it can be compared against later totals.
		/// </summary>
		public void SetAcheivementsSeen()
		{
			m_AchievementsSeen = Main.SaveDataComponentAchievements.GetCompletedCount();
		}
		
		/// <summary>
		/// The colour arrays are indexed [environment][crime lord index], with -1 as unset.
		/// </summary>
		public void SetCrimeLordSkinColour(eEnvironment environment, int nIndex, int nColour)
		{
			m_CrimeLordSkinColours[(int) environment][nIndex] = nColour;
		}
		
		public int GetCrimeLordSkinColour(eEnvironment environment, int nIndex)
		{
			return m_CrimeLordSkinColours[(int) environment][nIndex];
		}
		
		public void SetCrimeLordHairColour(eEnvironment environment, int nIndex, int nColour)
		{
			m_CrimeLordHairColours[(int) environment][nIndex] = nColour;
		}
		
		public int GetCrimeLordHairColour(eEnvironment environment, int nIndex)
		{
			return m_CrimeLordHairColours[(int) environment][nIndex];
		}
		#endregion
	}

	#endregion

	#region UNITY Methods

	/// <summary>
	/// Registers this instance in Main before other code reads it, and starts with default data.
	/// ObjectToSaveData replaces that data when a loaded object is supplied. Also subscribes to
	/// store purchases.
	/// </summary>
	private void Awake()
	{
		Main.SaveDataComponentPlayer								= this;
		m_SaveData													= new cSaveDataPlayer();

		Soomla.Store.StoreEvents.OnMarketPurchase 					+= onMarketPurchase;
	}
	
	private void Start()
	{
	}
	
	#endregion
	
	#region Pure Virtual Methods
	
	/// <summary>
	/// Resets the current record in place rather than creating a new one.
	/// </summary>
	private void ResetData()
	{
		GetSaveData().ResetToDefault();
	}
	
	/// <summary>
	/// The cast expects m_SaveData to hold a cSaveDataPlayer. ObjectToSaveData's cast enforces the
	/// same thing for incoming objects.
	/// </summary>
	public cSaveDataPlayer GetSaveData()
	{
		return (cSaveDataPlayer) m_SaveData;
	}

	protected override void BeforeSave()
	{
	}
	
	/// <summary>
	/// FixSaveData runs first so the code below, and any later reader, sees arrays of the expected
	/// shapes. FirstBootTime is written only when the key is absent, so it keeps the first value.
	/// </summary>
	protected override void AfterLoad()
	{
		GetSaveData().FixSaveData();

		if (!PlayerPrefs.HasKey("FirstBootTime"))
		{
			PlayerPrefs.SetString("FirstBootTime", System.DateTime.Now.ToString());
		}

		//Used for when offer wall has closed but gem balence wasn't in time for our last
		//save game call (we want to reward the player with gems regardless)
		int nRewardAmount = 0;
		int nPayoutMax = 0;
		// Only a positive reward amount is credited. nPayoutMax is read but not used here.
		Main.AdFrameworkManager.GetLastReward("offerwall_gems", out nRewardAmount, out nPayoutMax);

		if (nRewardAmount > 0)
		{
			GetSaveData().AddOfferWallGems(nRewardAmount);

			//Save it again
			Main.SaveDataManager.SaveGame(Main.SaveDataComponentPlayer);
		}
	}
	
	protected override void BeforeDelete()
	{
		ResetData();
	}
	
	public override void ObjectToSaveData(object obj)
	{
		m_SaveData = (cSaveDataPlayer) obj;
	}

	public override void Init()
	{
	}
	
	/// <summary>
	/// The flag check makes the rest run on the first purchase only. SetPlayerSetting saves
	/// immediately. The ad framework is told about the payment only when both managers exist and
	/// the economy data does not require a separate no-ads purchase.
	/// </summary>
	public void onMarketPurchase(Soomla.Store.PurchasableVirtualItem pvi, string purchaseToken, Dictionary<string, string> dict)
	{
		if (!GetSaveData().GetPlayerSetting(ePlayerSettings.PLAYER_SETTINGS_HAS_SPENT_REAL_MONEY))
		{
			GetSaveData().SetPlayerSetting(ePlayerSettings.PLAYER_SETTINGS_HAS_SPENT_REAL_MONEY, true);

			if (Main.GameManager != null && Main.AdFrameworkManager != null && !Main.GameManager.m_EconomyData.m_bAdRemovalRequiresNoAdsPurchase)
			{
				Main.AdFrameworkManager.SetPaymentMade();
			}
		}
	}

	#endregion
}
