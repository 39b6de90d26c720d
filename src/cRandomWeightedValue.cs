using System.Collections.Generic;

/// <summary>
/// Shared weighted picker: Reset, add one weighting per item, then GetRandomItem returns an item's
/// index with a probability in proportion to its weight. Weights need not add up to anything.
/// </summary>
public static class cRandomWeightedValue
{
	private static List<float> m_Weightings = new List<float>();
	private static float m_fTotalWeighting = 0.0f;

	public static void Reset()
	{
		m_Weightings.Clear();
		m_fTotalWeighting = 0.0f;
	}

	public static void AddWeighting(float fWeighting)
	{
		m_Weightings.Add(fWeighting);
		m_fTotalWeighting += fWeighting;
	}

	/// <summary>
	/// Returns -1 when no item has a weight above zero.
	/// </summary>
	public static int GetRandomItem()
	{
		float fRandom = UnityEngine.Random.Range(0.0f, m_fTotalWeighting);
		float fCumulative = 0.0f;

		for (int i = 0, count = m_Weightings.Count; i < count; ++i)
		{
			fCumulative += m_Weightings[i];

			// Items without weight are never picked
			if (m_Weightings[i] > 0.0f && fRandom <= fCumulative)
			{
				return i;
			}
		}

		return -1;
	}
}
