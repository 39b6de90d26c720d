/*
 * Puts a ScrollRect back at a configured normalized position on one axis, one frame after each
 * enable. It uses a coroutine guarded by a flag, so repeated requests start only one reset.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent( typeof( ScrollRect ) )]
public class cScrollRectStartingValue : MonoBehaviour
{
	[SerializeField] private ScrollRect m_ScrollRect;

	[Space]
	[SerializeField, Range( 0, 1 )] private float m_fOnEnableValue;
	[SerializeField] private bool m_bHorizontal;
	
	private bool m_WillResetScrollView;

	private void OnEnable()
	{
		ResetScrollViewLater();
	}

	private void OnDisable()
	{
		// Disabling the object stops the pending reset, so the next enable must start it again.
		m_WillResetScrollView = false;
	}

	public void ResetScrollViewLater()
	{
		// Coroutines cannot start on an inactive object, and the flag keeps a second request from
		// queuing another reset.
		if ( gameObject.activeInHierarchy && m_WillResetScrollView == false )
		{
			StartCoroutine( ResetScrollView() );
			m_WillResetScrollView = true;
		}
	}

	public void ResetScrollViewNow()
	{
		if ( m_bHorizontal )
		{
			m_ScrollRect.horizontalNormalizedPosition = m_fOnEnableValue;
		}
		else
		{
			m_ScrollRect.verticalNormalizedPosition = m_fOnEnableValue;
		}
	}

	IEnumerator ResetScrollView()
	{
		yield return null;
		
		// Cleared before the reset so a later request can schedule again.
		m_WillResetScrollView = false;
		ResetScrollViewNow();
	}
}
