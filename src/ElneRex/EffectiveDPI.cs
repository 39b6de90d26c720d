using UnityEngine;

namespace ElneRex
{
    /// <summary>
    /// The screen density used to scale touch distances. The engine reports 0 when it cannot tell
    /// the density, and then the 212 DPI reference screen is assumed, which leaves distances
    /// unscaled.
    /// </summary>
    public static class EffectiveDPI
    {
        private const float msc_ReferenceDPI = 212.0f;

        public static float Value
        {
            get { return Screen.dpi > 0.0f ? Screen.dpi : msc_ReferenceDPI; }
        }
    }
}
