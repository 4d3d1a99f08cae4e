/*
 * Relays press and click messages. RecAchGlobalSender uses SendMessage to pass them to the
 * RecAchMessagerSender in tgtGo, and that sender calls the matching method on its
 * IRecAchMessageHandler. Both receiver fields are NonSerialized, so they must be assigned from
 * code.
 */
using UnityEngine;
using System;

/// <summary>
/// 命令による業績達成を控えていたWindowなどで<br/>
/// 画面外ボタンが機能しないときにボタンがタップされた事を通知<br/>
/// ＥＮＤ：ＯＮ　Ｂｕｔｔｏｎと衝突した場合は　ＥＮＤ：Ｘを優先<br/>
/// </summary>
public class RecAchGlobalSender : MonoBehaviour
{
	[NonSerialized] public IRecAchMessageHandler mMessageReceiver = null;
	public RecAchMessagerSender tgtGo;
	void OnPress(bool press)
	{
		if(null!=tgtGo)
		{
			tgtGo.SendMessage("OnPress", press);
		}
	}
	void OnClick()
	{
		if(null!=tgtGo)
		{
			tgtGo.SendMessage("OnClick");
		}
	}
}

/// <summary>
///　RecAchWindowにセットして下さい。
/// </summary>
public class RecAchMessagerSender : MonoBehaviour
{
	[NonSerialized] public IRecAchMessageHandler mMessageReceiver = null;

	void OnPress( bool press )
	{
		mMessageReceiver.OnTargetPressed(press);
	}

	void OnClick()
	{
		int iD = GetInstanceID();
		mMessageReceiver.OnTargetTapped();
	}
}
