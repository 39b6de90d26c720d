using System.Collections.Generic;

/// <summary>
/// Draws its items at random without putting them back. Once every item has been drawn the next
/// GetNext starts over with all of them. An empty bag gives the type's default.
/// </summary>
public class cShuffleBag<T>
{
	// Items not yet drawn this round are kept at the front, [0, m_nRemaining)
	private List<T> m_Items = new List<T>();
	private int m_nRemaining = 0;

	public void Add(T item)
	{
		m_Items.Add(item);

		// Put it among the items still to draw
		int last = m_Items.Count - 1;
		m_Items[last] = m_Items[m_nRemaining];
		m_Items[m_nRemaining] = item;
		++m_nRemaining;
	}

	public void Add(T item, int count)
	{
		for (int i = 0; i < count; ++i)
		{
			Add(item);
		}
	}

	public void Clear()
	{
		m_Items.Clear();
		m_nRemaining = 0;
	}

	public T GetNext()
	{
		if (m_Items.Count == 0)
		{
			return default(T);
		}

		// Refill
		if (m_nRemaining == 0)
		{
			m_nRemaining = m_Items.Count;
		}

		int index = UnityEngine.Random.Range(0, m_nRemaining);
		T item = m_Items[index];

		// Move it behind the items still to draw
		--m_nRemaining;
		m_Items[index] = m_Items[m_nRemaining];
		m_Items[m_nRemaining] = item;

		return item;
	}

	// Puts every drawn item back
	public void Reset()
	{
		m_nRemaining = m_Items.Count;
	}

	// True once every item has been drawn this round
	public bool HasFinished()
	{
		return m_nRemaining == 0;
	}

	public int GetNumberOfElements()
	{
		return m_Items.Count;
	}
}
