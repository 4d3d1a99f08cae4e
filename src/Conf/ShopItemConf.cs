/*
 * Turns the decoded shop config, one flat array of rows, into typed per-category lists of shop
 * item configs. ParseServerConf deserializes each row once as ShopItemBaseConf to read its
 * category, and again as the target type for the matching list. Bugle rows are kept raw instead
 * and grouped into BugleGiftConf objects by the base class's CopyCombatDataToConfList, keyed on
 * "m_Id" through CheckShopId. Once the lists are built, ConvertCustomDatas parses the string
 * fields of the treasure rows, and ProductIDs derives store product ids from the treasure list.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Collections;
using SgJson;

namespace Conf
{
    public class TreasureConf : ShopItemBaseConf
    {
        /// <summary>
        /// Stays -1 until ConvertCustomData has parsed m_In.
        /// </summary>
        private int mInNum = -1;
        public int InNum{get{return mInNum;}}
        public Resource m_Resource;
        public float m_Org;
        public float m_Now;
        public int m_Novel;
        public string m_Out = string.Empty;
        public string m_In = string.Empty;
        public CryptoIntVar m_Favorable = 0;
        public string m_Icon = string.Empty;
        public CryptoIntVar s_CD = 0;
        public string m_Desc = string.Empty;

        public override void ConvertCustomData()
        {
            // m_In must hold a decimal integer, otherwise Int32.Parse throws and the remaining
            // conversions in ConvertCustomDatas do not run.
            mInNum = Int32.Parse(m_In);
        }
    }

    public class TreasurePerConf : ShopItemBaseConf
    {
        /// <summary>
        /// Both types stay RESOURCE_Food until ConvertCustomData parses m_Out and m_In.
        /// </summary>
        private Resource mOutType = Resource.RESOURCE_Food;
        public Resource OutType { get { return mOutType; } }
        private Resource mInType = Resource.RESOURCE_Food;
        public Resource InType { get { return mInType; } }
        public float m_Per;
        public string m_Out = string.Empty;
        public string m_In = string.Empty;
        public string m_Icon = string.Empty;

        public override void ConvertCustomData()
        {
            // Enum.Parse here is case-sensitive and throws when the text names no Resource member.
            mOutType = (Resource)Enum.Parse(typeof(Resource), m_Out);
            mInType = (Resource)Enum.Parse(typeof(Resource), m_In);
        }
    }

    public class ShieldConf : ShopItemBaseConf
    {
        public int m_Remain;
        public int m_Novel;
        public int off;
        public string m_Icon = string.Empty;
        public CryptoIntVar sOut = 0;
    }

    public class BugleRefConf{
        public string name = string.Empty;
        public WOEBugleID shopId = WOEBugleID.GLID_Common;
        public WOEResType m_ResType = WOEResType.Bugle;
        public int price = 100;
        public int m_pack;
        public WOEPurchaseType m_PurchaseType;
        public int m_number;
    }

    public class BugleGiftConf : ShopItemBaseConf
    {
        public string m_name;
        public WOEResType shopType = WOEResType.Bugle;
        public int shopPrice = 100;
        public int shopPack;
        public WOEPurchaseType shopPurchaseType;
        public List<BugleRefConf> shopBugleRefs;
    }

    public class ItemGiftConf : ShopItemBaseConf
    {
        public string name;
        public CryptoIntVar price = 0;
        public string item_code = string.Empty;
        public CryptoIntVar num = 0;
        public string m_Icon = string.Empty;
        public WOEPurchaseType price_type;
        public int m_Novel;
        public int off;
    }

    public class HeroGiftConf : ShopItemBaseConf
    {
        public WOEObjectID m_HeroID = WOEObjectID.HID_Athena;
        public WOEPurchaseType price_type;
        public int price;
        public string m_Icon = string.Empty;
        public int m_Novel;
        public int off;
    }

    public class ShopItemConfManager : BaseConf<ShopItemConfManager>
    {
        private const string CFG_KEY = "cnf_client_shopitems";

        public List<ShopItemBaseConf> cnf_defenses;//防御塔
        public List<ShopItemBaseConf> cnf_armies;//兵种
        public List<ShopItemBaseConf> cnf_resources;//资源
        public List<ShopItemBaseConf> cnf_decorations;//装饰物
        public List<ShopItemBaseConf> cnf_avatars;//自定义头像
        private List<ShopItemBaseConf> cnf_magics;//魔法炮
        public List<ExchangeRateConf> cnf_exchangerates;//兑换比例
        public List<TreasureConf> cnf_treasures;//宝石道具
        public List<TreasurePerConf> cnf_treasure_pers;//固定比例的资源交易
        public List<ShieldConf> cnf_shields;// 护盾类型
        public List<BugleGiftConf> cnf_bugles;//绿色喇叭
        public List<ItemGiftConf> cnf_gifts;//宝箱
        public List<ItemGiftConf> cnf_attachments;//乌鸦
        public List<ItemGiftConf> cnf_vipitems;//vip
        public List<HeroGiftConf> cnf_heroes;

        public override void LoadAssets(MonoBehaviour launcher, Action dlg)
        {
            mDlg = dlg;
            LoadAssetsWithKey(launcher,
                new DlgCheck(ConfKeysManager.Instance.IsAssetNeedUpdata),
                new DlgUrl(ConfKeysManager.Instance.GetUrl), CFG_KEY);
        }

        protected override void ParseServerConf(byte[] bts)
        {
            string jsstr = NSSnsProxy.Instance.DecompressBytes(bts);
            ArrayList srcLst = NSSnsProxy.Instance.jsonDecode(jsstr) as ArrayList;

            // Each GetTypeList call walks the whole source array, so the array is scanned once per
            // category.
            cnf_defenses = GetTypeList<ShopItemBaseConf>(srcLst, ShopItemSk.Defense);
            cnf_armies = GetTypeList<ShopItemBaseConf>(srcLst, ShopItemSk.Army);
            cnf_resources = GetTypeList<ShopItemBaseConf>(srcLst, ShopItemSk.Resource);
            cnf_decorations = GetTypeList<ShopItemBaseConf>(srcLst, ShopItemSk.Decoration);
            cnf_avatars = GetTypeList<ShopItemBaseConf>(srcLst, ShopItemSk.Avatar);
            cnf_magics = GetTypeList<ShopItemBaseConf>(srcLst, ShopItemSk.Magic);
            cnf_exchangerates = GetTypeList<ExchangeRateConf>(srcLst, ShopItemSk.ExchangeRate);
            cnf_treasures = GetTypeList<TreasureConf>(srcLst, ShopItemSk.Treasure);
            cnf_treasure_pers = GetTypeList<TreasurePerConf>(srcLst, ShopItemSk.TreasurePer);
            cnf_shields = GetTypeList<ShieldConf>(srcLst, ShopItemSk.Shield);

            cnf_gifts = GetTypeList<ItemGiftConf>(srcLst, ShopItemSk.Gift);
            cnf_attachments = GetTypeList<ItemGiftConf>(srcLst, ShopItemSk.Attachment);
            cnf_vipitems = GetTypeList<ItemGiftConf>(srcLst, ShopItemSk.VipItem);
            cnf_heroes = GetTypeList<HeroGiftConf>(srcLst, ShopItemSk.Hero);

            // Bugle rows are filtered but left as raw Hashtables, since they are grouped through
            // CheckShopId rather than converted one row to one object.
            ArrayList bugleLst = GetTypeArray(srcLst, ShopItemSk.Bugle);
            cnf_bugles = new List<BugleGiftConf>();
            string srcKey = "m_Id";
            CopyCombatDataToConfList<BugleGiftConf, BugleRefConf>(cnf_bugles,
                bugleLst, srcKey, CheckShopId);
            // Must run after the lists are filled, since it iterates cnf_treasures and
            // cnf_treasure_pers.
            ConvertCustomDatas();
        }

        /// <summary>
        /// 数据类型转换
        /// </summary>
        private void ConvertCustomDatas()
        {
            foreach (TreasureConf treasure in cnf_treasures)
            {
                treasure.ConvertCustomData();
            }

            foreach (TreasurePerConf perTreasure in cnf_treasure_pers)
            {
                perTreasure.ConvertCustomData();
            }
        }

        /// <summary>
        /// Callback that reads the grouping key from a row: null when the key is absent or its text
        /// is empty, otherwise the text parsed as a WOEObjectID and returned boxed; Enum.Parse
        /// throws on names that are not members.
        /// </summary>
        private object CheckShopId(Hashtable hs, string tgtKey)
        {
            WOEObjectID bugleId = WOEObjectID.GLID_Type_01;
            string bugleType = string.Empty;
            if (hs.ContainsKey(tgtKey))
            {
                bugleType = hs[tgtKey].ToString();
            }
            else
            {
                return null;
            }
            if (string.IsNullOrEmpty(bugleType))
            {
                return null;
            }
            bugleId = (WOEObjectID)Enum.Parse(typeof(WOEObjectID), bugleType);
            return bugleId;
        }

        /// <summary>
        /// 原始数据转换
        /// </summary>
        /// <param name="srcArr">原始数据</param>
        /// <param name="category">过滤条件</param>
        /// <returns></returns>
        private ArrayList GetTypeArray(ArrayList srcArr, ShopItemSk category)
        {
            // Same category filter as GetTypeList, but returns the matching rows themselves
            // instead of converted objects.
            ArrayList ret = new ArrayList();
            foreach (Hashtable hs in srcArr)
            {
                ShopItemBaseConf tmpConf = JsonDataReflector.Instance
                    .getCustomObjectFromJsonData<ShopItemBaseConf>(hs);
                if (category == tmpConf.category)
                {
                    ret.Add(hs);
                }
            }
            return ret;
        }

        /// <summary>
        /// 原始数据转换
        /// </summary>
        /// <typeparam name="T">目标数据类型</typeparam>
        /// <param name="srcArr">原始数据</param>
        /// <param name="category">过滤条件</param>
        /// <returns></returns>
        private List<T> GetTypeList<T>(ArrayList srcArr, ShopItemSk category)
            where T : ShopItemBaseConf
        {
            List<T> ret = new List<T>();
            foreach (Hashtable hs in srcArr)
            {
                // The row is deserialized as ShopItemBaseConf only to read category; a matching
                // row is then deserialized again as T, so a row with category Treasure becomes a
                // TreasureConf in the list.
                ShopItemBaseConf tmpConf = JsonDataReflector.Instance
                    .getCustomObjectFromJsonData<ShopItemBaseConf>(hs);
                if (category == tmpConf.category)
                {
                    T conv = JsonDataReflector.Instance
                        .getCustomObjectFromJsonData<T>(hs);
                    ret.Add(conv);
                }
            }
            return ret;
        }

        /// <summary>
        /// 获取充值列表（IOS钻石商品ID列表）
        /// </summary>
        public string[] ProductIDs{
            // A new array is built on every read.
            get{
                List<string> ret = new List<string>();
                foreach(TreasureConf conf in cnf_treasures){
                    // Rows whose enable is 0 or less are left out.
                    if(conf.enable <= 0){
                        continue;
                    }
                    // Only diamond treasures with a real id become product ids.
                    if((conf.m_Resource == Resource.RESOURCE_Diamond) &&
                        conf.m_Id != WOEObjectID.ID_None){
                        // The "D" format writes the enum's numeric value as plain decimal, so an
                        // m_Id whose value is 3001 yields "3001".
                        string keyName = ((int)conf.m_Id).ToString("D");
                        ret.Add(keyName);
                    }
                }
                return ret.ToArray();
            }
        }
    }
}
