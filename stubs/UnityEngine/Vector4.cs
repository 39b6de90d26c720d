// Stand-in for the Unity engine: Vector4, a 4D vector.
using System;

namespace UnityEngine
{
	[Serializable]
	public struct Vector4
	{
		public float x;
		public float y;
		public float z;
		public float w;

		public Vector4(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }

		public static Vector4 zero => new Vector4(0f, 0f, 0f, 0f);
		public static Vector4 one => new Vector4(1f, 1f, 1f, 1f);

		public override string ToString() => $"({x:F1}, {y:F1}, {z:F1}, {w:F1})";
	}
}
