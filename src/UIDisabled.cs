/*
 * Toggles one target widget between grayScale 0 and 1, and records which of the two was last set,
 * readable through IsEnable.
 */
using UnityEngine;

[AddComponentMenu("NGUI/Interaction/Disabled")]
public class UIDisabled : MonoBehaviour
{
	public UIWidget m_Target;

    private bool mIsEnable = true;

	public void Enable()
	{
		m_Target.grayScale = 0f;

        mIsEnable = true;
	}

	public void Disable()
	{
		m_Target.grayScale = 1f;

        mIsEnable = false;
	}

    public bool IsEnable
    {
        get { return mIsEnable; }
    }
}
