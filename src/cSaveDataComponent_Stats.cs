/*
 * Keeps game statistics in three parallel float arrays indexed by eStats: per-run temp values, the
 * temp values kept from before the last reset, and accumulated save values. Gameplay writes temp
 * stats; a commit truncates each temp value, adds it to the save values, clears the temp values
 * and asks cSaveDataManager to save every registered component. CheckAchievements turns robber,
 * score and clue totals into achievement progress on Main.SaveDataComponentAchievements. The
 * MonoBehaviour holds a nested cSaveDataStats as its save data and forwards most calls to it, and
 * the load and delete hooks reset or clear temp state.
 */
using UnityEngine;
using ElneRex.SaveData;
using System;
using System.Diagnostics;
using System.Linq;

/// <summary>
/// cSaveDataManager collects components through GetComponents on its own GameObject, so this
/// component has to sit beside it to be registered and saved.
/// </summary>
[RequireComponent( typeof( cSaveDataManager ) )]
public class cSaveDataComponent_Stats : cSaveDataComponent
{
	/// <summary>
	/// Enum values are used directly as array indices, so new stats belong before STAT_COUNT (14),
	/// and reordering changes which stored slot each stat reads. The arrays have 50 slots.
	/// </summary>
	public enum eStats
	{
		PLAYER_SCORE,
		POINTS_DISTANCE,
		VIDEO_CONTINUE,
		LEVELS_COMPLETED,
		ROBBER_COINS_COLLECTED,
		FIND_THE_ROBBER_COINS_COLLECTED,
		GAMES_PLAYED,
		ROBBERS_FOUND,
		VIDEO_LOOT_DUPLICATE,
		VIDEO_LOOT_COINS_DOUBLED,
		VIDEO_FIND_THE_ROBBER,
		CLUES_FOUND,
		FAILED_FIND_THE_ROBBERS,
		DEATHS_DIED,

		STAT_COUNT,
	}

	/// <summary>
	/// Selects which of the three arrays a getter reads.
	/// </summary>
	public enum eStatType
	{
		TEMP_STAT,
		SAVE_STAT,
		PREVIOUS_TEMP_STAT,
	}

	[Serializable]
	public class cSaveDataStats : cSaveData
	{
		// Constants ------------------------------
		private const int m_NumStats = 50;

		// Savegame data that we're going to save here
		private float[] m_TempStats = new float[m_NumStats];
		/// <summary>
		/// Filled with the temp values just before they are cleared by ResetTempStats(false).
		/// </summary>
		private float[] m_PreviousTempStats = new float[m_NumStats];
		/// <summary>
		/// Only m_SaveStats and the run count carry [SerializeField]; the temp arrays do not.
		/// </summary>
		[SerializeField]
		private float[] m_SaveStats = new float[m_NumStats];
		[SerializeField]
		private int m_nNumberOfCompletedRuns = 0;

		// -----------------------------------------
		public cSaveDataStats()
		{
			ResetToDefault();
		}

		public void ResetToDefault()
		{
			m_nNumberOfCompletedRuns = 0;

			for ( int a = 0; a < m_NumStats; ++a )
			{
				m_SaveStats[ a ] = 0.0f;
				m_TempStats[ a ] = 0.0f;
				m_PreviousTempStats[ a ] = 0.0f;
			}
		}

		public void FixSaveData()
		{

		}

		public int GetNumberOfCompletedRuns()
		{
			return m_nNumberOfCompletedRuns;
		}

		public void SetNumberOfCompletedRuns( int nValue )
		{
			m_nNumberOfCompletedRuns = nValue;
		}

		// -------------------------------------------------
		public void ResetTempStats( bool bResetPreviousTempStats = false )
		{
			// With false, each temp value moves into previous before being zeroed, e.g. a temp
			// ROBBERS_FOUND of 3 becomes previous 3 and temp 0. With true, both are zeroed.
			for ( int a = 0; a < m_NumStats; ++a )
			{
				if ( bResetPreviousTempStats )
				{
					m_PreviousTempStats[ a ] = 0;
				}
				else
				{
					m_PreviousTempStats[ a ] = m_TempStats[ a ];
				}

				m_TempStats[ a ] = 0;
			}
		}

