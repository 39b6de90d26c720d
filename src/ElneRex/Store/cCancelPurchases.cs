/*
 * Asks the store manager to cancel purchases, doing nothing when no store manager exists.
 */
using UnityEngine;

namespace ElneRex.Store {
public class cCancelPurchases : MonoBehaviour 
{
    public void StartCancelPurchases()     
    {
		if (Main.FatStoreManager != null)
        {
            Main.FatStoreManager.CancelPurchases();
        }
    }
}
}
