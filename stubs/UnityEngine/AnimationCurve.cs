// Stand-in for the Unity engine: AnimationCurve and Keyframe, a curve evaluated by hermite interpolation between keys.
using System;

namespace UnityEngine
{
	[Serializable]
	public struct Keyframe
	{
		public float time;
		public float value;
		public float inTangent;
		public float outTangent;

		public Keyframe(float time, float value) { this.time = time; this.value = value; inTangent = 0f; outTangent = 0f; }
		public Keyframe(float time, float value, float inTangent, float outTangent) { this.time = time; this.value = value; this.inTangent = inTangent; this.outTangent = outTangent; }
	}

	[Serializable]
	public class AnimationCurve
	{
		public Keyframe[] keys;

		public AnimationCurve(params Keyframe[] keys) { this.keys = keys ?? new Keyframe[0]; }
		public AnimationCurve() { keys = new Keyframe[0]; }

		public int length => keys.Length;

		/// <summary>The value at a time; before the first key and after the last the end values hold.</summary>
		public float Evaluate(float time)
		{
			if (keys == null || keys.Length == 0) return 0f;
			if (time <= keys[0].time) return keys[0].value;
			Keyframe last = keys[keys.Length - 1];
			if (time >= last.time) return last.value;
			int i = 1;
			while (keys[i].time < time) i++;
			Keyframe k0 = keys[i - 1], k1 = keys[i];
			float dt = k1.time - k0.time;
			if (dt <= 0f) return k1.value;
			float t = (time - k0.time) / dt, t2 = t * t, t3 = t2 * t;
			return (2f * t3 - 3f * t2 + 1f) * k0.value + (t3 - 2f * t2 + t) * k0.outTangent * dt
				+ (-2f * t3 + 3f * t2) * k1.value + (t3 - t2) * k1.inTangent * dt;
		}
	}
}
