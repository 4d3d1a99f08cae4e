/*
 * Keeps the player's invitation state (their own code, the code they entered and a list of
 * invitation records) and routes invitation traffic through NSSnsProxy. RequireInvitationMessage
 * and InvitaionCodeMessage queue outgoing events. Replies are handled in onGetEvent once init has
 * registered it as a listener. GetInvitationInfo turns a received list of hashtables into
 * InvitationData records and refreshes the open panel. currentPanel is set from outside and
 * decides which UI is refreshed or closed. Instance creates the single component on first use and
 * keeps it across scene loads.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class InvitationManager : UnityEngine.MonoBehaviour
{

    /// <summary>
    /// GetInvitationInfo fills every field except Inv_targetStage, which stays at its default of 0.
    /// </summary>
    public class InvitationData
    {
        public string Inv_uid;//邀请人uid
        public string Inv_nickname;//邀请人昵称 不用
        public int Inv_curExp;//邀请人当前经验
        public int Inv_stage;//邀请人当前状态 进行中 已完成 2表示已领取 
        public int Inv_awardExp;//被邀请者可获得经验
        public int Inv_targetStage;//邀请条件 
        public InvitationData()
        { 
        }
    }
    private static InvitationManager mInstance;

    public string my_invitationCode;
    public string my_inputtedCode;
    public InvitationData[] my_invitationList;

    public CocUIBase currentPanel;

    /// <summary>
    /// On the first call this creates a new GameObject carrying this component. DontDestroyOnLoad
    /// keeps that object, and so the cached mInstance, alive across scene changes.
    /// </summary>
    public static InvitationManager Instance()
    {
        if (mInstance == null)
        {
            GameObject gameobject = new GameObject("InvitationGameObjectProxy");
            mInstance = gameobject.AddComponent<InvitationManager>();
            Object.DontDestroyOnLoad(gameobject);
        }
        return mInstance;
    }

    /// <summary>
    /// Registers onGetEvent as a listener on the proxy so that replies to the queued invitation
    /// events are dispatched here.
    /// </summary>
    public void init()
    {
        // 请求返回消息
        NSSnsProxy.SnsReceived rcv = new NSSnsProxy.SnsReceived(onGetEvent);
        NSSnsProxy.Instance.addListener(rcv, false);

    }


    /// <summary>
    /// Dispatches on the runtime type of evt and returns true for every type, including types it
    /// does not recognise. A request reply is handed to the event's own getData, and a reward reply
    /// is only logged. An input reply with result 0 opens the tutorial and closes an open
    /// InvitationCodeUI; any other result shows a red error tip.
    /// </summary>
    public bool onGetEvent(object evt)
    {
        //邀请码	 	返回玩家自己的邀请码
        //累计邀请奖励数据列表	返回所有邀请数据

        if (evt is InvitationRequestEvent)
        {
            Debug.Log("[Invitation]:/[InvitationRequestEvent]");
            (evt as InvitationRequestEvent).getData();
        }
        else if (evt is InvitationRewardEvent)
        {
            Debug.Log("[Invitation]:/[InvitationRewardEvent]");
        }
        else if (evt is InvitationInputEvent)
        {
            //输入邀请码
            Debug.Log("[Invitation]:/[InvitationInputEvent]");
            int result = (evt as InvitationInputEvent).getResult();
            // Zero is the only result treated as success; every non-zero value goes to the error
            // tip.
            if (result == 0)
            {
                //输入邀请码成功后跳转教学界面
                CocGameManager.instance.showTutorialUI();
                //如果是封测日常界面的输入邀请码界面 关闭
                if (currentPanel && currentPanel is InvitationCodeUI)
                {
                    (currentPanel as InvitationCodeUI).CloseDialog();
                }

            }
            else
            {
                // fail
                DalteRen.instance.popupTips.PushTip(Conf.LangMappingKeys.IST_INVITE_ERROR, Color.red);
            }
        }
        return true;
    }

    /// <summary>
    /// 测试数据
    /// </summary>
    public void test(InvitationPanel panel)
    {
        // Replaces the live state with twenty identical sample records and redraws the given panel
        // directly, without going through currentPanel.
        my_inputtedCode = "334455";
        my_invitationCode = "";

        List<InvitationData> my_invitationListTemp = new List<InvitationData>();
        InvitationData data = new InvitationData();
        for (int i = 0; i < 20; i++)
        {
            data = new InvitationData();
            data.Inv_uid = "0";
            data.Inv_nickname = "一二三四五六七八九十";
            data.Inv_curExp = 99999;
            data.Inv_stage = 0;
            data.Inv_awardExp = 111111;
            my_invitationListTemp.Add(data);
        }
        my_invitationList = my_invitationListTemp.ToArray();
        panel.updateDisplay();
    }

    /// <summary>
    /// 要求获得邀请码
    /// </summary>
    public void RequireInvitationMessage()
    {
        InvitationRequestEvent requestEvt = new InvitationRequestEvent();
        requestEvt.setData();
        NSSnsProxy.Instance.addToSendQueue(requestEvt);
    }

    /// <summary>
    /// 向服务器发送邀请码
    /// </summary>
    /// <param name="code">Code.</param>
    public void InvitaionCodeMessage(string code)
    {
        InvitationInputEvent InvCodeEvent = new InvitationInputEvent();
        InvCodeEvent.setData(code);
        NSSnsProxy.Instance.addToSendQueue(InvCodeEvent);
    }

    void clearInfo() // when signed in
    {

    }

    /// <summary>
    /// 打开活动界面时发送协议获取邀请码及奖励数据
    /// </summary>
    /// <param name="myCode"></param>
    /// <param name="myInputtedCode"></param>
    /// <param name="myInviteList"></param>
    public void GetInvitationInfo(string myCode, string myInputtedCode, ArrayList myInviteList)
    {
        // All three stored values are replaced, so each call fully overrides the previous list.
        // Each entry of myInviteList must be a Hashtable; otherwise the cast yields null and the
        // key lookups below throw.
        Debug.Log("================s1===============");

        my_invitationCode = myCode;
        my_inputtedCode = myInputtedCode;

        ArrayList InvitationDataListTemp = new ArrayList();

        InvitationData individualdata = null;

        for (int i = 0; i < myInviteList.Count; i++)
        {

            Hashtable a_invitation = myInviteList[i] as Hashtable;

            individualdata = new InvitationData();
           
            // A missing key reads as null, which Convert.ToString maps to an empty string and
            // Convert.ToInt32 maps to 0, so absent fields do not throw.
            individualdata.Inv_uid = System.Convert.ToString(a_invitation["uid"]);
            individualdata.Inv_nickname = System.Convert.ToString(a_invitation["nickname"]);
            individualdata.Inv_curExp = System.Convert.ToInt32(a_invitation["exp"]);
            individualdata.Inv_stage = System.Convert.ToInt32(a_invitation["stage"]);
            individualdata.Inv_awardExp = System.Convert.ToInt32(a_invitation["award_exp"]);
            //独立的数据结构添加到列表数据中 的上层数据
            InvitationDataListTemp.Add(individualdata);
        }
        // ToArray with typeof gives a typed InvitationData[]; an empty input list gives an empty
        // array, not null.
        my_invitationList = (InvitationData[])InvitationDataListTemp.ToArray(typeof(InvitationData));

        updateInfo();

        Debug.Log("================s2===============");

    }

    /// <summary>
    /// Only an open InvitationPanel is refreshed; with any other panel or none, the new data stays
    /// in the fields until something reads it.
    /// </summary>
    void updateInfo()
    {
        if (currentPanel && currentPanel is InvitationPanel)
        {
            (currentPanel as InvitationPanel).updateDisplay();
        }
    }
}
