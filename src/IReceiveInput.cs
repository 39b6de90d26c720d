using UnityEngine;

/// <summary>
/// A receiver of the touches that cInputManager reads, in screen pixels.
/// </summary>
public interface IReceiveInput
{
	void ProcessSwipe(Vector2 start, Vector2 end);
	void ProcessTapDown(Vector2 position);
	void ProcessTapUp(Vector2 start, Vector2 end);

	/// <summary>
	/// In pixels on a 212 DPI screen; cInputManager scales it to the device.
	/// </summary>
	float GetMinimumSwipeLength();
}
