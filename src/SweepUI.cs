/*
 * Popup that runs a VIP sweep and shows its outcome. DoSweep or DoSweepV2 opens the panel, removes
 * old item icons and shows a sweeping title. It then asks VipManager to use the privilege, with
 * OnVipChanged as the callback. OnVipChanged tells dungeon and raid responses apart by event type.
 * On success it creates an icon per loot item and updates energy or the player's raid counters;
 * known error codes show a message. Icons are kept in mUiItems so the next sweep can destroy them.
 */
using UnityEngine;

using System.Collections.Generic;
using Inv;

public class SweepUI : MonoBehaviour
{
    /// <summary>
    /// Raised only after raid responses, always with EmpireOfRaids.
    /// </summary>
    public System.Action<VipAssets.PrivilegeType> evtComplete;
    public GameObject rootResultUI;
    public UILabel txtTitle;
    public GameObject rootContext;
    public UILabel txtContext;
    int mSelectedIdx;
    //~~~~~~~~~~~~~Core~~~~~~~~~~~
    public static SweepUI sInstance = null;
    void Awake()
    {
        sInstance = this;
    }
    void OnDestroy()
    {
        sInstance = null;
    }
    void Start()
    {
        mUiItems = new List<UIItemRef>();
        // The panel starts hidden until a sweep opens it.
        Close();
    }
    public void Open()
    {
        rootResultUI.SetActive(true);
    }
    public void Close()
    {
        rootResultUI.SetActive(false);
    }
    public void DoSweep(VipAssets.PrivilegeType type, string dungeonID)
    {
        Open();
        ClearItems();
        txtTitle.text = Conf.LangMappingKeys.VIP_Sweeping;
		// The result arrives later through OnVipChanged.
		VipManager.Instance.UseVipItem(type, dungeonID, OnVipChanged);
    }

    //~~~~~~~~~~~~~Core~~~~~~~~~~~
    void OnVipChanged(NSSnsEvent evt)
    {
        PlayerData pData=null;
        ItemDataManager imgr=null;
        UIItemRef itRef=null;
        DungeonSweepEvent dSweep = null;
        RaidSweepEvent rSweep =null;
        int valCount = 0;

        // V2 events derive from these types, so their responses land in the same branches.
        if (evt is DungeonSweepEvent)
        {
            dSweep = evt as DungeonSweepEvent;
            // Reading Data here runs the one-time parse that also fills LootItems, which the loop
            // below iterates.
            if (dSweep.Data.code == 0)
            {
                imgr = ItemDataManager.Instance;
                txtTitle.text = Conf.LangMappingKeys.VIP_SweepSuccess;
                txtContext.gameObject.SetActive(false);
                // The privilege number from the response is written straight into the battle
                // chooser's energy label.
                valCount = dSweep.Data.privilege.number;
                //deal items
                foreach (var one in dSweep.LootItems)
                {
                    itRef = imgr.createUIItemRef(rootContext, null, one);
                    itRef.useDrag = false;
                    // Icons are put on the container's layer so they render with the rest of the
                    // popup.
                    NGUITools.SetLayer(itRef.gameObject, rootContext.layer);
                    itRef.refresh();
                    mUiItems.Add(itRef);
                }
                CocGameManager.instance.battleChooseUI.m_LblDungeonEnergy.text = "" + valCount;
                CocGameManager.instance.battleChooseUI.UpdateEnergyString(PlayerManager.instance.singleData.mCurrentEnergy);
            }
            else if (dSweep.Data.code == -1)
            {
                // Only codes -1 and -7 get a message; any other nonzero code leaves the sweeping
                // title and context label unchanged.
                txtContext.gameObject.SetActive(true);
                txtContext.text = Conf.LangMappingKeys.IET_EMPIRECHALL_NOCOUNT;
            }
            else if (dSweep.Data.code == -7)
            {
                txtContext.gameObject.SetActive(true);
                txtContext.text = Conf.LangMappingKeys.VIP_RunOut;
            }
        }
        else if (evt is RaidSweepEvent)
        {
            rSweep = evt as RaidSweepEvent;
            // For raids the context label is always shown, holding either the star award or an
            // error.
            txtContext.gameObject.SetActive(true);
            if (rSweep.Data.code == 0)
            {
                txtTitle.text = Conf.LangMappingKeys.VIP_SweepSuccess;
                imgr = ItemDataManager.Instance;
                valCount = rSweep.Data.privilege.number;
                txtContext.text = string.Format(Conf.LangMappingKeys.VIP_Awards, rSweep.Data.raid_star);
                //deal items
                foreach (var one in rSweep.LootItems)
                {
                    itRef = imgr.createUIItemRef(rootContext, null, one);
                    itRef.useDrag = false;
                    NGUITools.SetLayer(itRef.gameObject, rootContext.layer);
                    itRef.refresh();
                    mUiItems.Add(itRef);
                }
                //refresh count num
                pData = PlayerManager.instance.Player;
                // Server values overwrite the local star total, attempt count and guild donation
                // count.
                pData.EmpireChallengeStars = rSweep.Data.star;
                pData.EmpireChallengeCount = rSweep.Data.usr_cnt;
                pData.GuildInfo.EmpireChallengeDonateCount = rSweep.Data.donate_cnt;
            }
            else if (rSweep.Data.code == -1 || rSweep.Data.code == -2)
            {
                // Codes -1 and -2 show the same no-count message.
                txtContext.text = Conf.LangMappingKeys.IET_EMPIRECHALL_NOCOUNT;
            }else if(rSweep.Data.code == -7)
            {
                txtContext.text = Conf.LangMappingKeys.VIP_RunOut;
            }
            // Fires for every raid response, success or failure.
            if (evtComplete != null)
            {
                evtComplete((VipAssets.PrivilegeType.EmpireOfRaids));
            }
        }

    }
    void ClearItems()
    {
        if (null == mUiItems)
        {
            mUiItems = new List<UIItemRef>();
        }
        else
        {
            foreach (var one in mUiItems)
            {
                // Destroyed immediately rather than at the end of the frame.
                DestroyImmediate(one.gameObject);
            }
            mUiItems.Clear();
        }
    }
    public void DoSweepV2(VipAssets.PrivilegeType type, string challenge_id)
    {
        Open();
        ClearItems();
        txtTitle.text = Conf.LangMappingKeys.VIP_Sweeping;

        // Same flow as DoSweep, but routed through the V2 request by challenge id.
        VipManager.Instance.UseVipItemV2(type, challenge_id, OnVipChanged);
    }

    //~~~~~~~~~~~~~list Core~~~~~~~~~~~
    List<UIItemRef> mUiItems;
}
