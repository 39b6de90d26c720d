/// <summary>
/// How a debug menu entry is shown: a button that runs an action, an editable value or a label.
/// </summary>
public enum eDebugMenuType
{
	ACTION,
	EDITABLE,
	LABEL
}
