using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace ElneRex.SaveData
{
	/// <summary>
	/// Gathers every cSaveDataComponent on this GameObject and saves each one to its own file named
	/// from its SaveKey.
	/// </summary>
	public class cSaveDataManager : MonoBehaviour
	{
		// Constructor
		void Awake()
		{
			Main.SaveDataManager = this;

			// Makes Mono's serializer use reflection rather than generated code, which
			// ahead-of-time compiled platforms such as iOS cannot run. It is set in Awake so it
			// precedes the load in Start.
			Environment.SetEnvironmentVariable( "MONO_REFLECTION_SERIALIZER", "yes" );

			// A missing version key is stored as 0, matching the field default.
			if ( PlayerPrefs.HasKey( m_SaveDataVersionKey ) )
			{
				m_SaveDataVersion = PlayerPrefs.GetInt( m_SaveDataVersionKey );
			}
			else
			{
				PlayerPrefs.SetInt( m_SaveDataVersionKey, 0 );
			}
		}
		
		
		// Init
		void Start()
		{
			// The same flag guards subscribe, unsubscribe and the handler, so it should not change
			// while this object lives.
			if ( m_SaveGameOnPurchaseEvent )
			{
				Soomla.Store.StoreEvents.OnCurrencyBalanceChanged += OnCurrencyChanged;
			}

			// Loading runs only when keys are unique and non-empty. InitSaveGame runs either way,
			// so components start from their defaults if loading was skipped.
			RegisterSaveDataComponents();
			
			if (CheckForDuplicates() == true)
			{
				LoadSaveGame();
				OnGameDataStart();
			}

			InitSaveGame();
		}

		void OnDestroy()
		{
			if ( m_SaveGameOnPurchaseEvent )
			{
				Soomla.Store.StoreEvents.OnCurrencyBalanceChanged -= OnCurrencyChanged;
			}
		}

		void OnCurrencyChanged( Soomla.Store.VirtualCurrency vc, Int32 balance, Int32 amountAdded )
		{
			if ( m_SaveGameOnPurchaseEvent )
			{
				SaveGame();
			}
		}

		// Empty callbacks which can be replaced to react when save data 
		// has been started, saved or loaded
		public static Action OnGameDataStart = () => { };
		public static Action OnGameDataSaved = () => { };
		public static Action OnGameDataLoaded = () => { };
		

		// Private Methods
		private void RegisterSaveDataComponents()
		{
			// Register components
			if (m_RegistrationComplete == false)
			{
				m_SaveDataComponents = GetComponents<cSaveDataComponent>();
				// Registration happens once, so components added later are not picked up.
				m_RegistrationComplete = true;
			}
		}


		// Check we haven't duplicated savedata - will crash the program if the same savedata is applied twice
		private bool CheckForDuplicates()
		{
			var registeredSaveDataKeys = new List<String>();

			int numSaveDataComponents = m_SaveDataComponents.Length;
			for (int i = 0; i < numSaveDataComponents; ++i)
			{
				// Null?
                if (m_SaveDataComponents[i] == null)
                {
                    continue;
                }

				// Exists already?
				if (registeredSaveDataKeys.Contains(m_SaveDataComponents[i].SaveKey)) // cannot have two savedata components with the same key
				{
					Debug.LogError("A duplicate save game component with game key " + m_SaveDataComponents[i].SaveKey + " has been found");
					return false;
				}

				// Missing key
				if (m_SaveDataComponents[i].SaveKey.Length == 0) // need key in order to save and load
				{
					// Only the first empty key reaches here. A second one is caught by the
					// duplicate test first.
					Debug.LogError("Save Data must have a key set");
					return false;
				}

				// Add save data
				registeredSaveDataKeys.Add(m_SaveDataComponents[i].SaveKey);
			}

			return true;
		}


		// Gets the file name for the given savedata component 
		// NOTE: Keeping this as a method onlty as it may need ot change 
		// in the future
		private String GetFileName(cSaveDataComponent saveDataComponent)
		{
			// With the default settings, SaveKey "Stats" gives "ffsvg01_Stats.ffg".
			return m_SaveFilePrefix + '_' + saveDataComponent.SaveKey + '.' + m_FileExtension;
		}


		// Get/Set the version number of the savedata - changing this can help
		// if we need to cause a delete of someone's savedata which is no longer 
		// valid
		public int GetSaveDataVersion()
		{
			return m_SaveDataVersion;
		}

		public void SetSaveDataVersion( int versionNum, bool commit = false )
		{
			// Set both ( second time, so the game save will find this too )
			m_SaveDataVersion = versionNum;
			PlayerPrefs.SetInt( m_SaveDataVersionKey, versionNum );

			if ( commit )
			{
				PlayerPrefs.Save(); // commit to storage
			}
		}

		
		
		// Public Methods
		public void SaveGame()
		{
			// Game save data isn't setup
			if (m_SaveDataComponents == null)
			{
				return;
			}
			
			// Save all components registered
			int numSaveDataComponents = m_SaveDataComponents.Length;
			for (int i = 0; i < numSaveDataComponents; ++i)
			{
				// Skip
                if (m_SaveDataComponents[i] == null)
                {
                    continue;
                }

                SaveGame(m_SaveDataComponents[i]);
			}
			// Update save data version and update player prefs too
			SetSaveDataVersion( m_SaveDataVersion + 1 );

			// Without this, PlayerPrefs changes wait for Unity's own flush, such as on quit.
			if ( m_SavePlayerPrefsToo )
			{
				PlayerPrefs.Save();
			}

			OnGameDataSaved();
		}

		/// <summary>
		/// Deletes files only. The version key and PlayerPrefs are not touched here.
		/// </summary>
		public void DeleteSave()
		{
			// Game save data isn't setup
			if (m_SaveDataComponents == null)
			{
				return;
			}

			// Delete all save components
			int numSaveDataComponents = m_SaveDataComponents.Length;
			for (int i = 0; i < numSaveDataComponents; ++i)
			{
				// Skip
                if (m_SaveDataComponents[i] == null)
                {
                    continue;
                }

                String saveFileName = GetFileName(m_SaveDataComponents[i]);

				m_SaveDataComponents[i].DeleteFile(saveFileName);
			}
		}

		public void SaveGame( String key )
		{
			// Game save data isn't setup
			if (m_SaveDataComponents == null)
			{
				return;
			}

			// Save all components registered
			int numSaveDataComponents = m_SaveDataComponents.Length;
			for (int i = 0; i < numSaveDataComponents; ++i)
			{
				// Skip
                if (m_SaveDataComponents[i] == null)
                {
                    continue;
                }

				if (String.Compare(m_SaveDataComponents[i].SaveKey, key) == 0)
				{
					SaveGame(m_SaveDataComponents[i]);
					// Keys are unique after CheckForDuplicates, so the first match is the only
					// one.
					break;
				}
			}
		}

		public void SaveGame(cSaveDataComponent saveDataComponent)
		{
			String saveFileName = GetFileName(saveDataComponent);

			saveDataComponent.SaveFile( saveFileName );
		}


		/// <summary>
		/// Expects Start to have registered the components. Before that the array is null and this
		/// throws.
		/// </summary>
		public void LoadSaveGame()
		{
			// Load components registered
			foreach (cSaveDataComponent component in m_SaveDataComponents)
			{
				LoadSaveGame(component);
			}
			OnGameDataLoaded();
		}

		// Init the save data depending on what you want to do with loaded data
		public void InitSaveGame()
		{
			// Load components registered
			foreach (cSaveDataComponent component in m_SaveDataComponents)
			{
				component.Init();
			}
		}


		public void LoadSaveGame(String key)
		{
			// Loop all save data components
			int numSaveDataComponents = m_SaveDataComponents.Length;
			for (int i = 0; i < numSaveDataComponents; ++i)
			{
				// Skip
                if (m_SaveDataComponents[i] == null)
                {
                    continue;
                }

                if (String.Compare(m_SaveDataComponents[i].SaveKey, key) == 0)
				{
					LoadSaveGame(m_SaveDataComponents[i]);
					break;
				}
			}
		}
		
		public void LoadSaveGame(cSaveDataComponent saveDataComponent)
		{
			// Load data
			String saveFileName = GetFileName(saveDataComponent);

			// Check file already exists, if not ignore this read request
			if (File.Exists(Application.persistentDataPath + "/" +saveFileName))
			{
				saveDataComponent.LoadFile(saveFileName);
			}
		}

		public cSaveDataComponent GetSaveDataComponent(String key)
		{
			// Loop all save data components
			int numSaveDataComponents = m_SaveDataComponents.Length;
			for (int i = 0; i < numSaveDataComponents; ++i)
			{
				// Skip
                if (m_SaveDataComponents[i] == null)
                {
                    continue;
                }

                if (String.Compare(m_SaveDataComponents[i].SaveKey, key) == 0)
				{
					return m_SaveDataComponents[i];
				}
			}
			
			// Returns null when no registered component has this key.
			return null;
		}

		// ------------------------------------------------------
		cSaveDataComponent[] m_SaveDataComponents = null;
		bool m_RegistrationComplete = false;							// Set once the components have been registered in Start()


		// ------------------------------------------------------
		// Configuration
		public String m_SaveFilePrefix = "ffsvg01"; // 'elneRex-s-aved-g-ame 01'
		public String m_FileExtension = "ffg"; // 'elnerex-g-ame'
		const string m_SaveDataVersionKey = "savedata_ver";
		private int m_SaveDataVersion = 0;
		public bool m_SavePlayerPrefsToo = true;
		public bool m_SaveGameOnPurchaseEvent = true;
	}
}
