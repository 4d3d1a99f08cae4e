/*
 * String-keyed event hub: NewBaseEvent carries a type name and, once sent, the dispatcher as its
 * target, while NewEventDispatcher keeps one multicast delegate per type. DispatchEvent stamps
 * itself on the event and invokes the whole chain for that type. The remove methods drop one
 * listener, one type or every type.
 */
using System.Collections.Generic;
using UnityEngine;

public class NewBaseEvent
{
	public MonoBehaviour target;
	public string type;

	public NewBaseEvent(string type)
	{
		this.type = type;
	}

	public void GetTarget(MonoBehaviour target)
	{
		this.target = target;
	}
}

public class NewEventDispatcher :MonoBehaviour
{
	public delegate void NewEventDelegate(NewBaseEvent evt);

	private Dictionary<string, NewEventDelegate> NewEventListenerDic;

	public NewEventDispatcher()
	{
		if (NewEventListenerDic == null)
		{
			NewEventListenerDic = new Dictionary<string, NewEventDelegate>();
		}
	}

	public void Destroy()
	{
		NewEventListenerDic = null;
	}

	/// <summary>
	/// 添加事件
	/// </summary>
	public void AddEventListener(string type, NewEventDelegate listener)
	{
		if (NewEventListenerDic.ContainsKey(type))
		{
			// Adding the same listener twice chains it twice, so it then runs twice per dispatch.
			NewEventListenerDic[type] +=listener;
		}
		else
		{
			NewEventListenerDic.Add(type, listener);
		}
	}

	/// <summary>
	/// 移除事件
	/// </summary>
	public void RemoveEventListener(string type, NewEventDelegate listener)
	{
		if (NewEventListenerDic.ContainsKey(type))
		{
			// When this listener is the whole chain, the key is removed, because subtracting it
			// would store null and DispatchEvent would then call that null.
			if (NewEventListenerDic[type] == listener)
			{
				NewEventListenerDic.Remove(type);
			}
			else
			{
				NewEventListenerDic[type] -= listener;
			}
		}
	}

	/// <summary>
	/// 移除事件
	/// </summary>
	public void RemoveEventListeners(string type)
	{
		if (NewEventListenerDic.ContainsKey(type))
		{
			NewEventListenerDic.Remove(type);
		}
	}

	/// <summary>
	/// 移除所有事件
	/// </summary>
	public void RemoveEventListeners()
	{
		NewEventListenerDic.Clear();
	}

	/// <summary>
	/// 发送事件
	/// </summary>
	public void DispatchEvent(NewBaseEvent evt)
	{
		if (NewEventListenerDic.ContainsKey(evt.type))
		{
			evt.GetTarget(this);
			NewEventListenerDic[evt.type](evt);
		}

	}
}
