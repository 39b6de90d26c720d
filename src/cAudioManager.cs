using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Plays the sound effects on a small pool of channels, one music track with a queue behind it
/// and one ambient loop. Music and sounds can each be switched off; the switches are the player
/// settings PLAYER_HAS_DISBLED_AUDIO and PLAYER_HAS_DISBLED_SFX in the save, which cButton flips.
/// Ambient loops count as sounds.
/// </summary>
public class cAudioManager : MonoBehaviour
{
	public enum eSound
	{
		BALL_AND_CHAINS,
		BATON_HIT,
		BATON_THROW,
		BOOMERANG,
		BUTTON_PRESS,
		CLUE_FOUND,
		COINS_FOUND,
		COLLECT_COIN,
		COLLISION_AI,
		COLLISION_PLAYER,
		CRIMINAL_COLLECTED,
		DUPLICATE_ITEM,
		FLOOR_HIT,
		FOOTSTEP_HARD_LEFT,
		FOOTSTEP_HARD_RIGHT,
		FOOTSTEP_SOFT_LEFT,
		FOOTSTEP_SOFT_RIGHT,
		GAVEL,
		GENERIC_BUY,
		GENERIC_REWARD_STING,
		GENERIC_SMALL_REWARD_STING,
		GENERIC_SMALL_SWOOSH,
		GENERIC_SWOOSH,
		HANDCUFFS,
		IDENTITY_PARADE_EVIDENCE_REVEAL,
		IDENTITY_PARADE_INCORRECT_STING,
		JAIL_CLOSING,
		LASSO,
		LOOTBAG_OPEN,
		LOST_THE_ROBBER_STING,
		NOT_ENOUGH_CURRENCY,
		OUT_OF_TIME,
		ROBBER_JUMP,
		ROBBER_SWITCH_LANE,
		RUN_START,
		SCORE_COUNTING_END,
		SCORE_COUNTING_UP,
		SINGLE_SCORE_TICK,
		SMASH,
		STAMP,
		STOLEN_ITEM_FOUND,
		SWITCHING_LANE,
		TIMER_BEEP,
		TIMER_BEEP_NORMAL,
		TRASH_CAN_LID_OPEN,
		TRASH_CAN_SHAKE,
		VEHICLE_LEAVE_CAR,
		VEHICLE_SKID_CAR
	}

	public enum eMusic
	{
		MAIN_MENU,
		RESULTS_STING
	}

	/// <summary>
	/// The ambient loop of each environment, chosen in its cEnvironmentData.
	/// </summary>
	public enum eAmbient
	{
		ENVIRONMENT_1,
		ENVIRONMENT_2,
		ENVIRONMENT_3,
		ENVIRONMENT_4,
		ENVIRONMENT_5
	}

	public enum eAmbientTransitionType
	{
		/// <summary>
		/// The old loop fades out over the time, then the new one fades in over the same time.
		/// </summary>
		FADE_IN_OUT
	}

	[Serializable]
	public class cSoundData
	{
		public eSound m_Sound;
		/// <summary>
		/// Variations of the sound; one is picked at random unless an index is asked for.
		/// </summary>
		public AudioClip[] m_Clips;
		public float m_Volume = 1f;
	}

	[Serializable]
	public class cMusicData
	{
		public eMusic m_Music;
		public AudioClip m_Clip;
		/// <summary>
		/// A track that doesn't loop ends, and then the queued track starts.
		/// </summary>
		public bool m_Loop = true;
	}

	[Serializable]
	public class cAmbientData
	{
		public eAmbient m_Ambient;
		public AudioClip m_Clip;
		public float m_Volume = 1f;
	}

	/// <summary>
	/// A sound effect on one channel, or one waiting for its delay.
	/// </summary>
	private class cSoundPlay
	{
		public eSound m_Sound;
		public float m_fTime;
		public bool m_bForcePlay;
		public int m_nClipIndex;
		public bool m_bRandomPitch;
		public float m_fVolume;
		public Action m_OnFinished;
		public bool m_bSecondary;
	}

	public cSoundData[] m_Sounds;
	public cMusicData[] m_Music;
	public cAmbientData[] m_Ambients;

