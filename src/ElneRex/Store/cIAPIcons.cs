using UnityEngine;

namespace ElneRex.Store
{
    /// <summary>
    /// The icon of one store item, keyed by its Soomla item id.
    /// </summary>
    [System.Serializable]
    public class cIAPIcons
    {
        public string m_SoomlaID = string.Empty;
        public Texture2D m_Texture;

        public string GetSoomlaID()
        {
            return m_SoomlaID;
        }

        public Texture2D GetTexture()
        {
            return m_Texture;
        }

        public void GetTexture(out Texture2D tex)
        {
            tex = m_Texture;
        }
    }
}
