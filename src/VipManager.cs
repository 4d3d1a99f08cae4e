/*
 * Manages the player's VIP data and VIP sweep actions by sending requests through NSSnsProxy and
 * applying the replies to player, item and energy state. Each request method first registers
 * snsReceived with the proxy and then queues an event. When a reply arrives, snsReceived updates
 * local state only when the reply code is 0, then always passes the event to DispatchEvent.
 * DispatchEvent calls the one-shot callback saved by the last UseVipItem or UseVipItemV2 call,
 * clears it, and then notifies every persistent listener. Only one pending callback slot exists,
 * so a second request made before the first reply replaces the earlier callback.
 */
using UnityEngine;
using System.Collections.Generic;
using Conf;

public class VipManager : MonoBehaviour {

    private static VipManager _instance = null;
    /// <summary>
    /// Fetches the component from UISingletonManager on first use and caches it. Returns null while
    /// that manager has not been created.
    /// </summary>
    public static VipManager Instance{
		get{
            if (null == _instance && UISingletonManager.IsCreated)
                _instance = UISingletonManager.Instance.Singleton<VipManager>();
			return _instance;
		}
	}

    /// <summary>
    /// Reports whether an instance is already cached, without creating one the way Instance would.
    /// </summary>
    public static bool IsCreate
    {
        get
        {
            return null != _instance ? true : false;
        }
    }

    /// <summary>
    /// Persistent subscribers that are notified of every reply handled by DispatchEvent.
    /// </summary>
    private List<System.Action<NSSnsEvent>> mListeners;
    /// <summary>
    /// One-shot callback for the pending sweep request. DispatchEvent clears it after one call.
    /// </summary>
    private System.Action<NSSnsEvent> mVipDataChanged;

	/// <summary>
	/// Clearing the static reference makes the next Instance access fetch a new component rather
	/// than return this destroyed one.
	/// </summary>
	void OnDestroy(){
		if (null != mListeners ){
			mListeners.Clear();
		}
		mListeners = null;
		_instance = null;
		
	}

    public void AddListener(System.Action<NSSnsEvent> lister)
    {
        if (null == mListeners)
        {
            mListeners = new List<System.Action<NSSnsEvent>>();
        }
        // The same delegate is never added twice, so repeated AddListener calls still give one
        // notification per event.
        if (!mListeners.Contains(lister))
        {
            mListeners.Add(lister);
        }
    }

    public void RemoveListener(System.Action<NSSnsEvent> lister)
    {
        // Does nothing before any listener was added or after OnDestroy has cleared the instance.
        if (null == _instance || null == mListeners)
        {
            return;
        }
        mListeners.Remove(lister);
    }

    public void ReadVipData()
    {
        // The reply handler is registered before the request is queued, so it is already in place
        // when the reply arrives.
        NSSnsProxy.SnsReceived cb = new NSSnsProxy.SnsReceived(snsReceived);
        NSSnsProxy.Instance.addListener(cb);

        NSSnsEvent evt = new GetVipDataEvent();
        NSSnsProxy.Instance.addToSendQueue(evt);

        // This check runs in the same call that queues the request, so it does not wait for the
        // reply handled in snsReceived.
        if (WOECamera.instance.activeSceneManager is BuildSceneManager)
        {
            (WOECamera.instance.activeSceneManager as BuildSceneManager).CheckVipShipVisable();
        }
    }

    /// <summary>
    /// Privilege types other than Dungeons and EmpireOfRaids queue nothing, but the callback is
    /// still stored and the handler still registered.
    /// </summary>
    public void UseVipItem(VipAssets.PrivilegeType type, string dungeonID, System.Action<NSSnsEvent> callback)
    {
        NSSnsEvent evt = null;
        mVipDataChanged = callback;

        NSSnsProxy.SnsReceived cb = new NSSnsProxy.SnsReceived(snsReceived);
        NSSnsProxy.Instance.addListener(cb);

        if (type == VipAssets.PrivilegeType.Dungeons)
        {
            evt = new DungeonSweepEvent(dungeonID);
            NSSnsProxy.Instance.addToSendQueue(evt);
        }
        else if (type == VipAssets.PrivilegeType.EmpireOfRaids)
        {
            evt = new RaidSweepEvent(dungeonID);
            NSSnsProxy.Instance.addToSendQueue(evt);
        }
    }