	public int m_NumSoundChannels = 8;
	/// <summary>
	/// A random pitch lies this far either side of 1.
	/// </summary>
	public float m_PitchVariation = 0.05f;

	private Dictionary<int, cSoundData> m_SoundData;
	private Dictionary<int, cMusicData> m_MusicData;
	private Dictionary<int, cAmbientData> m_AmbientData;

	private AudioSource[] m_Channels;
	/// <summary>
	/// What each channel plays, with its time left in m_fTime; null while the channel is free.
	/// </summary>
	private cSoundPlay[] m_ChannelPlays;
	private List<cSoundPlay> m_DelayedSounds = new List<cSoundPlay>(8);

	private AudioSource m_MusicSource;
	private bool m_bMusicPlaying;
	private eMusic m_CurrentMusic;
	private float m_fMusicTimeLeft;
	private bool m_bMusicQueued;
	private eMusic m_QueuedMusic;
	private float m_fQueuedMusicFadeTime;
	private float[] m_MusicVolumes;
	private float m_fMusicVolume;
	private float m_fMusicTargetVolume;
	private float m_fMusicFadeSpeed;

	private AudioSource m_AmbientSource;
	private bool m_bAmbientPlaying;
	private eAmbient m_CurrentAmbient;
	private bool m_bAmbientQueued;
	private eAmbient m_NextAmbient;
	private float m_fAmbientFadeTime;
	private float m_fAmbientVolume;
	private float m_fAmbientTargetVolume;

	void Awake()
	{
		m_SoundData = new Dictionary<int, cSoundData>(m_Sounds.Length);
		for (int i = 0; i < m_Sounds.Length; i++)
		{
			m_SoundData[(int)m_Sounds[i].m_Sound] = m_Sounds[i];
		}

		m_MusicData = new Dictionary<int, cMusicData>(m_Music.Length);
		for (int i = 0; i < m_Music.Length; i++)
		{
			m_MusicData[(int)m_Music[i].m_Music] = m_Music[i];
		}

		m_AmbientData = new Dictionary<int, cAmbientData>(m_Ambients.Length);
		for (int i = 0; i < m_Ambients.Length; i++)
		{
			m_AmbientData[(int)m_Ambients[i].m_Ambient] = m_Ambients[i];
		}

		m_Channels = new AudioSource[m_NumSoundChannels];
		m_ChannelPlays = new cSoundPlay[m_NumSoundChannels];
		for (int i = 0; i < m_NumSoundChannels; i++)
		{
			m_Channels[i] = gameObject.AddComponent<AudioSource>();
		}

		m_MusicSource = gameObject.AddComponent<AudioSource>();
		m_AmbientSource = gameObject.AddComponent<AudioSource>();
		m_AmbientSource.loop = true;

		// Every track plays at full volume until SetMusicVolume says otherwise.
		int nNumMusic = Enum.GetValues(typeof(eMusic)).Length;
		m_MusicVolumes = new float[nNumMusic];
		for (int i = 0; i < nNumMusic; i++)
		{
			m_MusicVolumes[i] = 1f;
		}

		Main.AudioManager = this;
	}

	void Update()
	{
		// Unscaled, so sounds and fades keep time while the game is paused.
		float fDeltaTime = Time.unscaledDeltaTime;

		UpdateSounds(fDeltaTime);
		UpdateMusic(fDeltaTime);
		UpdateAmbient(fDeltaTime);
	}

	#region Sounds

	/// <summary>
	/// Plays the sound unless sounds are switched off, or, without bForcePlay, the sound is already
	/// playing. With a delay the sound waits and these checks are made when it starts. nClipIndex
	/// picks a variation (-1 for a random one); fVolume scales the sound's own volume; onFinished
	/// is called when it ends. A secondary play, such as the other runner's footsteps, never
	/// counts as the sound playing, so it doesn't hold back the same sound played normally.
	/// </summary>
	public void TryPlaySound(eSound sound, float? fDelay = null, bool bForcePlay = false, int nClipIndex = -1, bool bRandomPitch = true, float fVolume = 1f, Action onFinished = null, bool bSecondary = false)
	{
		cSoundPlay play = new cSoundPlay();
		play.m_Sound = sound;
		play.m_fTime = fDelay.HasValue ? fDelay.Value : 0f;
		play.m_bForcePlay = bForcePlay;
		play.m_nClipIndex = nClipIndex;
		play.m_bRandomPitch = bRandomPitch;
		play.m_fVolume = fVolume;
		play.m_OnFinished = onFinished;
		play.m_bSecondary = bSecondary;

		if (play.m_fTime > 0f)
		{
			m_DelayedSounds.Add(play);
		}
		else
		{
			StartSound(play);
		}
	}

