/*
 * Requests using an item, optionally on a target. A setter records the use type and adds the type,
 * item guid and target id as request fields, encode adds the API name, and decode converts the
 * reply into ResultData at once. When a use succeeds on an energy item, decode also writes the new
 * energy amount into the player's single-play data and refreshes the battle choice UI.
 */
using System.Collections;

/// <summary>
/// Inventory use item event.
/// </summary>
public class InvUseItemEvent : NSSnsEvent
{

    public enum ToWhat : int
    {
        None,

        /// <summary>
        /// The hero.
        /// </summary>
        Hero,

        /// <summary>
        /// The building.
        /// </summary>
        Building,

        /// <summary>
        /// The gift.
        /// </summary>
        Gift,

        Lottery = 5,
        
        //体力卡
        Energy = 6,

        /// <summary>
        /// 资源兑换卡
        /// </summary>
        ResExchange = 7,
    }

    public class HeroEffect
    {
        /// <summary>
        /// Starts as HID_Mercenary, and that value stays if conversion leaves it unset.
        /// </summary>
        public WOEObjectID hero_id = WOEObjectID.HID_Mercenary;

        /// <summary>
        /// The level.
        /// </summary>
        public int level;

        /// <summary>
        /// The need_exp.
        /// </summary>
        public int need_exp;

        /// <summary>
        /// The left_exp.
        /// </summary>
        public int left_exp;
    }

    public class ResultData
    {
        public int code;

        [SgJson.ServerName("item")]
        public Inv.Item item;

        [SgJson.ServerName("effect")]
        public HeroEffect hero;
    }

    private const string api_name = "item.useItem";

    ResultData mResult;

    public ToWhat UseType;

    public InvUseItemEvent() { }

    public override void encode()
    {
        base.encode();
        addJsonData("api_name", api_name);
    }

    public override void decode()
    {
        base.decode();

        mResult = SgJson.JsonDataReflector.Instance.getCustomObjectFromJsonData<ResultData>(RecvData);

        // A successful reply must carry item, since its config is tested to spot energy items; on
        // any non-zero code nothing else is touched.
        if (mResult.code == 0 && mResult.item.ItCf is Conf.EnergyConf  )
        {
            Hashtable effect = RecvData["effect"] as Hashtable;
            // effect must be a table holding energy_num, and the value replaces the current energy
            // rather than adding to it.
            int energy = NSSnsEvent.jsToInt(effect["energy_num"]);
            SinglePlayData singleData = PlayerManager.instance.singleData;
            singleData.mCurrentEnergy = energy;

            CocGameManager.instance.battleChooseUI.UpdateEnergyString(singleData.mCurrentEnergy);
        }

    }

    public ResultData Data
    {
        get
        {
            return mResult;
        }
    }
    
	public void setTargetAndGuid(ToWhat type, int targetId, string item_guid)
    {
        UseType = type;

        // The enum goes out as its integer, so Energy is sent as 6.
        addJsonData("type", (int)UseType);
        addJsonData("target_id", targetId);
        addJsonData("item_guid", item_guid);
    }
    
    public void setGuid(ToWhat type, string item_guid)
    {
        UseType = type;

        addJsonData("type", (int)UseType);
        addJsonData("item_guid", item_guid);
    }
    
    public void reinitGem()
    {
        
    }

}
