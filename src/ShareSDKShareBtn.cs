/*
 * Forwards a click to a receiver object as an OnShareClick message carrying the chosen platform.
 */
using UnityEngine;
using cn.sharesdk.unity3d;

public class ShareSDKShareBtn : MonoBehaviour 
{
    public PlatformType m_Platform;
    public GameObject m_EventReceiver;

	void OnClick() 
	{
        m_EventReceiver.SendMessage("OnShareClick", m_Platform);
	}
}
