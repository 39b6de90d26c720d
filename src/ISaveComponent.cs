/// <summary>
/// Asked by cTimeManager to write its state into the save data before the save is written.
/// </summary>
public interface ISaveComponent
{
	void SaveGame();
}
