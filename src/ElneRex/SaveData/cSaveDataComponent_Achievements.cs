/*
 * Keeps each achievement's progress as a percentage in serializable save data and sends changes to
 * the native social platform. Game code reports progress as a 0 to 1 fraction through
 * SetAchievementProgress, which stores the clamped percentage and flags that slot as changed.
 * SubmitAchievements later sends only the flagged slots in one batch and clears their flags. The
 * Check methods derive progress from counts in the player save data, and
 * ResubmitCompletedAchievements resends every finished achievement. The progress array, the reward
 * array, the enum and the ID table are all indexed by the enum value, so their orders must stay
 * aligned.
 */
using System.Collections.Generic;
using UnityEngine;

using System;
using ElneRex;

using ElneRex.SaveData;

namespace ElneRex.SaveData
{
    /// <summary>
    /// Unity adds a cSaveDataManager to the same GameObject if one is missing when this component
    /// is added.
    /// </summary>
    [RequireComponent(typeof(cSaveDataManager))]
    public class cSaveDataComponent_Achievements : cSaveDataComponent
    {
        /// <summary>
        /// One dirty flag per enum member, holding progress that is stored locally but not yet
        /// submitted; it is not saved, so pending flags are lost when the component is recreated.
        /// </summary>
        private bool[] m_bAchievementChanged = new bool[(int)cSaveDataComponent_Achievements.cAchievements.eAchievements.ACHIEVEMENT_COUNT];

        public cSaveDataComponent_Achievements()
        {
        }

        /// <summary>
        /// Replaces the held save data with the given object, which must be a cSaveDataAchievements
        /// or the cast throws.
        /// </summary>
        public override void ObjectToSaveData(object obj)
        {
            m_SaveData = (cSaveDataAchievements)(obj);
        }

        /// <summary>
        /// Typed view of the shared base field m_SaveData; every other method reads and writes
        /// progress through it.
        /// </summary>
        public cSaveDataAchievements GetSaveData()
        {
            return (cSaveDataAchievements)(m_SaveData);
        }

        /// <summary>
        /// Creates default, zeroed data only when nothing has been assigned yet, so data already
        /// set through ObjectToSaveData is kept.
        /// </summary>
        private void Load()
        {
            if (GetSaveData() == null)
            {
                m_SaveData = new cSaveDataAchievements();
            }
        }

        /// <summary>
        /// Run after loading so that reward data saved at another length is replaced before any
        /// index into it.
        /// </summary>
        protected override void AfterLoad()
        {
            GetSaveData().FixSaveData();
        }

        /// <summary>
        /// Registers this instance globally and clears every pending flag before ensuring save data
        /// exists.
        /// </summary>
        private void Awake()
        {
            Main.SaveDataComponentAchievements = this;

			for( int i = 0; i < m_bAchievementChanged.Length; ++i )
			{
                m_bAchievementChanged[i] = false;
			}

            Load();
        }

        /// <summary>
        /// Takes a fraction where 1.0 means complete. For example, 0.4 is stored as 40 and 3.0 is
        /// clamped to 100. Returns true only when the stored value actually changed.
        /// </summary>
        public bool SetAchievementProgress( cSaveDataComponent_Achievements.cAchievements.eAchievements achievement, float progress = 1.0f, bool forceSubmit = false )
        {
            // multiply by 100.0f to get percentage
            progress *= 100.0f;

            // Clamps to the 0 to 100 range so that counts above the target, or negative input,
            // never store values outside a percentage.
            if(progress > 100.0f)
            {
                progress = 100.0f;
            }

            if( progress < 0.0f )
            {
                progress = 0.0f;
            }

            bool changedBySetting = false;

            // Writing and flagging only on a real change keeps repeated calls with the same value
            // from queuing a resubmission.
            if (GetSaveData().m_AchievementProgressData[(int)achievement] != progress)
            {
                GetSaveData().m_AchievementProgressData[(int)achievement] = progress;
                m_bAchievementChanged[(int)achievement] = true;
                changedBySetting = true;
            }
            

            // Without forceSubmit the change stays flagged until some later call to
            // SubmitAchievements.
            if( forceSubmit )
            {
                SubmitAchievements();
            }

            return changedBySetting;
        }

