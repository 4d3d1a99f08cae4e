/*
 * A castle button that spends one inventory item by queuing a UseAccSupportEvent request. Init
 * reads the item code from the gameplay configuration and shows the remaining count. OnClick takes
 * the first item with that code and queues an event with its guid and the castle's id, with
 * OnAccSupportReceived as the reply handler. On a zero reply code the handler stores the returned
 * item, resets the castle's lastRequestTime and asks the scene manager to refresh the operate
 * buttons.
 */
using UnityEngine;
using Conf;
using Sns;
using SgJson;
using Inv;

public class BOClearArmy : BuildingOperate
{
    #region event

    public class UseAccSupportEvent : NSSnsEvent
    {
        const string api_name = "build.accSupport";

        /// <summary>
        /// Adds item_guid and build_id as fields of the outgoing JSON payload.
        /// </summary>
        public void SetData(string item_guid, int tgt)
        {
            this.addJsonData("item_guid", item_guid);
            this.addJsonData("build_id", tgt);
        }

        public override void encode()
        {
            base.encode();
        }

        public override void decode()
        {
            base.decode();
        }

        public ServerData Data
        {
            get
            {
                // Parses the received JSON each time the property is read, so every read builds a
                // new object.
                ServerData data = JsonDataReflector.Instance.getCustomObjectFromJsonData<ServerData>(this.RecvData);
                return data;
            }
        }

        public class ServerData
        {
            public int              code;
            public Item             item;
        }
    }

    #endregion

    public class EmpireAccConf
    {
        public string   empire_acc_code = string.Empty;
    }

    public UILabel       txtNum;

    private EmpireCastle    mCastle;

    public override void Init(WOEBuilding building)
    {
        base.Init(building);
        mCastle = building as EmpireCastle;

        EmpireAccConf conf = BaseConf<GameplayConfManager>.Instance.GetConfig<EmpireAccConf>();
        int leftNum = ItemDataManager.Instance.getLeftNumber(conf.empire_acc_code);
        // Shows an "x" followed by the count, so three items give x3.
        txtNum.text = "x" + leftNum;
    }

    protected override void OnClick()
    {
        EmpireAccConf conf = BaseConf<GameplayConfManager>.Instance.GetConfig<EmpireAccConf>();
        Inv.Item item = ItemDataManager.Instance.GetFirstItemByCode(conf.empire_acc_code);
        // If no item with the configured code is held, nothing is sent.
        if (item == null)
        {
            return;
        }
        SnsGameManager.instance.BindAllSendData();
        UseAccSupportEvent evt = new UseAccSupportEvent();
        evt.SetData(item.item_guid, mCastle.BuildingData.uniqueID);
        evt.SetSnsDlg(this.OnAccSupportReceived);
        NSSnsProxy.Instance.addToSendQueue(evt);
    }

    public void OnAccSupportReceived(NSSnsEvent evt)
    {
        UseAccSupportEvent acceleration = evt as UseAccSupportEvent;
        // A non-zero code is treated as failure, and the handler returns without changing the
        // inventory or the castle.
        if (acceleration == null || (int)acceleration.code != 0)
            return;

        UseAccSupportEvent.ServerData data = acceleration.Data;
        if (data.item != null)
        {
            ItemDataManager.Instance.setRecvItem(data.item);
        }

        // BORequestArmy compares the server time minus lastRequestTime with requestInterval, so a
        // value of 0 makes that interval count as elapsed.
        mCastle.lastRequestTime = 0;
        WOECamera.instance.buildSceneManager.UpdateBuildingOperate();
    }

    public override string type
    {
        get
        {
            return "OPERATE_ClearArmy";
        }
    }
}
