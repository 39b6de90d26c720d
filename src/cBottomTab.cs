/*
 * Gives a bottom tab pressed-state feedback. Pointer down highlights it through
 * Main.BottomBarScreen and enables Update, which clears the highlight as soon as no touches
 * remain. Pointer up clears it too.
 */
using UnityEngine;

[RequireComponent(typeof(cCustomButton))]
public class cBottomTab : MonoBehaviour, IAwake
{
	public cPage.ePage m_Page;

	private cCustomButton m_CustomButton;

	public void OnAwake()
	{
		m_CustomButton = GetComponent<cCustomButton>();
		m_CustomButton.m_OnPointerDownEvent.AddListener(OnSelect);
		m_CustomButton.m_OnPointerUpEvent.AddListener(OnDeselect);
		// Stays disabled until pressed, so Update only polls while the tab is held.
		enabled = false;
	}

	void Update()
	{
		if (Input.touchCount <= 0)
		{
			OnDeselect();
		}
	}

	void OnDeselect()
	{
		Main.BottomBarScreen.PageDeselected(m_Page);
		enabled = false;
	}

	void OnSelect()
	{
		Main.BottomBarScreen.PageSelected(m_Page);
		enabled = true;
	}
}