        /// <summary>
        /// Counts slots at 100 or more across the whole stored array, not just the enum range, so
        /// any set slot beyond the enum also counts.
        /// </summary>
        public int GetCompletedCount()
        {
            int complete = 0;
            int arrayLength = GetSaveData().m_AchievementProgressData.Length;

            // Array may be shortened due to reordering of save data
            // This should only happen if older save data is used.
            for(int i = 0; i < arrayLength; ++i)
            {
                if(GetSaveData().m_AchievementProgressData[i] >= 100.0f)
                {
                    ++complete;
                }
            }
            return complete;
        }

        public bool HasCompletedAllAchievements()
        {            
            // True only when the completed count equals ACHIEVEMENT_COUNT, which is 24, exactly.
            return ((int)cAchievements.eAchievements.ACHIEVEMENT_COUNT == GetCompletedCount());
        }

        /// <summary>
        /// Walks every enum member except SHARE_AN_IMAGE_MUGSHOT and stops at the first one below
        /// 100.
        /// </summary>
        public bool HasCompletedAllNonSocialAchievements()
        {
            cSaveDataComponent_Achievements.cSaveDataAchievements saveData = GetSaveData();
            
            for( int i = 0; i < (int)cAchievements.eAchievements.ACHIEVEMENT_COUNT; ++i )
            {
                if( i == (int)cAchievements.eAchievements.SHARE_AN_IMAGE_MUGSHOT )
                {
                    // Skip social share achievement
                    continue;
                }
                else if( saveData.m_AchievementProgressData[i] < 100.0f )
                {
                    // Achievement not completed
                    return false;
                }
            }

            // All achievments completed
            return true;
        }

        /// <summary>
        /// Batches each flagged achievement as its platform ID mapped to its percentage, and makes
        /// one platform call for the whole batch.
        /// </summary>
        public void SubmitAchievements()
        {
            Dictionary<string, double> submitAchievementData = new Dictionary<string, double>();
            
            cSaveDataComponent_Achievements.cSaveDataAchievements saveData = GetSaveData();

            for ( int i = 0; i < m_bAchievementChanged.Length; ++i )
            {
                if(m_bAchievementChanged[i])
                {
                    submitAchievementData.Add(cAchievements.achievementIDs[i], (double)saveData.m_AchievementProgressData[i]);
                    // Each flag is cleared while the batch is gathered, so a later call sends only
                    // changes made after this one.
                    m_bAchievementChanged[i] = false;
                }
            }

            // Should only try and unlock achievements if there are achievements to unlock!
            if(submitAchievementData.Count > 0)
            {
                ElneRex.ZendeNor.cNativeSocial.Agent.SubmitAchievements(submitAchievementData, true);
            }
        }

        // why? data is out of sync from the social platform when switching between devices
        public void ResubmitCompletedAchievements()
        {
            // Ignores the dirty flags and rebuilds the batch from every slot at 100 or more,
            // leaving the flags untouched.
            Dictionary<string, double> submitAchievementData = new Dictionary<string, double>();

            cSaveDataComponent_Achievements.cSaveDataAchievements saveData = GetSaveData();

            // loop through local data
            for ( int i = 0; i < cAchievements.achievementIDs.Length; ++i )
            {
                // if local data shows we've completed this achievement
                if(saveData.m_AchievementProgressData[i] >= 100.0f)
                {
                    // Loops over the ID table, which has one more entry than the enum; that extra
                    // slot is sent only if its stored value reaches 100.
                    submitAchievementData.Add(cAchievements.achievementIDs[i], (double)saveData.m_AchievementProgressData[i]);
                }
            }
                      
            // Should only try and unlock achievements if there are achievements to unlock!
            if (submitAchievementData.Count > 0)
            {
                ZendeNor.cNativeSocial.Agent.SubmitAchievements( submitAchievementData, true );
            }
        }

        /// <summary>
        /// Progress for each tier is the catch count divided by that tier's target. For example, 3
        /// catches give 100 for the tier of 1, 60 for 5, 30 for 10 and 20 for 15.
        /// </summary>
        public void CheckCrimeLordAcheivements()
        {
            // use the player data class to check how many crime lords have been caught
            int iCrimeLordsCaught = Main.SaveDataPlayer.GetTotalCrimeLordsCaught();

            // these all get submitted together right at the end
            SetAchievementProgress( cAchievements.eAchievements.IDENTIFY_1_CRIME_LORD_DEPUTY, (1.0f * iCrimeLordsCaught) / 1.0f );
            SetAchievementProgress( cAchievements.eAchievements.IDENTIFY_5_CRIME_LORDS_MAJOR, (1.0f * iCrimeLordsCaught) / 5.0f );
            SetAchievementProgress( cAchievements.eAchievements.IDENTIFY_10_CRIME_LORDS_SUPERINTENDENT, (1.0f * iCrimeLordsCaught) / 10.0f );
            // Kept in a variable so the same fraction also decides the follow-up unlock below.
            var sheriffProgress = (1.0f * iCrimeLordsCaught) / 15.0f;
            SetAchievementProgress( cAchievements.eAchievements.IDENTIFY_15_CRIME_LORDS_SHERIFF, sheriffProgress);

            // If have caught all crime lords:
            if( sheriffProgress >= 1.0f )
            {
                // Unlock other achievement for having found all suspects.
                SetAchievementProgress( cAchievements.eAchievements.ACCUSE_INNOCENT_SUSPECT_ACCUSER );
            }

            // Sends every flag set above, plus any still pending from earlier calls, in one batch.
            SubmitAchievements();
        }

