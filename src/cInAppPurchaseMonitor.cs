/*
 * Tracks which market purchases are in progress and broadcasts their life cycle to subscribed
 * observers. ConnectToStore attaches handlers to the Soomla StoreEvents. Start events add an item
 * id to the in-progress list, and purchase, cancel and deferral events remove it, raising
 * PURCHASE_SUCCESS before PURCHASE_STOPPING for a completed purchase. An unexpected store error
 * ends every tracked purchase at once. Observers that subscribe after connection receive the
 * current state replayed first.
 */
using System;
using System.Collections.Generic;

using Soomla.Store;

public class cInAppPurchaseMonitor : cSoomlaMonitor
{
    public enum EventType
    {
        ALREADY_IN_PROGRESS,
        PURCHASE_STARTING,
        PURCHASE_STOPPING,
        PRICES_CAN_BE_QUERIED,
        PRICES_REFRESHED,
        PURCHASE_SUCCESS,
        CONSUME_SUCCESS,
    }

    public delegate void Observer(EventType eventType, String itemId);

    /// <summary>
    /// Holds each item id at most once, because the start handler skips ids that are already
    /// listed.
    /// </summary>
    private List<String> inProgress = new List<String>();
    private Observer observers = delegate(EventType e, String i) { };

    public void Subscribe(Observer observer)
    {
        // A late subscriber gets ALREADY_IN_PROGRESS for every open purchase, then
        // PRICES_CAN_BE_QUERIED, so it catches up before it receives live events.
        if (connectedToStore)
        {
            for (int num = inProgress.Count, a = 0; a < num; ++a)
            {
                observer(EventType.ALREADY_IN_PROGRESS, inProgress[a]);
            }
            observer(EventType.PRICES_CAN_BE_QUERIED, null);
        }
        observers += observer;
    }

    public void Unsubscribe(Observer observer)
    {
        observers -= observer;
    }

    /// <summary>
    /// Returns the live list rather than a copy. A store error replaces the list, so a held
    /// reference keeps the old ids.
    /// </summary>
    public List<string> KnownToBeInProgress
    {
        get { return inProgress; }
    }

    private void onMarketPurchaseCancelled(PurchasableVirtualItem pvi)
    {
        PurchaseStopping(pvi.ItemId, false);
    }

    private void onMarketPurchaseDeferred(PurchasableVirtualItem pvi, string payload)
    {
        PurchaseStopping(pvi.ItemId, false);
    }

    private void onMarketPurchase(PurchasableVirtualItem pvi, string payload, Dictionary<string, string> extra)
    {
        PurchaseStopping(pvi.ItemId, true);
    }

    private void onMarketPurchaseStarted(PurchasableVirtualItem pvi)
    {
        string itemId = pvi.ItemId;
        if (!inProgress.Contains(itemId))
        {
            inProgress.Add(itemId);
            observers(EventType.PURCHASE_STARTING, itemId);
        }
    }

    /// <summary>
    /// Ids not in the list are ignored, so a second stop for the same purchase raises nothing. The
    /// id is removed before PURCHASE_STOPPING, so observers at that point no longer see it as in
    /// progress.
    /// </summary>
    private void PurchaseStopping(string itemId, bool success)
    {
        if (inProgress.Contains(itemId))
        {
            if (success)
            {
                observers(EventType.PURCHASE_SUCCESS, itemId);
            }
            inProgress.Remove(itemId);
            observers(EventType.PURCHASE_STOPPING, itemId);
        }
    }

    private void onUnexpectedStoreError(int errorCode)
    {
        // The list is swapped for a new empty one before notifying, so observers already see
        // nothing in progress. Every id then gets PURCHASE_STOPPING without PURCHASE_SUCCESS.
        List<String> ip = inProgress;
        int count = ip.Count;
        if (count > 0)
        {
            inProgress = new List<string>();
            for (int i = 0; i < count; ++i)
            {
                observers(EventType.PURCHASE_STOPPING, ip[i]);
            }
        }
    }

    private void onMarketItemsRefreshFinished(List<MarketItem> marketItems)
    {
        observers(EventType.PRICES_REFRESHED, null);
    }

    protected override void ConnectToStore()
    {
        StoreEvents.OnMarketPurchaseCancelled += onMarketPurchaseCancelled;
        StoreEvents.OnMarketPurchaseDeferred += onMarketPurchaseDeferred;
        StoreEvents.OnMarketPurchase += onMarketPurchase;
        StoreEvents.OnMarketPurchaseStarted += onMarketPurchaseStarted;
        StoreEvents.OnUnexpectedStoreError += onUnexpectedStoreError;
        StoreEvents.OnMarketItemsRefreshFinished += onMarketItemsRefreshFinished;
        // Tells observers that were already subscribed that prices can now be requested. Observers
        // that subscribe later get this through Subscribe.
        observers(EventType.PRICES_CAN_BE_QUERIED, null);
    }

}
