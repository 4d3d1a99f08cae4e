/*
 * Base for SNS API calls: each event writes its api_name into the JSON payload and can queue
 * itself on NSSnsProxy. When the reply is decoded, RecvData is stored in mResponseData and its
 * "code" is passed to response, which by default forwards any nonzero code to MessageNeedReset.
 * Subclasses read reply fields through the Get helpers.
 */
using System.Collections;
using UnityEngine;

public abstract class CommonSnsEvent : NSSnsEvent
{
	protected Hashtable mResponseData;

	protected CommonSnsEvent(string name)
	{
		addJsonData("api_name", name);
		NSSnsProxy.Instance.addToSendQueue(this);
	}

	protected CommonSnsEvent(string name, int send)
	{
		addJsonData("api_name", name);
		// The event is queued only when send is 1; any other value builds it without queueing.
		if (send == 1)
		{
			NSSnsProxy.Instance.addToSendQueue(this);
		}
	}

	public override void encode()
	{
		base.encode();
	}

	public override void decode()
	{
		base.decode();
		// This must be set before GetInteger runs, because the key-based helpers read
		// mResponseData.
		mResponseData = this.RecvData;

		int code = GetInteger("code");
		response(code);
	}

	/// <summary>
	/// SNS message response.
	/// </summary>
	/// <param name="code">error code.</param>
	protected virtual void response(int code)
	{
		if (code != 0)
		{ DalteRen.instance.MessageNeedReset(code, 0, null); }
	}
	
		
	#region GetData

	protected int GetInteger(string key)
	{
		// For a missing key, Convert turns null into 0, an empty string or false, while
		// GetHashtable and GetArrayList return null for a missing key or a wrong type.
		return System.Convert.ToInt32(mResponseData[key]);
	}

	protected int GetInteger(object value)
	{
		return System.Convert.ToInt32(value);
	}

	protected string GetString(string key)
	{
		return System.Convert.ToString(mResponseData[key]);
	}

	protected string GetString(object value)
	{
		return System.Convert.ToString(value);
	}

	protected bool GetBoolean(string key)
	{
		return System.Convert.ToBoolean(mResponseData[key]);
	}

	protected bool GetBoolean(object value)
	{
		return System.Convert.ToBoolean(value);
	}

	protected Hashtable GetHashtable(string key)
	{
		return mResponseData[key] as Hashtable;
	}

	protected Hashtable GetHashtable(object value)
	{
		return value as Hashtable;
	}

	protected ArrayList GetArrayList(string key)
	{
		return mResponseData[key] as ArrayList;
	}

	protected ArrayList GetArrayList(object value)
	{
		return value as ArrayList;
	}
	#endregion //GetData

}
