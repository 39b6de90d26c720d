using System.Text;

/// <summary>
/// A string buffer reused for text built every frame: Clear, Append, then read string_base.
/// </summary>
public class cSpeedString
{
	public StringBuilder string_builder;

	public cSpeedString(int capacity)
	{
		string_builder = new StringBuilder(capacity);
	}

	// The text built so far
	public string string_base
	{
		get { return string_builder.ToString(); }
	}

	public void Clear()
	{
		string_builder.Length = 0;
	}

	public void Append(string value)
	{
		string_builder.Append(value);
	}

	public void Append(int value)
	{
		string_builder.Append(value);
	}
}
