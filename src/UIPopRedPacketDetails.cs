/*
 * Read-only popup listing a red packet's details. Open instantiates the prefab and Init fills it:
 * the sender name through a localised format, the description, the claimed count, the diamonds
 * this player received, the send time and one cloned row per history entry.
 */
using System;
using UnityEngine;


[ExecuteInEditMode]
public class UIPopRedPacketDetails : MonoBehaviour
{
    public UILabel txtNickname;
    public UILabel txtSendDesc;
    public UILabel txtSendTime;
    public UILabel txtRecvNum;
    public UILabel txtDiamonds;
    public UISprite sprDiamond;

    public Transform pfbUIRecvPeople;
    public UIGrid peopleGrid;

    private GetUnionRedPacketEvent.UnionRedPacketRecvData mData;

    public static void Open(Transform root, GetUnionRedPacketEvent.UnionRedPacketRecvData data)
    {
        UIPopRedPacketDetails pfb = PrefabAssets.Instance.pfbPopRedPacketDetails;
        var go = GameObject.Instantiate<UIPopRedPacketDetails>(pfb);

        go.transform.SetParent(root);
        go.transform.localPosition = Vector3.zero;
        go.transform.localScale = Vector3.one;

        go.Init(data);
    }

    public void Init(GetUnionRedPacketEvent.UnionRedPacketRecvData data)
    {
        mData = data;

        FillDetails();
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
    /// Start runs after Init, so the template is hidden only after the rows were cloned from it.
    /// Each clone is activated explicitly.
    /// </summary>
    void Start()
    {
        pfbUIRecvPeople.gameObject.SetActive(false);
    }

    void FillDetails()
    {
        if (mData == null)
        {
            return;
        }

        // If the localised format is missing or empty, the raw nickname is shown; otherwise the
        // nickname fills the format's first placeholder.
        string format = Conf.BaseConf<Conf.LangConfManager>.Instance.GetString("RP_SenderTitle01");
        if (string.IsNullOrEmpty(format))
        {
            txtNickname.text = mData.redpack.owner_nickname;
        }
        else
        {
            txtNickname.text = string.Format(format, mData.redpack.owner_nickname);
        }
        
        txtSendDesc.text = mData.redpack.desc;

        format = Conf.BaseConf<Conf.LangConfManager>.Instance.GetString("RP_PacketNumber");
        if (string.IsNullOrEmpty(format))
        {
            txtRecvNum.text = mData.redpack.current_num + "/" + mData.redpack.max_num;
        }
        else
        {
            txtRecvNum.text = string.Format(format, mData.redpack.current_num, mData.redpack.max_num);
        }

        FillMyselfDiamonds();
        FillSendTime();
        FillRecvPeoples();
    }

    void FillMyselfDiamonds()
    {
        // Stays 0 when the player has no history entry. Uids are compared case-insensitively, and
        // if several entries match, the last one wins.
        int diamonds = 0;
        if (mData.history != null)
        {
            string uid = PlayerManager.instance.Player.GUID;
            foreach (var dt in mData.history)
            {
                if (dt.uid.ToLower().Equals(uid.ToLower()))
                {
                    diamonds = dt.num;
                }
            }
        }

        txtDiamonds.text = diamonds.ToString();

        var right = CocUIUtility.GetWidgetRightPos(txtDiamonds);
        var pos = sprDiamond.transform.localPosition;
        pos.x = right;
        sprDiamond.transform.localPosition = pos;
    }

    void FillSendTime()
    {
        // Treats the Unix epoch as UTC, shifts it to local time and then adds send_ts seconds, so
        // a send_ts of 3600 shows one hour after the local epoch.
        DateTime startTime = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1));
        DateTime dt = startTime.AddSeconds(mData.redpack.send_ts);
        txtSendTime.text = dt.ToString("yyyy-MM-dd HH:mm");
    }

    void FillRecvPeoples()
    {

        if (mData.history == null)
        {
            return;
        }

        foreach (var dt in mData.history)
        {
            AddNewRecvPeople(dt);
        }

        // Makes the grid lay out the rows added in this pass.
        peopleGrid.repositionNow = true;
    }

    /// <summary>
    /// Each clone is parented next to the template. It must have children named txtName and txtNum,
    /// otherwise Find returns null and the label lookup throws.
    /// </summary>
    void AddNewRecvPeople(GetUnionRedPacketEvent.RecvPeopleData p)
    {
        Transform PEOPLE = this.pfbUIRecvPeople;
        GameObject go = GameObject.Instantiate<Transform>(PEOPLE).gameObject;
        go.transform.SetParent(PEOPLE.parent);
        go.transform.localPosition = Vector3.zero;
        go.transform.localScale = Vector3.one;

        UILabel txtName = go.transform.Find("txtName").GetComponent<UILabel>();
        UILabel txtNum = go.transform.Find("txtNum").GetComponent<UILabel>();

        txtName.text = p.nickname;
        txtNum.text = p.num.ToString();
        go.SetActive(true);
    }

    void Update()
    {

    }
}
