using UnityEngine;
using System.Collections.Generic;
using System;


[System.Serializable]
[CreateAssetMenu(fileName = "FTUEData", menuName = "Scriptable Objects/FTUE Data")]
public class cFTUEData : ScriptableObject, IRemoteAsset
{
	#region VARIABLES


	[Serializable]
	public class cInitialLootBagData
	{
		[HideInInspector]
		public eLootBagRarity m_Rarity = eLootBagRarity.NOT_SET;
		public int m_Number;
	}

	[Serializable]
	public class cFTUEStage
	{
		[HideInInspector]
		public HashSet<cFTUEStageData> m_CachedStages = new HashSet<cFTUEStageData>();
		[HideInInspector]
		public cFTUEManager.eFTUEType m_Type = cFTUEManager.eFTUEType.INVALID;
		public cFTUEStageData[] m_ConditionalStages;
		public cFTUEStageData[] m_Stages;
		/// <summary>
		/// Number of attempts before this tutorial repeats.
		/// </summary>
		public int m_RepeatEveryAttempts;
	};


	[Header("Initial Loot Bags")]
	public cInitialLootBagData[] m_InitialLootBagData;
	public eLootBagRarity[] m_ForcedInitialLootBags;
	public float[] m_CustomTimers;
	public int m_NumForceClues;

	[Header("FTUE Stages")]
	public cFTUEStage[] m_FTUEStages;

	/// <summary>
	/// Holds the rarities still allowed for random initial bags; rebuilt on every skip.
	/// </summary>
	private cShuffleBag<eLootBagRarity> m_LootBagRarityBag = new cShuffleBag<eLootBagRarity>();
	/// <summary>
	/// Remembered pick for the current random initial bag, so repeated reads give the same rarity
	/// until the next skip.
	/// </summary>
	private eLootBagRarity m_FTUELootBagRarity = eLootBagRarity.NOT_SET;

	#endregion

	#region FUNCTIONS


	/// <summary>
	/// Must run before IsValidConditionalStage, which only looks at the cached set.
	/// </summary>
	public void Init()
	{
		// Build the set of conditional stages
		for(int i = 0, iLength = m_FTUEStages.Length; i < iLength; ++i)
		{
			cFTUEStage data = m_FTUEStages[i];
			for(int j = 0, jLength = data.m_ConditionalStages.Length; j < jLength; ++j)
			{
				data.m_CachedStages.Add(data.m_ConditionalStages[j]);
			}
		}
	}

	/// <summary>
	/// m_ForcedInitialLootBags needs at least one slot per initial bag (sum of m_Number), or the
	/// index read throws.
	/// </summary>
	public eLootBagRarity GetInitialLootBagRarity()
	{
		int iReceived = Main.SaveDataPlayer.GetLootBagsReceived();
		int iInitialCount = GetTotalInitialLootBags();
		if(iReceived < iInitialCount)
		{
			// Forced rarity or random?
			if(m_ForcedInitialLootBags[iReceived] != eLootBagRarity.NOT_SET)
			{
				return m_ForcedInitialLootBags[iReceived];
			}

			// We need to special pick?
			if(m_FTUELootBagRarity == eLootBagRarity.NOT_SET)
			{
				// First read with nothing picked yet makes the pick on demand.
				SkipInitialLootBagRarity();
			}
			
			// Just return the stored previously picked ftue rarity
			return m_FTUELootBagRarity;
		}

		return eLootBagRarity.NOT_SET;
	}

