/*
 * Same press and hover brightness handling as the single-target button, but applied to every
 * widget in the inherited m_Targets array; release, hover exit and enable reset each one to 0.
 */
using UnityEngine;

[AddComponentMenu("NGUI/Interaction/Button Ex 2")]
public class UIButtonEx2 : UIDisabled2
{
	public float m_Brightness = 0.5f;

	void OnPress(bool isPressed)
	{
		if (isPressed)
		{
			// Clamped once and reused for all targets, so -0.2 becomes 0 for each.
			var brightness = Mathf.Clamp01(m_Brightness);
            foreach (var target in m_Targets)
            {
                target.brightness = brightness;
            }
		}
        else
		{
            foreach (var target in m_Targets)
            {
			    target.brightness = 0;
            }
		}
	}

	void OnHover(bool isOver)
	{
		if (isOver)
		{
			var brightness = Mathf.Clamp01(m_Brightness);
            foreach (var target in m_Targets)
            {
                target.brightness = brightness;
            }
		}
        else
        {
	        foreach (var target in m_Targets)
            {
                target.brightness = 0;
            }
        }
	}

	private void OnEnable()
	{
	    // The null check lets the component be enabled before any targets are assigned.
	    if (m_Targets != null)
		{
		    foreach (var target in m_Targets)
		    {
		        target.brightness = 0f;
		    }
		}
	}
}
