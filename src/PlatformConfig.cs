/*
 * Serializable platform settings: the site ID that selects the sales platform, plus keys, URLs and
 * version fields kept as plain strings. ServerConfig exposes site_id through its static SiteID
 * properties, and PlatformString turns a site ID into that platform's string code.
 */
using UnityEngine;
using System;
using Conf;

[System.Serializable]
public class PlatformConfig
{
    /// <summary>
    /// Values are explicit and not contiguous, and the integer value is what IntSiteID returns, not
    /// the declaration order; IOS_FenneTix, for example, is declared late but equals 23.
    /// </summary>
    public enum SITE_ID : int
    {
        NONE = 0, // 不是有效的数值
        ND91 = 1, // 91平台ID
        GAME_CENTER = 2, // IOS平台ID，应该开放平台
        FACE_BOOK = 3, // facebook平台ID
        G_FAN = 4, // 机锋平台ID
        CITY_UNION = 5, // 城市联盟平台ID
        QH360 = 6, // 360平台ID
        PPS = 7, // PPS平台ID
        JALVOLIA = 8, // 腾讯平台ID
        KAISA91 = 9, // 开啥91平台ID
        MM = 10, // mm10086平台ID
        MZ_GAME = 11, // MZ平台ID
        // IOS
        IOS_Market = 20,
        IOS_Pay = 21,
        IOS_Mivavik = 22,

        IOS_Channel_Android = 25,
        IOS_Channel_Coc = 26,
        IOS_Channel_Cor = 27,
        IOS_Fennetix_01 = 31,
        IOS_Fennetix_02 = 32,
        IOS_Fennetix_03 = 33,
        IOS_Fennetix_04 = 34,
        IOS_Fennetix_05 = 35,
        IOS_Fennetix_06 = 36,
        IOS_Fennetix_07 = 37,
        IOS_Fennetix_08 = 38,
        IOS_Fennetix_09 = 39,
        IOS_Fennetix_10 = 40,

        Yijie_Fennetix_01 = 41,

        IOS_Qiyou_01 = 51,
        IOS_Qiyou_02 = 52,
        IOS_Qiyou_03 = 53,
        IOS_Qiyou_04 = 54,
        IOS_Qiyou_05 = 55,
        VK_GAME = 100, // VK平台ID
        OK_GAME = 101, // OK平台ID
        MA_GAME = 102, // MA平台ID
        E_333_Qq = 200, // 333爬塔 qq空间平台ID
        E_333_WANDOU = 201, // 333爬塔 豌豆播放器
        DEVELOP = 255, // for testing on local developing environment, who login by OK platform

        E_333_Offical = 300,
        Rrgames = 400, // 人人游戏
        SNOW_FISH = 500, // 雪鱼创意
        YI_JIE = 501, // 易接
        UC = 502,

        IOS_EN = 601,
        IOS_E333_Jailbreak = 602, // 333越狱版
        
        YING_YONG_BAO = 1001,
        
		IOS_FenneTix = 23, //奇酷
		IOS_Bqwc = 221,	//颈椎病（bqwc）病
		// newPlatform_add_id_1st
        Android_Bamen = 2001,	//八门
        Ios_Peldetra = 3001, //越众-PPTV
        Ios_Peldetra_02 = 3002, //越众-YYK
        _3001 = Ios_Peldetra,
        _3002 = Ios_Peldetra_02,
        YYB = YING_YONG_BAO,
        YIJIE_V3 = YI_JIE,
        SNOWFISH = SNOW_FISH,
        IOS_WX = IOS_E333_Jailbreak,
        IOS_BAMEN = Android_Bamen,
        FENNETIX_YIJIE_001 = Yijie_Fennetix_01,
        DEV_BUILD = DEVELOP,
        ANDROID_E333 = 3003,
        KOPLAYER = 3004,
        SITE_ID_IOSPAY_21 = IOS_Pay,
        SITE_ID_MIVAVIK_22 = IOS_Mivavik,
        SITE_ID_WOE_25 = IOS_Channel_Android,
        SITE_ID_COC_26 = IOS_Channel_Coc,
        SITE_ID_COR_27 = IOS_Channel_Cor,
        SITE_ID_FENNETIX_31 = IOS_Fennetix_01,
        SITE_ID_QIYOU_51 = IOS_Qiyou_01,
        SITE_ID_QIYOU_52 = IOS_Qiyou_02,
        SITE_ID_QIYOU_53 = IOS_Qiyou_03,
        SITE_ID_QIYOU_54 = IOS_Qiyou_04,
        SITE_ID_QIYOU_55 = IOS_Qiyou_05,
    }

