using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Turns scroll list items off when they leave the viewport plus a buffer, and on again when they
/// come back into view.
/// </summary>
[DisallowMultipleComponent]
[RequireComponent(typeof(cScrollViewScroller))]
public class cScrollElementActivator : MonoBehaviour
{
    [Header("# Scroll Rect Componenets #")]
    public cScrollViewScroller m_ScrollView;

    [HideInInspector]
    public float m_fElementSize;

    [Header("# Activation of Elements #")]
    public float m_fHolderSizeBuffer = 50;

    public List<cCharacterPanel> m_HolderList = new List<cCharacterPanel>();

    void Awake()
    {
        m_ScrollView.m_ScrollRect.onValueChanged.AddListener((Vector2 scrollVector) => OnScrollValueChanged(scrollVector));
    }

    void OnEnable()
    {
        UpdateElementActivations();
    }

    void OnScrollValueChanged(Vector2 scrollVector)
    {
        UpdateElementActivations();
    }

    public void UpdateElementActivations()
    {
        int ourcount = m_HolderList.Count;
        if (ourcount <= 0)
            return;

        // Normalized scroll position
        float normscroll = m_ScrollView.GetCurrentNormalizedScrollValue();

        // The size of the screen/viewport
        float screenSize = m_ScrollView.m_bHorizontalScrollStyle ? m_ScrollView.m_ViewportRectTrans.rect.width : m_ScrollView.m_ViewportRectTrans.rect.height;

        // Total size of elements in the content area
        float contentSize = m_ScrollView.m_bHorizontalScrollStyle ? m_ScrollView.m_ContentRectTrans.rect.width : m_ScrollView.m_ContentRectTrans.rect.height;

        // Returns the size of our content that we cannot see if we scrolled it all the way forwards
        float maxScrollValue = contentSize - screenSize;

        // Get scroll position in pixels
        float posInPixels;
        // A vertical normalized value of 1 is the start of the content and 0 is the end, a horizontal
        // one the other way round; with 2000 content and 800 viewport, 0.5 gives 600 pixels.
        posInPixels = (m_ScrollView.m_bHorizontalScrollStyle ? normscroll : 1 - normscroll) * maxScrollValue;

        // Offset the calculations by the height of the element plus a small buffer 
        float scrollMinimum = posInPixels - m_fHolderSizeBuffer - m_fElementSize;
        float scrollMaximum = posInPixels + screenSize + m_fHolderSizeBuffer;

        for (int i = 0; i < ourcount; i++)
        {
            // Cache the transform
            var element = m_HolderList[i].m_RectTransform;

            // Get the element's posotion - NB: it's an absolute so we always want a positive distance
            float elePosition = m_ScrollView.m_bHorizontalScrollStyle ? Mathf.Abs(element.localPosition.x) : Mathf.Abs(element.localPosition.y);

            if ((elePosition > scrollMaximum) || (elePosition < scrollMinimum))
            {
                if (element.gameObject.activeSelf)
                    element.gameObject.SetActive(false);
            }
            else
            {
                if (!element.gameObject.activeSelf)
                {
                    element.gameObject.SetActive(true);
                    // The animation plays only when an item is turned back on, not on every scroll
                    // event.
                    m_HolderList[i].DoAnimation();
                }
            }
        }
    }
}
