/*
 * Dialog for composing a red packet. NewSendData builds the shared send data, with people defaults
 * from NewShopConfManager and one zero-count entry per red packet item the player owns. Init binds
 * the people stepper and as many item steppers as there are slots. Every stepper writes its value
 * back into that shared data, and item changes recompute the diamond total. OnSendClick requires
 * at least one nonzero count, fills the description, passes the data to the callback and closes.
 * OpenPersonal also sets the target uid and hides the people stepper.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;


[ExecuteInEditMode]
public class UIPopRedPacketSettings : MonoBehaviour
{
    /// <summary>
    /// A numeric stepper kept between mMin and mTotal that reports its value through mDlg after
    /// each click.
    /// </summary>
    [Serializable]
    public class UINumberRef
    {
        public GameObject goRoot;
        public UILabel txtLeft;

        public UIButton btnLeft;
        public UIButton btnRight;

        private Action<int> mDlg;
        private int mMin;
        private int mNum;
        private int mTotal;


        /// <summary>
        /// The starting num is not clamped; it is shown as given, for example "2/5".
        /// </summary>
        public void SetNumData(int num, int min, int total, Action<int> dlg)
        {
            mDlg = dlg;
            mNum = num;
            mMin = min;
            mTotal = total;

            InitButtonEvent(btnLeft);
            InitButtonEvent(btnRight);
            UIRefresh();
        }

        public virtual void UIRefresh()
        {
            txtLeft.text = mNum + "/" + mTotal;
        }

        /// <summary>
        /// A handler is attached only when the button has no UIEventListener yet. A button that
        /// already has one keeps its existing onClick, so repeated setup never adds a second
        /// handler.
        /// </summary>
        private void InitButtonEvent(UIButton btn)
        {
            UIEventListener listener = btn.GetComponent<UIEventListener>();
            if (null == listener)
            {
                listener = btn.gameObject.AddComponent<UIEventListener>();
                listener.onClick = OnNumChangedClick;
            }
        }

        /// <summary>
        /// At a limit the value does not change, but the callback still fires. With min 0, total 3
        /// and num 3, clicking right reports 3 again.
        /// </summary>
        void OnNumChangedClick(GameObject go)
        {
            if (go == btnLeft.gameObject)
            {
                if (mNum > mMin)
                {
                    mNum--;
                    UIRefresh();
                }
            }
            else if (go == btnRight.gameObject)
            {
                if (mNum < mTotal)
                {
                    mNum++;
                    UIRefresh();
                }
            }

            if (mDlg != null)
            {
                mDlg(mNum);
            }

        }

    }

    [Serializable]
    public class UIPeopleSettingRef : UINumberRef
    {
        private SendUnionRedPacketEvent.SPeopleData mData;

        /// <summary>
        /// Writes the chosen value straight back into the shared SPeopleData as brack_num.
        /// </summary>
        public void SetData(SendUnionRedPacketEvent.SPeopleData data, int minPeople)
        {
            mData = data;
            SetNumData(mData.brack_num, minPeople, mData.brack_total, OnNumChanged);
        }

        void OnNumChanged(int num)
        {
            mData.brack_num = num;
        }
    }

    /// <summary>
    /// Item stepper ranging from 0 to the item's stack. After each change it notifies the dialog so
    /// that the diamond total is recomputed.
    /// </summary>
    [Serializable]
    public class UIRedPacketRef : UINumberRef
    {
        public UISprite icon;
        private SendUnionRedPacketEvent.SRedPacketData mData;
        private Action mDlg;

        public void SetData(SendUnionRedPacketEvent.SRedPacketData dt, Action dlg)
        {
            mDlg = dlg;
            mData = dt;
            SetNumData(mData.num, 0, mData.stack, OnNumChanged);
            UIRefresh();
        }

        /// <summary>
        /// Needs mData.Item and its ItCf to be set so that the icon sprite can be read.
        /// </summary>
        public override void UIRefresh()
        {
            if (mData == null)
            {
                return;
            }

            base.UIRefresh();
            icon.spriteName = mData.Item.ItCf.sprite;
            icon.MakePixelPerfect();
        }
 
        void OnNumChanged(int num)
        {
            mData.num = num;

            if (mDlg != null)
            {
                mDlg();
            }
        }
    }


    public UIPeopleSettingRef uiPeopleRef;
    public List<UIRedPacketRef> uiRedPackets;

    public UILabel txtDiamondNum;
    public UISprite sprDiamond;
    public UIInput txtDesc;



    private SendUnionRedPacketEvent.RedPacketSendData mSettingData;
    private Action<SendUnionRedPacketEvent.RedPacketSendData> mDlg;

    public static void Open(Transform root, Action<SendUnionRedPacketEvent.RedPacketSendData> dlg)
    {
        UIPopRedPacketSettings pfb = PrefabAssets.Instance.pfbPopRedPacketSettings;
        var go = GameObject.Instantiate<UIPopRedPacketSettings>(pfb);

        go.transform.SetParent(root);
        go.transform.localPosition = Vector3.zero;
        go.transform.localScale = Vector3.one;

        go.Init(dlg);
    }

    /// <summary>
    /// Same as Open, but offsets the dialog by -300 on z and then sets the target uid after Init.
    /// </summary>
    public static void OpenPersonal(Transform root, Action<SendUnionRedPacketEvent.RedPacketSendData> dlg, string tgtUid)
    {
        UIPopRedPacketSettings pfb = PrefabAssets.Instance.pfbPopRedPacketSettings;
        var go = GameObject.Instantiate<UIPopRedPacketSettings>(pfb);

        go.transform.SetParent(root);
        var pos = Vector3.zero;
        pos.z -= 300;
        go.transform.localPosition = pos;
        go.transform.localScale = Vector3.one;

        go.Init(dlg);
        go.InitPersonal(tgtUid);
    }

    private void Init(Action<SendUnionRedPacketEvent.RedPacketSendData> dlg)
    {
        mDlg = dlg;

        mSettingData = NewSendData();
        foreach (var UI in uiRedPackets)
        {
            UI.goRoot.SetActive(false);
        }

        // The minimum people count comes from configuration, while the default and maximum are set
        // in NewSendData.
        int MinPeople = Conf.BaseConf<Conf.NewShopConfManager>.Instance.MinPeople;
        uiPeopleRef.SetData(mSettingData.people, MinPeople);

        int length = mSettingData.items.Count;
        // Only as many items as there are slots get a stepper: 5 items with 3 slots show the first
        // 3. The other 2 stay at 0 and are filtered out when the event's SetData runs.
        length = length > uiRedPackets.Count ? uiRedPackets.Count : length;
        for (int i = 0; i < length; i++)
        {
            uiRedPackets[i].goRoot.SetActive(true);
            uiRedPackets[i].SetData(mSettingData.items[i], OnSelectedChanged);
        }

        // Shows the starting total, which is 0 because every count starts at 0.
        OnSelectedChanged();
    }

    /// <summary>
    /// The people stepper is hidden, but the people data stays in the send data. The personal event
    /// does not send it.
    /// </summary>
    private void InitPersonal(string tgtUid)
    {
        mSettingData.target_uid = tgtUid;

        //这个只有联盟才允许使用
        uiPeopleRef.goRoot.SetActive(false);
    }

    /// <summary>
    /// Sums param_1 times num over items whose config is a RedPacketConf and skips the rest. Values
    /// of 100 × 2 and 50 × 1 give 250, and the diamond sprite is then moved to the label's right
    /// edge.
    /// </summary>
    private void OnSelectedChanged()
    {
        int diamonds = 0;
        foreach (var dt in mSettingData.items)
        {
            Conf.RedPacketConf cf = dt.Item.ItCf as Conf.RedPacketConf;
            if (cf == null)
            {
                continue;
            }
            
            diamonds += (cf.param_1 * dt.num);
        }

        txtDiamondNum.text = diamonds.ToString();

        var right = CocUIUtility.GetWidgetRightPos(txtDiamondNum);
        var pos = sprDiamond.transform.localPosition;
        pos.x = right;
        sprDiamond.transform.localPosition = pos;
    }

    /// <summary>
    /// 发送
    /// </summary>
    public void OnSendClick()
    {
        // At least one item must have a count above zero, otherwise a tip is shown and nothing is
        // sent.
        bool isOk = false;
        foreach (var dt in mSettingData.items)
        {
            if (dt.num > 0)
            {
                isOk = true;
                break;
            }
        }

        if (!isOk)
        {
            string str = Conf.BaseConf<Conf.LangConfManager>.Instance.GetString("RP_SendPacketError");
            DalteRen.instance.popupTips.PushTip(str);
            return;
        }

        // An empty input falls back to the input's default text.
        mSettingData.desc = txtDesc.text;
        if (string.IsNullOrEmpty(txtDesc.text))
        {
            mSettingData.desc = txtDesc.defaultText;
        }

        // The callback receives the same data object the steppers edited, and the dialog destroys
        // itself right after.
        if (mDlg != null)
        {
            mDlg(mSettingData);
        }

        OnClosedClick();
    }


    /// <summary>
    /// 关闭
    /// </summary>
    public void OnClosedClick()
    {
        this.gameObject.SetActive(false);
        GameObject.Destroy(this.gameObject);
    }

    /// <summary>
    /// People start at the configured default with the configured maximum as the limit. Each owned
    /// red packet item becomes an entry with num 0 and its stack as the limit.
    /// </summary>
    SendUnionRedPacketEvent.RedPacketSendData NewSendData()
    {
        SendUnionRedPacketEvent.RedPacketSendData settingData = new SendUnionRedPacketEvent.RedPacketSendData();
        settingData.people = new SendUnionRedPacketEvent.SPeopleData();
        settingData.people.brack_num = Conf.BaseConf<Conf.NewShopConfManager>.Instance.DefaultPeople;
        settingData.people.brack_total = Conf.BaseConf<Conf.NewShopConfManager>.Instance.MaxPeople;

        settingData.items = new List<SendUnionRedPacketEvent.SRedPacketData>();
        var itList = ItemDataManager.Instance.getCategories<Conf.RedPacket>(0);
        settingData.items = new List<SendUnionRedPacketEvent.SRedPacketData>();
        foreach (var it in itList)
        {
            SendUnionRedPacketEvent.SRedPacketData pd = new SendUnionRedPacketEvent.SRedPacketData();
            pd.guid = it.item_guid;
            pd.Item = it;
            pd.num = 0;
            pd.stack = it.stack;
            settingData.items.Add(pd);
        }

        return settingData;
    }

    void Start()
    {
    }

    void Update()
    {
    }
}
