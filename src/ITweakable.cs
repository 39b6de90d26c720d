/// <summary>
/// Told by cTweakablesManager to re-read the tweakable values.
/// </summary>
public interface ITweakable
{
	void UpdateTweakables();
}
