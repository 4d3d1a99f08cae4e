using System;
using System.Collections.Generic;
using SgJson;

/// <summary>
/// Opens a gift item; the reply carries the gift as it is left and the items it gave.
/// </summary>
public class InvUseGiftEvent : NSSnsEvent
{
    private const string api_name = "item.useGift";

    public class GiftData
    {
        public int code;

        [ServerName("item")]
        public Inv.Item UsedGift;

        [ServerName("items")]
        public List<Inv.Item> GainItems;
    }

    private GiftData mData;

    public InvUseGiftEvent()
        : base()
    {
    }

    public override void encode()
    {
        base.encode();
        addJsonData("api_name", api_name);
    }

    public override void decode()
    {
        base.decode();
    }

    public void setGuid(string item_guid)
    {
        addJsonData("item_guid", item_guid);
    }

    GiftData Data
    {
        get
        {
            if (mData == null)
                mData = JsonDataReflector.Instance.getCustomObjectFromJsonData<GiftData>(RecvData);
            return mData;
        }
    }

    public int Code
    {
        get { return Data.code; }
    }

    public List<Inv.Item> GainItems
    {
        get { return Data.GainItems; }
    }

    /// <summary>
    /// Puts the opened gift (removed when none is left) and the gained items into the bag.
    /// </summary>
    public void ReinitGifts()
    {
        if (Data.UsedGift != null)
        {
            ItemDataManager.Instance.setRecvItem(Data.UsedGift);
        }
        if (Data.GainItems != null)
        {
            foreach (Inv.Item it in Data.GainItems)
            {
                ItemDataManager.Instance.setRecvItem(it);
            }
        }
    }
}
