/*
 * Wraps the Soomla store for the game. Awake registers this component, the purchase monitor and
 * the tracked store items in Main, and indexes the icon lists. Start initialises Soomla with the
 * FatStore assets and ties network reachability to a one-time market price refresh. The remaining
 * methods query StoreInfo and StoreInventory for names, formatted costs, balances and
 * affordability, and run purchases, restores, grants and removals. A real-money purchase records
 * its item id and shows the purchase-in-progress page, and the monitor subscription hides that
 * page when a stop event for the same id arrives. Other code sets several flags through the public
 * setters, and this class only reads them.
 */
using UnityEngine;
using System.Collections.Generic;

using Soomla;
using Soomla.Store;

using ElneRex;
using System.Text;
using Soomla.Profile;

namespace ElneRex
{
    namespace Store
    {
        public class cFatStoreManager : MonoBehaviour
        {
            /// <summary>
            /// Selects which of the three textures GetCurrencyIcon asks a cCurrencyIcons entry for.
            /// </summary>
            public enum eCurrencyIconSizes
            {
                CURRENCY_ICON_SMALL = 0,
                CURRENCY_ICON_MEDIUM,
                CURRENCY_ICON_LARGE
            }

            /// <summary>
            /// Set to true only through SoomlaHasBeenInitialised and never cleared here, so
            /// HasSoomlaBeenInitialised reports what other code has signalled.
            /// </summary>
            private bool m_SoomlaInitialised = false;
            /// <summary>
            /// True only when SetupStore found a ProfileEvents object and initialised
            /// SoomlaProfile.
            /// </summary>
            private bool m_UseSoomlaProfile = false;

            /// <summary>
            /// Must be true for RefreshMarketDetails to send a refresh request. A sent request
            /// clears it, and SetMarketItemRefreshInProgress(false) sets it again.
            /// </summary>
            private bool m_ReadyForMarketItemRefreshRequest = false;
            /// <summary>
            /// Once true, RefreshMarketDetails sends no more refresh requests for the life of this
            /// component.
            /// </summary>
            private bool m_HasRefreshedStoreMarketPrices = false;
            /// <summary>
            /// Filled from FatStore.GetVersion in SetupStore, so it reads 0 until Start has run.
            /// </summary>
            private int m_EconomySaveStructureVersion = 0;

            /// <summary>
            /// Lists are indexed only once, in Awake, so entries added after that are never found
            /// by name.
            /// </summary>
            public List<cCurrencyIcons> m_CurrencyIcons = new List<cCurrencyIcons>();
            public Dictionary<string, int> m_CurrencyIconLookup = new Dictionary<string, int>();

            public List<cIAPIcons> m_IAPIcons = new List<cIAPIcons>();
            public Dictionary<string, int> m_IAPIconLookup = new Dictionary<string, int>();

            /// <summary>
            /// Item of the most recent StartPurchaseAttempt. A stop event hides the in-progress
            /// page only when its id matches this one.
            /// </summary>
            private string m_PurchaseAttemptItemId = string.Empty;

            // custom events
            public static System.Action OnStartMarketRestore = () => { };
            /// <summary>
            /// Each event defaults to an empty lambda, so raising it with no subscribers does
            /// nothing and does not throw.
            /// </summary>
            public static System.Action OnEndMarketRestore = () => { };
            /// <summary>
            /// Raised by GiveCurrencyForFree after the balance has been increased, with the id,
            /// amount and reason passed through.
            /// </summary>
            public static System.Action<string, int, string> OnGiveCurrencyForFree = (currencyId, amount, why) => { };
            public static System.Action<string, string, bool> OnGiveItemForFree = (itemId, why, bSilent) => { };

