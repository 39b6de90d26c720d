using UnityEngine;

/// <summary>
/// Registers itself in Main; nothing else uses it.
/// </summary>
public class cFreeCoinsManager : MonoBehaviour
{
	private void Awake()
	{
		Main.FreeCoinsManager = this;
	}
}
