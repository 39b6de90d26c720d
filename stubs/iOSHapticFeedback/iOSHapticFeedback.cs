// Stand-in for the iOS haptic feedback plugin: this machine has no haptic engine, so nothing is felt.
public class iOSHapticFeedback
{
	public enum iOSFeedbackType
	{
		SelectionChange,
		ImpactMedium,
		Success,
		Warning,
		Failure
	}

	public static readonly iOSHapticFeedback Instance = new iOSHapticFeedback();

	public bool HasHaptic()
	{
		return false;
	}

	public void Trigger(iOSFeedbackType feedbackType)
	{
	}
}
