/*
 * Array form of the disabled toggle: Enable and Disable set grayScale to 0 or 1 on each widget in
 * m_Targets, and IsEnable reports the last call.
 */
using UnityEngine;

[AddComponentMenu("NGUI/Interaction/Disabled 2")]
public class UIDisabled2 : MonoBehaviour
{
	public UIWidget[] m_Targets;

    /// <summary>
    /// Starts true, so IsEnable reports enabled until Disable is first called.
    /// </summary>
    private bool mIsEnable = true;

	public virtual void Enable()
	{
	    foreach (var target in m_Targets)
	    {
	        target.grayScale = 0f;
	    }

        mIsEnable = true;
	}

	public virtual void Disable()
	{
	    foreach (var target in m_Targets)
	    {
	        target.grayScale = 1f;
	    }

        mIsEnable = false;
	}

    public bool IsEnable
    {
        get { return mIsEnable; }
    }
}
