/*
 * Configures one wearable suspect item and holds the colour state written while suspects are
 * built. PickItemColours chooses a colour for each of the item's colour slots depending on whether
 * it is placed on the main suspect, as a shared clue or on a fake; the main pass records each
 * slot's main colour, which the later passes and the skin and hair getters read. AddBannedItems
 * feeds the clue ban set and Clear resets the picked state. The item is a shared asset, so its
 * chosen colours reflect only the latest pick.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
[CreateAssetMenu(fileName = "SuspectItemData", menuName = "Scriptable Objects/Suspect Item Data")]
public class cSuspectItemData : ScriptableObject, IRemoteAsset
{
    [Tooltip("After this item has been instantiated it will be renamed to this so that it works with animation.")]
    public string m_AnimationName;
    [Tooltip("When this item is used as a clue it will be instantiated on a parent object. It will then set the local transform to be equal to these values.")]
    public cClueTransform m_ClueTransform;
    [Tooltip("When this item is selected during the item selection phase, these items will be banned from being able to be clues. This is to stop clashes from happening such as sunglasses with eye colour.")]
    public cSuspectItemData[] m_BanItemsFromClues;
    [Tooltip("This item will have multiple item options for each material slot. This allows the same item to be picked between multiple suspects and then use the colour for the clue or to be different if not a clue.")]
    public cSuspectItemColour[] m_ItemColours;
    [Tooltip("If specified this item will be instantiated and used as the clue parent when this item is chosen as the clue.")]
    public cSuspectItemData m_ClueParentItem;
    [Tooltip("When this item is spawned as a clue parent then use this colour for the colouring phase.")]
    public cSuspectColourData m_ClueParentColour;
    [Tooltip("Any identikit object marked with this item for the building phase will instantiate the below prefab on the root but with the marked objects position and rotation.")]
    public GameObject m_ItemPrefab;
    [Tooltip("True will instantiate this item as a child of the root object and copy the transform. False will just instantiate this item as a child of the object marked for it.")]
    public bool m_InstantiateOnRoot;
    [Tooltip("Exclude this item from the clue selection phase?")]
    public bool m_CanBeUsedForClue;
    [Tooltip("Allow duplicates of this item? This should only be ticked if it has multiple colour options.")]
    public bool m_AllowDuplicates;

    /// <summary>
    /// -1 until cSuspectData.Init stamps the category index; not serialized, so it is not saved
    /// with the asset.
    /// </summary>
    [System.NonSerialized]
    [HideInInspector]
    public int m_Category = -1;
    /// <summary>
    /// True when the item is drawn as a clue or shared with a fake, false when it is a fake's own
    /// item; Clear resets it.
    /// </summary>
    [System.NonSerialized]
    [HideInInspector]
    public bool m_ClueItem;

    /// <summary>
    /// Per slot: a cache-enabled slot reuses the first of its possible colours already in the
    /// cached set, whatever the type. Otherwise MAIN and FAKE draw from a bag of the possible
    /// colours, FAKE leaving out the slot's main colour, and CLUE takes the main colour. Example:
    /// possible red, blue, green, and the main pass picked blue; FAKE draws from red and green, and
    /// CLUE gives blue, unless the slot uses the cache and green is already cached, which gives
    /// green.
    /// </summary>
    public void PickItemColours(ref HashSet<cSuspectColourData> cachedColours, ref cShuffleBag<cSuspectColourData> colourBag, eColourType colourType)
    {
        int nNumColourLists = m_ItemColours.Length;
        for(int nColourList = 0; nColourList < nNumColourLists; nColourList++)
        {
            cSuspectItemColour itemColour = m_ItemColours[nColourList];
            int nNumColours = itemColour.m_PossibleColours.Length;
            bool bFinished = false;

            //Check if we can use colour caching first.
            if(!bFinished && itemColour.m_UseCache)
            {
                //Check if one of our colours already exists in the hash set.
                for (int nColour = 0; nColour < nNumColours; nColour++)
                {
                    cSuspectColourData colourData = itemColour.m_PossibleColours[nColour];
                    if(cachedColours.Contains(colourData))
                    {
                        itemColour.m_ChosenColour = colourData;
                        bFinished = true;
                        break;
                    }
                }
            }

            if(!bFinished)
            {
                if(colourType != eColourType.CLUE)
                {
                    //Add to shuffle bag.
                    colourBag.Clear();
                    for (int nColour = 0; nColour < nNumColours; nColour++)
                    {
                        cSuspectColourData colourData = itemColour.m_PossibleColours[nColour];
                        if(colourType == eColourType.FAKE && colourData == itemColour.m_MainColour) { continue; }
                        colourBag.Add(colourData);
                    }

                    //Get next random from shuffle bag.
                    cSuspectColourData pickedColour = colourBag.GetNext();
                    itemColour.m_ChosenColour = pickedColour;
                    bFinished = true;
                }
                else
                {
                    //We want the main colour.
                    itemColour.m_ChosenColour = itemColour.m_MainColour;
                    bFinished = true;
                }
            }

            //Cache the colours.
            if(itemColour.m_UseCache)
            {
                // Claims the colour, so later cache-enabled slots, on this or later items until
                // the set is cleared, take it whenever it is among their options.
                if(!cachedColours.Contains(itemColour.m_ChosenColour)) { cachedColours.Add(itemColour.m_ChosenColour); }
            }

            // Only the main pass overwrites the main colour, which CLUE and FAKE passes and the
            // skin and hair getters read later.
            if(colourType == eColourType.MAIN) { itemColour.m_MainColour = itemColour.m_ChosenColour; }
        }
    }

    //Adds any banned clue items to the hash set.
    public void AddBannedItems(ref HashSet<cSuspectItemData> bannedItems)
    {
        // Items already in the set are kept once, since HashSet.Add ignores duplicates.
        int nNumItems = m_BanItemsFromClues.Length;
        for(int nItem = 0; nItem < nNumItems; nItem++)
        {
            cSuspectItemData item = m_BanItemsFromClues[nItem];
            bannedItems.Add(item);
        }
    }

    /// <summary>
    /// Returns the main colour of the first skin-flagged slot, or null when no slot is flagged or
    /// no main pass has set it.
    /// </summary>
    public cSuspectColourData GetSkinColour()
    {
        int nNumItemColours = m_ItemColours.Length;
        for(int nItemColour = 0; nItemColour < nNumItemColours; nItemColour++)
        {
            cSuspectItemColour itemColour = m_ItemColours[nItemColour];
            if(itemColour.m_UseAsSkinColour)
            {
                return itemColour.m_MainColour;
            }
        }
        return null;
    }

    /// <summary>
    /// Same as GetSkinColour, for the first hair-flagged slot.
    /// </summary>
    public cSuspectColourData GetHairColour()
    {
        int nNumItemColours = m_ItemColours.Length;
        for (int nItemColour = 0; nItemColour < nNumItemColours; nItemColour++)
        {
            cSuspectItemColour itemColour = m_ItemColours[nItemColour];
            if (itemColour.m_UseAsHairColour) { return itemColour.m_MainColour; }
        }
        return null;
    }

    /// <summary>
    /// Leaves m_Category as it is, so category indexes survive a clear.
    /// </summary>
    public void Clear()
    {
        int nNumItemColours = m_ItemColours.Length;
        for(int nItemColour = 0; nItemColour < nNumItemColours; nItemColour++)
        {
            cSuspectItemColour itemColour = m_ItemColours[nItemColour];
            itemColour.m_ChosenColour = null;
            itemColour.m_MainColour = null;
        }
        m_ClueItem = false;
    }

    [System.Serializable]
    public class cSuspectItemColour
    {
        public cSuspectColourData[] m_PossibleColours;
        public bool m_UseAsSkinColour;
        public bool m_UseAsHairColour;
        /// <summary>
        /// Slots with this set share colours through the cached set passed to PickItemColours.
        /// </summary>
        public bool m_UseCache;

        [System.NonSerialized]
        [HideInInspector]
        public cSuspectColourData m_ChosenColour;
        [System.NonSerialized]
        [HideInInspector]
        public cSuspectColourData m_MainColour;
    }

    [System.Serializable]
    public class cClueTransform
    {
        public Vector3 m_Position = new Vector3(0.0f, 0.0f, 0.0f);
        public Vector3 m_Rotation = new Vector3(0.0f, 0.0f, 0.0f);
        public Vector3 m_Scale = new Vector3(1.0f, 1.0f, 1.0f);
    }

    /// <summary>
    /// Selects the PickItemColours branch: MAIN records main colours, CLUE reuses them, FAKE avoids
    /// them.
    /// </summary>
    public enum eColourType
    {
        MAIN,
        CLUE,
        FAKE
    }
}
