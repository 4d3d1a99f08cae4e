/*
 * Sends analytics events as HTTP GET requests with query strings. Each public event method first
 * asks checkMod whether its event key is allowed. It then builds its own fields into a string that
 * starts with "&" and hands it to sLog. sLog runs check once and then builds the common fields in
 * front of it (player GUID, site, server, town-center level, platform, socket IP, tutorial flag,
 * event key). It fires a WWW request to StatisticsLogConfig.ServerUrl. The player IDs and the skip
 * flag are cached in the singleton after the first successful check.
 */
using UnityEngine;
using System;
public class StatisticsLog
{

    /// <summary>
    /// Created on first read of instance and kept for the life of the process.
    /// </summary>
    private static StatisticsLog _instance;

    //web地址
    public static string DebugUrl = "http://stats.example/";
    
    //生存统计log的sql
    public enum S_L_KEY_LIST
    {
        /// <summary>
        /// Sent as the "k" field by key.ToString(), so the member name, not the number, reaches the
        /// server; it is also matched against AllowMod.mod.
        /// </summary>
        payDiamond=0,  //钻石统计
        netError = 1,  //网络出错统计（断线重连，重新加载失败、1204 session过期）
        useResource =2, //资源的消耗使用统计
    }
    //战斗统计使用sql
    public enum BATTLE_WHERE_LIST
    {
        endBattle = 0, //玩家攻击
        world_endbattle = 1, //遭到npc攻击
        be_attack_end = 2,  //攻击重放
        world_be_attack_end = 3,  //世界重放

    }
    //资源的类型KEY
    public enum R_T_KEY_LIST
    {
        gold = 0,
        food = 1,
        iron = 2
    }
    //钻石在什么地方使用
    public enum PAY_DIAMOND_WHERE_LIST
    {
        /// <summary>
        /// Sent as the "whe" field by name, so renaming a member changes the logged value.
        /// </summary>
        AccelerateArmy,  //部队加速
        AccelerateResearch,//研究加速
        AccelerateBuilding,//建筑加速
        buy_bag,            //购买背包
        BuyGemBuilding,     //购买矿井
        UpgradeGemBuilding,//矿井升级
        buy_energy,        //购买体力
        union_donate,      //联盟捐赠
        buy_item,          //购买道具
        buy_pay_item,      //购买礼包
        BuyExchangeRes,    //购买交换资源
        FillRes,            //补充资源
        FreeUpBuilder,      //建筑工人
        RecoverHeroHP,      //恢复英雄生命值
        sold_building,      //出售建筑 
        login_reward,      //登陆奖励
        clear_decompose,   //清除CD
        mission,        //完成成就
        system_award,           //系统奖励
        union_challenge,    //联盟竞赛
        buyAccelerate,      //购买加速卷轴
        Research,            //研究科技
        CreateEmpire,        //帝国称号研究
    }

    //钻石购买后兑换资源的情况
    public enum USE_RESOURCE_WHERE_LIST
    {
        /// <summary>
        /// Sent as the "whe" field of useResource by name.
        /// </summary>
        CollectResource,
        BuyBuilding,
        UpgradeBuilding,
        UpgradeBuildingMul,
        CancelUpgrade,
        TrainArmy,
        CancelArmy,
        TrainMagic,
        CancelMagic,
        Research,
        Repair,
        FindOpponent,
        BattleResult,
        Sell,
        LootNatural,
        GetDailyIron,
        Reload,
        BuyExchangeRes,
        FillRes,
        BattleEarned,
        BattleLosted,
        Mission,
        Message,
        Enhance,
        Decompose,
        BuyItem,
        Compound,
        UnionChallenge, 
        RecoveryHero,
        CreateEmpire,
        AccelerateResearch,
        AccelerateArmy,
        AccelerateUpgrade,
        CompleteUpgrade,
        CompleteResearch,
        CompleteTrainArmy,
        DeleteTraindArmy,
        MoveTrainedArmy,
        TrainedArmyToCompleteList,  
    }

