/*
 * Cycles an Animator through random integer-indexed animations at random intervals until
 * TriggerCaughtAnim stops the cycle. Each change resets the Animator by toggling the GameObject's
 * active state, and OnEnable clears the timer, last index and caught flag.
 */
using System;
using UnityEngine;

public class cIdentikitAnim : MonoBehaviour
{
    public static int m_AnimIndexStringHash = Animator.StringToHash("AnimIndex");
    public static int m_CaughtStringHash = Animator.StringToHash("Caught");

	public Animator m_Animator = null;
    public float m_MinChangeTime = 1.0f;
    public float m_MaxChangeTime = 4.0f;
    public int m_NumAnims = 5;

    private float m_fTimer = 0.0f;
    private int m_nLastAnim = -1;
	private bool m_Caught = false;

    void OnEnable()
    {
        m_nLastAnim = -1;
        m_fTimer = 0.0f;
		m_Caught = false;
    }

	void Update () 
	{
		if( m_Caught == false )
		{
			m_fTimer -= Time.deltaTime;
			if( m_fTimer <= 0.0f )
			{
				ChangeAnim();
			}
		}
	}

    public void TriggerCaughtAnim()
    {
        // Index -1 together with the Caught trigger switches to the caught animation, and the flag
        // stops Update from drawing new ones.
        m_Animator.SetInteger( m_AnimIndexStringHash, -1 );
        m_Animator.SetTrigger( m_CaughtStringHash );
        m_nLastAnim = -1;
        m_fTimer = 0.0f;
        m_Caught = true;
    }

    void ChangeAnim()
    {
        // The float Range includes both ends; the int Range excludes its maximum, so m_NumAnims 5
        // gives 0 to 4. On a repeat pick the new interval still stands, so the next try comes
        // after it.
        m_fTimer = UnityEngine.Random.Range( m_MinChangeTime, m_MaxChangeTime );
        int nAnimIndex = UnityEngine.Random.Range( 0, m_NumAnims );
        if( m_nLastAnim == nAnimIndex )
        {
            // Don't do anything if picked the same as last one.
            return;
        }

        m_Animator.SetInteger( m_AnimIndexStringHash, nAnimIndex );
        m_Animator.speed = UnityEngine.Random.Range( 0.9f, 1.1f );

        // Disable and re-enable this object, resetting the animator completely; OnEnable zeroes
        // the timer, so the one drawn above is put back.
        float fTimer = m_fTimer;
        gameObject.SetActive( false );
        gameObject.SetActive( true );
        m_fTimer = fTimer;

        m_nLastAnim = nAnimIndex;
    }
}
