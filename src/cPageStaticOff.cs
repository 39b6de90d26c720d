using UnityEngine;

/// <summary>
/// Attached to the off state of the animator; it completes the page's out-transition.
/// </summary>
public class cPageStaticOff : StateMachineBehaviour
{
    private cPage m_CurrentPage;

    override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (m_CurrentPage == null)
        {
            m_CurrentPage = animator.gameObject.GetComponent<cPage>();
        }

        // This runs on every update of the state, so TransitionOutComplete is called repeatedly.
        m_CurrentPage.TransitionOutComplete();
    }
}
