/// <summary>
/// Woken by cPage.AwakeScripts, including on inactive children.
/// </summary>
public interface IAwake
{
	void OnAwake();
}
