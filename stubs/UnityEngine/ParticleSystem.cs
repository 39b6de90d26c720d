// Stand-in for the Unity engine: ParticleSystem; no particles here, only whether it plays.
namespace UnityEngine
{
	public sealed class ParticleSystem : Component
	{
		bool m_Playing;

		public bool isPlaying { get { return m_Playing; } }

		public void Play() { Play(true); }
		public void Play(bool withChildren) { foreach (ParticleSystem ps in Systems(withChildren)) ps.m_Playing = true; }
		public void Stop() { Stop(true); }
		public void Stop(bool withChildren) { foreach (ParticleSystem ps in Systems(withChildren)) ps.m_Playing = false; }
		public void Clear() { }

		ParticleSystem[] Systems(bool withChildren) { return withChildren ? GetComponentsInChildren<ParticleSystem>(true) : new[] { this }; }
	}
}