		// -------------------------------------------------
		public void CheckAchievements( bool includeTempStats )
		{
			// Does nothing when no achievements component is registered in Main.
			cSaveDataComponent_Achievements saveDataAchievements = Main.SaveDataComponentAchievements;
			if ( saveDataAchievements != null )
			{
				// Progress is the count divided by the target and is not clamped, e.g. 7 robbers
				// give 7.0, 0.7, 0.14 and 0.07 to the four robber achievements.
				int numRobbersFound = GetStatAsInt( eStats.ROBBERS_FOUND, eStatType.SAVE_STAT );
				if ( includeTempStats )
				{
					numRobbersFound += GetStatAsInt( eStats.ROBBERS_FOUND, eStatType.TEMP_STAT );
				}
				saveDataAchievements.SetAchievementProgress( cSaveDataComponent_Achievements.cAchievements.eAchievements.CATCH_1_ROBBER_ROOKIE, numRobbersFound / 1.0f, false );
				saveDataAchievements.SetAchievementProgress( cSaveDataComponent_Achievements.cAchievements.eAchievements.CATCH_10_ROBBERS_CADET, numRobbersFound / 10.0f, false );
				saveDataAchievements.SetAchievementProgress( cSaveDataComponent_Achievements.cAchievements.eAchievements.CATCH_50_ROBBERS_OFFICER, numRobbersFound / 50.0f, false );
				saveDataAchievements.SetAchievementProgress( cSaveDataComponent_Achievements.cAchievements.eAchievements.CATCH_100_ROBBERS_CHIEF, numRobbersFound / 100.0f, false );

				// A temp PLAYER_SCORE replaces the stored high score only when it is larger.
				int playerHighScore = Main.SaveDataPlayer.GetHighScore();
				if ( includeTempStats )
				{
					playerHighScore = Mathf.Max( playerHighScore, GetStatAsInt( eStats.PLAYER_SCORE, eStatType.TEMP_STAT ) );
				}

				// Only reached thresholds are set to 1.0 and lower ones are never reduced, e.g. a
				// high score of 250 completes the 50, 100 and 200 achievements.
				if ( playerHighScore >= 50 )
					saveDataAchievements.SetAchievementProgress( cSaveDataComponent_Achievements.cAchievements.eAchievements.SCORE_50_POINTS_TRAINEE, 1.0f, false );
				if ( playerHighScore >= 100 )
					saveDataAchievements.SetAchievementProgress( cSaveDataComponent_Achievements.cAchievements.eAchievements.SCORE_100_POINTS_COMPETENT, 1.0f, false );
				if ( playerHighScore >= 200 )
					saveDataAchievements.SetAchievementProgress( cSaveDataComponent_Achievements.cAchievements.eAchievements.SCORE_200_POINTS_TRAINED, 1.0f, false );
				if ( playerHighScore >= 300 )
					saveDataAchievements.SetAchievementProgress( cSaveDataComponent_Achievements.cAchievements.eAchievements.SCORE_300_POINTS_EXPERIENCED, 1.0f, false );
				if ( playerHighScore >= 400 )
					saveDataAchievements.SetAchievementProgress( cSaveDataComponent_Achievements.cAchievements.eAchievements.SCORE_400_POINTS_PROFESSIONAL, 1.0f, false );
				if ( playerHighScore >= 500 )
					saveDataAchievements.SetAchievementProgress( cSaveDataComponent_Achievements.cAchievements.eAchievements.SCORE_500_POINTS_VETERAN, 1.0f, false );

				int totalCluesFound = GetStatAsInt( eStats.CLUES_FOUND, eStatType.SAVE_STAT );
				if ( includeTempStats )
				{
					totalCluesFound += GetStatAsInt( eStats.CLUES_FOUND, eStatType.TEMP_STAT );
				}
				// For example, 2 clues give progress 2 / 3.0, about 0.67.
				saveDataAchievements.SetAchievementProgress( cSaveDataComponent_Achievements.cAchievements.eAchievements.COLLECT_3_CLUES_AGENT, totalCluesFound / 3.0f, false );
				// Runs after every progress value above has been set.
				saveDataAchievements.ResubmitCompletedAchievements();
			}
		}

