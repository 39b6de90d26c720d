/*
 * Holds a fixed set of loot bag slots, each with an environment, a rarity and a countdown timer,
 * and a slot counts as empty while its rarity is NOT_SET. Awake loads every slot from the player
 * save data and registers the manager with the time manager for resume, update and save callbacks,
 * so timers keep counting down while playing and after a resume, and are written back on save.
 * Bags are placed in the first empty slot, become openable once their timer reaches zero, can be
 * shortened by watched videos, and are cleared when opened. ScheduleNotifications turns the bags
 * still counting down into local notifications.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using I2.Loc;

public class cLootBagManager : MonoBehaviour, IResumeComponent, IUpdateComponent, ISaveComponent
{
	/// <summary>
	/// Also serves as its own comparer, sorting bags by ascending timer; ScheduleNotifications
	/// creates a blank instance only to pass to List.Sort.
	/// </summary>
	public class cLootBag : IComparer<cLootBag>
	{
		public float m_Timer;
		public eEnvironment m_Environment = eEnvironment.NOT_SET;
		public eLootBagRarity m_Rarity = eLootBagRarity.NOT_SET;

		public int Compare(cLootBag a, cLootBag other)
		{
			if (a.m_Timer == other.m_Timer)
				return 0;

			return a.m_Timer < other.m_Timer ? -1 : 1;
		}
	};

	private cLootBag[] m_LootBags = new cLootBag[cGlobalData.NUM_LOOT_BAGS];

	public ElneRex.cUserNotificationManager.cLocalNotification.cLocalNotificationContents [] m_LootBagNotifications;

	public int m_fMinTimeDiff = 900;

	cShuffleBag<int> m_NotificationsBag = new cShuffleBag<int>();

	private void Awake()
	{
		for(int i = 0, count = m_LootBags.Length; i < count; ++i)
		{
			m_LootBags[i] = new cLootBag();
			m_LootBags[i].m_Environment = Main.SaveDataPlayer.GetLootBagEnvironmentForSlot(i);
			m_LootBags[i].m_Rarity = Main.SaveDataPlayer.GetLootBagRarityForSlot(i);
			m_LootBags[i].m_Timer = Main.SaveDataPlayer.GetLootBagTimerForSlot(i);
		}
		Main.LootBagManager = this;

		Main.TimeManager.RegisterResumeComponent(this);
		Main.TimeManager.RegisterUpdateComponent(this);
		Main.TimeManager.RegisterSaveComponent(this);
	}

	public void ResumeGame(float fDeltaTime)
	{
		// The elapsed time passed on resume goes through the same countdown as a normal update, so
		// a large gap can finish several bags at once.
		UpdateGame(fDeltaTime);
	}

	public void UpdateGame(float fDeltaTime)
	{
		for(int i = 0, count = m_LootBags.Length; i < count; ++i)
		{
			if(m_LootBags[i].m_Rarity != eLootBagRarity.NOT_SET)
			{
				// Timers are clamped at zero, so a finished bag stays at exactly 0 and openable
				// checks can use <= 0.
				if(m_LootBags[i].m_Timer > 0.0f)
				{
					m_LootBags[i].m_Timer -= fDeltaTime;

					if(m_LootBags[i].m_Timer <= 0.0f)
					{
						m_LootBags[i].m_Timer = 0.0f;
					}
				}
			}
		}
	}

	public void SaveGame()
	{
		for(int i = 0, count = m_LootBags.Length; i < count; ++i)
		{
			Main.SaveDataPlayer.SetLootBagEnvironmentForSlot(i, m_LootBags[i].m_Environment);
			Main.SaveDataPlayer.SetLootBagRarityForSlot(i, m_LootBags[i].m_Rarity);
			Main.SaveDataPlayer.SetLootBagTimerForSlot(i, m_LootBags[i].m_Timer);
		}
	}

	/// <summary>
	/// Returns the slot index used, or -1 when every slot is full. A negative custom timer from the
	/// FTUE data means none is set, so the rarity's time to open from the economy data is used
	/// instead.
	/// </summary>
	public int AttemptToGiveLootBag(eEnvironment environment, eLootBagRarity rarity)
	{
		int availableSlot = -1;

		for(int i = 0, count = m_LootBags.Length; i < count; ++i)
		{
			if(m_LootBags[i].m_Rarity == eLootBagRarity.NOT_SET)
			{
				availableSlot = i;
				break;
			}
		}

		if(availableSlot == -1)
		{
			Main.AnalyticsManager.LogGetLootBag(false, eLootBagRarity.NOT_SET);
			return -1;
		}

		//If the current custom tier doesn't have a custom time, we will use the default one
		float time = Main.GameManager.m_FTUEData.GetCustomTimer();

		if(time < 0.0f)
		{
			cEconomyData.cLootBagRewardData lootBagRewardData = Main.GameManager.m_EconomyData.GetLootBagData(rarity);

			m_LootBags[availableSlot].m_Timer = lootBagRewardData.m_TimeToOpen;
		}
		else
		{
			m_LootBags[availableSlot].m_Timer = time;
		}

		m_LootBags[availableSlot].m_Environment = environment;
		m_LootBags[availableSlot].m_Rarity = rarity;

		Main.AnalyticsManager.LogGetLootBag(true, m_LootBags[availableSlot].m_Rarity);

		return availableSlot;
	}

	public bool HasLootBagToOpen()
	{
		for(int i = 0, count = m_LootBags.Length; i < count; ++i)
		{
			if(m_LootBags[i].m_Rarity != eLootBagRarity.NOT_SET && m_LootBags[i].m_Timer <= 0.0f)
			{
				return true;
			}
		}

		return false;
	}

	public int GetLootBagToOpenCount()
	{
		int total = 0;
		for(int i = 0, count = m_LootBags.Length; i < count; ++i)
		{
			if(m_LootBags[i].m_Rarity != eLootBagRarity.NOT_SET && m_LootBags[i].m_Timer <= 0.0f)
			{
				total++;
			}
		}

		return total;
	}

	/// <summary>
	/// Counts bags still counting down whose remaining time is no more than the ad reward value,
	/// while GetLootBagReducableCount counts those above it, so together they cover every running
	/// bag.
	/// </summary>
	public int GetLootBagSkippableCount()
	{
		float timeToReduce = Main.AdFrameworkInterface.GetRewardValueForLocation("LootBagTimerReduce");

		int total = 0;
		for(int i = 0, count = m_LootBags.Length; i < count; ++i)
		{
			if(m_LootBags[i].m_Rarity != eLootBagRarity.NOT_SET && m_LootBags[i].m_Timer > 0.0f && m_LootBags[i].m_Timer <= timeToReduce)
			{
				total++;
			}
		}

		return total;
	}

	public int GetLootBagReducableCount()
	{
		float timeToReduce = Main.AdFrameworkInterface.GetRewardValueForLocation("LootBagTimerReduce");

		int total = 0;
		for(int i = 0, count = m_LootBags.Length; i < count; ++i)
		{
			if(m_LootBags[i].m_Rarity != eLootBagRarity.NOT_SET && m_LootBags[i].m_Timer > 0.0f && m_LootBags[i].m_Timer > timeToReduce)
			{
				total++;
			}
		}

		return total;
	}

	public bool IsAvailableSlot()
	{
		for(int i = 0, count = m_LootBags.Length; i < count; ++i)
		{
			if(m_LootBags[i].m_Rarity == eLootBagRarity.NOT_SET)
			{
				return true;
			}
		}

		return false;
	}

	/// <summary>
	/// Clears every slot whether or not its timer has finished, logging each through LootBagOpened.
	/// </summary>
	public void OpenAllLootBags()
	{
		for(int i = 0, count = m_LootBags.Length; i < count; ++i)
		{
			LootBagOpened(i);
		}
	}

	public void LootBagOpened(int nSlot)
	{
		Main.AnalyticsManager.LogOpenLootBag(m_LootBags[nSlot].m_Rarity);

		m_LootBags[nSlot].m_Environment = eEnvironment.NOT_SET;
		m_LootBags[nSlot].m_Rarity = eLootBagRarity.NOT_SET;
		m_LootBags[nSlot].m_Timer = 0.0f;
	}

	/// <summary>
	/// Returns the slot's own object, so changes made by the caller change the manager's state.
	/// </summary>
	public	cLootBagManager.cLootBag GetLootBag(int nSlot)
	{
		return m_LootBags[nSlot];	
	}

	/// <summary>
	/// Takes off the reward value when it is at least 1800, otherwise 1800, never going below zero:
	/// a timer of 2500 with a reward of 600 drops by 1800 to 700.
	/// </summary>
	public	void	VideoWatched(int nSlot)
	{
		float timeToReduce = Main.AdFrameworkInterface.GetRewardValueForLocation("LootBagTimerReduce");
		
		if(timeToReduce >= 1800.0f)
		{
			m_LootBags[nSlot].m_Timer = Mathf.Max(m_LootBags[nSlot].m_Timer - timeToReduce, 0.0f);
		}
		else
		{
			m_LootBags[nSlot].m_Timer = Mathf.Max(m_LootBags[nSlot].m_Timer - 1800.0f, 0.0f);
		}
	}

	public void ScheduleNotifications()
	{
		m_NotificationsBag.Clear();

		List<cLootBag> validLootBags = new List<cLootBag>();

		for(int i = 0; i < m_LootBags.Length; ++i)
		{
			if(m_LootBags[i].m_Rarity != eLootBagRarity.NOT_SET && m_LootBags[i].m_Timer > 0.0f)
			{
				validLootBags.Add(m_LootBags[i]);
			}
		}
		cLootBag lootBagSorter = new cLootBag();

		validLootBags.Sort (lootBagSorter);

		// Walking backwards compares each bag with the one just before it in the sorted list:
		// timers 1000, 1500 and 3000 with a gap of 900 keep 3000 (1500 apart) and drop 1500 (500
		// apart), leaving 1000 and 3000.
		for(int total = validLootBags.Count-1; total > 0; total--)
		{				
			if(validLootBags[total].m_Timer - validLootBags[total-1].m_Timer < m_fMinTimeDiff)
				validLootBags.RemoveAt(total);
		}

		// The bag holds one index per kept bag, so m_LootBagNotifications needs at least that many
		// entries.
		for(int i = 0; i < validLootBags.Count; ++i)
		{
			m_NotificationsBag.Add(i);
		}

		for(int i = 0; i < validLootBags.Count; i++)
		{
			int notificationIndex = m_NotificationsBag.GetNext();
			
			ElneRex.cUserNotificationManager.cLocalNotification.cLocalNotificationContents lootBagNotification = m_LootBagNotifications[notificationIndex];
			string notificationMessage = ScriptLocalization.Get(lootBagNotification.m_NotificationBody);
			string notificationTitle = ScriptLocalization.Get(lootBagNotification.m_NotificationTitle);
			int timeToShow = (int)validLootBags[i].m_Timer;
			string rarityStr = ScriptLocalization.Get (cGlobalData.m_LootBagRarityStrings[(int)validLootBags[i].m_Rarity]);
			// The localized rarity name replaces the [rarity] placeholder in the body text.
			notificationMessage = notificationMessage.Replace ("[rarity]", rarityStr);

			Main.UserNotificationManager.ScheduleNotification(notificationTitle, notificationMessage, timeToShow, false, null);
		}
	}
}
