/*
 * Links one store item id to a button, its text fields and its badges, starts a purchase on click,
 * and redraws when the item's balance changes or a purchase event names the item. A click sets an
 * awaiting flag and asks the store manager to start a purchase. A later purchase-success event for
 * the same id notifies the observers added through Subscribe, and a purchase-stopping event clears
 * the flag. When the item is set to hide once owned and its balance is above zero, a refresh
 * deactivates the whole store object. Otherwise the refresh rewrites the name, description, price,
 * sale, best-value and best-seller fields.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using Soomla.Store;
using I2.Loc;
using System.Collections;

namespace ElneRex.Store {
public class cStoreItemIAP : MonoBehaviour
{
    /// <summary>
    /// Receives the id of the item whose awaited purchase succeeded.
    /// </summary>
    public delegate void Observer(string itemId);

    [Header("Soomla")]
    public string m_SoomlaItemID = string.Empty;
    /// <summary>
    /// When false, Awake adds no click listener, so purchases must come through ButtonPressed or
    /// PurchaseItem.
    /// </summary>
    public bool m_ButtonListener = true;

    [Header("UI")]
    public GameObject m_StoreObject;
    /// <summary>
    /// Takes effect only when m_StoreObject is set; a positive balance then deactivates that object
    /// instead of updating any text.
    /// </summary>
    public bool m_HideIfPurchased = false;
    public TextMeshProUGUI m_ItemName;
    public TextMeshProUGUI m_ItemDescription;
    public TextMeshProUGUI m_ItemPrice;
    public GameObject m_SaleIcon;
    public TextMeshPro m_SaleText;
    public GameObject m_BestValueIcon;
    public GameObject m_BestSellerIcon;

    /// <summary>
    /// Set by PurchaseItem and cleared only by a purchase-stopping event; a success event notifies
    /// observers only while this is true.
    /// </summary>
    private bool m_AwaitingPurchase = false;

    [Header("Translations")]
    public bool m_TranslateName = true;
    public bool m_TranslateDescription = true;

    /// <summary>
    /// Starts with an empty lambda, so invoking it never hits a null delegate, even after every
    /// added observer has unsubscribed.
    /// </summary>
    private Observer m_Observers = (string a) => { return; };

    void Awake()
    {
        if (m_ButtonListener) // needed for stuff like the stash npc, where there's no ui for this to mess up
        {
            Button iapButton = GetComponent<Button>();
            if (iapButton)
            {
                iapButton.onClick.AddListener(PurchaseItem);
            }
            else
            {
                Debug.LogError("Missing button component on " + gameObject.name, gameObject);
            }
        }
		// This subscription lasts from Awake to OnDestroy, while the purchase-event subscription
		// only lasts from OnEnable to OnDisable.
		StoreEvents.OnGoodBalanceChanged += OnGoodBalanceChanged;
    }

    void Start()
    {
        Refresh();
    }

    void OnDestroy()
    {
        StoreEvents.OnGoodBalanceChanged -= OnGoodBalanceChanged;
    }

    void OnEnable()
    {
        if (Main.InAppPurchasing != null)
        {
            Main.InAppPurchasing.Subscribe(OnInAppPurchaseEvent);
        }
    }

    void OnDisable()
    {
        if (Main.InAppPurchasing != null)
        {
            Main.InAppPurchasing.Unsubscribe(OnInAppPurchaseEvent);
        }
    }

    public void Subscribe(Observer observer)
    {
        m_Observers += observer;
    }

    public void Unsubscribe(Observer observer)
    {
        m_Observers -= observer;
    }

    public void ButtonPressed()
    {
        PurchaseItem();
    }

	public void OnGoodBalanceChanged(VirtualGood good, int balance, int amountAdded)
    {
        // A good with an empty id is treated as matching every item.
        if (string.IsNullOrEmpty(good.ItemId) || string.Compare(m_SoomlaItemID, good.ItemId) == 0)
        {
            // An inactive object runs no coroutine, so it refreshes at once.
            if (gameObject.activeInHierarchy)
                StartCoroutine(DelayedRefresh());
            else
                Refresh();
        }
    }

    private void OnInAppPurchaseEvent(cInAppPurchaseMonitor.EventType eventType, string itemId)
    {
        if (eventType != cInAppPurchaseMonitor.EventType.CONSUME_SUCCESS) /// dont refresh on try consume success so that we dont show a thankyou purchase message when the chest lootbag get bought
        {
            // An empty event id matches every item, as with balance changes.
            if (string.IsNullOrEmpty(itemId) || string.Compare(m_SoomlaItemID, itemId) == 0)
            {
                if (eventType == cInAppPurchaseMonitor.EventType.PURCHASE_SUCCESS && m_AwaitingPurchase)
                {
                    m_Observers(m_SoomlaItemID);
                }
				if (eventType == cInAppPurchaseMonitor.EventType.PURCHASE_STOPPING)
				{
					m_AwaitingPurchase = false;
				}
                // No activity check is made here; this handler only receives events between
                // OnEnable and OnDisable.
                StartCoroutine(DelayedRefresh());
            }
        }
    }

    public void Refresh()
    {
        if (m_StoreObject != null && m_HideIfPurchased)
        {
            // With m_HideIfPurchased set, a balance of 1 or more hides the object and skips the
            // text update.
            if (Main.FatStoreManager.GetItemBalance(m_SoomlaItemID) > 0)
            {
                m_StoreObject.SetActive(false);
                return;
            }
        }
        UpdateTextFields();
    }

    public virtual void PurchaseItem()
    {
        // An empty id means the item is not configured: no purchase starts and the awaiting flag
        // is left as it was.
        if (string.IsNullOrEmpty(m_SoomlaItemID)) { return; }

        m_AwaitingPurchase = true;

        Main.FatStoreManager.StartPurchaseAttempt(m_SoomlaItemID);
    }

    public void SetSoomlaID(string soomlaID)
    {
        // soomlaID must not be null, because Equals is called on it; passing the current id causes
        // no refresh.
        if (!soomlaID.Equals(m_SoomlaItemID))
        {
            m_SoomlaItemID = soomlaID;
            Refresh();
        }
    }

    private void UpdateTextFields()
    {
        // Without an id there is nothing to look up, so every field keeps its current content.
        if (string.IsNullOrEmpty(m_SoomlaItemID)) { return; }

        cFatStoreManager fatStoreManager = Main.FatStoreManager;
        if (m_ItemName) { m_ItemName.SetText(fatStoreManager.GetItemName(m_SoomlaItemID, m_TranslateName)); }
        if (m_ItemDescription) { m_ItemDescription.SetText(fatStoreManager.GetItemDescription(m_SoomlaItemID, m_TranslateDescription)); }
        if (m_ItemPrice) { m_ItemPrice.SetText(fatStoreManager.GetItemCost(m_SoomlaItemID)); }
        if (m_SaleIcon != null)
        {
            // The returned discount drives both the icon and the text; for example 20 shows the
            // icon and puts 20 into the localized percentage-off format, and 0 hides the icon.
            int discount = Main.TweakablesManager.IsItemOnSale(m_SoomlaItemID);
            m_SaleIcon.SetActive(discount > 0 ? true : false);
            // m_SaleText is written whenever m_SaleIcon is assigned, so both must be set together.
            m_SaleText.SetText(ScriptLocalization.UI_CoinStoreScreen.PercentageOff, discount);
        }
        if (m_BestValueIcon != null)
        {
            m_BestValueIcon.SetActive(Main.TweakablesManager.IsBestValueItem(m_SoomlaItemID));
        }
        if (m_BestSellerIcon != null)
        {
            m_BestSellerIcon.SetActive(Main.TweakablesManager.IsBestSellerItem(m_SoomlaItemID));
        }
    }

    private IEnumerator DelayedRefresh()
    {
        // Every call starts its own coroutine, so several events in one frame each cause one
        // refresh on the next frame.
        yield return null;
        Refresh();
    }
}
}
