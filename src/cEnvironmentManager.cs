using System;
using System.Collections.Generic;
using ElneRex;

/// <summary>
/// This class handles all environment level information and state.
/// </summary>
public class cEnvironmentManager : UnityEngine.MonoBehaviour
{
	#region EDITOR VARIABLES

	/// <summary>
	/// The environments, this should be ordered from index 0 to n - 1.
	/// </summary>
	public cEnvironmentData[] m_AllEnvironments;

	#endregion

	#region PUBLIC ATTRIBUTES

	/// <summary>
	/// Dictionary mapping enums to data files.
	/// </summary>
	private Dictionary<int, cEnvironmentData> m_Environments;

	/// <summary>
	/// The number of environments.
	/// </summary>
    [UnityEngine.HideInInspector]
	public int m_iEnvironmentCount;
	
	#endregion

	#region PUBLIC INTERFACE

	/// <summary>
	/// Start this instance.
	/// </summary>
	private void Awake()
	{
		// Get array count.
		m_iEnvironmentCount = m_AllEnvironments.Length;

		// Allocate dictionary with capacity for all environments.
		m_Environments = new Dictionary<int, cEnvironmentData>(m_iEnvironmentCount);

		// Fill in data, iterate over all environments.
		int count = m_AllEnvironments.Length;
		// Keys are the environment enum values; FixupEnvironments and GetTotalCrimeLordsRequired
		// assume these run 0 to n-1 without gaps.
		for (int i = 0; i < count; i++)
		{
			// Two entries with the same environment type make Dictionary.Add throw.
			m_Environments.Add((int)m_AllEnvironments[i].m_EnvironmentType, m_AllEnvironments[i]);
		}

		// Override static pointer.
		Main.EnvironmentManager = this;
	}

	/// <summary>
	/// Called on startup.
	/// </summary>
	private void Start()
	{
		// Unlock the first environment, will do the check and skip if already done.
		if (!Main.SaveDataPlayer.IsEnvironmentUnlocked(eEnvironment.ENVIRONMENT_1))
		{
			// The first environment is always unlocked so a new save has somewhere to play.
			Main.SaveDataPlayer.SetEnvironmentUnlocked(eEnvironment.ENVIRONMENT_1, true);
		}

		// Fix environments.
		FixupEnvironments();
	}

	/// <summary>
	/// Runs through all unlocked environments locked to make sure their unlock state is correct.
	/// Usually only called on startup to sample corrupt save data and repair it.
	/// Checks the crime lords caught save value in each environment vs required value and unlocks necessary ones.
	/// </summary>
	private void FixupEnvironments()
	{
		// Iterate over all possible environments.
		for (int i = 0; i < m_iEnvironmentCount; i++)
		{
			// Check that it exists (the index + 1 environment).
			if (m_Environments.ContainsKey(i) && m_Environments.ContainsKey(i + 1))
			{
				// Cache environment.
				eEnvironment environment = (eEnvironment)i;
				// Progression assumes each next environment is the enum value plus one.
				eEnvironment nextEnvironment = environment + 1;

				// Has already unlocked next environment.
				if (Main.SaveDataPlayer.IsEnvironmentUnlocked(nextEnvironment))
				{
					// Skip, continue on.
					continue;
				}
				else
				{
					// Repairs saves where enough bosses were caught but the next environment never
					// unlocked; queue is false so no animation plays at startup.
					int count = Main.SaveDataPlayer.GetCrimeLordsCaught(environment);

					// Check that the save file has the number required for the next environment.
					if (count >= m_Environments[i].CrimeLordsToUnlockNext)
					{
						// Unlock.
						UnlockEnvironment(nextEnvironment, false);
					}
				}
			}
		}
	}

