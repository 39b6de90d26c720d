using Soomla.Store;

/// <summary>
/// Base of the classes that watch the store. They are made before the store is initialised, so
/// each waits for the store's initialised event and then connects once.
/// </summary>
public class cSoomlaMonitor
{
    /// <summary>
    /// False until the store is up; subscribers arriving later are first told the current state.
    /// </summary>
    protected bool connectedToStore;

    public cSoomlaMonitor()
    {
        StoreEvents.OnSoomlaStoreInitialized += onSoomlaStoreInitialized;
    }

    private void onSoomlaStoreInitialized()
    {
        StoreEvents.OnSoomlaStoreInitialized -= onSoomlaStoreInitialized;
        if (!connectedToStore)
        {
            connectedToStore = true;
            ConnectToStore();
        }
    }

    /// <summary>
    /// Called once, when the store is up: subscribe to the store's events and read the current
    /// state here.
    /// </summary>
    protected virtual void ConnectToStore()
    {
    }
}
