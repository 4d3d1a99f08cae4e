/*
 * Holds the shop's authored catalogue as a Unity ScriptableObject asset. Building categories are
 * plain ID arrays, while treasure, shields, bugle packs, gift boxes, attachments, VIP items and
 * heroes are arrays or lists of nested serializable entry classes edited in the Inspector. A few
 * entry classes have refresh methods that derive one field from another, and these must run after
 * the source field changes. ProductIDs scans the treasure entries to produce the identifiers of
 * diamond-sold products.
 */
using System.Collections.Generic;
using UnityEngine;

//預開集合：存放所有商店物品│所有用到的物品都必須預開
public class ShopItemPredefinedData : ScriptableObject
{
    //防禦設施
    public WOEObjectID[] m_Defenses;
    //建築
    public WOEObjectID[] m_Army;
    //採集設施
    public WOEObjectID[] m_Resources;
    //裝飾物
    public WOEObjectID[] m_Decorations;
    public ExchangeRate[] m_ExchangeRate;
    
    [System.Serializable]
    public class Novel
    {
        public int number;
    }

    /// <summary>
    /// Base for entries that carry a discount value. off defaults to 100 and is inherited by
    /// Shield, ItemGift, HeroGift and ItemAttachment.
    /// </summary>
    [System.Serializable]
    public class PriceOff
    {
        // 打折.
        public int off = 100;
    }

	//售價：核心數據資料
	[System.Serializable]
	public class Treasure
	{
		//物件代號
		public WOEObjectID m_Id;
		//出售的資源數量
		public string m_Out;
		//出售資源種類
        public Resource m_Resource;
		//原價所需資源數量
		public CryptoIntDefined m_In;
		//促銷所需資源數量
		public CryptoIntDefined m_Favorable;
		//商品 icon
		public string m_Icon;
		//原價折扣 for 買鑽
		public float m_Org;
		//折扣   for 買鑽
		public float m_Now;
        //多久促銷一次
        public CryptoIntDefined s_CD;
        /// <summary>
        /// Gives a read-only int view of s_CD through CryptoIntDefined's explicit int conversion,
        /// so callers do not handle the wrapper type.
        /// </summary>
        public int m_CD
        {
            get { return (int)s_CD; }
        }
        // 是否為限時/限量商品
        public Novel m_Novel;
        // 設定此類型最後一次特價後再次出現特價需要間隔的次數。
        public CryptoIntDefined[] m_NextFavorables;

        /// <summary>
        /// Starts as an empty string rather than null, so a freshly created entry always has a
        /// usable description.
        /// </summary>
        public string m_Desc = string.Empty;
	}

	/// <summary>
	/// Unlike Treasure, which stores fixed input and output amounts, this entry prices m_Out in
	/// terms of m_In through the ratio m_Per.
	/// </summary>
	[System.Serializable]
	public class TreasurePer
	{
		//物件代號
		public WOEObjectID m_Id;
		//出售資源種類
		public Resource m_Out;
		//所需資源種類
		public Resource m_In;
		//原價所需比率 for 買資源
		public float m_Per;
		//商品 icon
		public string m_Icon;
	}

	[System.Serializable]
	public class Shield : PriceOff
    {
        // 物件.
        public WOEObjectID m_Id;
        // 剩下幾瓶.
        public int m_Remain;

        public string m_Icon;

        /// <summary>
        /// Authored output amount. refresh stores it as mOut XOR 0xFE, and m_Out XORs again, so
        /// after refresh m_Out equals sOut. For example, sOut 10 gives mOut 10^254 = 244, and m_Out
        /// returns 244^254 = 10.
        /// </summary>
        public int sOut;

        [HideInInspector]
        public int mOut;

        [HideInInspector]
        public int m_Out { get { return mOut ^ 0xFE; } }

        public Novel m_Novel;

        /// <summary>
        /// Must run after sOut is set or changed. Until then m_Out reflects whatever mOut already
        /// holds, for example 254 when mOut is 0.
        /// </summary>
        public void refresh()
        {
            mOut = sOut ^ 0xFE;
        }
    }

    /// <summary>
    /// Pairs a platform site ID with a float rate; no unit or conversion is applied in this class.
    /// </summary>
    [System.Serializable]
    public class ExchangeRate
    {
        public PlatformConfig.SITE_ID platform;

        public float rate;
    }

