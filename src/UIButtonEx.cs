/*
 * Handlers for NGUI's press and hover messages: they set the inherited target widget's brightness
 * to the clamped m_Brightness while pressed or hovered, and reset it to 0 on release, exit or
 * enable.
 */
using UnityEngine;

[AddComponentMenu("NGUI/Interaction/Button Ex")]
public class UIButtonEx : UIDisabled
{
	public float m_Brightness = 0.5f;

	void OnPress(bool isPressed)
	{
		if (isPressed)
        {
			// Clamp01 keeps the value in 0..1, so 1.5 becomes 1.
			m_Target.brightness = Mathf.Clamp01(m_Brightness);
		}
        else
        {
			m_Target.brightness = 0;
		}
	}

	void OnHover(bool isOver)
	{
		if (isOver)
        {
			m_Target.brightness = Mathf.Clamp01(m_Brightness);
		}
        else
        {
			m_Target.brightness = 0;
		}
	}
	
	private void OnEnable()
    {
		if (m_Target != null)
        {
			m_Target.brightness = 0f;
		}
	}
}