            private void Awake()
            {
                // Registers in Main before any Start runs, so other components can reach these
                // objects from their own Start.
                Main.FatStoreManager = this;
                Main.InAppPurchasing = new cInAppPurchaseMonitor();
                Main.CommonCharacterPack = new cSimpleStoreItem("character_pack_common");
                Main.RareCharacterPack = new cSimpleStoreItem("character_pack_rare");
                Main.EpicCharacterPack = new cSimpleStoreItem("character_pack_epic");
                Main.Coins = new cCurrencyDealer("currency_coins");
                Main.Characters = new cSingleSelectionCategory(FatStore.CHARACTERS_CATEGORY);

                Main.NoAds = new cSimpleStoreItem("remove_adverts_01");
                Main.CoinDoubler = new cSimpleStoreItem("coin_doubler_01");

                // If the monitor is not yet connected to the store, this only adds the observer,
                // and no replayed events arrive.
                Main.InAppPurchasing.Subscribe(onInAppPurchaseEvent);

                // Maps each name to its index in m_CurrencyIcons, the first entry of a repeated
                // name: with names A, A, B, A maps to 0 and B to 2.
                int count = 0;
                foreach (cCurrencyIcons entry in m_CurrencyIcons)
                {
                    if (!m_CurrencyIconLookup.ContainsKey(entry.GetCurrencyName()))
                        m_CurrencyIconLookup.Add(entry.GetCurrencyName(), count);

                    ++count;
                }

                count = 0;
                // Same index scheme as the currency lookup: a repeated id keeps its first entry.
                foreach (cIAPIcons entry in m_IAPIcons)
                {
                    if (!m_IAPIconLookup.ContainsKey(entry.GetSoomlaID()))
                        m_IAPIconLookup.Add(entry.GetSoomlaID(), count);

                    ++count;
                }
            }

            /// <summary>
            /// Initialises the store first and only then listens for reachability, so a refresh
            /// request goes to an initialised SoomlaStore.
            /// </summary>
            void Start()
            {
                SetupStore();
                FatApp.OnReachabilityChanged += RefreshMarketDetails;
            }

            /// <summary>
            /// Sends a market refresh only when a connection exists, prices have not been refreshed
            /// yet and the ready flag is set. For example, a status other than NO_CONNECTION with
            /// the ready flag true and the refreshed flag false sends one request and clears the
            /// flag. Later reachability changes then do nothing until the flag is set again.
            /// </summary>
            void RefreshMarketDetails(FatApp.eOnlineStatus status, bool bWasOffline)
            {
                if (status != FatApp.eOnlineStatus.NO_CONNECTION)
                {
                    if (!m_HasRefreshedStoreMarketPrices && m_ReadyForMarketItemRefreshRequest)
                    {
                        try
                        {
                            SoomlaStore.RefreshMarketItemsDetails();
                            m_ReadyForMarketItemRefreshRequest = false;
                        }
                        catch (System.Exception e)
                        {
                            // The ready flag stays true after a failure, so the next reachability
                            // change tries the refresh again.
                            Debug.LogException(e);
                        }
                    }
                }
            }

            /// <summary>
            /// Inverted on purpose: a refresh in progress blocks new requests, and a finished
            /// refresh allows them again.
            /// </summary>
            public void SetMarketItemRefreshInProgress(bool inProgress)
            {
                m_ReadyForMarketItemRefreshRequest = !inProgress;
            }

            public void MarketItemsHaveBeenRefreshed()
            {
                m_HasRefreshedStoreMarketPrices = true;
            }

            /// <summary>
            /// An unknown name returns null rather than throwing. The other icon getters follow the
            /// same rule.
            /// </summary>
            public Texture2D GetCurrencyIcon(string currencyName, eCurrencyIconSizes iconSize)
            {
                if (m_CurrencyIconLookup.ContainsKey(currencyName))
                {
                    return m_CurrencyIcons[m_CurrencyIconLookup[currencyName]].GetCurrencyIcon(iconSize);
                }

                return null;
            }

            public Texture2D GetCurrencyIconSmall(string currencyName)
            {
                if (m_CurrencyIconLookup.ContainsKey(currencyName))
                {
                    return m_CurrencyIcons[m_CurrencyIconLookup[currencyName]].GetIconSmall();
                }

                return null;
            }

