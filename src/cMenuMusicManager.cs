/*
 * Plays the menu or in-game music through the audio manager, setting the menu volume on Awake and
 * reacting to a state only when it changes.
 */
using UnityEngine;

public class cMenuMusicManager : MonoBehaviour
{
	public enum eMusicState
	{
		MENU_FROM_RESULTS,
		INGAME
	};
	
	private eMusicState m_State;

	public float m_fMenuVolume = 1f;
	public float m_fInGameVolume = 0.1f;

	public float m_fInGameFadeTime = 1f;

	private void Awake()
	{
		Main.MenuMusicManager = this;

		Main.AudioManager.SetMusicVolume(cAudioManager.eMusic.MAIN_MENU, m_fMenuVolume);
	}

	public void SetMusicState(eMusicState state)
	{
		// m_State starts as MENU_FROM_RESULTS, the default value, so a first call with that state
		// plays nothing.
		if (state != m_State)
		{
			m_State = state;

			switch (m_State)
			{
				case eMusicState.MENU_FROM_RESULTS:
					Main.AudioManager.PlayMusic (cAudioManager.eMusic.RESULTS_STING, 0.5f);
					Main.AudioManager.QueueMusic(cAudioManager.eMusic.MAIN_MENU, 0.1f);
					Main.AudioManager.SetMusicVolume(cAudioManager.eMusic.MAIN_MENU, m_fMenuVolume);
					break;

				case eMusicState.INGAME:
					Main.AudioManager.ChangeMusicVolume(m_fInGameVolume, m_fInGameFadeTime);
					break;
			}
		}
	}
}