	/// <summary>
	/// Stops every play of the sound, including those still waiting for their delay.
	/// </summary>
	public void StopSound(eSound sound)
	{
		for (int i = m_DelayedSounds.Count - 1; i >= 0; i--)
		{
			if (m_DelayedSounds[i].m_Sound == sound)
			{
				m_DelayedSounds.RemoveAt(i);
			}
		}

		for (int i = 0; i < m_NumSoundChannels; i++)
		{
			if (m_ChannelPlays[i] != null && m_ChannelPlays[i].m_Sound == sound)
			{
				StopChannel(i);
			}
		}
	}

	/// <summary>
	/// bEnabled is the new state. Switching off stops the sounds and the ambient loop that are
	/// playing; switching on lets the ambient loop be heard again.
	/// </summary>
	public void ToggleSoundsGlobal(bool bEnabled)
	{
		if (!bEnabled)
		{
			for (int i = 0; i < m_NumSoundChannels; i++)
			{
				if (m_ChannelPlays[i] != null)
				{
					StopChannel(i);
				}
			}
		}

		m_AmbientSource.mute = !bEnabled;
	}

	private bool AreSoundsEnabled()
	{
		return !Main.SaveDataPlayer.GetPlayerSetting(cSaveDataComponent_Player.ePlayerSettings.PLAYER_HAS_DISBLED_SFX);
	}

	private bool IsSoundPlaying(eSound sound)
	{
		for (int i = 0; i < m_NumSoundChannels; i++)
		{
			if (m_ChannelPlays[i] != null && m_ChannelPlays[i].m_Sound == sound && !m_ChannelPlays[i].m_bSecondary)
			{
				return true;
			}
		}

		return false;
	}

	private void StartSound(cSoundPlay play)
	{
		cSoundData data;
		if (!AreSoundsEnabled() || !m_SoundData.TryGetValue((int)play.m_Sound, out data) || data.m_Clips.Length == 0)
		{
			return;
		}

		if (!play.m_bForcePlay && IsSoundPlaying(play.m_Sound))
		{
			return;
		}

		int nClip = (play.m_nClipIndex >= 0 && play.m_nClipIndex < data.m_Clips.Length) ? play.m_nClipIndex : UnityEngine.Random.Range(0, data.m_Clips.Length);
		AudioClip clip = data.m_Clips[nClip];
		float fPitch = play.m_bRandomPitch ? UnityEngine.Random.Range(1f - m_PitchVariation, 1f + m_PitchVariation) : 1f;

		int nChannel = GetFreeChannel();
		if (m_ChannelPlays[nChannel] != null)
		{
			StopChannel(nChannel);
		}

		AudioSource channel = m_Channels[nChannel];
		channel.clip = clip;
		channel.pitch = fPitch;
		channel.volume = data.m_Volume * play.m_fVolume;
		channel.Play();

		play.m_fTime = clip.length / fPitch;
		m_ChannelPlays[nChannel] = play;
	}

	/// <summary>
	/// A free channel, or when all are busy the one closest to finishing.
	/// </summary>
	private int GetFreeChannel()
	{
		int nBest = 0;
		for (int i = 0; i < m_NumSoundChannels; i++)
		{
			if (m_ChannelPlays[i] == null)
			{
				return i;
			}

			if (m_ChannelPlays[i].m_fTime < m_ChannelPlays[nBest].m_fTime)
			{
				nBest = i;
			}
		}

		return nBest;
	}

