/*
 * Passes trigger enter, stay and exit events on to a listener assigned from code, with this object
 * and the other collider. An event is passed on only when the other object's layer is in the layer
 * mask, and nothing is passed on while no listener is set.
 */
using UnityEngine;
using UnityEngine.UI;

public class cCollision : MonoBehaviour
{
	[HideInInspector]
	public ICollisionListener m_Listener;

	public LayerMask m_LayerMask;

    private void OnTriggerEnter(Collider other)
    {
        if (m_Listener != null)
        {
			// Turns the layer index into its mask bit, so layer 3 becomes 8, and the event passes
			// only if that bit is set in the mask.
			int nLayer = 1 << other.gameObject.layer;
			if ((m_LayerMask.value & nLayer) != 0)
            {
				m_Listener.DoOnTriggerEnter(gameObject, other);
            }
        }
    }

    private void OnTriggerStay(Collider other)
    {
        if (m_Listener != null)
        {
			int nLayer = 1 << other.gameObject.layer;
			if ((m_LayerMask.value & nLayer) != 0)
            {
				m_Listener.DoOnTriggerStay(gameObject, other);
            }
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (m_Listener != null)
        {
			int nLayer = 1 << other.gameObject.layer;
			if ((m_LayerMask.value & nLayer) != 0)
            {
				m_Listener.DoOnTriggerExit(gameObject, other);
            }
        }
    }
}
