/*
 * Starts a purchase restore from a UI call and ignores further calls while one is running. A flag
 * is set when the restore starts and cleared when the store manager's static end-of-restore event
 * fires.
 */
using UnityEngine;

namespace ElneRex.Store {
public class cRestorePurchases : MonoBehaviour 
{
    public bool m_IsRestoring = false;

    void Awake()
    {
		cFatStoreManager.OnEndMarketRestore += FinishedRestoring;
    }

	void OnDestroy()
	{
		// The event is static, so unsubscribing here stops it from calling back into a destroyed
		// object.
		cFatStoreManager.OnEndMarketRestore -= FinishedRestoring;
	}

    public void StartResorePurchases()     
    {
		if (Main.FatStoreManager != null && m_IsRestoring == false)
        {
			Main.AudioManager.TryPlaySound(cAudioManager.eSound.BUTTON_PRESS);
			Main.InputManager.ResetInput();

			m_IsRestoring = true;
            Main.FatStoreManager.RestorePurchases();
        }
    }

	public void FinishedRestoring()
	{
		m_IsRestoring = false;
	}
}
}
