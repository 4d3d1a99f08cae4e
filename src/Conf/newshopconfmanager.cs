/*
 * Loads the new-consumables list from the compressed JSON under cnf_item_new_consumables and then
 * requests the shop and package lists from a server API. It exposes those lists filtered by
 * category and enable flag, along with red-packet settings. Loading finishes in two steps. The
 * first OnLoadAssetsComplete sends the API request instead of completing; the response handler
 * merges the shop and package lists into the parsed data and calls OnLoadAssetsComplete again,
 * which then completes through the base class. Red-packet limits come lazily from the gameplay
 * settings and also decide whether the package list is shown.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using SgJson;
using UnityEngine;

namespace Conf
{
    public class NewShopConfManager : BaseConf<NewShopConfManager>
    {
        const string CFG_KEY = "cnf_item_new_consumables";

        RedPacketServerData mData;

        RedPacketSettingConf mRedCnf;

        public override void LoadAssets(MonoBehaviour mono, Action dlg)
        {
            mDlg = dlg;
            LoadAssetsWithKey(mono, BaseConf<ConfKeysManager>.Instance.IsAssetNeedUpdata, BaseConf<ConfKeysManager>.Instance.GetUrl, CFG_KEY);
        }


        /// <summary>
        /// True only when hasRedPacketSystem is above 0, so the default -1 means off.
        /// </summary>
        public bool IsReleased
        {
            get
            {
                bool yes = RedCnf.hasRedPacketSystem > 0 ? true : false;
                return yes;
            }
        }

        class RedPacketSettingConf
        {
            public int hasRedPacketSystem = -1;
            public int redPacketDefaultPeople = 6;
            public int redPacketMinPeople = 5;
            public int redPacketMaxPeople = 20;
        }

        public int DefaultPeople
        {
            get { return RedCnf.redPacketDefaultPeople; }
        }

        public int MinPeople
        {
            get { return RedCnf.redPacketMinPeople; }
        }

        public int MaxPeople
        {
            get { return RedCnf.redPacketMaxPeople; }
        }

        /// <summary>
        /// Fetched from the gameplay settings on first use and cached. A null result is requested
        /// again on the next access.
        /// </summary>
        RedPacketSettingConf RedCnf
        {
            get
            {
                if (mRedCnf == null)
                {
                    mRedCnf = BaseConf<GameplayConfManager>.Instance.GetConfig<RedPacketSettingConf>();
                }
                return mRedCnf;
            }
        }

        /// <summary>
        /// Resetting mReadApi makes every reload repeat the API request before it reports
        /// completion.
        /// </summary>
        protected override void Init()
        {
            base.Init();
            mReadApi = true;
        }

        private bool mReadApi = true;

        /// <summary>
        /// Replaces mData with a new holder that contains only the consumables list. The shop and
        /// package lists are filled later by OnInappReceived.
        /// </summary>
        protected override void ParseServerConf(byte[] bts)
        {
            string jsonData = NSSnsProxy.Instance.DecompressBytes(bts); //解压缩
            ArrayList srcArr = NSSnsProxy.Instance.jsonDecode(jsonData) as ArrayList;
            mData = new RedPacketServerData();
            mData.cnf_item_new_consumables = JsonDataReflector.Instance.getCustomGenericObjectFromArray<List<RedPacketConf>>(srcArr);
        }

        /// <summary>
        /// On the first pass the base completion is held back and the API request is queued. The
        /// second pass, triggered from OnInappReceived, completes through the base class.
        /// </summary>
        protected override void OnLoadAssetsComplete()
        {
            if (mReadApi)
            {
                mReadApi = false;
                var ev = new InappEvent();
                ev.SetSnsDlg(OnInappReceived);
                NSSnsProxy.Instance.addToSendQueue(ev);
            }
            else
            {
                base.OnLoadAssetsComplete();
            }
        }

        public class InappEvent : NSSnsEvent
        {
            const string api_name = "api.getPackageAndNewShopList";
        }

        /// <summary>
        /// Empty when red packets are off or no package data arrived. Otherwise it lists only the
        /// packages whose enable is above 0, in a new list on each call.
        /// </summary>
        public List<AppStoreConfig> InappStores
        {
            get
            {
                List<AppStoreConfig> stores = new List<AppStoreConfig>();
                if (!IsReleased || mData.cnf_inapp_store == null)
                    return stores;
                foreach (var store in mData.cnf_inapp_store)
                {
                    if (store.enable <= 0)
                        continue;
                    stores.Add(store);
                }
                return stores;
            }
        }

        public List<NewShopItemConfig> InShopRedPackets
        {
            get
            {
                var category = ShopCategorySk.RedPacket.ToString();
                return GetSalesByCategory(category);
            }
        }

        /// <summary>
        /// ParseId is called on every building entry before the list is returned.
        /// </summary>
        public List<NewShopItemConfig> InShopBuildings
        {
            get
            {
                var category = ShopCategorySk.Building.ToString();
                var shopBuildings = GetSalesByCategory(category);
                foreach (var shop in shopBuildings)
                {
                    shop.ParseId();
                }
                return shopBuildings;
            }
        }

        public List<NewShopItemConfig> InShopFights
        {
            get
            {
                var category = ShopCategorySk.Fight.ToString();
                return GetSalesByCategory(category);
            }
        }

        public List<NewShopItemConfig> InShopConsumers
        {
            get
            {
                var category = ShopCategorySk.Consumer.ToString();
                return GetSalesByCategory(category);
            }
        }

        public List<NewShopItemConfig> InShopHeroes
        {
            get
            {
                var category = ShopCategorySk.Hero.ToString();
                var shopHeroes = GetSalesByCategory(category);
                foreach (var shop in shopHeroes)
                {
                    shop.ParseId();
                }
                return GetSalesByCategory(category);
            }
        }

        /// <summary>
        /// Entries are parsed with ParseId and then marked as artifacts before being returned.
        /// </summary>
        public List<NewShopItemConfig> InShopArtifacts
        {
            get
            {
                var category = ShopCategorySk.Artifact.ToString();
                var shopArtis = GetSalesByCategory(category);
                foreach (var shop in shopArtis)
                {
                    shop.ParseId();
                }
                var shopItems = GetSalesByCategory(category);
                for (int i = 0; i < shopItems.Count; i++)
                {
                    shopItems[i].IsArtifact = true;
                }
                return shopItems;
            }
        }

        /// <summary>
        /// Collects produce_id from enabled packages. Unlike InappStores it does not check
        /// IsReleased.
        /// </summary>
        public List<string> InAppStoreIds
        {
            get
            {
                List<string> ids = new List<string>();
                if (mData != null && mData.cnf_inapp_store != null)
                {
                    foreach (var produce in mData.cnf_inapp_store)
                    {
                        if (produce.enable <= 0)
                            continue;
                        ids.Add(produce.produce_id);
                    }
                }
                return ids;
            }
        }

        /// <summary>
        /// Linear search of the consumables by item_code; returns null when nothing was parsed or
        /// no entry matches.
        /// </summary>
        public RedPacketConf GetConf(string item_code)
        {
            if (mData == null)
                return null;
            foreach (var conf in mData.cnf_item_new_consumables)
            {
                if (item_code.Equals(conf.item_code))
                    return conf;
            }
            return null;
        }

        /// <summary>
        /// Only a successful response copies the shop and package lists into mData. Completion is
        /// called either way, so a failed request still finishes loading and leaves those lists as
        /// they were.
        /// </summary>
        void OnInappReceived(NSSnsEvent args)
        {
            InappEvent ev = args as InappEvent;
            if (ev.code == ServerErrorCode.OK)
            {
                var pcakageData = JsonDataReflector.Instance.getCustomObjectFromJsonData<RedPacketServerData>(ev.LuaRecvData);
                mData.cnf_inapp_store = pcakageData.cnf_inapp_store;
                mData.cnf_new_shop = pcakageData.cnf_new_shop;
            }
            OnLoadAssetsComplete();
        }

        /// <summary>
        /// Keeps entries whose category string equals the given enum name and whose enable is above
        /// 0. It returns an empty list when no shop data has arrived.
        /// </summary>
        private List<NewShopItemConfig> GetSalesByCategory(string category)
        {
            List<NewShopItemConfig> sales = new List<NewShopItemConfig>();
            if (mData.cnf_new_shop == null)
                return sales;
            foreach (var shop in mData.cnf_new_shop)
            {
                if (!category.Equals(shop.category) || shop.enable <= 0)
                    continue;
                sales.Add(shop);
            }
            return sales;
        }

        class RedPacketServerData
        {
            [ServerName("item_list")]
            public List<NewShopItemConfig> cnf_new_shop;

            [ServerName("package_list")]
            public List<AppStoreConfig> cnf_inapp_store;

            public List<RedPacketConf> cnf_item_new_consumables;
        }
    }



}
