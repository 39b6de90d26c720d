using Soomla.Store;

/// <summary>
/// One currency's balance, kept in the store inventory under the currency's item id. Coins
/// collected during a run are held apart until DepositCollected banks them; subscribers are told
/// the balance to show, which counts them.
/// </summary>
public class cCurrencyDealer : cSoomlaMonitor
{
    public enum EventType
    {
        CURRENT_BALANCE,
        BALANCE_CHANGED
    }

    /// <summary>
    /// balance is BalanceToReport at the time of the event.
    /// </summary>
    public delegate void Observer(EventType eventType, int balance);

    private readonly string currencyID;
    /// <summary>
    /// The store currency that records the starting amount once it has been given: for
    /// "currency_coins" it is "currency_coins_starting", FatStore.GIVEN_STARTING_COINS_CURRENCY.
    /// </summary>
    private readonly string startingCurrencyID;
    private int startingAmount;
    private int collected;
    private Observer observers = (a, b) => { };

    public cCurrencyDealer(string currencyID)
    {
        this.currencyID = currencyID;
        startingCurrencyID = currencyID + "_starting";
    }

    public void Subscribe(Observer observer)
    {
        if (connectedToStore)
        {
            observer(EventType.CURRENT_BALANCE, BalanceToReport);
        }
        observers += observer;
    }

    public void Unsubscribe(Observer observer)
    {
        observers -= observer;
    }

    /// <summary>
    /// The balance held in the store, without coins collected in the current run; 0 until the
    /// store is up.
    /// </summary>
    public int PersistedBalance
    {
        get { return connectedToStore ? StoreInventory.GetItemBalance(currencyID) : 0; }
    }

    /// <summary>
    /// What the balance display shows: the stored balance plus coins collected in the current run.
    /// </summary>
    public int BalanceToReport
    {
        get { return PersistedBalance + collected; }
    }

    /// <summary>
    /// The amount a new player starts with. It is given once: the first time the store is up with
    /// an amount set and nothing recorded as given before.
    /// </summary>
    public int StartingAmount
    {
        get { return startingAmount; }
        set
        {
            startingAmount = value;
            if (connectedToStore)
            {
                GiveStartingAmount();
            }
        }
    }

    /// <summary>
    /// Takes the amount from the stored balance. Callers check the balance first.
    /// </summary>
    public void Draw(int amount, string why)
    {
        StoreInventory.TakeItem(currencyID, amount);
    }

    /// <summary>
    /// Adds the amount to the stored balance at once.
    /// </summary>
    public void DepositReward(int amount, string why)
    {
        StoreInventory.GiveItem(currencyID, amount);
    }

    /// <summary>
    /// Counts coins picked up during a run; they are only stored by DepositCollected.
    /// </summary>
    public void Collect(int amount)
    {
        collected += amount;
        observers(EventType.BALANCE_CHANGED, BalanceToReport);
    }

    /// <summary>
    /// Banks the coins collected in the run into the stored balance.
    /// </summary>
    public void DepositCollected(string why)
    {
        if (collected > 0)
        {
            int amount = collected;
            collected = 0;
            StoreInventory.GiveItem(currencyID, amount);
        }
    }

    private void GiveStartingAmount()
    {
        if (startingAmount > 0 && StoreInventory.GetItemBalance(startingCurrencyID) == 0)
        {
            StoreInventory.GiveItem(startingCurrencyID, startingAmount);
            StoreInventory.GiveItem(currencyID, startingAmount);
        }
    }

    private void onCurrencyBalanceChanged(VirtualCurrency vc, int balance, int amountAdded)
    {
        if (vc.ItemId == currencyID)
        {
            observers(EventType.BALANCE_CHANGED, BalanceToReport);
        }
    }

    /// <summary>
    /// Gives the starting amount where due before listening, then tells the subscribers so far
    /// the balance.
    /// </summary>
    protected override void ConnectToStore()
    {
        GiveStartingAmount();
        StoreEvents.OnCurrencyBalanceChanged += onCurrencyBalanceChanged;
        observers(EventType.CURRENT_BALANCE, BalanceToReport);
    }
}