		public void CommitStatsToSaveDataWithAchievements()
		{
			for ( int a = 0; a < m_NumStats; ++a )
			{
				// The int cast truncates each temp value before adding, so 2.7 adds 2 and -1.5
				// adds -1.
				m_SaveStats[ a ] += ( int )m_TempStats[ a ];
			}

			// Passes false because the temp values have already been folded into the save values;
			// checking with true would count them twice.
			CheckAchievements( false );
			ResetTempStats();
			// Saves every registered component, not only stats, and raises the save data version
			// by one.
			Main.SaveDataManager.SaveGame();
		}

		/// <summary>
		/// Same commit and save as above, without checking achievements.
		/// </summary>
		public void CommitStatsToSaveData()
		{
			for ( int a = 0; a < m_NumStats; ++a )
			{
				m_SaveStats[ a ] += ( int )m_TempStats[ a ];
			}

			ResetTempStats();
			Main.SaveDataManager.SaveGame();
		}

		/// <summary>
		/// Truncates toward zero, e.g. 3.9 returns 3.
		/// </summary>
		public int GetStatAsInt( eStats stat, eStatType statType = eStatType.SAVE_STAT )
		{
			switch ( statType )
			{
				case ( eStatType.TEMP_STAT ):
				{
					return ( int )m_TempStats[ ( int )stat ];
				}
				case ( eStatType.SAVE_STAT ):
				{
					return ( int )m_SaveStats[ ( int )stat ];
				}
				case ( eStatType.PREVIOUS_TEMP_STAT ):
				{
					return ( int )m_PreviousTempStats[ ( int )stat ];
				}
				default:
				{
					// Only reached for a statType outside the three defined values; it logs and
					// returns 0.
					UnityEngine.Debug.LogError( "Trying to access an undefined stat: " + ( int )stat );
				}
				break;
			}
			return 0;
		}

		public float GetStatAsFloat( eStats stat, eStatType statType )
		{
			switch ( statType )
			{
				case ( eStatType.TEMP_STAT ):
				{
					return m_TempStats[ ( int )stat ];
				}
				case ( eStatType.SAVE_STAT ):
				{
					return m_SaveStats[ ( int )stat ];
				}
				case ( eStatType.PREVIOUS_TEMP_STAT ):
				{
					return m_PreviousTempStats[ ( int )stat ];
				}
				default:
				{
					UnityEngine.Debug.LogError( "Trying to access an undefined stat: " + ( int )stat );
				}
				break;
			}
			return 0.0f;
		}


		public void SetTempStat( eStats stat, float value, bool bOverwriteSaveData )
		{
			// Indices from STAT_COUNT upward are refused, so slots 14 to 49 are never written by
			// the setters.
			if ( stat >= eStats.STAT_COUNT )
			{
				UnityEngine.Debug.LogError( "Trying to access an out of bounds stat" );
				return;
			}

			// With bOverwriteSaveData set, the save value takes the same number instead of waiting
			// for a commit.
			m_TempStats[ ( int )stat ] = value;
			if ( bOverwriteSaveData )
			{
				m_SaveStats[ ( int )stat ] = value;
			}
		}

		public void SetTempStat( eStats stat, int value, bool overwriteSaveData = false )
		{
			SetTempStat( stat, ( float )value, overwriteSaveData );
		}

		public void SetSaveStat( eStats stat, float value )
		{
			if ( stat >= eStats.STAT_COUNT )
			{
				UnityEngine.Debug.LogError( "Trying to access an out of bounds stat" );
				return;
			}

			m_SaveStats[ ( int )stat ] = value;
		}

		public void SetSaveStat( eStats stat, int value )
		{
			SetSaveStat( stat, ( float )value );
		}

