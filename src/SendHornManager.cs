/*
 * Manages the player's horn items, which broadcast chat messages, and the free horns granted by
 * the server. A lazily created singleton registers snsReceived with NSSnsProxy once. The send and
 * claim methods queue request events, and replies come back through snsReceived. The cached
 * per-type counts that gate SendHorn are filled only by InitHornNumber, so it must run before
 * SendHorn can send anything. Reply handling updates the player's free counts, consumes used
 * items, starts resend delays and fires the stored callbacks.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using Inv;

public class SendHornManager
{
    #region var:
    /// <summary>
    /// Raised when a send reply changes the player's free horn count or when a send fails.
    /// </summary>
    public Action onFreeHornChanged;

    public enum HornType
    {
        /// <summary>
        /// The attribute string is the item code that EnumExAttribute.GetName returns. It is used
        /// to find the horn items in the inventory and to recognise them in send replies.
        /// </summary>
        [EnumExAttribute("2030001")]
        askHorn = 0,

        [EnumExAttribute("2030002")]
        inviteHorn = 1,
        
        [EnumExAttribute("2030003")]
        provokeHorn = 2,
        
        [EnumExAttribute("2030004")]
        worldHorn = 3
    }
    /// <summary>
    /// Cached inventory totals, set only by InitHornNumber and never by replies; until then they
    /// stay 0.
    /// </summary>
    private int askHornNumber = 0;
    private int inviteHornNumber = 0;
    private int provokeHornNumber = 0;
    private int worldHornNumber = 0;
    #endregion


    /// <summary>
    /// Stored by GetFreeHorn and invoked when the GetFreeBugleEvent reply arrives.
    /// </summary>
    Action GetFreeBackFun;

    #region 单例
    private static SendHornManager _Instance = null;
    /// <summary>
    /// Creating the instance also runs init, so the reply listener is registered exactly once for
    /// each instance created here.
    /// </summary>
    public static SendHornManager instance
    {
        get 
        {
            if (_Instance == null)
            {
                _Instance = new SendHornManager();
                _Instance.init();
            }
            
            return _Instance; 
        }
    }

    /// <summary>
    /// Reports whether the singleton exists without creating it.
    /// </summary>
    public static bool IsCreated
    {
        get
        {
            if (_Instance == null)
            {
                return false;
            }
            else
            {
                return true;
            }
        }
    }
    #endregion

    void init()
    {
        NSSnsProxy.SnsReceived snsreceived = new NSSnsProxy.SnsReceived(snsReceived);
        NSSnsProxy.Instance.addListener(snsreceived, false);
    }

    #region 领取免费喇叭
    /// <summary>
    /// 领取免费喇叭
    /// </summary>
    public void GetFreeHorn(Action backFun)
    {
        // With HideHorn set, the callback is deferred until the server reply; otherwise it runs at
        // once and no request is sent.
        if (Conf.BaseConf<Conf.GameSettingsConfManager>.Instance.HideHorn)
        {
            GetFreeBugleEvent evt = new GetFreeBugleEvent();
            evt.SetRequestData();
            NSSnsProxy.Instance.addToSendQueue(evt);
            GetFreeBackFun = backFun;
        }
        else
        {
            backFun.Invoke();
        }
    }

    #endregion
    #region 发送喇叭
    /// <summary>
    /// 发送喇叭
    /// </summary>
    /// <param name="type"></param>
    /// <param name="message"></param>
    public void SendHorn(HornType type, string message)
    {
        // Type values outside the enum keep these defaults, so the cached count is 0 and the
        // method returns early.
        SendHornEvent.HornType send_type = SendHornEvent.HornType.worldHorn;
        int number = 0;
        switch (type)
        {
            case HornType.askHorn:
                number = askHornNumber;
                send_type = SendHornEvent.HornType.askHorn;
                break;
            case HornType.inviteHorn:
                number = inviteHornNumber;
                send_type = SendHornEvent.HornType.invite;
                break;
            case HornType.provokeHorn:
                number = provokeHornNumber;
                send_type = SendHornEvent.HornType.provokeP;
                break;
            case HornType.worldHorn:
                number = worldHornNumber;
                send_type = SendHornEvent.HornType.worldHorn;
                break;
            default:
                break;
        }

        // A zero cached count stops the send, even when the inventory has items but InitHornNumber
        // has not run.
        if (number <= 0)
        {
            return;
        }

        //道具code
        SendHornEvent evt = null;
        string itemCode = string.Empty;
        itemCode = EnumExAttribute.GetName(type);
        List<Inv.Item> items = ItemDataManager.Instance.getSameItemsByCode(null, itemCode, 0, 0);

        //创建发送喇叭事件
        evt = new SendHornEvent();
        // Sends the guid of the first matching stack; the number check above is expected to
        // guarantee that the list is non-empty.
        evt.SetRequestData(send_type, items[0].item_guid, message);

        //添加发送队列
        NSSnsProxy.Instance.addToSendQueue(evt);
    }
    #endregion

    #region 使用免费喇叭
    public void SendHornUseFree(string message)
    {
        if (PlayerManager.instance.Player.FreeHorn > 0)
        {
            //创建发送喇叭事件
            SendHornEvent evt = new SendHornEvent();
            // The item guid is null, so the reply carries no item and snsReceived takes its
            // free_bugle branch.
            evt.SetRequestData(SendHornEvent.HornType.worldHorn,null, message);

            //添加发送队列
            NSSnsProxy.Instance.addToSendQueue(evt);
        }
    }

    #endregion

    #region 发送求将令（招聘）
    public void SendRecruit(SendHornEvent.HornType type, string message)
    {
        SendRecruitEvent evt = new SendRecruitEvent();
        evt.SetRequestData(type, message);
        NSSnsProxy.Instance.addToSendQueue(evt);
    }
    #endregion

    #region 消息处理回调
    /// <summary>
    /// Handles every event the proxy delivers and always returns true; event types it does not know
    /// are ignored.
    /// </summary>
    public bool snsReceived(object evt)
    {
        SendHornEvent notify = null;
        GetFreeBugleEvent  getFreeNotify = null;
        SendRecruitEvent notifyRecruit = null;
        if (evt is SendHornEvent)
        {
            notify = evt as SendHornEvent;
            if (notify.Data.code == 0)//发送成功
            {
                // A non-null item means a paid horn was used. A null item means the free count may
                // have changed.
                if (notify.Data.item != null)//使用其它道具发送
                {
                    string itemCode = notify.Data.item.item_code;
                    if (itemCode == EnumExAttribute.GetName(HornType.askHorn))
                    {
                        // The ask, invite and provoke horns start a 15 delay on the global timer;
                        // the world horn item starts none.
                        GlobalTimerManager.instance.AskHornDelay = 15;
                    }
                    else if (itemCode == EnumExAttribute.GetName(HornType.inviteHorn))
                    {
                        GlobalTimerManager.instance.InviteHornDelay = 15;
                    }
                    else if(itemCode == EnumExAttribute.GetName(HornType.provokeHorn))
                    {
                        GlobalTimerManager.instance.ProvokePersonHornDelay = 15;
                        GlobalTimerManager.instance.ProvokeGuildHornDelay = 15;
                    }

                    // Removes the used item locally, but the cached counts above stay as they
                    // were.
                    ItemDataManager.Instance.removeItemWithCheck(notify.Data.item);
                }
                else if (notify.Data.free_bugle != PlayerManager.instance.Player.FreeHorn)//使用免费喇叭发送喇叭
                {
                    // Updates and notifies only when the server count differs from the local one.
                    PlayerManager.instance.Player.FreeHorn = notify.Data.free_bugle;
                    NotifyChanged();
                }
            }
            else
            {
                // Any non-zero result code also notifies, so listeners can refresh.
                NotifyChanged();
            }

        }
        else if (evt is GetFreeBugleEvent)
        {
            getFreeNotify = evt as GetFreeBugleEvent;
            // Overwrites all three free counts from the reply before the deferred callback runs.
            PlayerManager.instance.Player.FreeHorn = getFreeNotify.FreeBugleNumber();
            PlayerManager.instance.Player.FreeRecruitNumber = getFreeNotify.FreeRecruitNumber();
            PlayerManager.instance.Player.FreeAskNumber = getFreeNotify.FreeAskNumber();
            if (GetFreeBackFun != null)
            {
                GetFreeBackFun.Invoke();
            }
        }
        else if (evt is SendRecruitEvent)
        {
        }
        return true;
    }

    public void InitHornNumber()
    {
        askHornNumber = getHornNumber(HornType.askHorn);
        inviteHornNumber = getHornNumber(HornType.inviteHorn);
        provokeHornNumber = getHornNumber(HornType.provokeHorn);
        worldHornNumber = getHornNumber(HornType.worldHorn);
    }
    /// <summary>
    /// Adds up the stacks of every matching item; for example, stacks of 3 and 2 give 5, and no
    /// items give 0.
    /// </summary>
    private int getHornNumber(HornType type)
    {
        //道具code
        string itemCode = string.Empty;
        itemCode = EnumExAttribute.GetName(type);

        //获取道具列表
        List<Inv.Item> items = ItemDataManager.Instance.getSameItemsByCode(null, itemCode, 0, 0);
        int number = 0;
        foreach (Inv.Item item in items)
        {
            number += item.stack;
        }
        return number;
    }
    #endregion

    public int AskHornNumber
    {
        get
        {
            return askHornNumber;
        }
    }
    public int InviteHornNumber
    {
        get
        {
            return inviteHornNumber;
        }
    }
    public int ProvokeHornNumber
    {
        get
        {
            return provokeHornNumber;
        }
    }
    public int WorldHornNumber
    {
        get
        {
            return worldHornNumber;
        }
    }

    private void NotifyChanged()
    {
        if (onFreeHornChanged != null)
        {
            onFreeHornChanged.Invoke();
        }
    }

    /// <summary>
    /// Clears only the callbacks; the singleton and its listener stay in place.
    /// </summary>
    public void OnDestroy()
    {
        GetFreeBackFun = null;
        onFreeHornChanged = null;
    }
}
