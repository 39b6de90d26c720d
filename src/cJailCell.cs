/*
 * Shows or hides a jail cell together with its button, and turns the cell's light on while it is
 * occupied.
 */
using UnityEngine;

public class cJailCell : MonoBehaviour
{
    [SerializeField]
    GameObject m_JailObject;
    [SerializeField]
    GameObject m_ButtonObect;
    [SerializeField]
    GameObject m_Light;
    [SerializeField]
    GameObject m_JailDoor;
    public MeshFilter m_JailMeshFilter;
    public MeshFilter m_JailDoorMeshFilter;
    public GameObject m_CriminalHolder;

    public void UpdateJail(bool visible)
    {
        // The button is optional and is skipped when unassigned, while the jail object has no such
        // check.
        if (m_ButtonObect != null)
        {
            m_ButtonObect.SetActive(visible);
        }

        m_JailObject.SetActive(visible);
    }

    public void SetOccupied(bool filled)
    {
        m_Light.SetActive(filled);
    }
}