		public void IncreaseTempStat( eStats stat, float increaseValue )
		{
			if ( stat >= eStats.STAT_COUNT )
			{
				UnityEngine.Debug.LogError( "Trying to access an out of bounds stat" );
				return;
			}

			m_TempStats[ ( int )stat ] += increaseValue;
		}

		public void IncreaseTempStat( eStats stat, int increaseValue )
		{
			IncreaseTempStat( stat, ( float )increaseValue );
		}

		public void IncreaseSaveStat( eStats stat, float increaseValue )
		{
			if ( stat >= eStats.STAT_COUNT )
			{
				UnityEngine.Debug.LogError( "Trying to access an out of bounds stat" );
				return;
			}

			// Adds straight to the saved total, bypassing the temp stats and the int truncation
			// that commits apply.
			m_SaveStats[ ( int )stat ] += increaseValue;
		}

		public void IncreaseSaveStat( eStats stat, int increaseValue = 1 )
		{
			IncreaseSaveStat( stat, ( float )increaseValue );
		}
	}

	private void Awake()
	{
		// Makes this instance reachable through Main.SaveDataComponentStats.
		Main.SaveDataComponentStats = this; // let's others find this easily
		// Creates zeroed data so the getters work before any load; ObjectToSaveData later swaps in
		// the loaded instance.
		m_SaveData = new cSaveDataStats();
	}

	/// <summary>
	/// The cast assumes m_SaveData holds a cSaveDataStats, which Awake and ObjectToSaveData set up.
	/// </summary>
	public cSaveDataStats GetSaveData()
	{
		return ( cSaveDataStats )m_SaveData;
	}

	protected override void BeforeSave()
	{

	}

	protected override void BeforeDelete()
	{
		// Zeroes the run count and all three arrays.
		GetSaveData().ResetToDefault();
	}

	protected override void AfterLoad()
	{
		GetSaveData().FixSaveData();

        // True zeroes both the temp and previous values, so no per-run numbers survive a load.
        GetSaveData().ResetTempStats( true );
    }

	protected override void AfterDelete()
	{
		// Only checks that the manager exists before calling ResetAllData on the local player from
		// GetMe().
		if ( Main.SocialPlayerManager != null )
		{
			Main.SocialPlayerManager.GetMe().ResetAllData();
		}
	}

	public override void ObjectToSaveData( System.Object obj )
	{
		// Throws InvalidCastException if obj is not a cSaveDataStats.
		m_SaveData = ( cSaveDataStats )obj;
	}

	public void ResetTempStats()
	{
		// Passes false, so the current temp values move into the previous slots.
		GetSaveData().ResetTempStats( false );
	}

	public void CommitStatsToSaveDataWithAchievements()
	{
		GetSaveData().CommitStatsToSaveDataWithAchievements();
	}

	public void CheckAchievements( bool includeTempStats )
	{
		GetSaveData().CheckAchievements( includeTempStats );
	}

	public void CommitStatsToSaveData()
	{
		GetSaveData().CommitStatsToSaveData();
	}

	public void SetTempStat( eStats stat, int value, bool overWriteSaveData = false )
	{
		SetTempStat( stat, ( float )value, overWriteSaveData );
	}

	public void SetTempStat( eStats stat, float value, bool overWriteSaveData = false )
	{
		GetSaveData().SetTempStat( stat, value, overWriteSaveData );
	}

	public void IncreaseTempStat( eStats stat, int increaseValue )
	{
		IncreaseTempStat( stat, ( float )increaseValue );
	}

	public void IncreaseTempStat( eStats stat, float increaseValue )
	{
		GetSaveData().IncreaseTempStat( stat, increaseValue );
	}

	/// <summary>
	/// Unlike the nested method, statType has no default here.
	/// </summary>
	public int GetStatAsInt( eStats stat, eStatType statType )
	{
		return GetSaveData().GetStatAsInt( stat, statType );
	}

	public float GetStatAsFloat( eStats stat, eStatType statType )
	{
		return GetSaveData().GetStatAsFloat( stat, statType );
	}

	public int GetNumberOfCompletedRuns()
	{
		return GetSaveData().GetNumberOfCompletedRuns();
	}
}
