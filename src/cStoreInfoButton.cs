/*
 * Plays this object's Animation after rewinding each button in m_OtherStoreInfoButtons. Clear
 * poses the clip at its first frame and stops it, and it runs again on every enable.
 */
using UnityEngine;

public class cStoreInfoButton : MonoBehaviour
{
	public cStoreInfoButton[] m_OtherStoreInfoButtons;
	
	private Animation m_AnimationComponent;

	private void Awake()
	{
		m_AnimationComponent = GetComponent<Animation>();
	}

	private void OnEnable()
	{
		Clear();
	}

	public void PlayAnimation()
	{
		for (int i = 0, len = m_OtherStoreInfoButtons.Length; i < len; ++i)
		{
			m_OtherStoreInfoButtons[i].Clear();
		}
		
		m_AnimationComponent.Play( PlayMode.StopAll );
		m_AnimationComponent.enabled = false;
		m_AnimationComponent.enabled = true;
	}

	public void Clear()
	{
		m_AnimationComponent.clip.SampleAnimation( m_AnimationComponent.gameObject, 0 );
		m_AnimationComponent.Stop();
	}
}
