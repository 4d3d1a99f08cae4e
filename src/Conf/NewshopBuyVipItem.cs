/*
 * VIP counterpart of NewshopBuyItem: it names the buyVipItem API, sends a VIP shop index together
 * with the shop code, hides the processing mask after decoding, and reads its reply into the same
 * ServerNewShopData shape.
 */
using SgJson;
using Conf;

namespace Conf
{
    public class NewshopBuyVipItem : NSSnsEvent
    {
        private const string api_name = "Newshop.buyVipItem";

        public override void encode()
        {
            base.encode();
            addJsonData("api_name", api_name);
        }

        public override void decode()
        {
            base.decode();
            ProcessingMask.Hide();
        }

        public void SetSendArguments(int shop_index ,string shop_code)
        {
            addJsonData("vip_shop_index", shop_index);
            addJsonData("shop_code", shop_code);
        }

        public NewshopBuyItem.ServerNewShopData Data
        {
            get
            {
                NewshopBuyItem.ServerNewShopData data = JsonDataReflector.Instance.getCustomObjectFromJsonData<NewshopBuyItem.ServerNewShopData>(RecvData);
                return data;
            }
        }
    }
}
