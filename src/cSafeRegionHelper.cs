/*
 * Keeps a RectTransform clear of the screen's unsafe edges, using the border insets cUIManager
 * computes. Awake records the rect's starting size and position and turns them into per-edge
 * distances. Each LateUpdate compares the manager's insets and the rect's current values with
 * those last applied, and rewrites sizeDelta or anchoredPosition only when something moved. The
 * last applied shift is remembered, so a new inset replaces the old shift instead of adding to it.
 */
using UnityEngine;
using UnityEngine.UI;

public class cSafeRegionHelper : MonoBehaviour
{
    /// <summary>
    /// Order matters: ALL, TOP_AND_BOTTOM and LEFT_AND_RIGHT must stay before TOP, because
    /// LateUpdate treats every value below TOP as one that resizes the rect, while the single-edge
    /// types only move it.
    /// </summary>
    public enum eHelperType
    {
        ALL,
        TOP_AND_BOTTOM,
        LEFT_AND_RIGHT,
        TOP,
        BOTTOM,
        LEFT,
        RIGHT,
    }

    /// <summary>
    /// Bit values, so several edges can be combined in m_RespectEdges; an edge whose bit is clear
    /// is treated as having a zero inset.
    /// </summary>
    public enum eHelperRespectType
    {
        TOP      = (1 << 0),
        BOTTOM   = (1 << 1),
        LEFT     = (1 << 2),
        RIGHT    = (1 << 3),
    }

    [EnumFlag(4)]
    public eHelperRespectType m_RespectEdges = eHelperRespectType.TOP | eHelperRespectType.BOTTOM | eHelperRespectType.LEFT | eHelperRespectType.RIGHT;
    public eHelperType m_HelperType;

    float m_fOrigTopBorder;
    float m_fOrigBottomBorder;
    float m_fOrigLeftBorder;
    float m_fOrigRightBorder;

    float m_fTopBorder;
    float m_fBottomBorder;
    float m_fLeftBorder;
    float m_fRightBorder;

    float m_fCurrSafeTop;
    float m_fCurrSafeBottom;
    float m_fCurrSafeLeft;
    float m_fCurrSafeRight;

    float m_fSizeDeltaX;
    float m_fAnchorPosX;
    float m_fSizeDeltaY;
    float m_fAnchorPosY;

    /// <summary>
    /// Shift added to anchoredPosition on the last update. It is undone before the next shift is
    /// applied, and reset to zero when the position was changed from outside.
    /// </summary>
    float m_fAppliedPosDeltaX;
    float m_fAppliedPosDeltaY;

    RectTransform m_FrameRect;
    cUIManager m_UIManager;

    void Awake()
    {
        m_FrameRect = GetComponent<RectTransform>();
        if (m_FrameRect != null)
        {
            // Needs Main.UIManager to be set already, which cUIManager does in its own Awake. The
            // insets read here may still be zero until the manager has computed them.
            m_UIManager = Main.UIManager;
            float safeTop       = (m_RespectEdges & eHelperRespectType.TOP)      != eHelperRespectType.TOP ? 0.0f : m_UIManager.m_UIBorderTop;
            float safeBottom    = (m_RespectEdges & eHelperRespectType.BOTTOM)   != eHelperRespectType.BOTTOM ? 0.0f : m_UIManager.m_UIBorderBottom;
            float safeLeft      = (m_RespectEdges & eHelperRespectType.LEFT)     != eHelperRespectType.LEFT ? 0.0f : m_UIManager.m_UIBorderLeft;
            float safeRight     = (m_RespectEdges & eHelperRespectType.RIGHT)    != eHelperRespectType.RIGHT ? 0.0f : m_UIManager.m_UIBorderRight;

            m_fSizeDeltaX  = m_FrameRect.sizeDelta.x;
            m_fAnchorPosX  = m_FrameRect.anchoredPosition.x;
            m_fSizeDeltaY  = m_FrameRect.sizeDelta.y;
            m_fAnchorPosY  = m_FrameRect.anchoredPosition.y;

            // Half the size, minus or plus the anchored offset, gives each edge's distance. For
            // example, sizeDelta.y 200 and anchoredPosition.y 0 give 100 for both top and bottom,
            // and a top inset of 30 leaves m_fTopBorder at 70.
            m_fOrigTopBorder        = m_fSizeDeltaY * 0.5f - m_fAnchorPosY;
            m_fTopBorder            = m_fOrigTopBorder - safeTop;
            m_fOrigBottomBorder     = m_fSizeDeltaY * 0.5f + m_fAnchorPosY;
            m_fBottomBorder         = m_fOrigBottomBorder - safeBottom;
            m_fOrigLeftBorder       = m_fSizeDeltaX * 0.5f - m_fAnchorPosX;
            m_fLeftBorder           = m_fOrigLeftBorder - safeLeft;
            m_fOrigRightBorder      = m_fSizeDeltaX * 0.5f + m_fAnchorPosX;
            m_fRightBorder          = m_fOrigRightBorder - safeRight;
        }
    }