            public Texture2D GetCurrencyIconMedium(string currencyName)
            {
                if (m_CurrencyIconLookup.ContainsKey(currencyName))
                {
                    return m_CurrencyIcons[m_CurrencyIconLookup[currencyName]].GetIconMedium();
                }

                return null;
            }

            public Texture2D GetCurrencyIconLarge(string currencyName)
            {
                if (m_CurrencyIconLookup.ContainsKey(currencyName))
                {
                    return m_CurrencyIcons[m_CurrencyIconLookup[currencyName]].GetIconLarge();
                }

                return null;
            }


            /// <summary>
            /// Same lookup as the currency icons. An id absent from m_IAPIconLookup gives null.
            /// </summary>
            public Texture2D GetIAPIcon(string soomlaId)
            {
                if (m_IAPIconLookup.ContainsKey(soomlaId))
                {
                    return m_IAPIcons[m_IAPIconLookup[soomlaId]].GetTexture();
                }

                return null;
            }

            /// <summary>
            /// Sets tex to null for an unknown id so the out parameter is always assigned.
            /// </summary>
            public void GetIAPIcon(string soomlaId, out Texture2D tex)
            {
                if (m_IAPIconLookup.ContainsKey(soomlaId))
                {
                    m_IAPIcons[m_IAPIconLookup[soomlaId]].GetTexture(out tex);
                }
                else
                {
                    tex = null;
                }
            }

            /// <summary>
            /// Null, empty or unresolved ids give an empty string, so callers can display the
            /// result directly.
            /// </summary>
            public string GetItemName(string soomlaItemID, bool translate = false)
            {
                if (string.IsNullOrEmpty(soomlaItemID))
                    return string.Empty;

                VirtualItem virItem = StoreInfo.GetItemByItemId(soomlaItemID);

                if (virItem == null)
                    return string.Empty;

                if (translate)
                {
                    string tr = string.Empty;
                    // A missing term gives the untranslated name.
                    if (!I2.Loc.LocalizationManager.TryGetTermTranslation(virItem.Name, out tr))
                        tr = virItem.Name;

                    return tr;
                }
                else
                    return virItem.Name;
            }

            public string GetItemDescription(string soomlaItemID, bool translate = false)
            {
                if (string.IsNullOrEmpty(soomlaItemID))
                    return string.Empty;

                VirtualItem virItem = StoreInfo.GetItemByItemId(soomlaItemID);

                if (virItem == null)
                    return string.Empty;

                if (translate)
                {
                    string tr = string.Empty;
                    // As with the name, a term with no translation falls back to the raw
                    // description.
                    if (!I2.Loc.LocalizationManager.TryGetTermTranslation(virItem.Description, out tr))
                        tr = virItem.Description;

                    return tr;
                }
                else
                    return virItem.Description;
            }

            /// <summary>
            /// Returns the id of the currency that pays for the item. Market items and unresolved
            /// ids give an empty string, because no virtual currency is involved.
            /// </summary>
            public string GetItemCurrencyID(string soomlaItemID)
            {
                PurchasableVirtualItem chosenItem = (PurchasableVirtualItem)StoreInfo.GetItemByItemId(soomlaItemID);

                if (chosenItem == null)
                    return string.Empty;

                if (chosenItem.PurchaseType is PurchaseWithMarket)
                    return string.Empty;

                return ((PurchaseWithVirtualItem)chosenItem.PurchaseType).TargetItemId;
            }

