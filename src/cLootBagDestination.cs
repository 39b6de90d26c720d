/*
 * Refreshes the linked loot bag screen whenever the pickup destination raises its pickup-killed
 * event, ignoring the amount passed.
 */
using UnityEngine;

public class cLootBagDestination : MonoBehaviour
{

    public cPickupDestination m_PickupDestination;
    public cLootBagScreen m_LootBagScreen;

    private void Awake()
    {
        if(m_PickupDestination != null)
        {
            m_PickupDestination.m_OnPickupKilledEvent += PickupKilled;
        }
    }

    private void PickupKilled(int nAmount)
    {
        m_LootBagScreen.RefreshAll();
    }

}
