/// <summary>
/// Told by cTimeManager how many seconds the game was away, when it starts and when it comes back
/// from the background.
/// </summary>
public interface IResumeComponent
{
	void ResumeGame(float fDeltaTime);
}