    /// <summary>
    /// Dispatches on the runtime type of the reply. A nonzero code skips the state updates but
    /// still notifies listeners. Always returns true.
    /// </summary>
    public bool snsReceived(object evt)
    {
        PlayerData pd = null;
        UIItemRef r = null;
        ItemDataManager itemDataManager = null;
        DungeonSweepEvent dse = null;
        RaidSweepEvent rse = null;
        if (evt is DungeonSweepEvent)
        {
            dse = evt as DungeonSweepEvent;
            if (dse.Data.code == 0)
            {
                pd = PlayerManager.instance.Player;

                //初始化相关收到道具
                itemDataManager = ItemDataManager.Instance;
                // Each item in the reply is recorded as received before the VIP count and energy
                // are updated.
                foreach (Inv.Item i in dse.Data.items)
                {
                  itemDataManager.setRecvItem(i);
                }

                int level = dse.Data.privilege.number;
                // Overwrites the remaining count of the used privilege with the value the server
                // sends.
                pd.vip.SetNumber(dse.Data.privilege.type, level);

                PlayerManager.instance.singleData.mCurrentEnergy = dse.Data.energy;
            }
            this.DispatchEvent(dse);
        }
        else if (evt is RaidSweepEvent)
        {
            rse = evt as RaidSweepEvent;
            if (rse.Data.code == 0)
            {
                pd = PlayerManager.instance.Player;

                //初始化相关收到道具
                itemDataManager = ItemDataManager.Instance;
                foreach (Inv.Item i in rse.Data.items)
                {
                    itemDataManager.setRecvItem(i);
                }

                int level = rse.Data.privilege.number;
                pd.vip.SetNumber(rse.Data.privilege.type, level);

                pd.EmpireChallengeStars = rse.Data.star;
                pd.EmpireChallengeCount = rse.Data.usr_cnt;
                pd.GuildInfo.EmpireChallengeDonateCount = rse.Data.donate_cnt;
            }

            this.DispatchEvent(rse);

        }
        else if (evt is GetVipDataEvent)
        {
            WOEObjectID woId = WOEObjectID.HID_Mercenary;

            GetVipDataEvent gdevt = null;
            PlayerData pm = null;
            string id;
            int vipLv = 0;

            gdevt = evt as GetVipDataEvent;
            if (gdevt.Data.code == 0)
            {
                pm = PlayerManager.instance.Player;
                // The whole VIP record is replaced with the server copy, not merged into the
                // existing one.
                pm.vip = gdevt.Data.vip;

                List<HeroData> hero = gdevt.Heroes;
                // The reward tip appears whenever a hero list is present, even an empty one. The
                // level shown is derived from the VIP cost total.
                if (hero != null)
                {
                    pd = PlayerManager.instance.Player;
                    foreach (HeroData d in hero)
                    {
                        pd.AddHero(d);
                        ItemDataManager.Instance.AddHero(d);
                    }

                    vipLv = Conf.BaseConf<Conf.VipConfManager>.Instance.GetVipLevel(gdevt.Data.vip.cost);
                    id = string.Format(Conf.LangMappingKeys.VIP_HeroRewardInfo, vipLv);
                    DalteRen.instance.popupTips.PushTip(id, Color.green, 3);
                }
            }

            this.DispatchEvent(gdevt);
        }
        
        return true;
    }

    private void DispatchEvent(NSSnsEvent evt)
    {
        // Unregisters from the proxy before notifying, so the handler stays registered only for
        // the reply it was waiting for.
        NSSnsProxy.Instance.removeListener(this);

        if (null != mVipDataChanged)
        {
            mVipDataChanged(evt);
            mVipDataChanged = null;
        }

        if (null == mListeners)
            return;

        foreach (System.Action<NSSnsEvent> cb in mListeners)
        {
            cb(evt);
        }

    }

    /// <summary>
    /// Same flow as UseVipItem, but it queues the V2 sweep events keyed by a challenge id.
    /// </summary>
    public void UseVipItemV2(VipAssets.PrivilegeType type, string challenge_id, System.Action<NSSnsEvent> callback)
    {
        NSSnsEvent evt = null;
        mVipDataChanged = callback;

        NSSnsProxy.SnsReceived cb = new NSSnsProxy.SnsReceived(snsReceived);
        NSSnsProxy.Instance.addListener(cb);

        if (type == VipAssets.PrivilegeType.Dungeons)
        {
            evt = new DungeonSweepEventV2(challenge_id);
            NSSnsProxy.Instance.addToSendQueue(evt);
        }
        else if (type == VipAssets.PrivilegeType.EmpireOfRaids)
        {
            evt = new RaidSweepEventV2(challenge_id);
            NSSnsProxy.Instance.addToSendQueue(evt);
        }
    }

}
