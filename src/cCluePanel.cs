/*
 * Each time the linked pickup destination reports a kill, the clue object is restarted: it is
 * switched off if active, switched on again, and posed at the first frame of m_AnimClip.
 */
using UnityEngine;

public class cCluePanel : MonoBehaviour
{
    public cPickupDestination m_PickupDestination = null;
    public AnimationClip m_AnimClip = null;
    public GameObject m_ClueObject = null;
    

    private void Awake()
    {
        m_PickupDestination.m_OnPickupKilledEvent += PickupKilled;
    }


    private void PickupKilled(int nAmount)
    {
        if(m_ClueObject.activeSelf)
        {
            m_ClueObject.SetActive(false);
        }

        m_ClueObject.SetActive(true);

        m_AnimClip.SampleAnimation(m_ClueObject.gameObject, 0.0f);
    }
}
