/*
 * Registers this transform as a named pickup spawn point with the pickup manager on Awake.
 */
using UnityEngine;

public class cPickupSource : MonoBehaviour
{
    [HideInInspector] public Transform m_Transform;

    public cPickupManager.ePickupSource m_PickupSource = cPickupManager.ePickupSource.NOT_SET;

    void Awake()
    {
        Main.PickupManager.RegisterPickupSource(this);
        m_Transform = transform;
    }
}
