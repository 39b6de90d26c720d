/*
 * Shows a fixed number of equal-sized cCharacterPanel slots in a scroll view, but only keeps nodes
 * on the slots near the viewport. Awake sizes the content to m_iNodeMaxTotal slots of one node's
 * length along the scroll axis. It also pre-creates a pool of inactive nodes and hooks the
 * ScrollRect's value change. Each change runs UpdateElementActivations, which walks every slot:
 * slots entering the view window take a node from the queue, and slots leaving it return theirs. A
 * placed node is positioned from its slot index, given the index through ChangeCharacter, and then
 * passed to the optional fill-in delegate.
 */
using UnityEngine;
using UnityEngine.UI;

using TMPro;

public class cScrollFixedNodePooler : MonoBehaviour
{
	/// <summary>
	/// Called for every node placed on a slot, after ChangeCharacter, with the slot index and the
	/// node.
	/// </summary>
	public delegate void OnNodeFillInRequest( int index, cCharacterPanel ui );

	[Header( "# Scroll Rect Componenets #" )]
	public cScrollViewScroller m_ScrollView;
	private Transform m_ContentHolder;
	
	[Header( "# Node Prefabs #" )]
	[SerializeField] private cCharacterPanel m_NodePrefab;

	private float m_fNodeSize;
	private int m_iInitialPoolSize;

	private float m_fTotalContentSize;
	private float m_fViewportSize;

	[Header( "# Activation of Holders #" )]
	public float m_fViewBuffer = 50.0f;
	public int m_iNodeMaxTotal = 500;

	/// <summary>
	/// Maps a slot index to the node currently on it; a slot has a node only while it is in this
	/// map.
	/// </summary>
	private System.Collections.Generic.Dictionary<int, cCharacterPanel> m_PlacedNodesLookup = new System.Collections.Generic.Dictionary<int, cCharacterPanel>();
	/// <summary>
	/// Inactive nodes waiting to be placed; spawns take from the front and despawns add to the
	/// back.
	/// </summary>
	private System.Collections.Generic.Queue<cCharacterPanel> m_PooledNodesQueue = new System.Collections.Generic.Queue<cCharacterPanel>();

	public OnNodeFillInRequest m_NodeFillInRequest;

	private void Awake()
	{
		m_ContentHolder = m_ScrollView.m_ContentRectTrans.transform;
		
		m_fNodeSize = ( m_ScrollView.m_bHorizontalScrollStyle ? m_NodePrefab.GetComponent<RectTransform>().rect.width : m_NodePrefab.GetComponent<RectTransform>().rect.height );
		// Content length along the scroll axis, e.g. a node of 100 times 500 slots gives 50000.
		m_fTotalContentSize = m_fNodeSize * m_iNodeMaxTotal;

		m_fViewportSize = ( m_ScrollView.m_bHorizontalScrollStyle ? m_ScrollView.m_ViewportRectTrans.rect.width : m_ScrollView.m_ViewportRectTrans.rect.height );
		
		// Sized for the view window of UpdateElementActivations, which is the viewport plus both
		// buffers plus one node; e.g. viewport 800, buffer 50 and node 100 give ceil(900 / 100) +
		// 2 = 11 nodes. If more are ever needed, SpawnNodeOnHolder creates them.
		m_iInitialPoolSize = Mathf.CeilToInt( ( m_fViewportSize + m_fViewBuffer + m_fViewBuffer ) / m_fNodeSize ) + 2;

		if ( m_ScrollView.m_bHorizontalScrollStyle )
		{
			m_ScrollView.m_ContentRectTrans.sizeDelta = new Vector2( m_fTotalContentSize, 0.0f );
		}
		else
		{
			m_ScrollView.m_ContentRectTrans.sizeDelta = new Vector2( 0.0f, m_fTotalContentSize );
		}
		
		// Starts at the first slot: normalized 1 for a vertical scroll rect (the top of the content),
		// 0 for a horizontal one (its left end).
		m_ScrollView.SetNormalizedScrollValue( m_ScrollView.m_bVerticalScrollStyle ? 1.0f : 0.0f );
		
		// The pool is filled after the content is sized and moved to its start, but no node is
		// placed until UpdateElementActivations runs.
		PopulatePools();
		
		m_ScrollView.m_ScrollRect.onValueChanged.AddListener( ( Vector2 scrollVector ) =>
        {
			OnScrollValueChanged( scrollVector );
		});
	}

	private void OnEnable()
	{
		// Places the first nodes 0.1 s after each enable; the string must match the method name.
		Invoke( "UpdateElementActivations", 0.1f );
	}

	private void OnScrollValueChanged( Vector2 scrollVector )
	{
		UpdateElementActivations();
	}

