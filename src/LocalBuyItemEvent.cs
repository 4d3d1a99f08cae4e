/*
 * Declares proxy event types; only NativePayNotifyEvent adds behaviour, writing its fixed api_name
 * into the encoded JSON after the base fields.
 */
using UnityEngine;
using System.Collections;
using SgJson;
using Hashtable = System.Collections.Hashtable;
using Inv;

public class LocalBuyItemEvent : NSSnsEvent {
}

public class LocalBuyRedPacketEvent : NSSnsEvent {
}

public class NativePayNotifyEvent : NSSnsEvent
{
	private const string api_name = "api.getPayNotification";

	/// <summary>
	/// Payload shape for a pay notification: a result code plus shop data.
	/// </summary>
	public class PayData
	{
		public int code;
		public NordaNor.ServerShopData pay_result;
	}

	public override void encode()
	{
		base.encode();
		addJsonData("api_name", api_name);
	}
	
	public override void decode()
	{
		base.decode();
	}
}
