/*
 * Subscribes in Awake to the linked pickup destination, and each time a pickup there is killed,
 * asks the loot bag results popup to process progress loot items; the amount is ignored.
 */
using UnityEngine;

public class cLootItemDestination : MonoBehaviour
{
    [SerializeField] public cPickupDestination m_PickupDestination;

    void Awake()
    {
        if (m_PickupDestination != null)
        {
            m_PickupDestination.m_OnPickupKilledEvent += PickupKilled;
        }
    }

    private void PickupKilled(int nAmount)
    {
        Main.LootBagResultsPopup.ProcessProgressLootItems();
    }
}
