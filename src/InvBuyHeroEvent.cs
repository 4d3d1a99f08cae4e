using System;
using System.Collections;
using SgJson;

/// <summary>
/// Buys the hero of a shop entry with gems; the reply carries the resources left and the new hero.
/// </summary>
public class InvBuyHeroEvent : NSSnsEvent
{
    private const string api_name = "shop.buyHero";

    public int shop_code;

    /// <summary>
    /// A hero as the server sends it, under the keys of the role's hero_list.
    /// </summary>
    public class HeroServerData
    {
        public int hero_id;
        public int level;
        public int slot_index;
        public int hp;
        public int exp;
        public int recover_start_time;
        public int position;
        public int extra_slot;

        public HeroData NewHeroData()
        {
            HeroData hd = new HeroData();
            hd.objectID = hero_id;
            hd.level = level;
            hd.slotIndex = slot_index;
            hd.hp = hp;
            hd.exp = exp;
            hd.recoverEndTime = recover_start_time;
            hd.defencePos = position;
            hd.extra_slot = extra_slot;
            hd.IsDirty = false;
            return hd;
        }
    }

    public class BuyHeroData
    {
        public int code;

        public ServerResData res;

        public HeroServerData hero;
    }

    private BuyHeroData mData;

    public InvBuyHeroEvent()
        : base()
    {
    }

    public override void encode()
    {
        base.encode();
        addJsonData("api_name", api_name);
        addJsonData("shop_code", shop_code);
    }

    public override void decode()
    {
        base.decode();
        ProcessingMask.Hide();
    }

    public BuyHeroData Data
    {
        get
        {
            if (mData == null)
                mData = JsonDataReflector.Instance.getCustomObjectFromJsonData<BuyHeroData>(RecvData);
            return mData;
        }
    }
}
