/*
 * On every enable, moves the Animation's default clip to a random point and sets a speed from 0.9
 * to 1.1, so copies of the same object do not animate in step.
 */
using UnityEngine;

[RequireComponent(typeof(Animation))]
public class cDesyncAnim : MonoBehaviour
{
    private Animation m_Animation = null;


    private void OnEnable()
    {
        if(m_Animation == null)
        {
            m_Animation = GetComponent<Animation>();
        }

        m_Animation[m_Animation.clip.name].normalizedTime = Random.Range(0.0f, 1.0f);
        m_Animation[m_Animation.clip.name].speed = Random.Range(0.9f, 1.1f);
    }
}