	/// <summary>
	/// 	Called when a crime lord is caught, increment the number of things.
    ///     If we have enough number of crime lords caught, we switch to next environment.
	/// </summary>
	/// <param name="environment">Environment.</param>
	/// <param name="queue">Sohuld queue the unlock notification.</param>
	public void CrimeLordCaught(eEnvironment environment, bool queue)
	{
		// Check that this environment exists.
		if (m_Environments.ContainsKey((int)environment))
		{
			// Increment crime lord caught.
			Main.SaveDataPlayer.IncrementCrimeLordsCaught(environment);

			// Update environment screen to reflect the change in data.
			Main.EnvironmentScreen.SetEnvironment(environment);

			// Try the next one.
			eEnvironment nextEnvironment = environment + 1;

			// Check that we even HAVE the next environment.
			if (!m_Environments.ContainsKey((int)nextEnvironment))
			{
				// The last environment has no next one, so catches there only add to the count.
				return;
			}

			// Check if next environment is already unlocked.
			if (Main.SaveDataPlayer.IsEnvironmentUnlocked(nextEnvironment))
			{
				// Extra catches after the unlock do not unlock it again or switch the environment.
				return;
			}

			// Check with save data the number of crime lords caught in this environment.
			int count = Main.SaveDataPlayer.GetCrimeLordsCaught(environment);

			// Check that it matches to unlock the next one.
			if (count >= m_Environments[(int)environment].CrimeLordsToUnlockNext)
			{
				// It does, unlock it.
				UnlockEnvironment(nextEnvironment, queue);
			}
		}
	}

	/// <summary>
	/// 	Changes environment, udpates all the other managers.
	/// </summary>
	/// <param name="environment">Environment to switch too.</param>
	public void ChangeEnvironment(eEnvironment environment)
	{
		// Set save data to environment.
		Main.SaveDataPlayer.SetCurrentEnvironment(environment);

		// Inform the obstacle system.
		Main.ObstacleSpawner.InitObstacles();

		// Inform the level spawner.
		Main.LevelSpawner.InitSegments();

		// Clear the game, updates screen more so.
		Main.LevelManager.CleanGame(true);

		//  Tell the lighting manager to update itself to reflect current environment.
		Main.EnvironmentLightingManager.UpdateLighting();

		// Updates the robber to the right prefab.
		Main.Robber.UpdateRobberPrefab();

		// Updates the robber prefab to the right one for the hunt.
		Main.FindTheRobberScreen.UpdateRobberPrefab();

		// Tell the transition screen to seup headline text.
		Main.TransitionScreen.SetUpHeadlines();
	}

	/// <summary>
	/// 	Gets the environment data for an environment enumeratator.
	/// </summary>
	/// <returns>The environment data.</returns>
	/// <param name="environment">Environment.</param>
	public cEnvironmentData GetEnvironmentData(eEnvironment environment)
	{
		// Check exists.
		if (!m_Environments.ContainsKey((int)environment))
		{
			return null;
		}

		// Return data.
		return m_Environments[(int)environment];
	}

	/// <summary>
	/// Determines whether can catch crime lord.
	/// </summary>
	/// <returns><c>true</c> if can catch crime lord; otherwise, <c>false</c>.</returns>
	public bool CanCatchCrimeLord()
	{
		// Get the last environment.
		cEnvironmentData environment = GetLastUnlockedEnvironment();

		// Check with save to see if we've caught all needed for unlocking next.
		int numCaught = Main.SaveDataPlayer.GetCrimeLordsCaught(environment.m_EnvironmentType);
		// The last unlocked environment still needs catches before the next one unlocks.
		if(numCaught < environment.CrimeLordsToUnlockNext)
		{
			return true;
		}

		// If next environment is on the list then there is still more to catch.
		eEnvironment nextEnvironment = environment.m_EnvironmentType + 1;
		if (m_Environments.ContainsKey((int)nextEnvironment))
		{
			// Reached when the quota is met but the next environment is not yet unlocked.
			return true;
		}

		// Otherwise we're on the last map and have caught them all.
		return false;
	}

	/// <summary>
	/// Gets the last unlocked environment.
	/// </summary>
	/// <returns>The last locked environment.</returns>
	public cEnvironmentData GetLastUnlockedEnvironment()
	{
		// Iterate over all possible environments.
		for (int i = 0; i < m_iEnvironmentCount; i++)
		{
			// Cache environment.
			eEnvironment environment = (eEnvironment)i;
			// Returns the first environment whose next one is locked; with gaps in the unlocks
			// this may not be the highest unlocked.
			eEnvironment nextEnvironment = environment + 1;

			// Has already unlocked next environment.
			if (Main.SaveDataPlayer.IsEnvironmentUnlocked(nextEnvironment))
			{
				// Skip, continue on.
				continue;
			}
			else
			{
				// First locked environment is last unlocked + 1.
				return GetEnvironmentData(environment);
			}
		}

		// Control flow should never get here.
		return null;
	}

