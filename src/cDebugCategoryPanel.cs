/*
 * Holds the layout group, back button and content area of a debug category panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class cDebugCategoryPanel : MonoBehaviour
{
    public VerticalLayoutGroup m_CategoryLayoutGroup;
    public Button m_BackButton;
    public RectTransform m_CategoryContent;
}
