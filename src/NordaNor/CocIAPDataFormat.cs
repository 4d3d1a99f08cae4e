/*
 * Payment channel and store codes written in hex; the same codes recur across enums, so
 * SPPayCode.Bamen and IAPMode.Abc3001 are both 0xbb9.
 */
using UnityEngine;
using CocUI;

namespace NordaNor
{
    public enum OpenMode
    {
        None = 0x00,
        Native = 0x05,
        Web = 0x0a,
        Unknow = 100,
    };

    public enum SPPayCode
    {
        //易接
        YijiePay = 0x01,

        //支付宝
        Alipay = 0x05,

        //微信
        Wxpay = 0x0a,

        //巴门
        Bamen = 0xbb9,
    };

    public enum IAPMode
    {
        //---- ios ----

        //APP store 支付
        IOSPay = 0x01,

        //---- Android ----

        Abc0005 = 0x05,
        /// <summary>
        /// Each Android member's suffix is the decimal form of its hex value: 0xFa is 250, 0x109 is
        /// 265 and 0x07d1 is 2001.
        /// </summary>
        Abc0010 = 0x0a,
        Abc250 = 0xFa,
        Abc251 = 0xFb,
        Abc255 = 0xFF,
        Abc260 = 0x104,
        Abc0265 = 0x109,

        Abc1001 = 0x3e9,

        //巴门
        Abc3001 = 0xbb9,
        Abc2001 = 0x07d1
    };
}
