/*
 * Plain data holders for payment. PayData is a selectable pay method whose mode and open_mode the
 * proxies read as IAPMode and OpenMode. OrderData carries one order from creation to the server
 * reply. PayDescInfo keeps the product details while a pay method is chosen.
 */
namespace NordaNor
{
    /// <summary>
    /// 客户端的支付选择对象
    /// </summary>
    public class PayData
    {
        public int mode;//支付方式
        public int open_mode = 0;
        public string alias = string.Empty;
    }

    public class OrderData
    {
        public string orderId = string.Empty;
        public string package_id = string.Empty;
        public string productId = string.Empty;
        public string goodsInfo = string.Empty;
        public int amount = 0;
        public int paid_amount = 0;
        public string uid = string.Empty;
    }

    /// <summary>
    /// 支付的产品信息数据类型
    /// </summary>
    public class PayDescInfo
    {
        public string package_id = string.Empty;
        public string productId = string.Empty;
        public string productName = string.Empty;
        public double productOrignalPrice;//原价
        public double productPrice;//售价
        public string uid = string.Empty;
    }
}
