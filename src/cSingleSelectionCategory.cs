using Soomla.Store;

/// <summary>
/// Watches a category of equippable goods of which one is selected (equipped) at a time, such as
/// the characters. Reports items becoming owned or lost and the selection changing; a subscriber
/// is first told every owned item and then the selected one.
/// </summary>
public class cSingleSelectionCategory : cSoomlaMonitor
{
    public enum EventType
    {
        ALREADY_UNLOCKED,
        ALREADY_SELECTED,
        NEWLY_UNLOCKED,
        NEWLY_LOCKED,
        NEWLY_SELECTED
    }

    public delegate void Observer(EventType eventType, string itemId);

    private readonly VirtualCategory category;
    private string startingItem = string.Empty;
    private string selectedItem = string.Empty;
    private Observer observers = (a, b) => { };

    public cSingleSelectionCategory(VirtualCategory category)
    {
        this.category = category;
    }

    public void Subscribe(Observer observer)
    {
        if (connectedToStore)
        {
            NotifyAlreadyKnown(observer);
        }
        observers += observer;
    }

    public void Unsubscribe(Observer observer)
    {
        observers -= observer;
    }

    /// <summary>
    /// The item every player owns: given when it is not owned, and selected when nothing is.
    /// </summary>
    public string StartingItem
    {
        get { return startingItem; }
        set
        {
            startingItem = value;
            if (connectedToStore)
            {
                GiveStartingItem();
            }
        }
    }

    /// <summary>
    /// The selected item's id; empty until the store is up.
    /// </summary>
    public string SelectedItem
    {
        get { return selectedItem; }
    }

    /// <summary>
    /// Selects an owned item of the category, which deselects the one before it.
    /// </summary>
    public void Select(string itemId)
    {
        if (StoreInventory.GetItemBalance(itemId) > 0)
        {
            StoreInventory.EquipVirtualGood(itemId);
        }
    }

    private void GiveStartingItem()
    {
        if (string.IsNullOrEmpty(startingItem))
        {
            return;
        }

        if (StoreInventory.GetItemBalance(startingItem) <= 0)
        {
            StoreInventory.GiveItem(startingItem, 1);
        }

        if (string.IsNullOrEmpty(FindSelectedItem()))
        {
            StoreInventory.EquipVirtualGood(startingItem);
        }
    }

    /// <summary>
    /// The item of the category that the store holds as equipped, or empty.
    /// </summary>
    private string FindSelectedItem()
    {
        foreach (string itemId in category.GoodItemIds)
        {
            if (StoreInventory.IsVirtualGoodEquipped(itemId))
            {
                return itemId;
            }
        }
        return string.Empty;
    }

    private void NotifyAlreadyKnown(Observer observer)
    {
        foreach (string itemId in category.GoodItemIds)
        {
            if (StoreInventory.GetItemBalance(itemId) > 0)
            {
                observer(EventType.ALREADY_UNLOCKED, itemId);
            }
        }

        if (!string.IsNullOrEmpty(selectedItem))
        {
            observer(EventType.ALREADY_SELECTED, selectedItem);
        }
    }

    private void onGoodBalanceChanged(VirtualGood vg, int balance, int amountAdded)
    {
        if (category.GoodItemIds.Contains(vg.ItemId))
        {
            // The balance before the change is balance minus amountAdded.
            bool oldOwned = balance > amountAdded;
            bool newOwned = balance > 0;
            if (!oldOwned && newOwned)
            {
                observers(EventType.NEWLY_UNLOCKED, vg.ItemId);
            }
            else if (oldOwned && !newOwned)
            {
                observers(EventType.NEWLY_LOCKED, vg.ItemId);
            }
        }
    }

    private void onGoodEquipped(EquippableVG good)
    {
        if (category.GoodItemIds.Contains(good.ItemId) && good.ItemId != selectedItem)
        {
            selectedItem = good.ItemId;
            observers(EventType.NEWLY_SELECTED, selectedItem);
        }
    }

    /// <summary>
    /// Gives the starting item where needed before listening, so it is reported as already owned,
    /// then tells the subscribers so far every owned item and the selected one.
    /// </summary>
    protected override void ConnectToStore()
    {
        GiveStartingItem();
        selectedItem = FindSelectedItem();

        StoreEvents.OnGoodBalanceChanged += onGoodBalanceChanged;
        StoreEvents.OnGoodEquipped += onGoodEquipped;

        NotifyAlreadyKnown(observers);
    }
}
