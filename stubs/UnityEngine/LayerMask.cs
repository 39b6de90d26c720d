// Stand-in for the Unity engine: LayerMask, a bit mask of layers, and the built-in layer names.
using System;

namespace UnityEngine
{
	[Serializable]
	public struct LayerMask
	{
		public int m_Mask;

		public int value { get => m_Mask; set => m_Mask = value; }

		/// <summary>The index of a built-in layer, -1 for a name the project never set up.</summary>
		public static int NameToLayer(string layerName)
		{
			switch (layerName)
			{
				case "Default": return 0;
				case "TransparentFX": return 1;
				case "Ignore Raycast": return 2;
				case "Water": return 4;
				case "UI": return 5;
				default: return -1;
			}
		}
	}
}
