/*
 * Makes its button switch from a single debug category panel back to the category list.
 */
using UnityEngine;
using UnityEngine.UI;

public class cDebugCategoryBack : MonoBehaviour
{
    public GameObject m_CategoriesPanel;
    public GameObject m_CategoryPanel;

    void Awake()
    {
        Button cpButton = GetComponent<Button>();
        // The Button must be on the same object; GetComponent returns null otherwise.
        cpButton.onClick.AddListener(OnButtonClicked);
    }

    void OnButtonClicked()
    {
        m_CategoriesPanel.SetActive(true);
        m_CategoryPanel.SetActive(false);
    }
}
