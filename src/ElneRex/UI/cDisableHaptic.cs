/*
 * Hides its GameObject at Awake when the haptic feedback singleton reports no haptic support, and
 * leaves it active otherwise.
 */
using UnityEngine;

namespace ElneRex.UI
{
    public class cDisableHaptic : MonoBehaviour
    {
        #region UNITY_CALLS
        //-----------------------------------------------------------------
        private void Awake()
        {
            bool bHasHaptic = iOSHapticFeedback.Instance.HasHaptic();
            gameObject.SetActive(bHasHaptic);
        }
        //-----------------------------------------------------------------
        #endregion UNITY_CALLS
    }
}