	public void UpdateElementActivations()
	{
		if ( m_iNodeMaxTotal <= 0 )
		{
			return;
		}

		float fScrollPosition = m_ScrollView.GetCurrentNormalizedScrollValue();

		float fContentSize = ( m_ScrollView.m_bHorizontalScrollStyle ? m_ScrollView.m_ContentRectTrans.rect.width : m_ScrollView.m_ContentRectTrans.rect.height );
		// Distance scrolled from the normalized-0 end, in content units; e.g. normalized 0.5,
		// content 50000 and viewport 800 give 24600.
		float fProgress =  fScrollPosition * ( fContentSize - m_fViewportSize );

		// The window starts one node early so a slot that begins just before the view but overlaps
		// it stays placed. With the numbers above the window spans 24450 to 25450, so the ten
		// slots at distances 24500 to 25400 are active.
		float fViewMin = fProgress - m_fViewBuffer - m_fNodeSize;
		float fViewMax = fProgress + m_fViewportSize + m_fViewBuffer;
		
		int iIndex = 0;
		for ( int i = 0; i < m_iNodeMaxTotal; ++i )
		{
			iIndex = i;
			if ( m_ScrollView.m_bVerticalScrollStyle )
			{
				// Vertically, normalized 0 is the bottom while index 0 sits at the top, so step i
				// from the bottom is the slot counted from the end; e.g. with 500 slots, i = 0 is
				// index 499.
				iIndex = m_iNodeMaxTotal - 1 - i;
			}

			float fDistance = i * m_fNodeSize;

			// Only changes are acted on: a placed slot inside the window and an empty slot outside
			// it are left alone, so each call moves just the slots crossing the window edges.
			bool bIsOnHolder = m_PlacedNodesLookup.ContainsKey( iIndex );
			bool bShouldBeOnHolder = ( fDistance <= fViewMax && fDistance >= fViewMin );

			if ( bShouldBeOnHolder == false )
			{
				if ( bIsOnHolder == true )
				{
					DespawnNodeOnHolder( iIndex );
				}
			}
			else
			{
				if ( bIsOnHolder == false )
				{
					SpawnNodeOnHolder( iIndex );
				}
			}
		}
	}

	private void SpawnNodeOnHolder( int index )
	{
		cCharacterPanel spawnedNode = null;

		if ( m_PooledNodesQueue.Count > 0 )
		{
			spawnedNode = m_PooledNodesQueue.Dequeue();
		}
		else
		{
			CreateNodeInstance();
			// The queue was empty, so this dequeue returns the node CreateNodeInstance just added.
			spawnedNode = m_PooledNodesQueue.Dequeue();
			
			Debug.LogWarning( "[cScrollNodePooler] Needed to create a new instance, pool size was too small!" );
		}
		
		// Add throws on an index that is already placed; the caller checks the lookup first.
		m_PlacedNodesLookup.Add( index, spawnedNode );

		spawnedNode.transform.SetParent( m_ContentHolder );
		// Horizontal slots run right along x and vertical ones downward along negative y, one node
		// length apart.
		spawnedNode.m_RectTransform.anchoredPosition = ( m_ScrollView.m_bHorizontalScrollStyle ? new Vector3( index * m_fNodeSize, 0.0f, 0.0f ) : new Vector3( 0.0f, -( index * m_fNodeSize ), 0.0f ) );
		spawnedNode.gameObject.SetActive( true );
		
		spawnedNode.ChangeCharacter(index);
		
		if ( m_NodeFillInRequest != null )
		{
			m_NodeFillInRequest( index, spawnedNode );
		}
	}

	private void DespawnNodeOnHolder( int index )
	{
		cCharacterPanel node = m_PlacedNodesLookup[ index ];

		m_PlacedNodesLookup.Remove( index );
		// The node goes to the back of the queue, deactivated and moved back to the content
		// origin.
		m_PooledNodesQueue.Enqueue( node );

		node.gameObject.SetActive( false );
		node.transform.SetParent( m_ContentHolder );
		node.transform.localPosition = Vector3.zero;
	}

	private void PopulatePools()
	{
		for ( int i = 0; i < m_iInitialPoolSize; ++i )
		{
			CreateNodeInstance();
		}
	}

	private void CreateNodeInstance()
	{
		cCharacterPanel uiInstance = Instantiate( m_NodePrefab, m_ContentHolder );
		uiInstance.transform.localPosition = Vector3.zero;
		// New nodes are made inactive right away so they stay hidden until placed.
		uiInstance.gameObject.SetActive( false );

		m_PooledNodesQueue.Enqueue( uiInstance );
	}

	public void ScrollToIndex( int index, bool bInstantly = false )
	{
		int iLastIndex = m_iNodeMaxTotal - 1;
		// Inverted in the vertical layout because normalized 1 is its first index; e.g. 500 slots,
		// index 0 gives 499/499 = 1. Horizontally normalized 0 is the first index.
		int iCalculatedIndex = m_ScrollView.m_bVerticalScrollStyle ? iLastIndex - index : index;

		// A single slot has nowhere to scroll and gives 0.
		float fScrollToValue = iLastIndex > 0 ? ( (float)iCalculatedIndex / (float)iLastIndex ) : 0.0f;
		
		// The scroller animates toward the target, and the scroll changes it causes re-run
		// UpdateElementActivations as it moves.
		m_ScrollView.ScrollToValue( fScrollToValue );
	}
}
