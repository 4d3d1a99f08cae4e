/*
 * Base class for singleton managers that send server events through NSSnsProxy and pass the
 * replies on to subscribers. A subclass sends with SendEvent, which records the event as pending.
 * snsReceived accepts only pending events, removes each from the pending list, lets the subclass
 * handle it in Process, and then passes it to every attached observer through Notify. Removing an
 * observer is deferred: Detach queues the delegate, and Notify applies the queue before it
 * iterates.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

#region SNS Data
public abstract class AbstractManager : MonoBehaviour
{
    #region constant

	protected const string RecvName = "snsReceived";
    #endregion

    #region interface
    protected abstract void Process(NSSnsEvent evt);
    #endregion

    #region implement
    List<Action<NSSnsEvent>> mObservers;

    /// <summary>
    /// Events sent by this manager that are still waiting for a reply; snsReceived ignores anything
    /// that is not in this list.
    /// </summary>
    List<NSSnsEvent> mSendEvts;
    /// <summary>
    /// Observers queued by Detach; they leave mObservers only at the start of the next Notify.
    /// </summary>
    List<Action<NSSnsEvent>> mDelList;

    protected AbstractManager() { }

    /// <summary>
    /// One slot shared by every AbstractManager subclass, because a static field on a non-generic
    /// base is not per subclass; if another subclass already holds it, Init's "as T" yields null.
    /// </summary>
    protected static AbstractManager _instance = null;
    protected static T Init<T>() where T : AbstractManager
    {
        // Nothing is created before UISingletonManager exists. The lists are built only when the
        // instance is first stored, so Clear and the observer methods expect Init to have run.
        if (UISingletonManager.IsCreated && null == _instance)
        {
            _instance = (AbstractManager)UISingletonManager.Instance.Singleton<T>();

            _instance.mObservers = new List<Action<NSSnsEvent>>();
            _instance.mSendEvts = new List<NSSnsEvent>();
            _instance.mDelList = new List<Action<NSSnsEvent>>();
        }

        return _instance as T;
    }

    protected virtual void OnDestroy()
    {
        Clear();
    }

	public virtual void Clear()
	{
		mObservers.Clear();
		mSendEvts.Clear();
		mDelList.Clear();
    }

    #region Observer
    public void Attach(Action<NSSnsEvent> observer)
    {
        if (!mObservers.Contains(observer))
            mObservers.Add(observer);
    }

    public bool Detach(Action<NSSnsEvent> observer)
    {
        // Removal is deferred so that an observer can Detach itself from inside its own
        // notification without changing mObservers while Notify enumerates it. The delegate stays
        // attached until the next Notify.
        mDelList.Add(observer);
        return true;
    }

    /// <summary>
    /// NSSnsProxy's receiver Method.
    /// </summary>
    /// <param name="evt">event model.</param>
    /// <returns>if delete the object of receiver.</returns>
    public bool snsReceived(object evt)
    {
        NSSnsEvent nsEvt = null;
        nsEvt = evt as NSSnsEvent;

        // Replies to events this manager did not send are ignored, as is a null when evt is not an
        // NSSnsEvent. The pending entry is removed before Process runs, so a handler that checks
        // GetSendEvent no longer sees it.
        if (mSendEvts.Contains(nsEvt))
        {
            mSendEvts.Remove(nsEvt);

            Process(nsEvt);
            Notify(nsEvt);
        }

        return true;
    }

    protected T GetSendEvent<T>() where T : NSSnsEvent
    {
        T evt = null;
        // Scans every pending event, so the last one of type T wins; returns null when none is
        // pending.
        foreach (NSSnsEvent temp in mSendEvts)
        {
            if (temp is T) evt = temp as T;
        }

        return evt;
    }

    protected void SendEvent(NSSnsEvent evt)
    {
        // Recorded before queuing so that snsReceived recognises the reply.
        mSendEvts.Add(evt);
        NSSnsProxy.Instance.addToSendQueue(evt);
    }

    protected void Notify(NSSnsEvent evt)
    {
        ClearDeleteList();
        foreach (Action<NSSnsEvent> observer in mObservers)
        {
            if (null == observer) continue;

            observer(evt);
        }
    }

    private void ClearDeleteList()
    {
        foreach (Action<NSSnsEvent> observer in mDelList)
        {
            mObservers.Remove(observer);
        }
        mDelList.Clear();

    }

    #endregion
    #endregion
}

#endregion
