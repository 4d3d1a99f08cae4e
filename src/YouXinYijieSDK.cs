/*
 * Holds the identifier strings that the Yijie SDK reports for distribution channels, and a
 * singleton proxy that starts the SDK the first time it is accessed, using a fixed package name
 * and SDK name. Callers then use the proxy to show an announcement, to compare the current channel
 * id, to ask whether QQ or WeChat is installed and to start a login through either app. Both
 * logins are skipped while bLogined is set. The proxy also overrides the base class's mail-login
 * decision using the user id, the channel id and a fixed set of channel constants.
 */
using UnityEngine;

/// <summary>
/// GetChannelid() and the myId argument of IsNeedYijieMail are compared against these values, so a
/// value must match the SDK's string exactly, including case.
/// </summary>
public class YiJieChannelId
{
	public const string TenXunYouXiBi = "D74620B09C2CD765";     //腾讯游戏币
	public const string TenXunYingYongBao = "F64D801F9C555C7C"; //腾讯应用宝
	public const string DangLe = "FB589C6DEBE9A197"; //当乐
	public const string WanDouJia = "B4447B49BC295EFE"; //豌豆荚
	public const string Qihoo360 = "E7FDED8015C8FD56"; //360
	public const string Lenovo = "81AB24E2162D54BC"; //联想
	public const string AnZhi = "A2D2F4AED400E281"; //安智
	public const string JinLi = "0993AC81D95D4E48"; //金立
	public const string XiaoMi = "DD72FEA8BCEE13F4"; //小米
	public const string UUC = "8C65AC643E812F5B"; //UC
	public const string MeiZu = "8DD43FECE77A64DE"; //魅族
	public const string HTC = "C6B5708195B3725C"; //HTC
	public const string NDuo = "3E1CD1D5A636F2C7"; //N多
	public const string Vivo = "5EFCB428547E62B1"; //Vivo
	public const string MuZhiWan = "84C1B0C4356B6863"; //拇指玩
	public const string MuMaYi = "FC9729AE50FCAD69"; //木蚂蚁
	public const string YingYongHui = "ACAA9433B9649EA6"; //应用汇
	public const string CoolPad = "5F9E9900D9CCC2D0"; //酷派
	public const string OPPO = "164B940D82A0EC42";	//OPPO
    public const string HaiMa = "42AC3F04D0229A31";	//海马玩
    public const string BaiduYiDong = "A15DC579667D6DA6"; //百度移动
    public const string RuiTai = "D83477404A3D8773";	//睿泰
    public const string TianYiDa = "tianyida";
    public const string YouXiQun = "yxqun"; //游戏群
	public const string FengWan = "fywang";	//风玩

	public const string XueLiYu = "xueliyu";

    public const string HuaWei = "C826E32D4F9C1C68";	//华为3.0.0

    public const string UUC_SONY = "uucun-sony";
    public const string UUC_HTC = "uucun-htc";

	public const string YouLong = "9F6FFDC30F5F0E97";	//优龙
    public const string UC = "F52F35C5A04A1876";		//UC9377游戏
    public const string Ruyou = "A2BBC8248C05D7C7";		//财神游戏
}


public class YiJieProxy : YijieSdkBase
{
    private const string PackName = "com.draridorYijie.warofempire";

    private const string SdkName = "YijieSdk";

    #region singter
    /// <summary>
    /// Stays null until the Instance getter first runs.
    /// </summary>
    private static YiJieProxy mInstance = null;

    public static YiJieProxy Instance
    {
        get
        {
            // InitSdk runs only on first access, right after GetInstance, so every later caller
            // gets the proxy that is already started.
            if (null == mInstance)
            {
                mInstance = GetInstance<YiJieProxy>();
                mInstance.InitSdk(PackName, SdkName, null);
            }
            return mInstance;
        }
    }
    #endregion

    #region Baidu

    public void ShowBaiduAnnoucement()
    {
        // Passes the raw Android activity object and the "showInfo" key to setData, with no
        // payload.
        setData(RunActivity.GetRawObject(), "showInfo", null);
    }
    #endregion

    #region 获取渠道信息(用于部分sdk做自己的逻辑)
    public bool IsTenXunYouXiBi()
    {
        return GetChannelid() == YiJieChannelId.TenXunYouXiBi;
    }
    #endregion

	#region QQ WX
	public bool IsWXAppInstalled()
	{
		bool installing = false;
		// Reads a bool from the SDK under the IsWXInstalled key, with an empty argument array.
		installing = GetParamFromSdk<bool>("IsWXInstalled", new object[0]);
		Debug.Log("IsWXAppInstalled:" + installing );
		return installing;
	}

	public bool IsQQAppInstalled()
	{
		bool installing = false;
		installing = GetParamFromSdk<bool>("IsQQInstalled", new object[0]);
		Debug.Log("isQQInstalled:" + installing);
		return installing;
	}

	public void loginQQ()
    {
		Debug.Log("YiJieSDK login QQ");
        var currentActivity = RunActivity;
        // Once bLogined is true, a repeated request only writes a log line and never reaches
        // login.
        if (bLogined)
        {
            androidLog("snowfish", "user already logged in");
            return;
        }
        // The "Loginqq" tag passed with the activity is the only difference from loginWX, which
        // passes "Loginwx".
        login(currentActivity.GetRawObject(), "Loginqq");
    }

	public void loginWX()
	{
		Debug.Log("YiJieSDK login WX");
		var currentActivity = RunActivity;
		if (bLogined)
		{
			androidLog("snowfish", "user already logged in");
			return;
		}
		login(currentActivity.GetRawObject(), "Loginwx");
	}
    #endregion

    /// <summary>
    /// Only forwards to the base, so initialisation is handled entirely by the base class.
    /// </summary>
    protected override void OnInitFinished(string args)
    {
        base.OnInitFinished(args);
    }

    protected override bool IsNeedYijieMail(string chId, string myId, string userId)
    {
        // Example: userId "" gives true. userId "abc" with chId "abc" gives true. userId "u1" with
        // chId "abc" gives true only when myId is one of the six listed constants, so for instance
        // the HuaWei id gives false.
        var iseMail = (string.IsNullOrEmpty(userId) || userId == chId
				|| myId == YiJieChannelId.TianYiDa			//天翼
				|| myId == YiJieChannelId.YouXiQun 			//游戏群
				|| myId == YiJieChannelId.FengWan			//风玩
				|| myId == YiJieChannelId.XueLiYu			//雪狸鱼
				|| myId == YiJieChannelId.UUC_SONY			//UC索尼
				|| myId == YiJieChannelId.UUC_HTC			//UCHTC
			);
        return iseMail;
    }
}
