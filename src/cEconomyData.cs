/*
 * Holds the reward tuning as an editor-created asset and turns it into random picks: each picker
 * clears the shared cRandomWeightedValue, adds one weight per entry in array order, and indexes
 * the same array with the returned slot. Loot bag rolls happen in two stages: first currency
 * versus item from summed chances, then a specific entry through GetRandomLootBagCurrencyReward or
 * GetRandomLootBagItemReward. Find-the-robber picks add weightings saved on the player to base
 * chances, and ProcessFindTheRobberWeightings updates those weightings after a pick. Loot bag
 * rarity cycles through a saved index that SkipFindTheRobberLootBagRarity advances, and several
 * lookups index arrays by enum value, so array order must follow the enum.
 */
using UnityEngine;
using System.Collections.Generic;
using System;


[Serializable]
[CreateAssetMenu(fileName = "EconomyData", menuName = "Scriptable Objects/Economy Data")]
public class cEconomyData : ScriptableObject, IRemoteAsset
{
	#region VARIABLES


	[Serializable]
	public class cCurrencyRewardData
	{
		public eCurrencyType m_CurrencyType = eCurrencyType.NOT_SET;
		[MinMaxRange(0, 300, 1)]
		public RangedInt m_RewardAmount;
		public int m_RoundTo;
		/// <summary>
		/// Passed as the entry's weight to cRandomWeightedValue by the pickers below.
		/// </summary>
		[Range(0, 100)]
		public float m_Chance;
	};

	[Serializable]
	public class cItemRewardData
	{
		public eCharacterRarity m_CharacterRarity = eCharacterRarity.NOT_SET;
		[Range(0, 100)]
		public float m_Chance;
	};

	[Serializable]
	public class cChainRewardData
	{
		public eCurrencyType m_RewardChainCurrencyType = eCurrencyType.NOT_SET;
		public cRewardManager.eRewardType m_RewardChainRewardType;
		[MinMaxRange(0, 100, 1)]
		public RangedInt m_NumRewardsToDropInChain;
		[MinMaxRange(0, 200, 1)]
		public RangedInt m_RewardAmountPerDrop;
		[Range(0, 100)]
		public float m_Chance;
	};

	[Serializable]
	public class cLootBagRewardData
	{
		[HideInInspector]
		public eLootBagRarity m_Rarity = eLootBagRarity.NOT_SET;		
		public cCurrencyRewardData[] m_CurrencyRewards;
		public cItemRewardData[] m_ItemRewards;
		[Range(0, 100)]
		public int m_AdditionalClueChance;
		public float m_TimeToOpen;
	}

	[Serializable]
	public class cFindTheRobberRewardData
	{
		[HideInInspector]
		public eFindTheRobberRewardType m_Type = eFindTheRobberRewardType.NOT_SET;
		public float m_BaseChance;
		public float m_AddChance;
	}

	[Serializable]
	public class cLootItemData
	{
		[HideInInspector]
		public eCharacterRarity m_CharacterRarity = eCharacterRarity.NOT_SET;
		public int m_BuyCost;
	}

	[Header("Robber")]
	public cChainRewardData[] m_ChainRewardData;
	[MinMaxRange(0, 100, 0.1f)]
	public RangedFloat m_DistanceUntilRewardChain;
	public cChainRewardData m_IntroChainRewardData;
	public float m_IntroDistanceUntilRewardChain;
	public float m_DistancePerChainDrop;
	public float m_ChainRewardKillTime;

	[Header("Loot Bags")]
	public cLootBagRewardData[] m_LootBagRewardData;
	public eCurrencyType m_DuplicateCurrencyType = eCurrencyType.NOT_SET;
	public int m_DuplicateCurrencyAmount;
	[Range(0,100)]
	public float m_PriorityChance;

	[Header("Find The Robber")]
	public cFindTheRobberRewardData[] m_FindTheRobberBaseRewardData;
	public eLootBagReward m_FindTheRobberForceReward = eLootBagReward.NONE;
	[HideInInspector]
	public List<eLootBagRarity> m_FindTheRobberLootBagData;
	public cCurrencyRewardData[] m_FindTheRobberLargeRewardData;	
	public cCurrencyRewardData[] m_FindTheRobberSmallRewardData;
	public float m_FindTheRobberDifficultyRewardModifier;
	[Range(0,100)]
	public float m_FindTheRobberAllowDuplicateChance;
	/// <summary>
	/// A value of 0 or less switches off the guaranteed robber in PickRandomFindTheRobberReward.
	/// </summary>
	public int m_MaxFailedFindTheRobbers;
	public bool m_FindTheRobberCanGiveClue;