    //在钻石购买兑换的资源的方式
    public enum PAY_D_RES_TYPE
    {
        /// <summary>
        /// Sent by name as "resUT" and as the useResource target in payDiamondBuyExchangeRes.
        /// </summary>
        Building,  //购买建筑
        Upgrade,  //升级建筑
        Train,  //训练部队
        Research,  //研究科技 
        FindOpponent, //进行搜索
        Repair,  //修理防御
        RepairAll,  //修理所有防御


        Unknown,  //未知
    }

    //公共的组装key
    private static string GUID = "u";
    /// <summary>
    /// Short query keys; getV pairs each with an escaped value.
    /// </summary>
    private static string SITE_ID = "si";
    private static string SERVER_ID = "se";
    private static string CENTER_LEVEL = "cl";
    private static string DEVICE_TYPE = "dt";
    private static string SERVER_URL = "su";
    private static string IS_TUT = "tt";//是否在教程上充值产生的钻石扣除

    //统计类型值
    private static string STATISTICS_LOG_KEY = "k";

    //1次需要统计的值  
    private static string VALUE = "v";
    private static string WHERE = "whe";
    private static string TARGET = "tag";
    private static string CURR_GEM = "cg";
    private static string TARGET_LEVEL = "tagL";
    private static string RES_TYPE = "resT";
    public static string RES_NUM = "resN";
    //比如钻石兑换资源会有2次请求，跟这个值表示是这2次是不是有同一个联系
    private static string RES_USE_TYPE = "resUT";

    private static string TARGET_CENTER_LEVEL = "tCL";
    private static string TARGET_SITE_ID = "tSI";
    private static string TARGET_SERVER_ID = "tSE";
    private static string TARGET_CURR_POINT = "tCP";
    private static string CURR_POINT = "cP";
    public static string TARGET_GROUP_ID = "tGI"; //联盟ID

    private static string RESOURCE_TYPE = "r";  //资源类型
    
    private static string CURR_RES = "cR";  //当前资源
    private static string IS_ADD = "iA";  //在上次资源的基础上是否叠加