        /// <summary>
        /// For example, 2 unlocked environments store 100 for the tier of 1 after clamping, and
        /// about 66.7 for the tier of 3.
        /// </summary>
        public void CheckEnvironmentsAchievements()
        {
            int iEnvironmentsUnlocked = Main.SaveDataPlayer.GetEnvironmentUnlockedCount();

            SetAchievementProgress( cAchievements.eAchievements.UNLOCK_A_NEW_AREA_TRAVELLER, (1.0f * iEnvironmentsUnlocked) / 1.0f );
            SetAchievementProgress( cAchievements.eAchievements.UNLOCK_3_AREAS_GLOBETROTTER, (1.0f * iEnvironmentsUnlocked) / 3.0f );

            SubmitAchievements();
        }

        /// <summary>
        /// Reads the reward flag by enum value; FixSaveData guarantees the array has 128 slots
        /// after loading.
        /// </summary>
        public bool HasCollectedAchievementReward(cAchievements.eAchievements achievementType)
        {
            return GetSaveData().m_CollectedReward[(int)achievementType];
        }

        /// <summary>
        /// Only changes the in-memory save data; nothing here writes it to storage.
        /// </summary>
        public void SetCollectedAchievementState(cAchievements.eAchievements achievementType, bool newCollectedState)
        {
            GetSaveData().m_CollectedReward[(int)achievementType] = newCollectedState;
        }


        /* New Save Data */
        // This data is version controlled - new members must always be added
        // to the end of the class. Do not remove, or edit existing members.
        
        [System.Serializable]
        public class cSaveDataAchievements : cSaveDataComponent.cSaveData
        {
            /// <summary>
            /// Both arrays are sized 128 rather than ACHIEVEMENT_COUNT, leaving spare slots so new
            /// achievements fit without resizing saved arrays.
            /// </summary>
            const int m_nAchievementDataLength = 128;
            [SerializeField] public float[] m_AchievementProgressData = new float[m_nAchievementDataLength];
            [SerializeField] public bool[] m_CollectedReward = new bool[m_nAchievementDataLength];
            
            /// <summary>
            /// Zeroes both arrays explicitly, giving new save data no progress and no collected
            /// rewards.
            /// </summary>
            public cSaveDataAchievements() : base()
            {
                for( int i = 0; i < m_AchievementProgressData.Length; ++i )
                {
                    m_AchievementProgressData[i] = 0.0f;
                    m_CollectedReward[i] = false;
                }
            }

            /// <summary>
            /// Repairs only the reward array; the progress array is used at whatever length was
            /// loaded.
            /// </summary>
            public void FixSaveData()
            {
                // A missing array, or one saved at another length, is replaced with a fresh
                // 128-slot array, which discards any rewards it held.
                if( m_CollectedReward == null || m_CollectedReward.Length != m_nAchievementDataLength )
                {
                    m_CollectedReward = new bool[m_nAchievementDataLength];
                }
            }
        }
        
