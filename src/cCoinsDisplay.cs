/*
 * Shows a currency balance in a text field, minus the pickup manager's amount for the chosen
 * pickup type. Balance changes and pickups reaching the destination both queue a refresh delayed
 * by one frame. A flag keeps only one refresh pending at a time, and the text is rewritten only
 * when the shown number changes.
 */
using UnityEngine;
using TMPro;
using System.Collections;

public class cCoinsDisplay : MonoBehaviour
{
    public cPickupManager.ePickupType m_PickupType;

	public cPickupDestination m_PickupDestination;
	public TextMeshProUGUI m_Text;

    private bool m_bWillRefresh;
    /// <summary>
    /// Stays -1 until the first balance event, so an earlier refresh shows -1 minus any pickup
    /// amount.
    /// </summary>
    private int m_nReportedBalance = -1;
    private int m_nLastDisplayed = -1;

    void Awake()
    {
        if (m_PickupDestination != null)
        {
            m_PickupDestination.m_OnPickupKilledEvent += PickupKilled;
        }
    }

    void OnEnable()
    {
		Main.Coins.Subscribe(onBalanceChanged);
		// A refresh queued before the display was disabled stopped with it: it is queued again.
		if (m_bWillRefresh)
		{
			m_bWillRefresh = false;
			RefreshLater();
		}
    }

    void OnDisable()
    {
		Main.Coins.Unsubscribe(onBalanceChanged);
    }

    public void RefreshLater()
    {
		// An inactive object cannot run coroutines, so nothing is queued here; a refresh already
		// pending is requeued by OnEnable.
		if (gameObject.activeInHierarchy && !m_bWillRefresh)
        {
            StartCoroutine(Refresh());
            m_bWillRefresh = true;
        }
    }

    public void RefreshNow()
    {
        int nBalance = m_nReportedBalance;

        if (m_PickupType != cPickupManager.ePickupType.NOT_SET)
        {
			// For example, a balance of 500 with 30 still in pickups shows 470.
			nBalance -= Main.PickupManager.GetPickupAmount(m_PickupType);
		}

		// Skips rewriting the text when the number has not changed, for example a balance change
		// that the pickup amount cancels out.
		if (m_nLastDisplayed != nBalance)
		{
			m_Text.SetText("{0}", nBalance);
			m_nLastDisplayed = nBalance;
		}
    }

    IEnumerator Refresh()
    {
        // yield one frame to prevent thrashing when multiple notifications come in
        yield return null; 

        m_bWillRefresh = false;
        RefreshNow();
    }

	private void onBalanceChanged(cCurrencyDealer.EventType eventType, int value)
    {
		if (m_nReportedBalance != value)
        {
            m_nReportedBalance = value;
            RefreshLater();
        }
    }

    private void PickupKilled(int nAmount)
    {
        RefreshLater();
    }
}