	[Header("Arrest Cards")]
	public int[] m_CaughtRobbersForLootBag;
	public eLootBagRarity m_ArrestCardLootBagRarity = eLootBagRarity.FREE;
	public eLootBagReward m_ArrestCardForceReward = eLootBagReward.NONE;
	[Range(0,100)]
	public float m_ArrestCardAllowDuplicateChance;
	public bool m_ArrestCardCanGiveClue;

	[Header("Blind Bags")]
	public int m_CommonBlindBagCost;
	public int m_RareBlindBagCost;
	public int m_EpicBlindBagCost;
	public eLootBagReward m_BlindBagForceReward = eLootBagReward.NONE;
	[Range(0,100)]
	public float m_BlindBagAllowDuplicateChance;
	public bool m_BlindBagCanGiveClue;

	[Header("Loot Items")]
	public cLootItemData[] m_LootItemData;
	public eLootItemBuyType m_LootItemBuyType;

	[Header("Identity Parade")]
	public int m_CluesNeededForIdentityParade;
	public float m_FTUESecondsToIdentifyCrimeLord;
	public float m_SecondsToIdentifyCrimeLord;

	[Header("Clues")]
	public bool m_CluesIgnoreEnvironment;

	[Header("Ads")]
	public bool m_bAdRemovalRequiresNoAdsPurchase = true;

	[Header("Achievement Reward")]
	public int m_CoinsPerAchievement = 10;
	#endregion

	#region PROPERTIES
	#endregion

	#region FUNCTIONS
	
	/// <summary>
	/// Resets the shared picker first so weights from an earlier roll cannot leak in; the returned
	/// index lines up with data because weights are added in array order.
	/// </summary>
	private cCurrencyRewardData GetRandomCurrencyReward(ref cCurrencyRewardData[] data)
	{
		// Calculate the weights
		cRandomWeightedValue.Reset();
		for(int i = 0, iLength = data.Length; i < iLength; ++i)
		{
			cRandomWeightedValue.AddWeighting(data[i].m_Chance);
		}

		// Get the random reward
		int index = cRandomWeightedValue.GetRandomItem();
		return data[index];
	}

	/// <summary>
	/// Same scheme as GetRandomCurrencyReward, over item entries and their m_Chance weights.
	/// </summary>
	private cItemRewardData GetRandomItemReward(ref cItemRewardData[] data)
	{
		// Calculate the weights
		cRandomWeightedValue.Reset();
		for(int i = 0, iLength = data.Length; i < iLength; ++i)
		{
			cRandomWeightedValue.AddWeighting(data[i].m_Chance);
		}
		
		// Get the random reward
		int index = cRandomWeightedValue.GetRandomItem();
		return data[index];
	}

	/// <summary>
	/// The int overload of Random.Range returns 0 to 99, so a chance of 25 passes on rolls 0 to 24,
	/// 25 in 100; 0 never passes and 100 or more always does.
	/// </summary>
	private bool ShouldAllowDuplicate(float fChance)
	{
		if(UnityEngine.Random.Range(0, 100) < fChance)
		{
			return true;
		}
		
		return false;
	}

	public cChainRewardData PickRandomChainReward()
	{
		// Calculate the weights
		cRandomWeightedValue.Reset();
		for(int i = 0, iLength = m_ChainRewardData.Length; i < iLength; ++i)
		{
			cRandomWeightedValue.AddWeighting(m_ChainRewardData[i].m_Chance);
		}
		
		// Get the random reward
		int index = cRandomWeightedValue.GetRandomItem();
		return m_ChainRewardData[index];
	}