        public class cAchievements
        {
            /// <summary>
            /// Platform IDs listed in the same order as eAchievements. The final entry has no enum
            /// member, which makes this array one longer than ACHIEVEMENT_COUNT.
            /// </summary>
            static string[] achievementIDs_google = {
                    "CgkInuTIr6cXEAIQAQ", // CATCH_1_ROBBER_ROOKIE
                    "CgkInuTIr6cXEAIQAg", // CATCH_10_ROBBERS_CADET
                    "CgkInuTIr6cXEAIQAw", // CATCH_50_ROBBERS_OFFICER
                    "CgkInuTIr6cXEAIQBA", // CATCH_100_ROBBERS_CHIEF
                    "CgkInuTIr6cXEAIQBQ", // IDENTIFY_1_CRIME_LORD_DEPUTY
                    "CgkInuTIr6cXEAIQBg", // IDENTIFY_5_CRIME_LORDS_MAJOR
                    "CgkInuTIr6cXEAIQBw", // IDENTIFY_10_CRIME_LORDS_SUPERINTENDENT
                    "CgkInuTIr6cXEAIQCA", // IDENTIFY_15_CRIME_LORDS_SHERIFF
                    "CgkInuTIr6cXEAIQCQ", // SCORE_50_POINTS_TRAINEE
                    "CgkInuTIr6cXEAIQCg", // SCORE_100_POINTS_COMPETENT
                    "CgkInuTIr6cXEAIQCw", // SCORE_200_POINTS_TRAINED
                    "CgkInuTIr6cXEAIQDA", // SCORE_300_POINTS_EXPERIENCED
                    "CgkInuTIr6cXEAIQDQ", // SCORE_400_POINTS_PROFESSIONAL
                    "CgkInuTIr6cXEAIQDg", // SCORE_500_POINTS_VETERAN
                    "CgkInuTIr6cXEAIQDw", // COLLECT_3_CLUES_AGENT
                    "CgkInuTIr6cXEAIQEA", // UNLOCK_1_CHARACTER_NEWCOMER
                    "CgkInuTIr6cXEAIQEQ", // UNLOCK_10_CHARACTERS_HOBBYIST
                    "CgkInuTIr6cXEAIQEg", // UNLOCK_20_CHARACTERS_COLLECTOR
                    "CgkInuTIr6cXEAIQEw", // UNLOCK_30_CHARACTERS_HOARDER
                    "CgkInuTIr6cXEAIQFA", // UNLOCK_A_NEW_AREA_TRAVELLER
                    "CgkInuTIr6cXEAIQFQ", // UNLOCK_3_AREAS_GLOBETROTTER
                    "CgkInuTIr6cXEAIQFg", // ACCUSE_INNOCENT_SUSPECT_ACCUSER
                    "CgkInuTIr6cXEAIQFw", // SHARE_AN_IMAGE_MUGSHOT
                    "CgkInuTIr6cXEAIQGA", // RATE_THE_GAME_JUDGE
                    "invalid",
                    };

    	    /// <summary>
    	    /// Returns the static table itself, so SubmitAchievements and
    	    /// ResubmitCompletedAchievements look up IDs by enum index.
    	    /// </summary>
    	    public static String[] achievementIDs
            {
                get { return cAchievements.achievementIDs_google; }
		    }
            /// <summary>
            /// Member values start at 0 and index the progress array, the reward array, the dirty
            /// flags and the ID table alike, so new members belong just before ACHIEVEMENT_COUNT.
            /// </summary>
            public enum eAchievements
                {
                    CATCH_1_ROBBER_ROOKIE,
                    CATCH_10_ROBBERS_CADET,
                    CATCH_50_ROBBERS_OFFICER,
                    CATCH_100_ROBBERS_CHIEF,
                    IDENTIFY_1_CRIME_LORD_DEPUTY,
                    IDENTIFY_5_CRIME_LORDS_MAJOR,
                    IDENTIFY_10_CRIME_LORDS_SUPERINTENDENT,
                    IDENTIFY_15_CRIME_LORDS_SHERIFF,
                    SCORE_50_POINTS_TRAINEE,
                    SCORE_100_POINTS_COMPETENT,
                    SCORE_200_POINTS_TRAINED,
                    SCORE_300_POINTS_EXPERIENCED,
                    SCORE_400_POINTS_PROFESSIONAL,
                    SCORE_500_POINTS_VETERAN,
                    COLLECT_3_CLUES_AGENT,
                    UNLOCK_1_CHARACTER_NEWCOMER,
                    UNLOCK_10_CHARACTERS_HOBBYIST,
                    UNLOCK_20_CHARACTERS_COLLECTOR,
                    UNLOCK_30_CHARACTERS_HOARDER,
                    UNLOCK_A_NEW_AREA_TRAVELLER,
                    UNLOCK_3_AREAS_GLOBETROTTER,
                    ACCUSE_INNOCENT_SUSPECT_ACCUSER,
                    SHARE_AN_IMAGE_MUGSHOT,
                    RATE_THE_GAME_JUDGE,
                    /// <summary>
                    /// Not an achievement: its value, 24, is the number of members above it, and it
                    /// sizes the dirty flags and bounds several loops.
                    /// </summary>
                    ACHIEVEMENT_COUNT,
                };
        };
    }
}
