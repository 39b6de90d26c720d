/*
 * Gives access to a jail's crime lord holder and door animation, and returns the meshes of the
 * jail body and door.
 */
using UnityEngine;

public class cJail : MonoBehaviour
{
    public Transform m_CrimeLordHolder;
    public Animation m_DoorAnimation;
    public MeshFilter m_JailMeshRenderer;
    public MeshFilter m_JailDoorMeshRenderer;

    public Mesh GetJailMesh()
    {
        // Returns the shared mesh asset, so changes to it affect every filter using that mesh.
        return m_JailMeshRenderer.sharedMesh;
    }

    public Mesh GetJailDoorMesh()
    {
        return m_JailDoorMeshRenderer.sharedMesh;
    }
}