	/// <summary>
	/// Gets the first locked environment.
	/// </summary>
	/// <returns>The first unlocked environment.</returns>
	public cEnvironmentData GetFirstLockedEnvironment()
	{
		// Iterate over all possible environments.
		for (int i = 0; i < m_iEnvironmentCount; i++)
		{
			// Has already unlocked this environment.
			if (Main.SaveDataPlayer.IsEnvironmentUnlocked((eEnvironment)i))
			{
				// Skip, continue on.
				continue;
			}
			else
			{
				// First locked environment.
				return GetEnvironmentData((eEnvironment)i);
			}
		}

		// Control flow shouldn't get here.
		return null;
	}

	/// <summary>
	/// Gets the current environment.
	/// </summary>
	/// <returns>The current environment.</returns>
	public cEnvironmentData GetCurrentEnvironmentData()
	{
		// Return environment.
		eEnvironment env = Main.SaveDataPlayer.GetCurrentEnvironment();
		// Returns null for a saved environment not in the table, and callers such as the lighting
		// manager read it without checking.
		return GetEnvironmentData(env);
	}
	
	/// <summary>
	/// Default packaging function for unlocking an environment.
	/// </summary>
	/// <param name="environment">Enum for environment.</param>
	/// <param name="queue">If set to <c>true</c> then queue the environment screen notification.</param>
	public void UnlockEnvironment(eEnvironment environment, bool queue)
	{
		//NOTE: IF YOU'RE ADDING THIS CONSTANT LOGGING TO AN UNLOCK FUNCTION, TO SEE WHY THE SYSTEM ISN'T UNLOCKING PROGRESSION, DON'T
		//IT CAN MASK THE ISSUE
		Main.AnalyticsManager.LogEnvironmentUnlocked(environment);

		//Display the unlock animation
		if (queue)
		{
			// The animation is queued before the save changes; both happen either way.
			Main.EnvironmentScreen.QueueUnlock(environment);
		}

		// Unlock in save data.
		Main.SaveDataPlayer.SetEnvironmentUnlocked(environment, true);

		// Update character manager of the new environment, this gives away the new environment character.
		Main.CharacterManager.EnvironmentUnlocked(environment);

		// Check environments that have been unlocked
		Main.SaveDataComponentAchievements.CheckEnvironmentsAchievements();
	
		// Switch over to it. Unlock calls the changeenvironment function.
		ChangeEnvironment(environment);
	}
	
	/// <summary>
	/// Gets the total crime lords required.
	/// </summary>
	/// <returns>The total crime lords required.</returns>
	public int GetTotalCrimeLordsRequired()
	{
		int count = 0;
		for(int i = 0; i < m_Environments.Count; i++)
		{
			// Indexes the dictionary by 0 to Count-1, so gaps in environment values throw
			// KeyNotFoundException.
			count +=  m_Environments[i].CrimeLordsToUnlockNext;
		}

		return count;
	}

	/// <summary>
	/// 	Gets the last crime lord caught.
	/// </summary>
	/// <returns>The last crime lord or null.</returns>
	public cEnvironmentData.cCrimeLordData GetLastCrimeLordCaught()
	{
		// Get current environment.
		cEnvironmentData environment = GetLastUnlockedEnvironment();

		// Get index.
		int count = Main.SaveDataPlayer.GetCrimeLordsCaught(environment.m_EnvironmentType) - 1;

		// Bounds check.
		if (count < 0 || count >= environment.m_CrimeLords.Length)
		{
			// With zero caught the index is -1, so null means no boss has been caught in that
			// environment yet.
			return null;
		}

		// Return.
		return environment.m_CrimeLords[count];
	}

	/// <summary>
	/// 	Gets the next crime lord to catch.
	/// </summary>
	/// <returns>The next crime lord to catch or null.</returns>
	public cEnvironmentData.cCrimeLordData GetCrimeLordToCatch()
	{
		// Get current environment.
		cEnvironmentData environment = GetLastUnlockedEnvironment();

		// Get index.
		int count = Main.SaveDataPlayer.GetCrimeLordsCaught(environment.m_EnvironmentType);

		// Bounds check.
		if (count < 0 || count >= environment.m_CrimeLords.Length)
		{
			// Null once every boss in the environment's list has been caught.
			return null;
		}

		// Return.
		return environment.m_CrimeLords[count];
	}

	/// <summary>
	/// 	Play the ambient sound for the environment.
	/// </summary>
	public void PlayAmbientSound()
	{
		// The ambient track fades over 0.5 whatever the previous track was.
		Main.AudioManager.ChangeAmbient(GetCurrentEnvironmentData().m_Ambient, 0.5f, cAudioManager.eAmbientTransitionType.FADE_IN_OUT);
	}

	#endregion
}