	public eLootBagReward GetRandomLootBagReward(eLootBagRarity rarity)
	{
		cLootBagRewardData data = m_LootBagRewardData[(int)rarity];

		// Calculate the weightings
		// 1) Currency
		cRandomWeightedValue.Reset();
		// Each category gets one weight equal to the sum of its entries' chances, e.g. currency
		// chances 30 and 20 give 50 against item chances 25 and 25 giving 50.
		int arrayLength = data.m_CurrencyRewards.Length; float fValue = 0;
		for(int i = 0; i < arrayLength; ++i)
		{
			fValue += data.m_CurrencyRewards[i].m_Chance;
		}
		cRandomWeightedValue.AddWeighting(fValue); 

		// 2) Items
		arrayLength = data.m_ItemRewards.Length; fValue = 0;
		for(int i = 0; i < arrayLength; ++i)
		{
			fValue += data.m_ItemRewards[i].m_Chance;
		}
		cRandomWeightedValue.AddWeighting(fValue);

		// Pick the random reward
		int arrayIndex = cRandomWeightedValue.GetRandomItem();
		// Slot 0 is the currency total and slot 1 the item total, so the cast relies on
		// eLootBagReward giving those meanings to 0 and 1.
		return (eLootBagReward)arrayIndex;
	}

	public cCurrencyRewardData GetRandomLootBagCurrencyReward(eLootBagRarity rarity)
	{
		return GetRandomCurrencyReward(ref m_LootBagRewardData[(int)rarity].m_CurrencyRewards);
	}

	public cItemRewardData GetRandomLootBagItemReward(eLootBagRarity rarity)
	{
		return GetRandomItemReward(ref m_LootBagRewardData[(int)rarity].m_ItemRewards);
	}

	public cLootBagRewardData GetLootBagData(eLootBagRarity rarity)
	{
		return m_LootBagRewardData[(int)rarity];
	}

	public bool ShouldAllowDuplicate(eLootBagType type)
	{
		float fChance = 0;
		switch(type)
		{
			case eLootBagType.FIND_THE_ROBBER:
				fChance = m_FindTheRobberAllowDuplicateChance;
			break;
	
			case eLootBagType.ARREST_CARD:
				fChance = m_ArrestCardAllowDuplicateChance;
			break;

			case eLootBagType.BLIND_BAG:
				fChance = m_BlindBagAllowDuplicateChance;
			break;

			// An unlisted type leaves fChance at 0, which the float overload never passes, so
			// duplicates are refused after the error is logged.
			default:
				Debug.LogError("Duplicate chance not defined!");
			break;
		};
		
		return ShouldAllowDuplicate(fChance);
	}

	/// <summary>
	/// Two early exits return ROBBER: a forced initial FTUE loot bag, and a saved failed count that
	/// has reached m_MaxFailedFindTheRobbers.
	/// </summary>
	public eFindTheRobberRewardType PickRandomFindTheRobberReward()
	{
		// Check to see if we are forcing the robber with FTUE
		if(Main.GameManager.m_FTUEData.IsForcedInitialLootBag())
		{
			return eFindTheRobberRewardType.ROBBER;
		}

		// Check the failed count
		if(m_MaxFailedFindTheRobbers > 0 && Main.SaveDataStats.GetStatAsInt(cSaveDataComponent_Stats.eStats.FAILED_FIND_THE_ROBBERS, cSaveDataComponent_Stats.eStatType.SAVE_STAT) >= m_MaxFailedFindTheRobbers)
		{
			return eFindTheRobberRewardType.ROBBER;
		}

		// Calculate the weightings
		cRandomWeightedValue.Reset();
		for(int i = 0, iLength = m_FindTheRobberBaseRewardData.Length; i < iLength; ++i)
		{
			// Calculate the weighting
			float fValue = m_FindTheRobberBaseRewardData[i].m_BaseChance + Main.SaveDataPlayer.GetFindTheRobberWeighting(m_FindTheRobberBaseRewardData[i].m_Type);
			cRandomWeightedValue.AddWeighting(fValue);
		}

		// Get the random index
		int index = cRandomWeightedValue.GetRandomItem();
		return m_FindTheRobberBaseRewardData[index].m_Type;
	}

	/// <summary>
	/// Every type other than the one just given gains its m_AddChance in saved weighting, and the
	/// given type is reset; a type passed over twice has twice m_AddChance added on top of its base
	/// chance at the next pick.
	/// </summary>
	public void ProcessFindTheRobberWeightings(eFindTheRobberRewardType type)
	{
		for(int i = 0, iLength = m_FindTheRobberBaseRewardData.Length; i < iLength; ++i)
		{
			// Are we increasing or resetting the weighting?
			if(m_FindTheRobberBaseRewardData[i].m_Type != type)
			{
				Main.SaveDataPlayer.AddFindTheRobberWeighting(m_FindTheRobberBaseRewardData[i].m_Type, m_FindTheRobberBaseRewardData[i].m_AddChance);
			}
			else
			{
				Main.SaveDataPlayer.ResetFindTheRobberWeighting(m_FindTheRobberBaseRewardData[i].m_Type);
			}
		}
	}

