using UnityEngine;

/// <summary>
/// Attached to the on state of the animator; it completes the page's in-transition.
/// </summary>
public class cPageStaticOn : StateMachineBehaviour
{
	private cPage m_CurrentPage;

	override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
        if (m_CurrentPage == null)
        {
            m_CurrentPage = animator.gameObject.GetComponent<cPage>();
        }

        // Repeated calls do nothing once the in-transition flag has been cleared.
        m_CurrentPage.TransitionInComplete();
    }
}
