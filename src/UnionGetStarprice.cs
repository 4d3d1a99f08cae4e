/*
 * Asks for the price of a number of union stars and stores the answer on GuildManager: getData
 * parses the reply and copies the resource type and amount into buyStarRes and buyStarPrice.
 */
using UnityEngine;
using SgJson;

public class UnionGetStarprice : NSSnsEvent
{
    private string api_name = "union.getStarPrice";
    public UnionGetStarprice()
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

    private StarPriceData mDcData;
    public void getData()
    {
        // There is no code check, so whatever the reply holds is copied.
        mDcData = JsonDataReflector.Instance.getCustomObjectFromJsonData<StarPriceData>(RecvData);
        GuildManager.instance.buyStarRes = mDcData.Res;
        GuildManager.instance.buyStarPrice = mDcData.ResNumber;

    }
    public  class StarPriceData
    {
        [ServerName("number")]
        public int ResNumber;
        /// <summary>
        /// The initializer makes diamonds the default type.
        /// </summary>
        [ServerName("res_type")]
        public Resource Res = Resource.RESOURCE_Diamond;
    }
}
