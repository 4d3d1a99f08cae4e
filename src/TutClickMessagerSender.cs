/*
 * Reports both Select and OnClick messages to the assigned ITutMessageHandler as a tap, and
 * ignores them while no handler is set.
 */
using UnityEngine;
using System;

public class TutClickMessagerSender : MonoBehaviour
{
	[NonSerialized] public ITutMessageHandler mMessageReceiver = null;

	void Select()
	{
		if(mMessageReceiver!=null)
		{
			mMessageReceiver.OnTargetTapped();
		}
	}

	void OnClick()
	{
		if(mMessageReceiver!=null)
		{
			mMessageReceiver.OnTargetTapped();
		}
	}
}
