/*
 * Sets up one node of a suspect model from lists of cSuspectItemData. Each object caches the items
 * it handles in the building, colouring and clue phases. Each public InChildren method runs the
 * per-object step here, then walks every descendant transform, not just direct children, and runs
 * the same step on each cIdentikitObject it finds, so each node in the tree is handled once.
 * Building instantiates item prefabs, colouring rewrites renderer materials, the clue pass records
 * which object carries an item, and highlighting sets shader floats from m_ClueItem. Awake must
 * run before any phase, since it fills the caches and m_Transform.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class cIdentikitObject : MonoBehaviour
{
	[HideInInspector]
	public Transform m_Transform = null;
	private Renderer m_Renderer = null;

    /// <summary>
    /// Sets give fast lookups against the incoming item lists; duplicates in the inspector arrays
    /// collapse into one entry.
    /// </summary>
    private HashSet<cSuspectItemData> m_CachedBuildingItems = new HashSet<cSuspectItemData>();
    private HashSet<cSuspectItemData> m_CachedColourItems = new HashSet<cSuspectItemData>();
    private HashSet<cSuspectItemData> m_CachedClueItems = new HashSet<cSuspectItemData>();

    private List<Renderer> m_ClueRenderers = new List<Renderer>();

    /// <summary>
    /// Set to true by the highlighting and clue passes; no code here sets it back to false. It
    /// picks the on or off highlight in UpdateHighlighting.
    /// </summary>
    private bool m_ClueItem = false;
	private bool m_Init = false;

    [Tooltip( "Mark the following items to be processed by this object during the building phase." )]
    public cSuspectItemData[] m_ItemsForBuilding = null;
    [Tooltip( "Mark the following items to be processed by this object during the colouring phase." )]
    public cSuspectItemData[] m_ItemsForColours = null;
    [Tooltip( "Mark the following items to be processed by this object during the clue phase." )]
    public cSuspectItemData[] m_ItemsForClues = null;
    [Tooltip( "Map to use during the colouring phase for matching materials with colour items." )]
    public int[] m_ColourMappings = null;

    private void Awake()
    {
        int num = m_ItemsForBuilding.Length;
        for( int i = 0; i < num; ++i )
        {
            m_CachedBuildingItems.Add( m_ItemsForBuilding[ i ] );
        }

        num = m_ItemsForColours.Length;
        for( int i = 0; i < num; ++i )
        {
            m_CachedColourItems.Add( m_ItemsForColours[ i ] );
        }

        num = m_ItemsForClues.Length;
        for( int i = 0; i < num; ++i )
        {
            m_CachedClueItems.Add( m_ItemsForClues[ i ] );
        }

        // includeInactive is true, so the list also holds this object's own renderer and those of
        // inactive descendants. SetHighlighting writes to all of them.
        GetComponentsInChildren<Renderer>( true, m_ClueRenderers );

        m_Renderer = GetComponent<Renderer>();
		m_Transform = transform;
    }

#region Var Items
    public void ProcessItemsForBuildingInChildren( ref List<cSuspectItemData> items, cIdentikitObject root, bool clue )
    {
        ProcessItemsForBuilding( ref items, root, clue );
        // This object's step runs before the walk, so any prefabs it just instantiated are already
        // children and get walked as well. The same holds for each descendant, because childCount
        // is read when the walk reaches it.
        ProcessItemsForBuildingInChildrenRecursive( ref items, root, clue, m_Transform );
    }

    void ProcessItemsForBuildingInChildrenRecursive( ref List<cSuspectItemData> items, cIdentikitObject root, bool clue, Transform parent )
    {
        int num = parent.childCount;
        for( int i = 0; i < num; ++i )
        {
            Transform child = parent.GetChild( i );
			cIdentikitObject identikitObject = child.GetComponent<cIdentikitObject>();
            if( identikitObject != null )
            {
                identikitObject.ProcessItemsForBuilding( ref items, root, clue );
            }

            ProcessItemsForBuildingInChildrenRecursive( ref items, root, clue, child );
        }
    }

    void ProcessItemsForBuilding( ref List<cSuspectItemData> items, cIdentikitObject root, bool clue )
    {
		// An object with no building items skips the scan entirely; otherwise every matching item
		// in the list is built, not just the first one.
		if( m_CachedBuildingItems.Count > 0 )
		{
			int num = items.Count;
			for( int i = 0; i < num; ++i )
			{
				if( m_CachedBuildingItems.Contains( items[ i ] ) == true )
				{
					ProcessBuildingItem( items[ i ], root, clue );
				}
			}
		}
    }

    public void ProcessItemForBuildingInChildren( cSuspectItemData item, cIdentikitObject root, bool clue )
    {
        ProcessItemForBuilding( item, root, clue );
        ProcessItemForBuildingInChildrenRecursive( item, root, clue, m_Transform );
    }

    void ProcessItemForBuildingInChildrenRecursive( cSuspectItemData item, cIdentikitObject root, bool clue, Transform parent )
    {
        int num = parent.childCount;
        for( int i = 0; i < num; ++i )
        {
            Transform child = parent.GetChild( i );
			cIdentikitObject identikitObject = child.GetComponent<cIdentikitObject>();
            if( identikitObject != null )
            {
                identikitObject.ProcessItemForBuilding( item, root, clue );
            }

            ProcessItemForBuildingInChildrenRecursive( item, root, clue, child );
        }
    }

    void ProcessItemForBuilding( cSuspectItemData item, cIdentikitObject root, bool clue )
    {
        if( m_CachedBuildingItems.Contains( item ) == true )
        {
            ProcessBuildingItem( item, root, clue );
        }
    }

    void ProcessBuildingItem( cSuspectItemData item, cIdentikitObject root, bool clue )
    {
        if( item.m_ItemPrefab != null )
        {
			// The clone takes the item's animation name. It goes under root only when the item
			// asks to be instantiated on root; otherwise it goes under this object.
			Transform childItem = ProcessBuildingItem( item, item.m_ItemPrefab, item.m_InstantiateOnRoot == true ? root : null, clue );
            childItem.name = item.m_AnimationName;
        }
    }

    Transform ProcessBuildingItem( cSuspectItemData item, GameObject itemPrefab, cIdentikitObject root, bool clue )
    {
        Transform childItem = null;

        // If the manager[ root ] is set then use that to store the instantiated objects, otherwise use this.
		if( root != null )
        {
            // Under root, the clone copies this object's local rotation, position and scale, so
            // those values are reused in root's space.
            GameObject childObject = Instantiate( itemPrefab, root.m_Transform, false );
            childItem = childObject.transform;
			childItem.localEulerAngles = m_Transform.localEulerAngles;
			childItem.localPosition = m_Transform.localPosition;
			childItem.localScale = m_Transform.localScale;
        }
        else
        {
            GameObject childObject = Instantiate( itemPrefab, m_Transform, false );
			childItem = childObject.transform;
			childItem.localEulerAngles = new Vector3( 0, 0, 0 );
			childItem.localPosition = new Vector3( 0, 0, 0 );
			childItem.localScale = new Vector3( 1, 1, 1 );
        }

        // In clue mode the item's m_ClueTransform replaces whichever placement was chosen above.
        if( clue == true )
        {
            childItem.localEulerAngles = item.m_ClueTransform.m_Rotation;
			childItem.localPosition = item.m_ClueTransform.m_Position;
			childItem.localScale = item.m_ClueTransform.m_Scale;
        }

        return childItem;
    }
#endregion

#region Colour Items
    public void ProcessItemsForColoursInChildren( ref List<cSuspectItemData> items, bool clue )
    {
        ProcessItemsForColours( ref items, clue );
        ProcessItemsForColoursInChildrenRecursive( ref items, clue, m_Transform );
    }

    void ProcessItemsForColoursInChildrenRecursive( ref List<cSuspectItemData> items, bool clue, Transform parent )
    {
        int num = parent.childCount;
        for( int i = 0; i < num; ++i )
        {
            Transform child = parent.GetChild( i );
			cIdentikitObject identikitObject = child.GetComponent<cIdentikitObject>();
            if( identikitObject != null )
            {
                identikitObject.ProcessItemsForColours( ref items, clue );
            }

            ProcessItemsForColoursInChildrenRecursive( ref items, clue, child );
        }
    }

    void ProcessItemsForColours( ref List<cSuspectItemData> items, bool clue )
    {
        if( m_CachedColourItems.Count > 0 )
        {
            int num = items.Count;
            for( int i = 0; i < num; ++i )
            {
                if( m_CachedColourItems.Contains( items[ i ] ) == true )
                {
                    ProcessColourItem( items[ i ], clue );
                }
            }
        }
    }

    public void ProcessItemForColoursInChildren( cSuspectItemData item, bool clue )
    {
        ProcessItemForColours( item, clue );
        ProcessItemForColoursInChildrenRecursive( item, clue, m_Transform );
    }

    void ProcessItemForColoursInChildrenRecursive( cSuspectItemData item, bool clue, Transform parent )
    {
        int num = parent.childCount;
        for( int i = 0; i < num; ++i )
        {
            Transform child = parent.GetChild( i );
			cIdentikitObject identikitObject = child.GetComponent<cIdentikitObject>();
            if( identikitObject != null )
            {
                identikitObject.ProcessItemForColours( item, clue );
            }

            ProcessItemForColoursInChildrenRecursive( item, clue, child );
        }
    }

    void ProcessItemForColours( cSuspectItemData item, bool clue )
    {
        if( m_CachedColourItems.Contains( item ) == true )
        {
            ProcessColourItem( item, clue );
        }
    }

    void ProcessColourItem( cSuspectItemData item, bool clue )
    {
        // Needs a renderer on this object itself, not on a child, plus at least one item colour;
        // otherwise nothing changes.
        if( ( item.m_ItemColours != null ) && ( m_Renderer != null ) && ( item.m_ItemColours.Length > 0 ) )
        {
            // Unity's renderer.materials returns an array of per-renderer material instances, so
            // edits affect this renderer only once the array is assigned back.
            Material[] materials = m_Renderer.materials;

            int num = m_ColourMappings.Length;
            for( int i = 0; i < num; ++i )
            {
                // Entry i of m_ColourMappings matches material slot i, and its value picks an
                // index in item.m_ItemColours. For example, {0, -1, 1} gives slot 0 colour 0,
                // leaves slot 1 alone and gives slot 2 colour 1.
                int colourNumber = m_ColourMappings[ i ];

                if( colourNumber == -1 )
                {
                    continue;
                }

                cSuspectColourData data = null;

                if( clue == false )
                {
                    data = item.m_ItemColours[ colourNumber ].m_ChosenColour;
                }
                else
                {
                    // In clue mode every mapped slot gets the same clue parent colour, whatever
                    // its mapping index.
                    data = item.m_ClueParentColour;
                }

                // A swapped material is copied for this renderer, so the colour below tints the
                // copy and never the material asset that other suspects share.
                if( data.m_Material != null )
                {
                    materials[ i ] = new Material( data.m_Material );
                }

                materials[ i ].SetColor( Main.GameManager.m_SuspectData.m_ColourStringHash, data.m_Colour );
            }

            // Assigning the array back is what applies the swapped materials to the renderer.
            m_Renderer.materials = materials;
        }
    }
#endregion

#region Set Highlight
    public void ProcessItemsForHighlightingInChildren( ref List<cSuspectItemData> items )
    {
        ProcessItemsForHighting( ref items );
        ProcessItemsForHighlightingInChildrenRecursive( ref items, m_Transform );
    }

    void ProcessItemsForHighlightingInChildrenRecursive( ref List<cSuspectItemData> items, Transform parent )
    {
        int num = parent.childCount;
        for( int i = 0; i < num; ++i )
        {
            Transform child = parent.GetChild( i );
			cIdentikitObject identikitObject = child.GetComponent<cIdentikitObject>();
            if( identikitObject != null )
            {
                identikitObject.ProcessItemsForHighting( ref items );
            }

            ProcessItemsForHighlightingInChildrenRecursive( ref items, child );
        }
    }

    /// <summary>
    /// Stops at the first match. Only items that are in this object's clue set and also have
    /// m_ClueItem set will mark it.
    /// </summary>
    void ProcessItemsForHighting( ref List<cSuspectItemData> items )
    {
        if( m_CachedClueItems.Count > 0 )
        {
            int num = items.Count;

            for( int i = 0; i < num; ++i )
            {
                cSuspectItemData item = items[ i ];

                // Check if the item matches a clue item and that's it a real clue item.
                if( ( m_CachedClueItems.Contains( item ) == true ) && ( item.m_ClueItem == true ) )
                {
                    m_ClueItem = true;
                    break;
                }
            }
        }
    }

    public void ProcessItemForHighlightingInChildren( cSuspectItemData item )
    {
        ProcessItemForHighting( item );
        ProcessItemForHighlightingInChildrenRecursive( item, m_Transform );
    }

    void ProcessItemForHighlightingInChildrenRecursive( cSuspectItemData item, Transform parent )
    {
        int num = parent.childCount;
        for( int i = 0; i < num; ++i )
        {
            Transform child = parent.GetChild( i );
			cIdentikitObject identikitObject = child.GetComponent<cIdentikitObject>();
            if( identikitObject != null )
            {
                identikitObject.ProcessItemForHighting( item );
            }

            ProcessItemForHighlightingInChildrenRecursive( item, child );
        }
    }

    void ProcessItemForHighting( cSuspectItemData item )
    {
        // Only need to set the variable to true if it's a real clue item.
        if( ( m_CachedClueItems.Contains( item ) == true ) && ( item.m_ClueItem == true ) )
        {
            m_ClueItem = true;
        }
    }

    public void UpdateHighlighting( cIdentityParadeScreen.cHighlightData offHightlight, cIdentityParadeScreen.cHighlightData onHighlight )
    {
        // Objects with no clue items or no renderers are left untouched, so they keep whatever
        // SetHighlighting last wrote to them.
        if( ( m_CachedClueItems.Count > 0 ) && ( m_ClueRenderers.Count > 0 ) )
        {
            if( m_ClueItem == false )
            {
                SetHighlighting( offHightlight );
            }
            else
            {
                SetHighlighting( onHighlight );
            }
        }
    }

    /// <summary>
    /// Public so callers can force one look without regard to m_ClueItem. It writes the three
    /// shader floats to every material on every cached renderer.
    /// </summary>
    public void SetHighlighting( cIdentityParadeScreen.cHighlightData highlight )
    {
        int listsize = m_ClueRenderers.Count;
        for( int i = 0; i < listsize; ++i )
        {
            Material[] materials = m_ClueRenderers[ i ].materials;
            int totalmats = materials.Length;

            for( int j = 0; j < totalmats; ++j )
            {
                materials[ j ].SetFloat( cGameManager.m_GreyscaleStringHash, highlight.m_Greyscale );
                materials[ j ].SetFloat( cGameManager.m_EmissiveStringHash, highlight.m_Emissive );
                materials[ j ].SetFloat( cGameManager.m_TintStringHash, highlight.m_Tint );
            }
            m_ClueRenderers[ i ].materials = materials;
        }
    }
#endregion

#region Clues
    public void ProcessItemsForCluesInChildren( ref List<cSuspectItemData> items, ref Dictionary<cSuspectItemData, cIdentikitObject> clues )
    {
        ProcessItemsForClues( ref items, ref clues );
        ProcessItemsForCluesInChildrenRecursive( ref items, ref clues, m_Transform );
    }

    void ProcessItemsForCluesInChildrenRecursive( ref List<cSuspectItemData> items, ref Dictionary<cSuspectItemData, cIdentikitObject> clues, Transform parent )
    {
        int num = parent.childCount;
        for( int i = 0; i < num; ++i )
        {
            Transform child = parent.GetChild( i );
			cIdentikitObject identikitObject = child.GetComponent<cIdentikitObject>();
            if( identikitObject != null )
            {
                identikitObject.ProcessItemsForClues( ref items, ref clues );
            }

            ProcessItemsForCluesInChildrenRecursive( ref items, ref clues, child );
        }
    }

    /// <summary>
    /// Registers at most one item per object, because of the break. Dictionary.Add throws if
    /// another object in the same pass already added that item, so each clue item may belong to
    /// only one object per dictionary.
    /// </summary>
    void ProcessItemsForClues( ref List<cSuspectItemData> items, ref Dictionary<cSuspectItemData, cIdentikitObject> clues )
    {
        if( m_CachedClueItems.Count > 0 )
        {
            int num = items.Count;
            for( int i = 0; i < num; ++i )
            {
                cSuspectItemData item = items[ i ];

                // See if it matches a clue item.
                if( m_CachedClueItems.Contains( item ) == true )
                {
                    clues.Add( item, this );

                    // This is explicitly set here too, since this version of the method doesn't rely on CreateParade's list of items for clue making.
                    m_ClueItem = true;
                    break;
                }
            }
        }
    }

    public void ProcessCluesInChildren( cSuspectItemData item, cIdentikitObject clue, bool root )
    {
        ProcessClues( item, clue, root );
        ProcessCluesInChildrenRecursive( item, clue, root, m_Transform );
    }

    void ProcessCluesInChildrenRecursive( cSuspectItemData item, cIdentikitObject clue, bool root, Transform parent )
    {
        int num = parent.childCount;
        for( int i = 0; i < num; ++i )
        {
            Transform child = parent.GetChild( i );
			cIdentikitObject identikitObject = child.GetComponent<cIdentikitObject>();
            if( identikitObject != null )
            {
                identikitObject.ProcessClues( item, clue, root );
            }

            ProcessCluesInChildrenRecursive( item, clue, root, child );
        }
    }

    /// <summary>
    /// Clones the given clue object itself, using it as the prefab, and always parents the clone
    /// under this object. The root flag is passed as the clue flag, so when it is true the clone is
    /// placed by m_ClueTransform.
    /// </summary>
    void ProcessClues( cSuspectItemData item, cIdentikitObject clue, bool root )
    {
        if( m_CachedBuildingItems.Contains( item ) == true )
        {
            ProcessBuildingItem( item, clue.gameObject, null, root );
        }
    }
#endregion
}
