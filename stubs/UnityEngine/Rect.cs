// Stand-in for the Unity engine: Rect, a 2D rectangle (x, y, width, height).
using System;

namespace UnityEngine
{
	[Serializable]
	public struct Rect
	{
		public float x;
		public float y;
		public float width;
		public float height;

		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }

		public float xMin => x;
		public float yMin => y;
		public float xMax => x + width;
		public float yMax => y + height;

		public override string ToString() => $"(x:{x:F2}, y:{y:F2}, width:{width:F2}, height:{height:F2})";
	}
}