    void LateUpdate()
    {
        if (m_FrameRect)
        {
            float safeTop = (m_RespectEdges & eHelperRespectType.TOP) != eHelperRespectType.TOP ? 0.0f : m_UIManager.m_UIBorderTop;
            float safeBottom = (m_RespectEdges & eHelperRespectType.BOTTOM) != eHelperRespectType.BOTTOM ? 0.0f : m_UIManager.m_UIBorderBottom;
            float safeLeft = (m_RespectEdges & eHelperRespectType.LEFT) != eHelperRespectType.LEFT ? 0.0f : m_UIManager.m_UIBorderLeft;
            float safeRight = (m_RespectEdges & eHelperRespectType.RIGHT) != eHelperRespectType.RIGHT ? 0.0f : m_UIManager.m_UIBorderRight;

            // The m_fCurrSafe values start at zero, so the first frame with any non-zero inset
            // counts as a change.
            bool bBorderChanged = safeTop != m_fCurrSafeTop ||
	                              safeBottom != m_fCurrSafeBottom ||
	                              safeLeft != m_fCurrSafeLeft ||
	                              safeRight != m_fCurrSafeRight;

            bool bAnchorPosChangedX = m_fAnchorPosX != m_FrameRect.anchoredPosition.x;
            bool bSizeDeltaChangedX = m_fSizeDeltaX != m_FrameRect.sizeDelta.x;
            bool bAnchorPosChangedY = m_fAnchorPosY != m_FrameRect.anchoredPosition.y;
            bool bSizeDeltaChangedY = m_fSizeDeltaY != m_FrameRect.sizeDelta.y;
            if (m_HelperType < eHelperType.TOP)
            {
                // A sizeDelta changed from outside is overwritten here, because the new size is
                // rebuilt from the borders recorded in Awake rather than from the current size.
                if (bSizeDeltaChangedX || bSizeDeltaChangedY || bBorderChanged)
                {
                    bool bHasVerticalEffect = m_HelperType != eHelperType.LEFT_AND_RIGHT;
                    bool bHasHorizontalEffect = m_HelperType != eHelperType.TOP_AND_BOTTOM;
					if (bHasVerticalEffect)
                    {
                        m_fCurrSafeTop = safeTop;
					    m_fCurrSafeBottom = safeBottom;

					    m_fTopBorder = m_fOrigTopBorder - m_fCurrSafeTop;
					    m_fBottomBorder = m_fOrigBottomBorder - m_fCurrSafeBottom;
                    }
					if (bHasHorizontalEffect)
                    {
                        m_fCurrSafeLeft = safeLeft;
					    m_fCurrSafeRight = safeRight;

					    m_fLeftBorder = m_fOrigLeftBorder - m_fCurrSafeLeft;
					    m_fRightBorder = m_fOrigRightBorder - m_fCurrSafeRight;
                    }
                    // Axes the type does not affect keep their current size. For example,
                    // TOP_AND_BOTTOM with borders 70 and 100 sets the height to 170 and leaves the
                    // width alone.
                    m_FrameRect.sizeDelta = new Vector2(!bHasHorizontalEffect ? m_FrameRect.sizeDelta.x : m_fLeftBorder + m_fRightBorder, !bHasVerticalEffect ? m_FrameRect.sizeDelta.y : m_fTopBorder + m_fBottomBorder);
 
                    m_fSizeDeltaX   = m_FrameRect.sizeDelta.x;
                    m_fSizeDeltaY   = m_FrameRect.sizeDelta.y;
                }
            }
            if (bAnchorPosChangedX || bAnchorPosChangedY || bBorderChanged)
            {
                m_fCurrSafeTop      = safeTop;
                m_fCurrSafeBottom   = safeBottom;
                m_fCurrSafeLeft     = safeLeft;
                m_fCurrSafeRight    = safeRight;

                // An outside move of the position becomes the new base, so the old shift must not
                // be undone from it.
                if (bAnchorPosChangedX)
                    m_fAppliedPosDeltaX = 0;
                if (bAnchorPosChangedY)
                    m_fAppliedPosDeltaY = 0;

                float positionAdjustmentX = 0f;
                float positionAdjustmentY = 0f;
                switch (m_HelperType)
                {
                    // Single-edge types only slide the rect. TOP moves it down by the top inset,
                    // BOTTOM moves it up, LEFT moves it right and RIGHT moves it left, each by the
                    // matching inset.
                    case eHelperType.TOP:
                        positionAdjustmentY =  safeTop;
                    break;
                    case eHelperType.BOTTOM:
                        positionAdjustmentY = -safeBottom;
                    break;
                    case eHelperType.LEFT:
                        positionAdjustmentX = -safeLeft;
                    break;
                    case eHelperType.RIGHT:
                        positionAdjustmentX = safeRight;
                    break;
                    case eHelperType.LEFT_AND_RIGHT:
                        positionAdjustmentX = (m_fLeftBorder - m_fRightBorder) * 0.5f;
                    break;
                    case eHelperType.TOP_AND_BOTTOM:
                        // Half the difference between the two edge distances recentres the shrunk
                        // rect. With bottom 100 and top 70 the shift is 15, so anchoredPosition.y
                        // drops by 15: the top edge ends 30 below where it started and the bottom
                        // edge stays put.
                        positionAdjustmentY = (m_fBottomBorder - m_fTopBorder) * 0.5f;
                    break;
                    case eHelperType.ALL:
                    default:
                    {
                        positionAdjustmentY = (m_fBottomBorder - m_fTopBorder) * 0.5f;
                        positionAdjustmentX = (m_fLeftBorder - m_fRightBorder) * 0.5f;
                    }
                    break;
                }
                // Adding back the previous shift before subtracting the new one keeps repeated
                // updates from piling up: a shift of 15 followed by a shift of 20 nets 20, not 35.
                m_FrameRect.anchoredPosition = new Vector2(m_FrameRect.anchoredPosition.x + m_fAppliedPosDeltaX - positionAdjustmentX, m_FrameRect.anchoredPosition.y + m_fAppliedPosDeltaY - positionAdjustmentY);

                // Recording the values just written stops the next frame from taking this update
                // as an outside change.
                m_fAnchorPosX   = m_FrameRect.anchoredPosition.x;
                m_fAnchorPosY   = m_FrameRect.anchoredPosition.y;
                m_fAppliedPosDeltaX = positionAdjustmentX;
                m_fAppliedPosDeltaY = positionAdjustmentY;
            }


        }
    }
}
