using System.Collections.Generic;
using Soomla.Store;

namespace ElneRex.Store
{
    /// <summary>
    /// Made once in cFatStoreManager.SetupStore before the store is initialised. It passes the
    /// store's own events to the manager: initialisation, market price refreshes and the end of a
    /// restore. Purchases and balances are watched by the cSoomlaMonitor classes instead.
    /// </summary>
    public class StoreEventHandler
    {
        public StoreEventHandler()
        {
            StoreEvents.OnSoomlaStoreInitialized += onSoomlaStoreInitialized;
            StoreEvents.OnMarketItemsRefreshStarted += onMarketItemsRefreshStarted;
            StoreEvents.OnMarketItemsRefreshFinished += onMarketItemsRefreshFinished;
            StoreEvents.OnRestoreTransactionsFinished += onRestoreTransactionsFinished;
        }

        private void onSoomlaStoreInitialized()
        {
            Main.FatStoreManager.SoomlaHasBeenInitialised();
        }

        private void onMarketItemsRefreshStarted()
        {
            Main.FatStoreManager.SetMarketItemRefreshInProgress(true);
        }

        /// <summary>
        /// The refresh is over and prices are known, so no further request is needed.
        /// </summary>
        private void onMarketItemsRefreshFinished(List<MarketItem> marketItems)
        {
            Main.FatStoreManager.SetMarketItemRefreshInProgress(false);
            Main.FatStoreManager.MarketItemsHaveBeenRefreshed();
        }

        private void onRestoreTransactionsFinished(bool success)
        {
            Main.FatStoreManager.RestorePurchasesComplete(success);
        }
    }
}
