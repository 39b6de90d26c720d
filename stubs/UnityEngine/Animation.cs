// Stand-in for the Unity engine: the legacy Animation component, its clips and their states, playing over time (no blending), with their events.
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>A clip it doesn't have yet (asked by name, or assigned) is taken in, as the prefab would have had it.</summary>
	public sealed class Animation : Behaviour, IAnimated
	{
		AnimationClip m_Clip;
		AnimationClip[] m_Clips = new AnimationClip[0];
		readonly Dictionary<string, AnimationState> m_States = new Dictionary<string, AnimationState>();
		readonly List<string> m_Queue = new List<string>();

		public AnimationCullingType cullingType { get; set; }

		/// <summary>The default clip.</summary>
		public AnimationClip clip
		{
			get { return m_Clip; }
			set { m_Clip = value; if (value != null) State(value.name, value); }
		}

		public AnimationState this[string name] { get { return State(name, null); } }

		/// <summary>Adds a clip under a name (the host gives prefabs their clips this way).</summary>
		public void AddClip(AnimationClip clip, string newName)
		{
			List<AnimationClip> clips = new List<AnimationClip>(m_Clips);
			clips.RemoveAll(c => c.name == newName);
			clips.Add(clip);
			m_Clips = clips.ToArray();
			m_States.Remove(newName);
			State(newName, clip);
		}

		public AnimationClip GetClip(string name) { return State(name, null).clip; }

		AnimationState State(string name, AnimationClip given)
		{
			if (m_States.TryGetValue(name, out AnimationState state) && (given == null || state.clip == given)) return state;
			AnimationClip clip = given;
			if (clip == null) foreach (AnimationClip c in m_Clips) if (c != null && c.name == name) clip = c;
			if (clip == null) clip = new AnimationClip { name = name };
			if (System.Array.IndexOf(m_Clips, clip) < 0)
			{
				List<AnimationClip> clips = new List<AnimationClip>(m_Clips) { clip };
				m_Clips = clips.ToArray();
			}
			state = new AnimationState(name, clip);
			m_States[name] = state;
			return state;
		}

		public bool Play() { return Play(PlayMode.StopSameLayer); }

		public bool Play(PlayMode mode)
		{
			if (m_Clip == null) return false;
			return Play(m_Clip.name);
		}

		/// <summary>Plays the clip; one already playing goes on from where it is.</summary>
		public bool Play(string animation)
		{
			AnimationState state = State(animation, null);
			foreach (AnimationState other in m_States.Values)
				if (other != state) { other.enabled = false; other.time = 0f; }
			m_Queue.Clear();
			state.enabled = true;
			return true;
		}

		public void CrossFade(string animation, float fadeLength) { Play(animation); }

		/// <summary>Plays the clip once those playing now have ended.</summary>
		public AnimationState PlayQueued(string animation)
		{
			if (isPlaying) m_Queue.Add(animation);
			else Play(animation);
			return State(animation, null);
		}

		public AnimationState CrossFadeQueued(string animation, float fadeLength) { return PlayQueued(animation); }

		public void Stop()
		{
			foreach (AnimationState s in m_States.Values) { s.enabled = false; s.time = 0f; }
			m_Queue.Clear();
		}

		public void Rewind()
		{
			foreach (AnimationState s in m_States.Values) s.time = 0f;
		}

		bool isPlaying
		{
			get
			{
				foreach (AnimationState s in m_States.Values) if (s.enabled) return true;
				return false;
			}
		}

		public bool IsPlaying(string name) { return m_States.TryGetValue(name, out AnimationState s) && s.enabled; }

		/// <summary>The clip's events from the time it was at up to the time it reached (its end included when it ended), forward play only.</summary>
		void SendEvents(AnimationClip clip, float from, float to, bool ended)
		{
			foreach (AnimationEvent e in clip.m_Events.ToArray())
			{
				if (e.time < from || e.time > to || (e.time == to && !ended)) continue;
				foreach (Component c in gameObject.m_Components.ToArray())
				{
					if (!(c is MonoBehaviour mb) || mb.m_Destroyed || !mb.m_Awoken) continue;
					System.Reflection.MethodInfo m = Messages.Find(mb.GetType(), e.functionName);
					if (m != null) Messages.Invoke(mb, m);
				}
			}
		}

		void IAnimated.Animate()
		{
			foreach (AnimationState s in new List<AnimationState>(m_States.Values))
			{
				if (!s.enabled) continue;
				float from = s.time;
				s.time += Time.deltaTime * s.speed;
				bool ended = s.speed >= 0f ? s.time >= s.length : s.time <= 0f;
				SendEvents(s.clip, from, ended ? s.length : s.time, ended);
				if (ended)
				{
					s.enabled = false;
					s.time = 0f;
				}
			}
			if (!isPlaying && m_Queue.Count > 0)
			{
				string next = m_Queue[0];
				m_Queue.RemoveAt(0);
				State(next, null).enabled = true;
			}
		}
	}

	public class AnimationClip : Object
	{
		internal readonly List<AnimationEvent> m_Events = new List<AnimationEvent>();

		/// <summary>In seconds; the host sets it for a clip that has a length.</summary>
		public float length { get; set; }

		/// <summary>An event: when playing passes its time, its function is called on the scripts of the animation's object.</summary>
		public void AddEvent(AnimationEvent evt) { m_Events.Add(evt); }

		public void SampleAnimation(GameObject go, float time) { }
	}

	public class AnimationEvent
	{
		public string functionName { get; set; }
		public float time { get; set; }
	}

	public class AnimationState
	{
		internal AnimationState(string name, AnimationClip clip)
		{
			this.name = name;
			this.clip = clip;
		}

		public string name { get; }
		public AnimationClip clip { get; }
		public bool enabled { get; set; }
		public float time { get; set; }
		public float speed { get; set; } = 1f;
		public float length { get { return clip.length; } }

		public float normalizedTime
		{
			get { return length > 0f ? time / length : 0f; }
			set { time = value * length; }
		}
	}

	public enum AnimationCullingType
	{
		AlwaysAnimate,
		BasedOnRenderers
	}

	public enum PlayMode
	{
		StopSameLayer = 0,
		StopAll = 4
	}
}
