/*
 * Moves a ScrollRect along one chosen axis, either jumping or easing toward a normalized target.
 * ScrollToValue and ScrollToElement fill the shared from, to, duration and timer fields. Update
 * then blends from start to target through the animation curve each frame, on unscaled time, until
 * the timer runs out. The duration grows with the distance to cover, between the two limits. A
 * delayed request holds one element and a countdown, then goes through ScrollToElement when the
 * countdown expires.
 */
using UnityEngine;
using UnityEngine.UI;

[DisallowMultipleComponent, RequireComponent( typeof( ScrollRect ) )]
public class cScrollViewScroller : MonoBehaviour
{
	public enum eScrollStyle : byte
	{
		Horizontal,
		Vertical
	}
	
	[Header( "# Scroll Rect Componenets #" )]
	public ScrollRect m_ScrollRect;
	public RectTransform m_ScrollRectRectTrans;

	[Header( "# Auto Scrolling #" )]
	public eScrollStyle m_ScrollStyle;
	/// <summary>
	/// x is the time for no movement and y the time for the full 0 to 1 range; e.g. limits (0, 2)
	/// and a distance of 0.25 give 0.5 s.
	/// </summary>
	public Vector2 m_AutoScrollDurationLimits = new Vector2( 0.0f, 2.0f );
	[SerializeField] private AnimationCurve m_AutoScrollCurve = new AnimationCurve( new Keyframe( 0.0f, 0.0f ), new Keyframe( 1.0f, 1.0f ) );
	
	private float m_fAutoScrollToValue;
	private float m_fAutoScrollFromValue;
	private float m_fAutoScrollDuration;
	private float m_fAutoScrollTimer;
	private RectTransform m_DelayedScrollElement;
	private float m_fDelayedScrollTimer;

	public RectTransform m_ViewportRectTrans
	{
		get{ return m_ScrollRect.viewport; }
	}
	public RectTransform m_ContentRectTrans
	{
		get{ return m_ScrollRect.content; }
	}

	public bool m_bHorizontalScrollStyle
	{
		get{ return m_ScrollStyle == eScrollStyle.Horizontal; }
	}
	public bool m_bVerticalScrollStyle
	{
		get{ return m_ScrollStyle == eScrollStyle.Vertical; }
	}
	public bool m_bAutoScrolling
	{
		get;
		private set;
	}

	private void Update()
	{
		TickDelayedAutoScrolling();
		// The delayed request runs first, so an animation it starts is ticked in the same frame.
		TickAutoScrolling();
	}

	private void TickAutoScrolling()
	{
		if ( m_bAutoScrolling == false )
		{
			return;
		}

		// Unscaled time keeps the animation running when Time.timeScale is 0.
		m_fAutoScrollTimer = Mathf.Max( 0.0f, m_fAutoScrollTimer - Time.unscaledDeltaTime );
		if ( m_fAutoScrollTimer <= 0.0f )
		{
			// The frame that clears the flag still writes the value below at t = 1, so it ends on
			// the curve's value at 1, which is the target for the default curve.
			m_bAutoScrolling = false;
		}

		float t = 1.0f;
		// A zero duration jumps straight to the end of the curve.
		if ( m_fAutoScrollDuration > 0.0f )
		{
			t = 1.0f - m_fAutoScrollTimer / m_fAutoScrollDuration;
		}

		float curveValue = m_AutoScrollCurve.Evaluate( t );
		float scrollValue = Mathf.Lerp( m_fAutoScrollFromValue, m_fAutoScrollToValue, curveValue );

		SetNormalizedScrollValue( scrollValue );
	}

	private void TickDelayedAutoScrolling()
	{
		if ( m_DelayedScrollElement == null )
		{
			return;
		}
		
		m_fDelayedScrollTimer -= Time.unscaledDeltaTime;

		if ( m_fDelayedScrollTimer <= 0.0 )
		{
			ScrollToElement( m_DelayedScrollElement );

			// Only one delayed request is held; a new ScrollToElementDelayed call replaces a
			// pending one.
			m_DelayedScrollElement = null;
			m_fDelayedScrollTimer = 0.0f;
		}
	}

	public void ScrollToValue( float toValue )
	{
		// Starts from the current position without writing it, so an animation already running
		// just takes the new target.
		float fromValue = GetCurrentNormalizedScrollValue();
		float duration = CalculateTimeBetweenValues( fromValue, toValue );
		if ( duration > 0.0f )
		{
			m_fAutoScrollFromValue = fromValue;
			m_fAutoScrollToValue = toValue;
			m_fAutoScrollDuration = duration;
			m_fAutoScrollTimer = m_fAutoScrollDuration;
			m_bAutoScrolling = true;
		}
	}

	public void ScrollToIndexInstantly( int index )
	{
		int iClampedIndex = Mathf.Clamp( index, 0, m_ContentRectTrans.transform.childCount - 1 );
		Transform child = m_ContentRectTrans.transform.GetChild( iClampedIndex );
		
		Vector2 vPreviousLimits = m_AutoScrollDurationLimits;
		// Zeroed limits make the duration 0, so ScrollToElement jumps straight to the child; the
		// limits are restored afterwards.
		m_AutoScrollDurationLimits = Vector2.zero;
		m_fAutoScrollTimer = 0.0f;

		ScrollToElement( child.gameObject );

		m_AutoScrollDurationLimits = vPreviousLimits;
	}

