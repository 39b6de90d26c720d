/*
 * Holds the designer-set item categories and colour palettes and builds item sets for a group of
 * suspects: a main suspect, clues drawn from its items, and fake suspects that share some of those
 * clues. Init must run first to stamp each item with its category index and allocate the lists.
 * GetRandomMainSuspectItems fills the banned and used item sets, GetClues draws from the main
 * items, and GetRandomFakeSuspectItems relies on both. The item assets themselves carry the chosen
 * colours and clue flag, and each method returns the same reused list, so a later call changes
 * what earlier results show; ClearAll resets all of it.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
[CreateAssetMenu(fileName = "SuspectData", menuName = "Scriptable Objects/Suspect Data")]
public class cSuspectData : ScriptableObject, IRemoteAsset
{
    /// <summary>
    /// Array position is the category index Init stores on each item and the order every returned
    /// list is sorted into.
    /// </summary>
    public cSuspectCategory[] m_SuspectCategories;
    /// <summary>
    /// Shader property ID for "_Colour", set by Init; not serialized, so it is 0 until Init runs.
    /// </summary>
    [System.NonSerialized]
    [HideInInspector]
    public int m_ColourStringHash;

    public cSuspectColourData[] m_SuspectColours;
    public cSuspectColourData[] m_SkinColours;
    public cSuspectColourData[] m_HairColours;
    public int[] m_ItemsInCommon;

    private cShuffleBag<cSuspectColourData> m_ColourBag = new cShuffleBag<cSuspectColourData>();
    private cShuffleBag<cSuspectItemData> m_ItemsBag = new cShuffleBag<cSuspectItemData>();
    
    /// <summary>
    /// Colours claimed by cache-enabled slots, items the main suspect bans as clues, the main
    /// suspect's own items, and the categories already filled by a shared clue on the current fake.
    /// </summary>
    private HashSet<cSuspectColourData> m_CachedColours = new HashSet<cSuspectColourData>();
    private HashSet<cSuspectItemData> m_BannedItems = new HashSet<cSuspectItemData>();
    private HashSet<cSuspectItemData> m_CachedItems = new HashSet<cSuspectItemData>();
    private HashSet<int> m_CachedCategories = new HashSet<int>();

    private List<cSuspectItemData> m_MainItems;
    private List<cSuspectItemData> m_FakeItems;
    private List<cSuspectItemData> m_Clues;

    public void Init()
    {
        //Set the category.
        int nNumCategories = m_SuspectCategories.Length;
        // Each item learns its category index, which SortItems and the fake builder's category
        // skipping rely on.
        for(int nCategory = 0; nCategory < nNumCategories; nCategory++)
        {
            int nNumItems = m_SuspectCategories[nCategory].m_SuspectItems.Length;

            for(int nItem = 0; nItem < nNumItems; nItem++)
            {
                m_SuspectCategories[nCategory].m_SuspectItems[nItem].m_Category = nCategory;
            }
        }

        //Preallocate.
        m_MainItems = new List<cSuspectItemData>(nNumCategories);
        m_FakeItems = new List<cSuspectItemData>(nNumCategories);
        m_Clues = new List<cSuspectItemData>(nNumCategories);

        //Cache the colour hash.
        m_ColourStringHash = Shader.PropertyToID("_Colour");
    }

    public List<cSuspectItemData> GetRandomFakeSuspectItems(int nNumItemsInCommon)
    {
        // Keeps at least one main item and one clue unshared: with 4 main items, 2 clues and a
        // request of 3, the first test passes and the second lowers it to 1.
        if(nNumItemsInCommon >= m_MainItems.Count)
        {
            nNumItemsInCommon = m_MainItems.Count - 1;
        }
        if (nNumItemsInCommon >= m_Clues.Count)
        {
            nNumItemsInCommon = m_Clues.Count - 1;
        }

        m_CachedColours.Clear();
        m_CachedCategories.Clear();
        m_FakeItems.Clear();
        // The bag is then filled with the current clues only, so a fake's shared items always come
        // from them.
        m_ItemsBag.Clear();

        int nNumClues = m_Clues.Count;
        for(int nClue = 0; nClue < nNumClues; nClue++)
        {
            cSuspectItemData clueItemData = m_Clues[nClue];
            m_ItemsBag.Add(clueItemData);
        }

        //Instantiate the paired clues first.
        for(int nCurrentItemInCommon = 0; nCurrentItemInCommon < nNumItemsInCommon; nCurrentItemInCommon++)
        {
            cSuspectItemData itemData = m_ItemsBag.GetNext();
            // CLUE gives the shared item the main suspect's colours, so the fake matches on this
            // clue.
            itemData.PickItemColours(ref m_CachedColours, ref m_ColourBag, cSuspectItemData.eColourType.CLUE);
            itemData.m_ClueItem = true;
            // Recorded so the category loop below gives this fake no second item from the same
            // category.
            m_CachedCategories.Add(itemData.m_Category);
            m_FakeItems.Add(itemData);
        }

        int nNumCategories = m_SuspectCategories.Length;
        for(int nNormalCategory = 0; nNormalCategory < nNumCategories; nNormalCategory++)
        {
            cSuspectCategory category = m_SuspectCategories[nNormalCategory];

            if (m_CachedCategories.Contains(nNormalCategory)) { continue; }
            // Random.Range(0, 100) yields 0 to 99, so a chance of 30 keeps the category about 30%
            // of the time, 0 never and 100 always.
            if(Random.Range(0, 100) >= category.m_Chance) { continue; }

            //Pick suspect items.
            m_ItemsBag.Clear();
            int nItems = category.m_SuspectItems.Length;
            for (int nItem = 0; nItem < nItems; nItem++)
            {
                cSuspectItemData itemData = category.m_SuspectItems[nItem];
                // Items the main suspect already wears are left out unless they allow duplicates,
                // in which case they can still differ by colour.
                if(!m_CachedItems.Contains(itemData) || itemData.m_AllowDuplicates)
                {
                    m_ItemsBag.Add(itemData);
                }
            }

            if(m_ItemsBag.GetNumberOfElements() == 0) { continue; }
            cSuspectItemData newItemData = m_ItemsBag.GetNext();
            // FAKE leaves out each slot's main colour, unless that slot reuses a cached colour.
            newItemData.PickItemColours(ref m_CachedColours, ref m_ColourBag, cSuspectItemData.eColourType.FAKE);
            newItemData.m_ClueItem = false;
            m_FakeItems.Add(newItemData);
        }

        //Sort by category so that the list is in hierarchy order.
        m_FakeItems.Sort(SortItems);
        return m_FakeItems;
    }

    /// <summary>
    /// Picks nClues clue items (fewer if fewer are eligible) from the current main suspect's items,
    /// skipping banned items and items not allowed as clues. It must run after
    /// GetRandomMainSuspectItems.
    /// </summary>
    public List<cSuspectItemData> GetClues(int nClues)
    {
        //Check that we dont go out of bounds.
        if(nClues >= m_MainItems.Count)
        {
            // Keeps at least one main item out of the clues. The eligible items cap the request
            // again below, once the bag is filled.
            nClues = m_MainItems.Count - 1;
        }

        m_ItemsBag.Clear();
        m_Clues.Clear();
        int nNumMainItems = m_MainItems.Count;
        for (int nClue = 0; nClue < nNumMainItems; nClue++)
        {
            cSuspectItemData itemData = m_MainItems[nClue];
            if (!m_BannedItems.Contains(itemData) && itemData.m_CanBeUsedForClue)
            {
                m_ItemsBag.Add(itemData);
            }
        }

        // E.g. 5 main items lower a request of 6 to 4, and 2 eligible items then lower it to 2.
        if(nClues > m_ItemsBag.GetNumberOfElements())
        {
            nClues = m_ItemsBag.GetNumberOfElements();
        }

        //Pick from the bag of cool suspect items.
        for(int nNewClue = 0; nNewClue < nClues; nNewClue++)
        {
            cSuspectItemData itemData = m_ItemsBag.GetNext();
            itemData.m_ClueItem = true;
            m_Clues.Add(itemData);
        }

        return m_Clues;
    }

    /// <summary>
    /// Resets the per-suspect caches, rolls each category's chance and takes one random item from
    /// each kept category, so there is at most one item per category. Each pick gets MAIN colours,
    /// which also become its slots' main colours, and adds its banned clue items.
    /// </summary>
    public List<cSuspectItemData> GetRandomMainSuspectItems()
    {
        //Clear caches.
        m_CachedColours.Clear();
        m_BannedItems.Clear();
        m_CachedItems.Clear();
        m_MainItems.Clear();

        int nNumCategories = m_SuspectCategories.Length;
        for(int nSuspectCategory = 0; nSuspectCategory < nNumCategories; nSuspectCategory++)
        {
            cSuspectCategory suspectCategory = m_SuspectCategories[nSuspectCategory];
            if(Random.Range(0, 100) >= suspectCategory.m_Chance) { continue; }

            //Pick an item from the category.
            int nSuspectItemIndex = Random.Range(0, suspectCategory.m_SuspectItems.Length);
            cSuspectItemData itemData = suspectCategory.m_SuspectItems[nSuspectItemIndex];

            //Pick items.
            itemData.PickItemColours(ref m_CachedColours, ref m_ColourBag, cSuspectItemData.eColourType.MAIN);
            itemData.AddBannedItems(ref m_BannedItems);
            m_CachedItems.Add(itemData);
            m_MainItems.Add(itemData);
        }

        //Sort the list to be in some sort of hierarchy.
        m_MainItems.Sort(SortItems);
        return m_MainItems;
    }

    public int GetNumItemsInCommon(int nIndex)
    {
        return m_ItemsInCommon[nIndex];
    }

    /// <summary>
    /// Orders by category index only; List.Sort is not stable, so items of the same category have
    /// no guaranteed order.
    /// </summary>
    private int SortItems(cSuspectItemData left, cSuspectItemData right)
    {
        //Sort by category so that the list is in hierarchy order.
        if (left.m_Category < right.m_Category) { return -1; }
        else if (left.m_Category > right.m_Category) { return 1; }
        return 0;
    }

    //Clear out all the data.
    public void ClearAll()
    {
        // Wipes the chosen and main colours and clue flag on every item asset, then empties all
        // caches and lists; category indexes stay as Init set them.
        int nNumCategories = m_SuspectCategories.Length;
        for(int nCategory = 0; nCategory < nNumCategories; nCategory++)
        {
            cSuspectCategory category = m_SuspectCategories[nCategory];

            int nItems = category.m_SuspectItems.Length;
            for(int nItem = 0; nItem < nItems; nItem++)
            {
                cSuspectItemData itemData = category.m_SuspectItems[nItem];
                itemData.Clear();
            }
        }

        m_ColourBag.Clear();
        m_CachedColours.Clear();
        m_CachedCategories.Clear();
        m_BannedItems.Clear();
        m_CachedItems.Clear();
        m_ItemsBag.Clear();
        m_MainItems.Clear();
        m_FakeItems.Clear();
        m_Clues.Clear();
    }

    public int FindSuspectColourIndex(cSuspectColourData colourData)
    {
        int nNumSuspectColours = m_SuspectColours.Length;
        for (int nColour = 0; nColour < nNumSuspectColours; nColour++)
        {
            if (m_SuspectColours[nColour] == colourData) { return nColour; }
        }
        // An unmatched colour returns 0, the same as a match on the first entry.
        return 0;
    }

    public Color GetSuspectColour(int nIndex)
    {
        // Out-of-range indexes give grey instead of throwing.
        if (nIndex < 0 || nIndex >= m_SuspectColours.Length) { return Color.grey; }
        return m_SuspectColours[nIndex].m_Colour;
    }

    [System.Serializable]
    public class cSuspectCategory
    {
        public cSuspectItemData[] m_SuspectItems;
        [Range(0, 100)]
        public int m_Chance;
    }
}
