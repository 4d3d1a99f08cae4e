/*
 * When the object is pressed, sends the message named by methodName to CloseTarget, if one is set.
 */
using UnityEngine;

public class BackgroundClose : MonoBehaviour {

	public GameObject CloseTarget;
	public string methodName;

	void OnPress (bool isPress)
	{
		if (isPress)
		{
			if (CloseTarget != null)
				CloseTarget.SendMessage(methodName);
		}
	}
}