    public static StatisticsLog instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new StatisticsLog();
            }
            return _instance;
        }
    }

    private StatisticsLog() { }


    /// <summary>
    /// isCheck marks that check has run; passLog, once true, makes sLog drop every event until
    /// check runs again.
    /// </summary>
    private bool passLog = false;
    private bool isCheck = false;
    private string gUID = string.Empty;
    private int sID;

    private int serVer_ID;

    private RuntimePlatform deviceType;


    /// <summary>
    /// Reads the player's GUID, site and server through PlayerManager.instance.Player, so Player
    /// must be set by the first logging call.
    /// </summary>
    public void check()
    {
        isCheck = true;
        passLog = false;
        deviceType = Application.platform;

        // With no player manager or no config, isCheck is reset so the next logging call tries
        // again, and passLog stays false.
        if (null == PlayerManager.instance || null == StatisticsLogConfig.Instance)
        {
            isCheck = false;
            return;
        }

        gUID = PlayerManager.instance.Player.GUID;
        sID = PlayerManager.instance.Player.SITE_ID;
        serVer_ID = PlayerManager.instance.Player.SERVER_ID;

        //过滤掉一些siteid
        if (Array.IndexOf(StatisticsLogConfig.Instance.passSiteId,sID) >= 0)
        {
        
            // The first match ends the check, leaving passLog true.
            passLog = true;
        
            return;
        }
        if(Array.IndexOf(StatisticsLogConfig.Instance.passServerId, serVer_ID) >= 0)
        {
            passLog = true;
            return;
        }

        if (StatisticsLogConfig.Instance.passDeviceType.IndexOf(deviceType) >= 0)
        {
            passLog = true;
            return;
        }
    }

    //是否允许某个mod统计
    public bool checkMod(S_L_KEY_LIST key)
    {
        // checkMod ignores passLog; only sLog looks at it.
        if (!isCheck)
        {
            check();
        }

        // With no config every key is allowed, though sLog then drops the event because the config
        // is null.
        if (null == StatisticsLogConfig.Instance)
        {
            return true;
        }
        // The first AllowMod entry whose mod matches decides. A listed site or server blocks the
        // key, and a key with no entry returns false. With the field defaults only payDiamond has
        // an entry, with empty lists, so payDiamond passes while netError and useResource are
        // refused.
        foreach (AllowMod mod in StatisticsLogConfig.Instance.allowMod)
        {
            if (mod.mod == key)
            {
                // Array.IndexOf throws on a null array, so each AllowMod's lists must be non-null.
                if (Array.IndexOf(mod.passSiteId, sID) >= 0)
                {

                    return false;
                }
                if (Array.IndexOf(mod.passServerId, serVer_ID) >= 0)
                {
                    return false;
                }
                return true;
            }
        }
        return false;
    }


    //统计主流程
    public void sLog(S_L_KEY_LIST key, string value)
    {
        // Runs check if it has not run yet, then drops the event if this site, server or platform
        // is skipped.
        if (!isCheck)
        {
            check();
        }

        if (passLog)
        {
            return;
        }

        int centerLevel = 0;
        //获取主城的中心建筑，如果主城被解散，可能为0
        if(WOECamera.instance && WOECamera.instance.buildSceneManager && WOECamera.instance.buildSceneManager.townCenter)
        {
            centerLevel = WOECamera.instance.buildSceneManager.townCenter.level;
        }
        // Returns without sending only after the center level has been read.
        if (null == StatisticsLogConfig.Instance)
            return;

        string url = string.Empty;
        url = StatisticsLogConfig.Instance.ServerUrl;
        url += "?"+ getV(GUID, gUID);
        url = addS(url, getV(SITE_ID, sID.ToString()));
        url = addS(url, getV(SERVER_ID, serVer_ID.ToString()));
        url = addS(url, getV(CENTER_LEVEL, centerLevel.ToString()));
        url = addS(url, getV(DEVICE_TYPE, deviceType.ToString()));
        // "su" is added only when every link down to socketIp is non-null.
        if (AssetsHelper.Instance != null && AssetsHelper.Instance.SvConfig != null
            && AssetsHelper.Instance.SvConfig.socketCf != null && AssetsHelper.Instance.SvConfig.socketCf.socketIp != null)
        {
            url = addS(url, getV(SERVER_URL, AssetsHelper.Instance.SvConfig.socketCf.socketIp.ToString()));
        }
        if (TutRoot.sTutorialMode)
        {
            url = addS(url, getV(IS_TUT, "1"));
        }
        url = addS(url, getV(STATISTICS_LOG_KEY, key.ToString()));

        // value is appended raw, so callers must start it with "&" and escape their own values;
        // the event builders do both through addS and getV.
        url += value;
        // Creating the WWW starts the GET request; the object is not kept, so the response is
        // never read.
        WWW www = new WWW(url);
    }
    /// <summary>
    /// Sends whe=where, v=errorType and tag=errorId; param is appended raw and must begin with
    /// "&amp;".
    /// </summary>
    public void netError(string where,int errorId,int errorType,string param = null)
    {
        if (!checkMod(S_L_KEY_LIST.netError))
        {
            return;
        }

        string tempS = string.Empty;
        tempS = addS(tempS,getV(WHERE,where));
        tempS = addS(tempS, getV(VALUE, errorType.ToString()));
        tempS = addS(tempS, getV(TARGET, errorId.ToString()));
        if (param != null)
        {
            tempS += param;
        }
        sLog(S_L_KEY_LIST.netError,tempS);
    }

   /// <summary>
   /// Adds the current gem count as "cg", reading PlayerManager.instance.Player without a null
   /// check.
   /// </summary>
   public void payDiamond(PAY_DIAMOND_WHERE_LIST where, string target, int num, string targetLevel = null, string param = null)
    {
        if (!checkMod(S_L_KEY_LIST.payDiamond))
        {
            return;
        }

        string tempS = string.Empty;
        tempS = addS(tempS, getV(WHERE, where.ToString()));
        tempS = addS(tempS, getV(VALUE, num.ToString()));
        tempS = addS(tempS, getV(TARGET, target));
        if (targetLevel != null)
        {
            tempS = addS(tempS, getV(TARGET_LEVEL, targetLevel));
        }
        tempS = addS(tempS, getV(CURR_GEM, PlayerManager.instance.Player.GetGem().ToString()));
        if (param != null)
        {
            tempS += param;
        }
        sLog(S_L_KEY_LIST.payDiamond, tempS);
    }
    public void useResource(USE_RESOURCE_WHERE_LIST where, string target,Resource resType, int num, string targetLevel = null, bool isAdd = false, string param = null)
    {
        // This debug line is written on every call, before the key is checked.
        Debug.Log("use resource");
        if (!checkMod(S_L_KEY_LIST.useResource))
        {
            return;
        }
        // Diamond changes are not logged here and go through payDiamond instead.
        if(resType == Resource.RESOURCE_Diamond)
        {
            return;
        }
        string tempS = string.Empty;
        tempS = addS(tempS, getV(WHERE, where.ToString()));
        tempS = addS(tempS, getV(RES_TYPE, resType.ToString()));
        tempS = addS(tempS, getV(VALUE, num.ToString()));
        tempS = addS(tempS, getV(TARGET, target));
        if (targetLevel != null)
        {
            tempS = addS(tempS, getV(TARGET_LEVEL, targetLevel));
        }

        // currResource stays -1 for any type other than gold, food or iron.
        int currResource = -1;

        // With no player the call returns silently after building the string, and nothing is sent.
        if (null == PlayerManager.instance || PlayerManager.instance.Player == null)
        {
            return;
        }

        if (resType == Resource.RESOURCE_Gold)
        {
            currResource = PlayerManager.instance.Player.GetGold();
        }
        else if (resType == Resource.RESOURCE_Food)
        {
            currResource = PlayerManager.instance.Player.GetFood();
        }
        else if (resType == Resource.RESOURCE_Iron)
        {
            currResource = PlayerManager.instance.Player.GetIron();
        }
        tempS = addS(tempS, getV(CURR_RES, currResource.ToString()));

        // "iA=1" is added only when isAdd is true; otherwise the field is left out.
        if (isAdd)
        {
            tempS = addS(tempS,getV(IS_ADD,"1"));
        }

        if (param != null)
        {
            tempS += param;
        }
        sLog(S_L_KEY_LIST.useResource, tempS);

    }

    /// <summary>
    /// Sends two linked events: a payDiamond event carrying resT, resN and resUT as extra fields,
    /// and a useResource event with the same rWhere name as its target and isAdd set. Each is
    /// checked by checkMod on its own, so with the field defaults only the diamond event is sent.
    /// </summary>
    public void payDiamondBuyExchangeRes(PAY_D_RES_TYPE rWhere,Resource resType,int resourceNum, string target, int num, string targetLevel)
    {
        string tempS = string.Empty;
        tempS = addS(tempS, getV(RES_TYPE, resType.ToString()));
        tempS = addS(tempS, getV(RES_NUM, resourceNum.ToString()));
        tempS = addS(tempS,getV(RES_USE_TYPE,rWhere.ToString()));
        payDiamond(PAY_DIAMOND_WHERE_LIST.BuyExchangeRes, target, num, targetLevel, tempS);
        useResource(USE_RESOURCE_WHERE_LIST.BuyExchangeRes, rWhere.ToString(),resType, resourceNum, targetLevel, true);
    }

    /// <summary>
    /// Null values become empty strings; only the value is escaped. Example: getV("v", "a b") gives
    /// "v=a%20b".
    /// </summary>
    public string getV(string key,string value)
    {
        return key + "=" + Uri.EscapeDataString(value ?? string.Empty);
    }

    /// <summary>
    /// Example: addS("", "whe=x") gives "&amp;whe=x", which is why event strings start with
    /// "&amp;".
    /// </summary>
    public string addS(string v1,string v2)
    {
        return v1 + "&"+ v2;
    }
}
//配置类
[Serializable]
public class AllowMod
{
    /// <summary>
    /// Serializable so Unity can store this list inside the config asset; mod selects the event key
    /// this entry rules.
    /// </summary>
    public StatisticsLog.S_L_KEY_LIST mod;
    public int[] passSiteId;
    public int[] passServerId;
    public AllowMod(StatisticsLog.S_L_KEY_LIST mmod,int[] mpassSiteId,int[] mpassServerId)
    {
        mod = mmod;
        passSiteId = mpassSiteId;
        passServerId = mpassServerId;
    }
}
