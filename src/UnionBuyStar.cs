/*
 * Requests buying a number of union stars: setData sends the API name, site and device IDs and the
 * count, and getData maps the reply onto BuyStarData.
 */
using UnityEngine;
using SgJson;

public class UnionBuyStar : NSSnsEvent
{
    private string api_name = "union.buyStar";
    public UnionBuyStar()
    {
    }
    public override void encode()
    {
        base.encode();
    }

    public override void decode()
    {
        base.decode();
    }


    public void setData(int starNum)
    {
        addJsonData("api_name", api_name);
        addJsonData("site_id", PlayerManager.instance.Player.SITE_ID);
        addJsonData("device_id", PlayerManager.instance.Player.DT_ID);
        addJsonData("number", starNum);
    }

    private BuyStarData mDcData;
    public void getData()
    {

        mDcData = JsonDataReflector.Instance.getCustomObjectFromJsonData<BuyStarData>(RecvData);
        // Only code 0 changes state: the guild's star total is replaced and the returned resources
        // are applied to the player; other codes leave everything as it was.
        switch (mDcData.code)
        {
            case 0:
                GuildDetailData tmpItem = PlayerManager.instance.guildDetail;
                tmpItem.Stars = mDcData.star;
                PlayerManager.instance.Player.ChangeResByServerData(mDcData.svRes);
                break;
        }
    }

    public class BuyStarData
    {
        public int code;
        [ServerName("star")]
        public int star;
        [ServerName("res")]
        public ServerResData svRes;
    }
}