            /// <summary>
            /// Returns display text for the item's price. Market items give the store's price
            /// string, and virtual-currency items give the amount with digit grouping. Any other
            /// purchase type, or an unresolved id, gives an empty string.
            /// </summary>
            public virtual string GetItemCost(string itemId)
            {
                PurchasableVirtualItem chosenItem = (PurchasableVirtualItem)StoreInfo.GetItemByItemId(itemId);

                if (chosenItem == null)
                    return string.Empty;

                if (chosenItem.PurchaseType is PurchaseWithMarket)
                {
                    // giveMarketItemsForFree returns false, so this branch and the free-grant
                    // branch in StartPurchaseAttempt are not taken.
                    if (giveMarketItemsForFree())
                    {
                        return I2.Loc.ScriptLocalization.UI_General.FreeIAP;
                    }

                    StringBuilder sb = new StringBuilder();

                    // The PlayerPrefs key is "RealMoney_", then the item id, then the line
                    // terminator that AppendLine adds. Every read and write below uses this same
                    // string.
                    sb.Append("RealMoney_");
                    sb.AppendLine(itemId);

                    // This string is empty until market details have been fetched, for example
                    // before a connection was available.
                    string cacheString = ((PurchaseWithMarket)chosenItem.PurchaseType).MarketItem.MarketPriceAndCurrency;

                    // Without a live price, the last price saved for this item is shown. Only an
                    // item that has never had a price shows the NA text.
                    if (string.IsNullOrEmpty(cacheString))
                    {
                        if (PlayerPrefs.HasKey(sb.ToString()))
                        {
                            return PlayerPrefs.GetString(sb.ToString());
                        }

                        return I2.Loc.ScriptLocalization.UI_General.NA;
                    }

                    // Saves the live price when no entry exists yet, then overwrites an entry that
                    // differs. Either way, the stored price tracks the newest market string.
                    if (!PlayerPrefs.HasKey(sb.ToString()))
                    {
                        PlayerPrefs.SetString(sb.ToString(), cacheString);
                        PlayerPrefs.Save();
                    }

                    if (string.Compare(PlayerPrefs.GetString(sb.ToString()), cacheString) != 0)
                    {
                        PlayerPrefs.SetString(sb.ToString(), cacheString);
                        PlayerPrefs.Save();
                    }

                    return cacheString;
                }

                if (chosenItem.PurchaseType is PurchaseWithVirtualItem)
                {
                    // The format adds group separators and forces at least one digit. An amount of
                    // 1500 gives "1,500" under a culture that uses commas, and 0 gives "0".
                    return ((PurchaseWithVirtualItem)chosenItem.PurchaseType).Amount.ToString("#,##0");
                }

                return string.Empty;
            }

            private bool giveMarketItemsForFree()
            {
                return false;
            }

            /// <summary>
            /// Numeric form of the cost: the market price for real-money items, or the currency
            /// amount for virtual ones. Unresolved items and other purchase types give 0.0.
            /// </summary>
            public virtual double GetItemCostAsDouble(string itemId)
            {
                PurchasableVirtualItem chosenItem = (PurchasableVirtualItem)StoreInfo.GetItemByItemId(itemId);

                if (chosenItem == null)
                    return 0.0;

                if (chosenItem.PurchaseType is PurchaseWithMarket)
                {
                    return ((PurchaseWithMarket)chosenItem.PurchaseType).MarketItem.Price;
                }

                if (chosenItem.PurchaseType is PurchaseWithVirtualItem)
                {
                    return ((PurchaseWithVirtualItem)chosenItem.PurchaseType).Amount;
                }

                return 0.0;
            }

            /// <summary>
            /// True only when the item is bought through the platform market. A null item and
            /// virtual-currency purchases give false.
            /// </summary>
            public bool IsRealMoneyPurchase(VirtualItem item)
            {
                PurchasableVirtualItem chosenItem = (PurchasableVirtualItem)item;

                if (chosenItem == null)
                    return false;

                if (chosenItem.PurchaseType is PurchaseWithMarket)
                {
                    return true;
                }

                if (chosenItem.PurchaseType is PurchaseWithVirtualItem)
                {
                    return false;
                }

                return false;
            }

            /// <summary>
            /// Looks the id up first, so an unresolved id gives false instead of reaching the
            /// purchase-type checks.
            /// </summary>
            public bool IsRealMoneyPurchase(string itemId)
            {
                VirtualItem virItem = StoreInfo.GetItemByItemId(itemId);

                if (virItem == null)
                    return false;

                PurchasableVirtualItem chosenItem = (PurchasableVirtualItem)virItem;

                if (chosenItem == null)
                    return false;

                if (chosenItem.PurchaseType is PurchaseWithMarket)
                {
                    return true;
                }

                if (chosenItem.PurchaseType is PurchaseWithVirtualItem)
                {
                    return false;
                }

                return false;
            }