	private void StopChannel(int nChannel)
	{
		cSoundPlay play = m_ChannelPlays[nChannel];
		m_ChannelPlays[nChannel] = null;
		m_Channels[nChannel].Stop();

		if (play.m_OnFinished != null)
		{
			play.m_OnFinished();
		}
	}

	private void UpdateSounds(float fDeltaTime)
	{
		for (int i = 0; i < m_NumSoundChannels; i++)
		{
			if (m_ChannelPlays[i] != null)
			{
				m_ChannelPlays[i].m_fTime -= fDeltaTime;
				if (m_ChannelPlays[i].m_fTime <= 0f)
				{
					StopChannel(i);
				}
			}
		}

		// Started after the channels are updated so a sound starting now isn't cut short.
		for (int i = 0; i < m_DelayedSounds.Count; )
		{
			cSoundPlay play = m_DelayedSounds[i];
			play.m_fTime -= fDeltaTime;
			if (play.m_fTime <= 0f)
			{
				m_DelayedSounds.RemoveAt(i);
				StartSound(play);
			}
			else
			{
				i++;
			}
		}
	}

	#endregion

	#region Music

	/// <summary>
	/// Starts the track, fading it in over fFadeTime, in place of the one playing. Asking for the
	/// track that is already playing doesn't restart it; its volume fades back to the track's
	/// volume instead. Any queued track is dropped.
	/// </summary>
	public void PlayMusic(eMusic music, float fFadeTime = 0f)
	{
		m_bMusicQueued = false;

		if (m_bMusicPlaying && m_CurrentMusic == music)
		{
			FadeMusicTo(m_MusicVolumes[(int)music], fFadeTime);
			return;
		}

		StartMusic(music, fFadeTime);
	}

	/// <summary>
	/// The track starts, fading in over fFadeTime, when the one playing ends; at once when none is
	/// playing.
	/// </summary>
	public void QueueMusic(eMusic music, float fFadeTime = 0f)
	{
		if (!m_bMusicPlaying)
		{
			StartMusic(music, fFadeTime);
			return;
		}

		m_bMusicQueued = true;
		m_QueuedMusic = music;
		m_fQueuedMusicFadeTime = fFadeTime;
	}

	/// <summary>
	/// The volume the track starts at from now on; also applied at once when it is playing.
	/// </summary>
	public void SetMusicVolume(eMusic music, float fVolume)
	{
		m_MusicVolumes[(int)music] = fVolume;

		if (m_bMusicPlaying && m_CurrentMusic == music)
		{
			FadeMusicTo(fVolume, 0f);
		}
	}

	/// <summary>
	/// Fades the track playing to fVolume over fFadeTime, leaving the track's own volume as it is.
	/// </summary>
	public void ChangeMusicVolume(float fVolume, float fFadeTime)
	{
		FadeMusicTo(fVolume, fFadeTime);
	}

	/// <summary>
	/// bEnabled is the new state. The track goes on while switched off, only unheard.
	/// </summary>
	public void ToggleMusicGlobal(bool bEnabled)
	{
		m_MusicSource.mute = !bEnabled;
	}

	private bool IsMusicEnabled()
	{
		return !Main.SaveDataPlayer.GetPlayerSetting(cSaveDataComponent_Player.ePlayerSettings.PLAYER_HAS_DISBLED_AUDIO);
	}

	private void StartMusic(eMusic music, float fFadeTime)
	{
		m_MusicSource.Stop();
		m_bMusicPlaying = false;

		cMusicData data;
		if (!m_MusicData.TryGetValue((int)music, out data))
		{
			return;
		}

		m_CurrentMusic = music;
		m_bMusicPlaying = true;
		m_fMusicTimeLeft = data.m_Clip.length;

		m_MusicSource.clip = data.m_Clip;
		m_MusicSource.loop = data.m_Loop;
		m_MusicSource.mute = !IsMusicEnabled();

		m_fMusicVolume = 0f;
		m_MusicSource.volume = 0f;
		FadeMusicTo(m_MusicVolumes[(int)music], fFadeTime);
		m_MusicSource.Play();
	}

