using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The game clock. Every frame it updates the registered update components; when the game starts
/// or comes back from the background it tells the resume components how many seconds it was away;
/// a save marked dirty is written once, at the end of the frame.
/// </summary>
public class cTimeManager : MonoBehaviour
{
	// UTC time of the last save, in DateTime.ToBinary form. The saved state is the state at that time.
	private const string PREFS_KEY_LAST_SEEN_TIME = "prefs_key_last_seen_time";

	private List<IUpdateComponent> m_UpdateComponents = new List<IUpdateComponent>();
	private List<IResumeComponent> m_ResumeComponents = new List<IResumeComponent>();
	private List<ISaveComponent> m_SaveComponents = new List<ISaveComponent>();

	private bool m_bSaveDirty = false;
	private bool m_bPaused = false;

	private void Awake()
	{
		Main.TimeManager = this;
	}

	public void RegisterUpdateComponent(IUpdateComponent component)
	{
		m_UpdateComponents.Add(component);
	}

	public void RegisterResumeComponent(IResumeComponent component)
	{
		m_ResumeComponents.Add(component);
	}

	public void RegisterSaveComponent(ISaveComponent component)
	{
		m_SaveComponents.Add(component);
	}

	// Catches up with the time since the last save
	public void StartGame()
	{
		ResumeGame();
	}

	public void MarkSaveDirty()
	{
		m_bSaveDirty = true;
	}

	private void Update()
	{
		float fDeltaTime = Time.deltaTime;
		for (int i = 0; i < m_UpdateComponents.Count; ++i)
		{
			m_UpdateComponents[i].UpdateGame(fDeltaTime);
		}
	}

	private void LateUpdate()
	{
		if (m_bSaveDirty)
		{
			SaveGame();
		}
	}

	private void OnApplicationPause(bool pauseStatus)
	{
		if (pauseStatus)
		{
			m_bPaused = true;
			SaveGame();
		}
		else if (m_bPaused)
		{
			m_bPaused = false;
			ResumeGame();
		}
	}

	private void OnApplicationQuit()
	{
		SaveGame();
	}

	private void ResumeGame()
	{
		float fSecondsAway = 0.0f;
		if (PlayerPrefs.HasKey(PREFS_KEY_LAST_SEEN_TIME))
		{
			DateTime lastSeenTime = DateTime.FromBinary(Convert.ToInt64(PlayerPrefs.GetString(PREFS_KEY_LAST_SEEN_TIME)));
			// A clock set back gives no time away
			fSecondsAway = Mathf.Max(0.0f, (float)(DateTime.UtcNow - lastSeenTime).TotalSeconds);
		}

		for (int i = 0; i < m_ResumeComponents.Count; ++i)
		{
			m_ResumeComponents[i].ResumeGame(fSecondsAway);
		}
	}

	private void SaveGame()
	{
		m_bSaveDirty = false;

		for (int i = 0; i < m_SaveComponents.Count; ++i)
		{
			m_SaveComponents[i].SaveGame();
		}

		// Written before the save, which commits the prefs too
		PlayerPrefs.SetString(PREFS_KEY_LAST_SEEN_TIME, DateTime.UtcNow.ToBinary().ToString());
		Main.SaveDataManager.SaveGame();
	}
}
