using UnityEngine;

/// <summary>
/// Marks the trash can model of an environment's find-the-robber scene (cEnvironmentData's
/// m_FTRTrashCanPrefab). Its shake and lid sounds come from animation events on cAudioAnimationEvent.
/// </summary>
public class cTrashCan : MonoBehaviour
{
}