	public cCurrencyRewardData GetRandomFindTheRobberLargeCurrencyReward()
	{
		return GetRandomCurrencyReward(ref m_FindTheRobberLargeRewardData);
	}
	
	public cCurrencyRewardData GetRandomFindTheRobberSmallCurrencyReward()
	{
		return GetRandomCurrencyReward(ref m_FindTheRobberSmallRewardData);
	}

	/// <summary>
	/// An FTUE initial rarity wins whenever one is set; otherwise the saved index picks from
	/// m_FindTheRobberLootBagData, kept in range by the wrap in SkipFindTheRobberLootBagRarity.
	/// </summary>
	public eLootBagRarity GetFindTheRobberLootBagRarity()
	{
		// Are we forcing a find the robber?
		eLootBagRarity rarity = Main.GameManager.m_FTUEData.GetInitialLootBagRarity();
		if(rarity != eLootBagRarity.NOT_SET)
		{
			return rarity;
		}
		
		int iIndex = Main.SaveDataPlayer.GetCurrentFindTheRobberIndex();
		rarity = m_FindTheRobberLootBagData[iIndex];
		
		return rarity;
	}

	public void SkipFindTheRobberLootBagRarity()
	{
		// Are we forcing a find the robber?
		if(Main.GameManager.m_FTUEData.SkipInitialLootBagRarity())
		{
			return;	
		}

		// Increase the index
		int iIndex = Main.SaveDataPlayer.GetCurrentFindTheRobberIndex() + 1;

		// Max level?
		if(iIndex < 0 || iIndex >= m_FindTheRobberLootBagData.Count)
		{
			iIndex = 0;
		}
		
		Main.SaveDataPlayer.SetCurrentFindTheRobberIndex(iIndex);
	}

	/// <summary>
	/// Thresholds 3, 5, 8 with 5 gifts received clamp the index to 2 and return 8.
	/// </summary>
	public int GetCaughtRobbersForLootBag()
	{
		int iIndex = Mathf.Min(Main.SaveDataPlayer.GetFreeGiftsReceived(), m_CaughtRobbersForLootBag.Length - 1);
		return m_CaughtRobbersForLootBag[iIndex];
	}

	/// <summary>
	/// Subtracts thresholds from the current gift onward; with 3, 5, 8 from gift 0, 8 robbers go 8
	/// to 5 to 0 and return true, while 7 go 7 to 4 to -1 and return false. The do-while subtracts
	/// at least once, so 0 robbers fall below zero when the first threshold is positive.
	/// </summary>
	public bool HaveExactRobbersForLootBag(int nRobbers)
	{
		int iIndex = Mathf.Min(Main.SaveDataPlayer.GetFreeGiftsReceived(), m_CaughtRobbersForLootBag.Length - 1);
		do
		{
			// Subtract the robbers
			nRobbers -= m_CaughtRobbersForLootBag[iIndex];

			// Increase the index
			iIndex = Mathf.Min(iIndex + 1, m_CaughtRobbersForLootBag.Length - 1);
		}
		while(nRobbers > 0);		// While we still have remaining robbers to find

		// We need to exactly use all the available robbers to be true
		return (nRobbers == 0);
	}

	/// <summary>
	/// Array order must match eCharacterRarity values.
	/// </summary>
	public cLootItemData GetLootItemData(eCharacterRarity rarity)
	{
		return m_LootItemData[(int)rarity];
	}

	/// <summary>
	/// Only COMMON, RARE and EPIC have a blind bag cost; any other rarity gets 0.
	/// </summary>
	public int GetBlindBagCost(eLootBagRarity type)
	{
		switch(type)
		{
			case eLootBagRarity.COMMON:
				return m_CommonBlindBagCost;

			case eLootBagRarity.RARE:
				return m_RareBlindBagCost;

			case eLootBagRarity.EPIC:
				return m_EpicBlindBagCost;
		};

		return 0;
	}

	public int GetAchievementRewardValue()
	{
		return m_CoinsPerAchievement;
	}

	#endregion
}