	[System.Serializable]
	public class BugleRef
	{
		public WOEBugleID m_id;
		public int m_pack = 0;
		public WOEPurchaseType m_PurchaseType;
		public int m_number = 0;

		public string m_name = string.Empty;
        public WOEResType m_ResType = WOEResType.Bugle;
        public int m_price = 100;

        /// <summary>
        /// Sets the display name to the enum name of m_id. BugleGift.refresh calls this for each of
        /// its refs.
        /// </summary>
        public void refresh()
        {
            m_name = m_id.ToString();
        }
	}

	[System.Serializable]
	public class BugleGift
	{
		public WOEObjectID shopId   = WOEObjectID.GLID_Type_01;
		public string m_name;
        public WOEResType shopType = WOEResType.Bugle;
        public int shopPrice       = 100;
		public int shopPack = 0;
		public WOEPurchaseType shopPurchaseType;

		public BugleRef[] shopBugleRefs;

		/// <summary>
		/// Names the gift after shopId, then renames every nested BugleRef from its own m_id.
		/// shopBugleRefs must be assigned, because the loop reads it directly.
		/// </summary>
		public void refresh()
		{
			m_name = shopId.ToString();
			foreach (BugleRef bgl in shopBugleRefs)
			{
				bgl.refresh();
			}
		}
	}

    [System.Serializable]
    public class ItemGift : PriceOff
    {
        /// <summary>
        /// price and num start at 0 through CryptoIntDefined's conversion from int.
        /// </summary>
        public WOEObjectID m_Id     = WOEObjectID.ITEM_Rare;
        public string name;
        public WOEPurchaseType price_type;
        public CryptoIntDefined price = 0;
        public CryptoIntDefined num = 0;
        public string item_code;
        public string m_Icon;
        // 是否為限時/限量商品
        public Novel m_Novel;
    }
		
	[System.Serializable]
	public class HeroGift : PriceOff
	{
		public WOEObjectID m_Id     = WOEObjectID.HERO_Athena;
		public WOEObjectID m_HeroID = WOEObjectID.HID_Athena;//紀錄英雄ID，加入購物車購買
		public string m_Icon        = string.Empty;
		public WOEPurchaseType price_type;
		public int price;
        // 是否為限時/限量商品
        public Novel m_Novel;
	}

    [System.Serializable]
    public class ItemAttachment : PriceOff
    {
        public WOEObjectID m_Id = WOEObjectID.ITEM_ENERGY;
        public string name;
        public WOEPurchaseType price_type;
        public CryptoIntDefined price = 0;
        public CryptoIntDefined num = 0;
        public string item_code;
        public string m_Icon;
        // 是否為限時/限量商品
        public Novel m_Novel;
    }

	//--------------------------------------------------------------------
	//  售價： Start Bore here
	//--------------------------------------------------------------------
	//促銷日
	public Treasure[] m_Treasure;
	//每日優惠60%
	public TreasurePer[] m_TreasurePer;
	//保護罩 10%
	public Shield[] m_Shield;
	//佔頭像
	public WOEObjectID[] m_Avatars;
	//魔法設施
	public WOEObjectID[] m_Magics;
	//跑馬燈
	public BugleRef[] m_BugleRefs;
    //跑馬燈優惠包
	public BugleGift[] m_Bugles;
    //禮物盒
    public List<ItemGift> m_Gifts;
    //禮物盒
    public List<ItemAttachment> m_attachments;

    // VIP相關商店物品
    public List<ItemGift> m_vipItems;
    //英雄商店
    public HeroGift[] m_Heros;
    //--------------------------------------------------------------------
    //  售價： End   Bore here
    //--------------------------------------------------------------------
    public string[] ProductIDs
    {
        // Rebuilt on every read. Only treasure entries sold for diamonds with an ID other than
        // ID_None are kept, in m_Treasure order. The "D" format writes the enum's underlying
        // number, so an ID whose value is 1201 becomes "1201".
        get
        {
            List<string> l_idList = new List<string>();
            foreach (Treasure l_data in m_Treasure)
            {
                if (l_data.m_Resource == Resource.RESOURCE_Diamond
                    && l_data.m_Id != WOEObjectID.ID_None)
                {
                    string l_id = l_data.m_Id.ToString("D");
                    l_idList.Add(l_id);
                }
            }

            return l_idList.ToArray();
        }
    }
}
