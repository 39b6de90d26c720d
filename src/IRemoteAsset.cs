/// <summary>
/// Marks a data asset.
/// </summary>
public interface IRemoteAsset
{
}
