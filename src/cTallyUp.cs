/*
 * Counts a TextMeshPro number up from one value to another after an optional delay. It eases
 * through a curve over a fixed duration and rewrites the text only when the rounded value changes.
 * Tallies of 10 or more play a counting sound from the start and a closing sound at the end.
 * Smaller ones play a tick for each change and the closing sound on reaching the target. OnAwake
 * must run before TallyUp, since it fetches the text.
 */
using UnityEngine;

using TMPro;

[RequireComponent( typeof( TextMeshProUGUI ) )]
public class cTallyUp : MonoBehaviour, IAwake
{
	private TextMeshProUGUI m_Text;

	private int m_nFromValue;
	private int m_nTargetValue;
	private int m_nDynamicValue;

	[SerializeField] private float m_fStartDelay;
	
	private float m_fStartDelayTimer;
	private float m_fTallyUpTimer;

	[SerializeField] private AnimationCurve m_Curve = new AnimationCurve();
	[SerializeField] private float m_fTallyDuration = 2.0f;

	private bool m_bLowTally;

	public void OnAwake()
	{
		m_Text = GetComponent<TextMeshProUGUI>();
	}

	private void OnDisable()
	{
		// Disabling mid-count ends a large tally's sounds; the timer is zeroed, so the shown
		// number stays where it was.
		if ( m_fTallyUpTimer > 0.0f && m_bLowTally == false )
		{
			m_fTallyUpTimer = 0.0f;

			Main.AudioManager.StopSound( cAudioManager.eSound.SCORE_COUNTING_UP );
			Main.AudioManager.TryPlaySound( cAudioManager.eSound.SCORE_COUNTING_END );
		}
	}

	private void Update()
	{
		if ( m_fStartDelayTimer > 0.0f )
		{
			m_fStartDelayTimer -= Time.deltaTime;
			return;
		}

		if ( m_fTallyUpTimer > 0.0f )
		{
			int iPreviousValue = m_nDynamicValue;

			m_fTallyUpTimer = Mathf.Max( 0.0f, m_fTallyUpTimer - Time.deltaTime );

			float t = 1.0f - m_fTallyUpTimer / m_fTallyDuration;

			float fEvaluatedCurveValue = m_Curve.Evaluate( t );
			float fBlended = Mathf.Lerp( m_nFromValue, m_nTargetValue, fEvaluatedCurveValue );

			// E.g. 0 to 100 with a curve value of 0.504 gives 50.4, shown as 50.
			m_nDynamicValue = Mathf.RoundToInt( fBlended );

			if ( m_nDynamicValue != iPreviousValue )
			{
				m_Text.SetText( m_nDynamicValue.ToString() );

				if ( m_bLowTally == true )
				{
					if ( m_nDynamicValue != m_nTargetValue )
					{
						Main.AudioManager.TryPlaySound( cAudioManager.eSound.SINGLE_SCORE_TICK );
					}
					else
					{
						Main.AudioManager.TryPlaySound( cAudioManager.eSound.SCORE_COUNTING_END );
					}
				}
			}

			if ( m_fTallyUpTimer <= 0.0f )
			{
				if ( m_bLowTally == false )
				{
					Main.AudioManager.StopSound( cAudioManager.eSound.SCORE_COUNTING_UP );
					Main.AudioManager.TryPlaySound( cAudioManager.eSound.SCORE_COUNTING_END );
				}
			}
		}
	}

	public void TallyUp( int fromValue, int targetValue )
	{
		m_nFromValue = fromValue;
		m_nDynamicValue = m_nFromValue;
		m_nTargetValue = targetValue;

		// E.g. 0 to 9 is low and 0 to 10 is not; a target below the start is always low.
		m_bLowTally = m_nTargetValue - m_nFromValue < 10;
		
		m_fStartDelayTimer = m_fStartDelay;
		m_fTallyUpTimer = m_fTallyDuration;
		m_Text.SetText( m_nFromValue.ToString() );

		if ( m_bLowTally == false )
		{
			// The counting sound gets the same delay as the start of the count.
			Main.AudioManager.TryPlaySound( cAudioManager.eSound.SCORE_COUNTING_UP, m_fStartDelay );
		}
	}

	public int GetCurrentValue()
	{
		return m_nDynamicValue;
	}

	public bool IsRunning()
	{
		return m_fStartDelayTimer > 0.0f || m_fTallyUpTimer > 0.0f;
	}
}
