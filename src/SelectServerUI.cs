/*
 * Runs the server selection screen from a GetVirtualServersEvent. Init sets the title by the
 * number of servers, then picks a path. With no last-played server, the full card list is shown.
 * If the last-played server is found, a logged-in player is assigned that server and the callback
 * fires at once, and otherwise the current-server view is shown. If it is not found, the list is
 * shown, or an error dialog that quits the game if the player is logged in. Cards are instantiated
 * per server and destroyed on each rebuild.
 */
using UnityEngine;
using System.Collections.Generic;
using Conf;

/// <summary>
/// 选服界面
/// </summary>
public class SelectServerUI : MonoBehaviour
{
    public GameObject selectRoot; 
    public GameObject curRoot;
    public GameObject backBtn;    
    public UIGrid cardRoot;
    public ServerCard serverCardPrefab;
    public ServerCard curServerCard;
    public UILabel txtTitle;
    public GameObject btnSelectedServer; // 多选服务器才有的按钮
    /// <summary>
    /// The event from the last Init call. The list and current-server views, and
    /// AutoSelectedServer, read it later.
    /// </summary>
    GetVirtualServersEvent mEvt;
    List<GameObject> mCardList;
    /// <summary>
    /// Called once a server is chosen. It is passed to every card.
    /// </summary>
    System.Action mDlgClick;
    /// <summary>
    /// 初始化服务器信息
    /// </summary>
    public void Init(System.Action dlg, GetVirtualServersEvent evt)
    {
        mDlgClick = dlg;
        mEvt = evt;
        if (mCardList == null)
        {
            mCardList = new List<GameObject>();
        }
        else
        {
            mCardList.Clear();
        }
        // A null event clears the tracked card list and stops there, so no view is switched on.
        if (evt == null)
        {
            return;
        }
        FixedServerData(evt);
        // 走到这里肯定是显示服务器列表
        if (evt.lastPlay == -1)
        {
            InitServerList(evt);
        }
        else
        {
            // 遍历找到定位的服务器
            foreach (GetVirtualServersEvent.ServerData sd in evt.dataList)
            {
                if (sd.serverID == evt.lastPlay)
                {
                    // 已经登录过
                    if (DTLoginEvent.IsLogined)
                    {
                        // A logged-in player skips the screen: the player's server ID, name and
                        // world-war unlock level are set, and the callback runs directly.
                        PlayerData player = PlayerManager.instance.Player;
                        player.SERVER_ID = sd.serverID;
                        player.SERVER_NAME = sd.name;
                        player.UnlockWorldWarLevel = sd.wb_townLimit;             //世界战解锁等级
                        mDlgClick();
                    }
                    else
                    {
                        // 展示当前服务器
                        InitCurServer(evt);
                    }
                    return;
                }
            }
            if (DTLoginEvent.IsLogined)
            {
                // 该情况不应该发生，有疑难杂症需要滴滴开发
                DalteRen.instance.dialogUI.InitSimple(DalteRen.GameQuit, LangMappingKeys.WM_LOGIN_SERVER_ERROR);
            }
            else
            {
                InitServerList(evt);
            }
        }
    }
    /// <summary>
    /// 初始化服务器列表
    /// </summary>
    void InitServerList(GetVirtualServersEvent evt)
    {
        if (evt == null)
        {
            return;
        }
        // Old cards are destroyed first, so repeated calls do not stack duplicates under the grid.
        ClearServerCard();
        selectRoot.SetActive(true);
        curRoot.SetActive(false);
        // 只有一个服务器是不会走到这里面来的
        if (evt.lastPlay == -1)
        {
            backBtn.SetActive(false);
        }
        else
        {
            backBtn.SetActive(true);
        }
        foreach (GetVirtualServersEvent.ServerData sd in evt.dataList)
        {
            ServerCard card = Instantiate(serverCardPrefab, Vector3.zero, Quaternion.identity) as ServerCard;
            // The card is reparented and given zero position and unit scale so that the grid's
            // Reposition can lay it out.
            card.transform.parent = cardRoot.transform;
            card.transform.localPosition = Vector3.zero;
            card.transform.localScale = Vector3.one;
            card.Init(mDlgClick, sd);
            mCardList.Add(card.gameObject);
        }
        cardRoot.Reposition();
    }
    /// <summary>
    /// 初始化当前服务器
    /// </summary>
    void InitCurServer(GetVirtualServersEvent evt)
    {
        if (evt == null)
        {
            return;
        }
        ClearServerCard();
        selectRoot.SetActive(false);
        curRoot.SetActive(true);
        // Only the first server whose ID matches lastPlay fills the current-server card.
        foreach (GetVirtualServersEvent.ServerData sd in evt.dataList)
        {
            if (sd.serverID == evt.lastPlay)
            {
                curServerCard.Init(mDlgClick, sd);
                break;
            }
        }
    }

    private void ClearServerCard()
    {
        if (mCardList != null)
        {
            foreach (GameObject go in mCardList)
            {
                Destroy(go);
            }

            mCardList.Clear();
        }
    }

    /// <summary>
    /// 进入选服界面
    /// </summary>
    private void EnterSelectServer()
    {
        InitServerList(mEvt);
    }

    /// <summary>
    /// 进入当前服界面
    /// </summary>
    private void EenterCurServer()
    {
        InitCurServer(mEvt);
    }

    private void FixedServerData(GetVirtualServersEvent evt)
    {
        List<GetVirtualServersEvent.ServerData> svList = evt.dataList;
        // Zero or one server counts as single-server: the welcome title is shown and the button
        // for choosing a server is hidden.
        if (svList.Count <= 1)
        {
            // 单服
            txtTitle.text = LangMappingKeys.FLT_Welcome;
            btnSelectedServer.SetActive(false);
        }
        else
        {
            // 多服
            txtTitle.text = LangMappingKeys.FLT_CURSERVER;
            btnSelectedServer.SetActive(true);
        }
    }

    /// <summary>
    /// Returns false and does nothing unless the Lua proxy reports review mode. Otherwise it picks
    /// the last-played server, or the first server in the list, writes it to the player, runs the
    /// callback and returns true.
    /// </summary>
    public bool AutoSelectedServer()
    {
        // 多服切换
        if (!IxleRia.WoeLuaProxy.Instance.InReview)
        {
            return false;
        }
        GetVirtualServersEvent getDataEvt = mEvt;
        int lastPlayId = getDataEvt.lastPlay;
        GetVirtualServersEvent.ServerData lastPlayData = null;
        for (int i = 0; i < getDataEvt.dataList.Count; i++)
        {
            GetVirtualServersEvent.ServerData singleData = getDataEvt.dataList[i];
            if (singleData.serverID == lastPlayId)
            {
                lastPlayData = singleData;
                break;
            }
        }
        if (lastPlayData == null)
        {
            lastPlayData = getDataEvt.dataList[0];
        }
        // 赋值
        PlayerManager.instance.Player.SERVER_ID = lastPlayData.serverID;
        PlayerManager.instance.Player.SERVER_NAME = lastPlayData.name;
        PlayerManager.instance.Player.UnlockWorldWarLevel = lastPlayData.wb_townLimit;
        if (mDlgClick != null)
        {
            mDlgClick();
        }
        return true;
    }
}
