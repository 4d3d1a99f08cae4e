/*
 * Request for the shop's buyItem API: encode adds the api name after the base fields,
 * SetSendArguments adds the shop code, and decode hides the processing mask after the base decode.
 * Data deserializes the received JSON into ServerNewShopData each time it is read.
 */
using System.Collections.Generic;
using SgJson;
using Conf;

namespace Conf
{
    public class NewshopBuyItem : NSSnsEvent
    {
        private const string api_name = "Newshop.buyItem";

        public override void encode()
        {
            base.encode();
            addJsonData("api_name", api_name);
        }

        public override void decode()
        {
            base.decode();
            ProcessingMask.Hide();//服务器返回的消息现在统一在这里处理。
        }

        public void SetSendArguments(string shop_code)
        {
            addJsonData("shop_code", shop_code);
        }

        /// <summary>
        /// Reply fields, also reused by the VIP purchase request.
        /// </summary>
        public class ServerNewShopData
        {
            public int code;
            public int state;
            public int gem;
            public int gold;
            public int oil;
            public int iron;

            public List<Inv.Item> items;
            public InvBuyHeroEvent.HeroServerData hero;//新增加的宝石可以获得英雄的数据。
        }

        public ServerNewShopData Data
        {
            get
            {
                ServerNewShopData data = JsonDataReflector.Instance.getCustomObjectFromJsonData<ServerNewShopData>(RecvData);
                return data;
            }
        }
    }
}