	public void ScrollToIndex( int index )
	{
		int iClampedIndex = Mathf.Clamp( index, 0, m_ContentRectTrans.transform.childCount - 1 );
		Transform child = m_ContentRectTrans.transform.GetChild( iClampedIndex );
		
		ScrollToElement( child.gameObject );
	}

	public void ScrollToElement( RectTransform element )
	{
		RectTransform viewport = m_ScrollRect.viewport;
		RectTransform content = m_ScrollRect.content;
		float minValue;
		float maxValue;
		if ( m_ScrollStyle == eScrollStyle.Horizontal )
		{
			// The limits are the content coordinates of the view centre at both ends of the
			// scroll, so the element is centred in the viewport where possible and clamped at the
			// ends.
			minValue = content.rect.xMin + viewport.rect.width / 2.0f;
			maxValue = content.rect.xMax - viewport.rect.width / 2.0f;
			
			float targetValue = content.InverseTransformPoint( element.position ).x;
			float clampedValue = Mathf.Clamp( targetValue, minValue, maxValue );

			m_fAutoScrollFromValue = GetCurrentNormalizedScrollValue();
			// Content and viewport of the same size along the axis give 0.
			m_fAutoScrollToValue = Mathf.InverseLerp( minValue, maxValue, clampedValue );
		}
		else
		{
			minValue = content.rect.yMin + viewport.rect.height / 2.0f;
			maxValue = content.rect.yMax - viewport.rect.height / 2.0f;

			// Vertically the target is the element's position less half its height. E.g. content
			// yMin -1000 and yMax 0 with a viewport 400 high give limits -800 and -200, and a
			// target of -500 gives 0.5.
			float targetValue = content.InverseTransformPoint( element.position ).y - element.rect.height / 2.0f;
			float clampedValue = Mathf.Clamp( targetValue, minValue, maxValue );

			m_fAutoScrollFromValue = GetCurrentNormalizedScrollValue();
			m_fAutoScrollToValue = Mathf.InverseLerp( minValue, maxValue, clampedValue );
		}

		m_fAutoScrollDuration = CalculateTimeBetweenValues( m_fAutoScrollFromValue, m_fAutoScrollToValue );
		m_fAutoScrollTimer = m_fAutoScrollDuration;

		// A positive duration starts the animation from the current position; otherwise the
		// position is set to the target at once.
		if ( m_fAutoScrollTimer > 0.0f )
		{
			SetNormalizedScrollValue( m_fAutoScrollFromValue );
			m_bAutoScrolling = true;
		}
		else
		{
			SetNormalizedScrollValue( m_fAutoScrollToValue );
			m_bAutoScrolling = false;
		}
	}

	public void ScrollToElement( GameObject element )
	{
		RectTransform rectTransform = element.GetComponent<RectTransform>();
		if ( rectTransform != null )
		{
			ScrollToElement( rectTransform );
		}
		else
		{
			// Nothing scrolls when the object has no RectTransform; an error is logged instead.
			Debug.LogErrorFormat( "[Auto Scroll] There was no RectTransform component found on game object '{0}'!", element.name );
		}
	}

	public void ScrollToElementDelayed( RectTransform element, float delay )
	{
		m_DelayedScrollElement = element;
		m_fDelayedScrollTimer = Mathf.Max( 0.0f, delay );
	}

	public void ScrollToElementDelayed( GameObject element, float delay )
	{
		RectTransform rectTransform = element.GetComponent<RectTransform>();
		if ( rectTransform != null )
		{
			ScrollToElementDelayed( rectTransform, delay );
		}
		else
		{
			Debug.LogErrorFormat( "[Auto Scroll] There was no RectTransform component found on game object '{0}'!", element.name );
		}
	}

	private float CalculateTimeBetweenValues(float fromValue, float toValue)
	{
		float distance = Mathf.Abs( toValue - fromValue );
		// Lerp clamps its factor, so a distance above 1 still gives the upper limit.
		return Mathf.Lerp( m_AutoScrollDurationLimits.x, m_AutoScrollDurationLimits.y, distance );
	}

	public float GetCurrentNormalizedScrollValue()
	{
		// Clamped because the ScrollRect can report values outside 0 to 1 while it is pulled past
		// its ends.
		return Mathf.Clamp01(
				m_ScrollStyle == eScrollStyle.Horizontal ? m_ScrollRect.horizontalNormalizedPosition
				: m_ScrollRect.verticalNormalizedPosition );
	}

	public void SetNormalizedScrollValue( float value )
	{
		// The axis that is not in use is set to 0 on every call.
		m_ScrollRect.horizontalNormalizedPosition = m_ScrollStyle == eScrollStyle.Horizontal ? value : 0.0f;
		m_ScrollRect.verticalNormalizedPosition = m_ScrollStyle == eScrollStyle.Vertical ? value : 0.0f;
	}
}