	private void FadeMusicTo(float fVolume, float fFadeTime)
	{
		m_fMusicTargetVolume = fVolume;

		if (fFadeTime > 0f)
		{
			m_fMusicFadeSpeed = Mathf.Abs(fVolume - m_fMusicVolume) / fFadeTime;
		}
		else
		{
			m_fMusicVolume = fVolume;
			m_MusicSource.volume = fVolume;
		}
	}

	private void UpdateMusic(float fDeltaTime)
	{
		if (!m_bMusicPlaying)
		{
			return;
		}

		if (m_fMusicVolume != m_fMusicTargetVolume)
		{
			float fStep = m_fMusicFadeSpeed * fDeltaTime;
			m_fMusicVolume = m_fMusicVolume < m_fMusicTargetVolume ? Mathf.Min(m_fMusicVolume + fStep, m_fMusicTargetVolume) : Mathf.Max(m_fMusicVolume - fStep, m_fMusicTargetVolume);
			m_MusicSource.volume = m_fMusicVolume;
		}

		if (!m_MusicSource.loop)
		{
			m_fMusicTimeLeft -= fDeltaTime;
			if (m_fMusicTimeLeft <= 0f)
			{
				m_bMusicPlaying = false;
				m_MusicSource.Stop();

				if (m_bMusicQueued)
				{
					m_bMusicQueued = false;
					StartMusic(m_QueuedMusic, m_fQueuedMusicFadeTime);
				}
			}
		}
	}

	#endregion

	#region Ambient

	/// <summary>
	/// Moves to the environment's ambient loop. Asking for the loop that is playing leaves it
	/// playing, fading it back in if it was fading out.
	/// </summary>
	public void ChangeAmbient(eAmbient ambient, float fTime, eAmbientTransitionType transitionType)
	{
		m_fAmbientFadeTime = fTime;

		if (m_bAmbientPlaying && m_CurrentAmbient == ambient)
		{
			m_bAmbientQueued = false;
			m_fAmbientTargetVolume = m_AmbientData[(int)ambient].m_Volume;
			return;
		}

		switch (transitionType)
		{
			case eAmbientTransitionType.FADE_IN_OUT:
				// The loop playing fades out first; with none playing the new one starts fading
				// in on the next update.
				m_bAmbientQueued = true;
				m_NextAmbient = ambient;
				m_fAmbientTargetVolume = 0f;
				break;
		}
	}

	/// <summary>
	/// Fades the ambient loop out over fTime, then stops it.
	/// </summary>
	public void StopAmbient(float fTime)
	{
		m_bAmbientQueued = false;
		m_fAmbientFadeTime = fTime;
		m_fAmbientTargetVolume = 0f;
	}

	private void UpdateAmbient(float fDeltaTime)
	{
		if (m_bAmbientPlaying)
		{
			cAmbientData data = m_AmbientData[(int)m_CurrentAmbient];
			if (m_fAmbientVolume != m_fAmbientTargetVolume)
			{
				float fStep = m_fAmbientFadeTime > 0f ? (data.m_Volume / m_fAmbientFadeTime) * fDeltaTime : data.m_Volume;
				m_fAmbientVolume = m_fAmbientVolume < m_fAmbientTargetVolume ? Mathf.Min(m_fAmbientVolume + fStep, m_fAmbientTargetVolume) : Mathf.Max(m_fAmbientVolume - fStep, m_fAmbientTargetVolume);
				m_AmbientSource.volume = m_fAmbientVolume;
			}

			if (m_fAmbientVolume <= 0f && m_fAmbientTargetVolume <= 0f)
			{
				m_bAmbientPlaying = false;
				m_AmbientSource.Stop();
			}
		}

		if (!m_bAmbientPlaying && m_bAmbientQueued)
		{
			m_bAmbientQueued = false;

			cAmbientData data;
			if (m_AmbientData.TryGetValue((int)m_NextAmbient, out data))
			{
				m_CurrentAmbient = m_NextAmbient;
				m_bAmbientPlaying = true;
				m_fAmbientVolume = 0f;
				m_fAmbientTargetVolume = data.m_Volume;

				m_AmbientSource.clip = data.m_Clip;
				m_AmbientSource.volume = 0f;
				m_AmbientSource.mute = !AreSoundsEnabled();
				m_AmbientSource.Play();
			}
		}
	}

	#endregion
}