            /// <summary>
            /// Runs from Start. The economy version is read before SoomlaStore.Initialize so
            /// GetEconomySaveStructureVersion reflects the asset set passed in.
            /// </summary>
            private void SetupStore()
            {
                //we don't use  events, we listen for the observable events instead, but soomla still wants to be initialised with a StoreEventHandler to receive Unity messages
                var storeEventHandler = new StoreEventHandler();

                // link in the store assets
                var storeAssets = new FatStore();

                m_EconomySaveStructureVersion = storeAssets.GetVersion();

                // init the store
                SoomlaStore.Initialize(storeAssets);

                // Profile support is optional. It is initialised only if a ProfileEvents component
                // exists in the loaded scenes.
                var pe = FindObjectOfType<ProfileEvents>();
                if (pe != null)
                {
                    m_UseSoomlaProfile = true;

                    // You NEED to initialize the SoomlaProfile before using it.
                    SoomlaProfile.Initialize();
                }
            }

            public int GetEconomySaveStructureVersion()
            {
                return m_EconomySaveStructureVersion;
            }

            public void SoomlaHasBeenInitialised()
            {
                m_SoomlaInitialised = true;
            }

            public bool HasSoomlaBeenInitialised()
            {
                return m_SoomlaInitialised;
            }

            public bool UsingProfileComponent()
            {
                return m_UseSoomlaProfile;
            }

            /// <summary>
            /// PURCHASE_STOPPING arrives for cancelled, deferred, successful and error-ended
            /// purchases, so the page is hidden and the buy sound plays on any outcome. This
            /// happens only while the page is active and the id matches the last attempt.
            /// </summary>
            private void onInAppPurchaseEvent(cInAppPurchaseMonitor.EventType eventType, string itemId)
            {
                if (eventType == cInAppPurchaseMonitor.EventType.PURCHASE_STOPPING && Main.UIManager.IsPageActive(cPage.ePage.PURCHASE_IN_PROGRESS_SCREEN) && itemId == m_PurchaseAttemptItemId)
                {
                    Main.UIManager.HidePage(cPage.ePage.PURCHASE_IN_PROGRESS_SCREEN);

                    Main.AudioManager.TryPlaySound(cAudioManager.eSound.GENERIC_BUY, null, true);
                }
            }

            /// <summary>
            /// The id is recorded before any early return, so even a skipped attempt replaces the
            /// previous one as the id that onInAppPurchaseEvent matches.
            /// </summary>
            public void StartPurchaseAttempt (string itemId)
            {
                VirtualItem virItem = StoreInfo.GetItemByItemId(itemId);

                m_PurchaseAttemptItemId = itemId;

                // An owned lifetime good is not bought again. Any balance above zero ends the
                // attempt here.
                if (virItem is LifetimeVG)
                {
                    if (GetItemBalance (itemId) > 0)
                        return;
                }

                bool isRealMoney = IsRealMoneyPurchase(virItem);
                if (isRealMoney && giveMarketItemsForFree())
                {
                    StoreInventory.GiveItem(itemId, 1);
                    return;
                }

                try {

                    StoreInventory.BuyItem(itemId);

                    // Only real-money purchases show the in-progress page. It stays up until the
                    // monitor reports PURCHASE_STOPPING for this id.
                    if (isRealMoney)
                    {
                        if (!Main.UIManager.IsPageActive(cPage.ePage.PURCHASE_IN_PROGRESS_SCREEN))
                        {
                            Main.UIManager.ShowPage(cPage.ePage.PURCHASE_IN_PROGRESS_SCREEN);
                        }
                    }

                } catch(InsufficientFundsException) {
                    
                }
            }

            /// <summary>
            /// Raises OnStartMarketRestore before asking the store to restore.
            /// RestorePurchasesComplete raises the matching end event whatever status it is given.
            /// </summary>
            public void RestorePurchases()
            {
                OnStartMarketRestore();

                SoomlaStore.RestoreTransactions();
            }

            public void CancelPurchases()
            {
                SoomlaStore.CancelTransactions();
            }

