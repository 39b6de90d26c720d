/*
 * Tracks whether the player owns one store item, meaning its balance is above zero, and notifies
 * observers when ownership changes. ConnectToStore reads the starting balance and reports
 * ALREADY_GAINED if the item is owned, and the balance-change handler keeps the owned flag
 * current. Observers that subscribe after connection get that same notice at once.
 */
using Soomla.Store;

public class cSimpleStoreItem : cSoomlaMonitor
{
    public enum EventType
    {
        ALREADY_GAINED,
        NEWLY_GAINED,
        NEWLY_LOST
    }

    public delegate void Observer(EventType eventType, string itemID);

    private readonly string itemID;
    private bool owned;
    private Observer observers = (a, b) => { };

    public cSimpleStoreItem(string itemID)
    {
        this.itemID = itemID;
    }

    public void Subscribe(Observer observer)
    {
        if (connectedToStore)
        {
            NotifyAlreadyOwned(observer);
        }
        observers += observer;
    }

    public void Unsubscribe(Observer observer)
    {
        observers -= observer;
    }

    public bool Owned
    {
        get { return owned; }
    }

    /// <summary>
    /// The balance before the change is balance minus amountAdded, so the item was owned before if
    /// balance is greater than amountAdded. A balance of 1 after adding 1 gives NEWLY_GAINED, and a
    /// balance of 0 after adding -1 gives NEWLY_LOST. A balance of 2 after adding 1 raises nothing.
    /// </summary>
    private void onGoodBalanceChanged(VirtualGood vg, int balance, int amountAdded)
    {
        if (vg.ItemId == itemID)
        {
            bool oldOwned = balance > amountAdded;
            bool newOwned = balance > 0;
            owned = newOwned;
            if (!oldOwned && newOwned)
            {
                observers(EventType.NEWLY_GAINED, itemID);
            }
            else if (oldOwned && !newOwned)
            {
                observers(EventType.NEWLY_LOST, itemID);
            }
        }
    }

    protected override void ConnectToStore()
    {
        StoreEvents.OnGoodBalanceChanged += onGoodBalanceChanged;
        // Sets the flag from the current balance before announcing it, so observers reading Owned
        // during ALREADY_GAINED see true.
        owned = StoreInventory.GetItemBalance(itemID) > 0;
        NotifyAlreadyOwned(observers);
    }

    private void NotifyAlreadyOwned(Observer observer)
    {
        if (owned)
        {
            observer(EventType.ALREADY_GAINED, itemID);
        }
    }

}
