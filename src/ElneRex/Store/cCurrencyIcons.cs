/*
 * Returns one of a currency's three textures, picked by a cFatStoreManager.eCurrencyIconSizes
 * value or by a getter per size; all fields are public and filled from outside.
 */
using UnityEngine;

namespace ElneRex.Store
{
    /// <summary>
    /// One currency's icons in three sizes, keyed by the currency's name.
    /// </summary>
    [System.Serializable]
    public class cCurrencyIcons
    {
        /// <summary>
        /// Defaults to empty, not null, so an entry that was never named still gives a string.
        /// </summary>
        public string m_CurrencyName = string.Empty;
        public Texture2D m_IconSmall;
        public Texture2D m_IconMedium;
        public Texture2D m_IconLarge;

        public string GetCurrencyName()
        {
            return m_CurrencyName;
        }

        public Texture2D GetCurrencyIcon(cFatStoreManager.eCurrencyIconSizes iconSize)
        {
            switch (iconSize)
            {
                case cFatStoreManager.eCurrencyIconSizes.CURRENCY_ICON_SMALL: return m_IconSmall;
                case cFatStoreManager.eCurrencyIconSizes.CURRENCY_ICON_MEDIUM: return m_IconMedium;
                case cFatStoreManager.eCurrencyIconSizes.CURRENCY_ICON_LARGE: return m_IconLarge;
            }

            // Reached only for a value outside the three named sizes, such as an integer cast to
            // the enum.
            return null;
        }

        public Texture2D GetIconSmall()
        {
            return m_IconSmall;
        }

        public Texture2D GetIconMedium()
        {
            return m_IconMedium;
        }

        public Texture2D GetIconLarge()
        {
            return m_IconLarge;
        }
    }
}