            public void RestorePurchasesComplete(bool status) 
            {
                OnEndMarketRestore();
            }

            /// <summary>
            /// Grants the currency first and raises the event afterwards, so listeners see the
            /// updated balance.
            /// </summary>
            private void GiveCurrencyForFree(string currencyId, int amount, string why)
            {
                StoreInventory.GiveItem(currencyId, amount);

                OnGiveCurrencyForFree(currencyId, amount, why);
            }

            public void GiveItemForFree(VirtualItem item, int amount, string why, bool bSilent = false)
            {
                if (item != null)
                {
                    // Compares exact runtime types, so only plain VirtualCurrency items take the
                    // currency path. Every other item, including any subclass, takes the general
                    // path and raises OnGiveItemForFree with bSilent.
                    if (item.GetType() == typeof(VirtualCurrency))
                    {
                        GiveCurrencyForFree(item.ItemId, amount, why);
                    }
                    else
                    {
                        StoreInventory.GiveItem(item.ItemId, amount);

                        OnGiveItemForFree(item.ItemId, why, bSilent);
                    }
                }
            }

            /// <summary>
            /// An id unknown to the store is logged and ignored rather than passed on.
            /// </summary>
            public void GiveItemForFree(string itemId, int amount, string why, bool bSilent = false) 
            {
                try {
                    VirtualItem item = StoreInfo.GetItemByItemId(itemId);
                    GiveItemForFree(item, amount, why, bSilent);
                } catch(VirtualItemNotFoundException) {
                    Debug.Log("GiveItemForFree : virtual item '" + itemId + "' not found in store");
                }
            }

            public void TakeItem(VirtualGood item, int amount = 1, string why = "")
            {
                if (item != null)
                {
                    StoreInventory.TakeItem(item.ItemId, amount);
                }
            }

            /// <summary>
            /// The item is resolved first, and StoreInventory.TakeItem runs only when the lookup
            /// returns an item. The why argument is not used.
            /// </summary>
            public void TakeItem(string itemId, int amount = 1, string why = "")
            {
                VirtualItem item = StoreInfo.GetItemByItemId(itemId);
                if (item != null)
                {
                    StoreInventory.TakeItem(itemId, amount);
                }
            }

            /// <summary>
            /// Market items count as affordable because the store handles payment, and a zero cost
            /// needs no balance. Otherwise the balance of the target currency is compared: with a
            /// cost of 100, a balance of 100 passes and 99 fails.
            /// </summary>
            public bool CanAffordItem(VirtualGood vg)
            {
                if (vg.PurchaseType is PurchaseWithMarket)
                    return true;

                int costToBuy = ((PurchaseWithVirtualItem)vg.PurchaseType).Amount;

                if (costToBuy == 0)
                    return true;

                string currencyId = ((PurchaseWithVirtualItem)vg.PurchaseType).TargetItemId;

                int currencyBalance = GetItemBalance(currencyId);

                if (currencyBalance >= costToBuy)
                {
                    return true;
                }

                return false;
            }

            /// <summary>
            /// Currency packs always return true without checking any balance.
            /// </summary>
            public bool CanAffordItem(VirtualCurrencyPack cp)
            {
                return true;
            }

            /// <summary>
            /// Same comparison as the VirtualGood overload, but with the currency and amount given
            /// directly. amountNeeded of 0 or less always passes for a non-negative balance.
            /// </summary>
            public bool CanAffordItem(string currencyId, int amountNeeded)
            {
                int currencyBalance = GetItemBalance(currencyId);

                if (currencyBalance >= amountNeeded)
                {
                    return true;
                }

                return false;
            }

            /// <summary>
            /// A null good has a balance of 0 instead of throwing.
            /// </summary>
            public int GetItemBalance (VirtualGood vg)
            {
                if (vg != null)
                {
                    return GetItemBalance (vg.ItemId);
                }

                return 0;
            }

            public int GetItemBalance (string itemId)
            {    
                return StoreInventory.GetItemBalance (itemId);
            }

        }
    }
}
