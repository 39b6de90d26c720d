/*
 * Shows one identikit suspect inside a panel. SetItems and SetClue both clear any previous suspect
 * and instantiate a fresh copy of the root object under the parent with an identity local
 * transform. They run the item data through the identikit processing calls, pass the parent's
 * layer to cGlobalData.SetLayerRecursively, and cache every identikit object under the copy. The
 * highlighting methods walk that cached list. GetClues, the highlighting calls and the caught
 * animation do nothing while no suspect is built. Init only records the transform and index.
 */
using UnityEngine;


public class cSuspectPanel : MonoBehaviour
{
	[HideInInspector] public cIdentikitObject m_SuspectInstance;

	[HideInInspector] public Transform m_Transform;
	[HideInInspector] public int m_nIndex;

	public cIdentikitObject m_IdentikitRootObject;
	public Transform m_IdentikitParent;
	/// <summary>
	/// Every identikit object under the current instance, inactive ones included; emptied by Clear
	/// and refilled after each build.
	/// </summary>
	private System.Collections.Generic.List<cIdentikitObject> m_Objects = new System.Collections.Generic.List<cIdentikitObject>();

	public void Init( int nIndex )
	{
		m_Transform = transform;
		m_nIndex = nIndex;
	}

	public void SetItems( ref System.Collections.Generic.List<cSuspectItemData> items )
	{
		Clear();

		m_SuspectInstance = Instantiate( m_IdentikitRootObject, m_IdentikitParent, false );
		// Local rotation, position and scale are reset so the instance sits exactly at the
		// parent's origin.
		m_SuspectInstance.m_Transform.localEulerAngles = new Vector3( 0.0f, 0.0f, 0.0f );
		m_SuspectInstance.m_Transform.localPosition = new Vector3( 0.0f, 0.0f, 0.0f );
		m_SuspectInstance.m_Transform.localScale = new Vector3( 1.0f, 1.0f, 1.0f );

		m_SuspectInstance.ProcessItemsForBuildingInChildren( ref items, m_SuspectInstance, false );
		m_SuspectInstance.ProcessItemsForColoursInChildren( ref items, false );
		m_SuspectInstance.ProcessItemsForHighlightingInChildren( ref items );

		cGlobalData.SetLayerRecursively( m_SuspectInstance.m_Transform, m_IdentikitParent.gameObject.layer );
		// Re-collects the new instance's identikit objects, including inactive ones, for the
		// highlighting loops; the list is cleared by Clear first, and the old instance, destroyed
		// only at the end of the frame, is left out.
		m_SuspectInstance.GetComponentsInChildren( true, m_Objects );
	}

	/// <summary>
	/// The caller's dictionary is left untouched when no instance has been built.
	/// </summary>
	public void GetClues( ref System.Collections.Generic.List<cSuspectItemData> items, ref System.Collections.Generic.Dictionary <cSuspectItemData, cIdentikitObject > clues )
	{
		if ( m_SuspectInstance != null )
		{
			m_SuspectInstance.ProcessItemsForCluesInChildren( ref items, ref clues );
		}
	}

	public void SetClue( cSuspectItemData parentItem, cSuspectItemData item, cIdentikitObject clue )
	{
		Clear();

		m_SuspectInstance = Instantiate( m_IdentikitRootObject, m_IdentikitParent, false );
		m_SuspectInstance.m_Transform.localEulerAngles = new Vector3( 0.0f, 0.0f, 0.0f );
		m_SuspectInstance.m_Transform.localPosition = new Vector3( 0.0f, 0.0f, 0.0f );
		m_SuspectInstance.m_Transform.localScale = new Vector3( 1.0f, 1.0f, 1.0f );

		// With a parent item, that item is built and coloured first and the clue is processed with
		// false; without one, only the clue is processed, with true.
		if ( parentItem != null )
		{
			m_SuspectInstance.ProcessItemForBuildingInChildren( parentItem, m_SuspectInstance, true );
			m_SuspectInstance.ProcessItemForColoursInChildren( parentItem, true );
			m_SuspectInstance.ProcessCluesInChildren( item, clue, false );
			m_SuspectInstance.ProcessItemForHighlightingInChildren( item );
		}
		else
		{
			m_SuspectInstance.ProcessCluesInChildren( item, clue, true );
			m_SuspectInstance.ProcessItemForHighlightingInChildren( item );
		}

		cGlobalData.SetLayerRecursively( m_SuspectInstance.m_Transform, m_IdentikitParent.gameObject.layer );
		m_SuspectInstance.GetComponentsInChildren( true, m_Objects );
	}

	public void UpdateHighlighting( cIdentityParadeScreen.cHighlightData offHightlight, cIdentityParadeScreen.cHighlightData onHighlight )
	{
		if ( m_SuspectInstance != null )
		{
            for ( int i = 0, len = m_Objects.Count; i < len; ++i )
            {
                m_Objects[ i ].UpdateHighlighting( offHightlight, onHighlight );
            }
		}
	}

    public void SetHighlighting( cIdentityParadeScreen.cHighlightData highlight )
    {
        if ( m_SuspectInstance != null )
        {
            for ( int i = 0, len = m_Objects.Count; i < len; ++i )
            {
                m_Objects[ i ].SetHighlighting( highlight );
            }
        }
    }

	public void TriggerCaughtAnimation()
	{
		if ( m_SuspectInstance != null )
		{
			// The animation runs only if the root object carries a cIdentikitAnim.
			cIdentikitAnim iIdentikitAnim = m_SuspectInstance.GetComponent<cIdentikitAnim>();
			if ( iIdentikitAnim != null )
			{
				iIdentikitAnim.TriggerCaughtAnim();
			}
		}
	}

	public void Clear()
	{
		if ( m_SuspectInstance != null )
		{
			// Destroy is deferred, so the old object may still exist this frame, but the field no
			// longer points at it.
			Destroy( m_SuspectInstance.gameObject );
			m_SuspectInstance = null;
		}

		m_Objects.Clear();
	}
}