	/// <summary>
	/// Returns true while initial bags remain, even when the slot is forced and nothing is
	/// rerolled.
	/// </summary>
	public bool SkipInitialLootBagRarity()
	{
		int iReceived = Main.SaveDataPlayer.GetLootBagsReceived();
		int iInitialCount = GetTotalInitialLootBags();
		if(iReceived < iInitialCount)
		{
			// Forced rarity or random?
			if(m_ForcedInitialLootBags[iReceived] == eLootBagRarity.NOT_SET)
			{
				// Clear the bag
				m_LootBagRarityBag.Clear();

				// Add all the intial data to the bag
				for(int i = 0, iLength = m_InitialLootBagData.Length; i < iLength; ++i)
				{
					// Store the list of rarities we've received 
					cInitialLootBagData data = m_InitialLootBagData[i];
					
					// Get the number of bags remaining for the reward rarity
					if(GetRandomInitialLootBagsRemaining(data) < data.m_Number)
					{
						// Allow the reward loot bag rarity
						m_LootBagRarityBag.Add(data.m_Rarity);
					}
				}
				
				// Did we find one? If not, just give them a common one
				if(m_LootBagRarityBag.GetNumberOfElements() == 0)
				{
					// Every quota is full, so COMMON is the fallback.
					m_FTUELootBagRarity = eLootBagRarity.COMMON;
					return true;
				}
				
				// Otherwise get the next one in the bag
				m_FTUELootBagRarity = m_LootBagRarityBag.GetNext();
			}

			// We can skip again if we are not forcing it
			return true;
		}

		return false;
	}

	public bool IsForcedInitialLootBag()
	{
		int iReceived = Main.SaveDataPlayer.GetLootBagsReceived();
		int iInitialCount = GetTotalInitialLootBags();
		if(iReceived < iInitialCount && m_ForcedInitialLootBags[iReceived] != eLootBagRarity.NOT_SET)
		{
			return true;
		}

		return false;
	}

	public bool IsInitialLootBag()
	{
		int iReceived = Main.SaveDataPlayer.GetLootBagsReceived();
		int iInitialCount = GetTotalInitialLootBags();
		return (iReceived < iInitialCount);
	}

	/// <summary>
	/// Counts bags of this rarity received so far plus the forced slots still ahead, from the
	/// current bag count onwards.
	/// </summary>
	private int GetRandomInitialLootBagsRemaining(cInitialLootBagData data)
	{
		// Count received loot bags
		int iReceived = Main.SaveDataPlayer.GetLootBagRarityReceived(data.m_Rarity);
		int iForced = 0;

		// Add those still to be forced to the total
		int iStart = Main.SaveDataPlayer.GetLootBagsReceived();
		for(int i = iStart, iLength = m_ForcedInitialLootBags.Length; i < iLength; ++i)
		{
			if(m_ForcedInitialLootBags[i] == data.m_Rarity)
			{
				++iForced;
			}
		}

		return iReceived + iForced;
	}

	public int GetTotalInitialLootBags(eLootBagRarity rarity)
	{
		int iCount = 0;
		for(int i = 0, iLength = m_InitialLootBagData.Length; i < iLength; ++i)
		{
			if(m_InitialLootBagData[i].m_Rarity == rarity)
			{
				iCount += m_InitialLootBagData[i].m_Number;
			}
		}

		return iCount;
	}

	public int GetTotalInitialLootBags()
	{
		int iCount = 0;
		for(int i = 0, iLength = m_InitialLootBagData.Length; i < iLength; ++i)
		{
			iCount += m_InitialLootBagData[i].m_Number;
		}

		return iCount;
	}

	public float GetCustomTimer()
	{
		int iReceived = Main.SaveDataPlayer.GetLootBagsReceived();
		if(iReceived >= 0 && iReceived < m_CustomTimers.Length)
		{
			return m_CustomTimers[iReceived];
		}

		// -1 means no custom timer for this bag.
		return -1;
	}

	public cFTUEStageData GetFTUEStageData(cFTUEManager.eFTUEType type, cFTUEManager.eFTUEStage stage)
	{
		// Both enums are used as indexes, so m_FTUEStages and each m_Stages must match their
		// order.
		return m_FTUEStages[(int)type].m_Stages[(int)stage];
	}

	public cFTUEManager.eFTUEStage GetLastStage(cFTUEManager.eFTUEType type)
	{
		int iLatestStage = m_FTUEStages[(int)type].m_Stages.Length - 1;
		return (cFTUEManager.eFTUEStage)iLatestStage;
	}

	public cFTUEStage GetFTUEStage(cFTUEManager.eFTUEType type)
	{
		return m_FTUEStages[(int)type];
	}

	public bool IsValidConditionalStage(cFTUEManager.eFTUEType type, cFTUEStageData stageData)
	{
		return m_FTUEStages[(int)type].m_CachedStages.Contains(stageData);
	}

	#endregion
}
