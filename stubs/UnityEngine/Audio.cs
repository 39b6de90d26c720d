// Stand-in for the Unity engine: AudioClip and AudioSource; no sound here, the settings are kept.
namespace UnityEngine
{
	public sealed class AudioClip : Object
	{
		float m_Length;

		AudioClip() { name = ""; }

		/// <summary>Seconds; a blank clip has none.</summary>
		public float length { get { return m_Length; } }
	}

	public sealed class AudioSource : Behaviour
	{
		[SerializeField] AudioClip m_Clip;
		[SerializeField] float m_Volume = 1f;
		[SerializeField] float m_Pitch = 1f;
		[SerializeField] bool m_Loop;
		[SerializeField] bool m_Mute;

		public AudioClip clip { get { return m_Clip; } set { m_Clip = value; } }
		public float volume { get { return m_Volume; } set { m_Volume = Mathf.Clamp01(value); } }
		public float pitch { get { return m_Pitch; } set { m_Pitch = value; } }
		public bool loop { get { return m_Loop; } set { m_Loop = value; } }
		public bool mute { get { return m_Mute; } set { m_Mute = value; } }

		public void Play() { }
		public void Stop() { }
	}
}
