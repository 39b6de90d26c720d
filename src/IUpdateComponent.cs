/// <summary>
/// Updated by cTimeManager once a frame, with the frame's delta time in seconds.
/// </summary>
public interface IUpdateComponent
{
	void UpdateGame(float fDeltaTime);
}