    public string appKey = string.Empty;
    public string order_url = string.Empty;
    public string yijie_login_check_url = string.Empty;
    public string yijie_pay_sync_url = string.Empty;
    public string secure_code;
    public string iosValidatingUrl;
    public string gameDataUrl;
    public string email_url;
    public string platform_code;
    public int sku_unit = 1;

    /// <summary>
    /// Still serialized, but hidden in the Unity inspector.
    /// </summary>
    [HideInInspector]
    public string bundleVersion;
    
    /// <summary>
    /// Defaults to ND91 unless the asset sets another value.
    /// </summary>
    public SITE_ID site_id = SITE_ID.ND91;
    public string flurryAndroidKey;
    public string flurryIosKey;
    public string versionCheckUrl;
    public string newestVersionUrl;

    /// <summary>
    /// 返回平台ID
    /// </summary>
    /// <param name="site_id"></param>
    /// <returns></returns>
    public static string PlatformString(SITE_ID site_id)
    {
        // Checks run in order and the first match returns: ND91 gives "91", QH360 gives "360" and
        // CITY_UNION gives "B333". YI_JIE and the three IOS_Channel values return their number as
        // text, such as "501" or "26". Any other ID falls through to the enum name, so VK_GAME
        // gives "VK_GAME". An integer with no enum name, cast to SITE_ID, comes back as its
        // digits.
        if (site_id == SITE_ID.ND91) return "91";
        if (site_id == SITE_ID.KAISA91) return "91Kaisa";
        if (site_id == SITE_ID.QH360) return "360";
        if (site_id == SITE_ID.G_FAN) return "GFAN";
        if (site_id == SITE_ID.PPS) return "PPS";
        if (site_id == SITE_ID.JALVOLIA) return "JALVOLIA";
        if (site_id == SITE_ID.DEVELOP) return "DEV";
        if (site_id == SITE_ID.CITY_UNION) return "B333";
        if (site_id == SITE_ID.E_333_Qq) return "E333_Qq";  // newPlatform_add_id_2nd
        if (site_id == SITE_ID.E_333_WANDOU) return "E333_WANDOU"; // newPlatform_add_id_2nd
        if (site_id == SITE_ID.E_333_Offical) return "E333_Offical"; // newPlatform_add_id_2nd
        if (site_id == SITE_ID.GAME_CENTER) return "IOS";  // newPlatform_add_id_2nd
        if (site_id == SITE_ID.FACE_BOOK) return "FB";  // newPlatform_add_id_2nd
        if (site_id == SITE_ID.MM) return "MM";  // newPlatform_add_id_2nd
        if (site_id == SITE_ID.IOS_Pay) return "IOSPay";  // newPlatform_add_id_2nd
        if (site_id == SITE_ID.MZ_GAME) return "MZ_GAME";  // newPlatform_add_id_2nd
        if (site_id == SITE_ID.SNOW_FISH) return "SNOW_FISH";  // newPlatform_add_id_2nd
        if (site_id == SITE_ID.YI_JIE) return ((int)site_id).ToString();
            // UC maps to the same text the enum-name fallback would give.
            if (site_id == SITE_ID.UC) return "UC"; // newPlatform_add_id_2nd

        
        //iOS平台渠道号统一为ID值
        if (site_id == SITE_ID.IOS_Channel_Android
            || site_id == SITE_ID.IOS_Channel_Coc
            || site_id == SITE_ID.IOS_Channel_Cor)
            return ((int)site_id).ToString();

        // newPlatform_add_id_3rd

        else return site_id.ToString();
    }
}
