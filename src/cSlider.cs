/*
 * Ties a Unity Slider to the game setting chosen by m_Slider. On enable it loads the current
 * value, and every value change is routed through SliderValueChanged.
 */
using UnityEngine;
using UnityEngine.UI;
using I2.Loc;
using TMPro;
using ElneRex;

public class cSlider : MonoBehaviour
{
    public enum eSlider
    {
        NOT_SET,

        GRAPHICS_QUALITY,

        COUNT
    }

    [HideInInspector]
    public Slider m_SliderComponent;

    public eSlider m_Slider;

    public bool m_bAccessSliderGlobally;

    void Awake()
    {
        m_SliderComponent = GetComponent<Slider>();
        m_SliderComponent.onValueChanged.AddListener(SliderValueChanged);
    }

    void OnEnable()
    {
        switch (m_Slider)
        {
            case eSlider.GRAPHICS_QUALITY:
            {
                // Setting value raises onValueChanged when the value differs, so
                // SliderValueChanged also runs for this load.
                m_SliderComponent.value = ((int)Main.QualityManager.GetQualityLevel());
            }
            break;
	    }
    }

    void SliderValueChanged(float value)
    {
        switch (m_Slider)
        {
            case eSlider.NOT_SET:
            {

            }
            break;
            case eSlider.GRAPHICS_QUALITY:
            {

            }
            break;
        }
    }

    public void SetInteractable(bool bInteractable)
    {
        // Fetches the Slider itself, so this works even when called before Awake.
        if (m_SliderComponent == null)
        {
            m_SliderComponent = GetComponent<Slider>();
        }

        m_SliderComponent.interactable = bInteractable;
    }
}
