/*
 * Logs the player in by device id through "api.loginDevice". The setData overloads fill any
 * missing argument from the current player and end in the three-argument form, which records the
 * device id and site id and adds version and channel keys. decode hands the reply to the Lua proxy
 * when CodeErr is 0. getData then sorts the reply into a DT_RET result, and on success stores the
 * player's uid, nickname, email and package list and extends the game config URL.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using SgJson;
using UnityEngine;

public class DTLoginEvent : NSSnsEvent
{
    public int t;
    public double server_ts;
    public string u = string.Empty;

    private int site_id;
    private string device_token_id;
    public float OnAttackLeftTime;
    
    private string                      api_name = "api.loginDevice";
    
    public DTLoginEvent() { 

    }
    
    public static bool IsLogined = false;
    
    public override void encode() {
        base.encode();
    }
    
    
    public override void decode() {
        base.decode();

        if(CodeErr == 0)
        {			
            IxleRia.WoeLuaProxy.Instance.SetLoginData(RecvData);
        }
    }
    
    public void setData() {
        setData(PlayerManager.instance.Player.DT_ID); 
    }
    
    public void setData(string dtId) {
        setData(dtId, PlayerManager.instance.Player.SITE_ID); 
    }
    
    public void setData(string dtId, int st_id) {
        setData(dtId, st_id, PlayerManager.instance.Player.SERVER_ID);
    }

    public void setData(string dtId, int st_id, int server_id)
    {
        IsLogin = true;
        device_token_id = dtId;
        site_id = st_id;
        //+ para_base
        addJsonData("api_name", api_name); 
        addJsonData("site_id", st_id);
        addJsonData("device_id", dtId);
        addJsonData("server_id", server_id);
        addJsonData("version", AssetsHelper.Instance.SvConfig.platformCf.bundleVersion);
		addJsonData("lua_ver", IxleRia.WoeLuaProxy.Instance.LuaVer);

		// A "channel_id" is sent for the two Yijie site ids only when the current platform is a
		// YijieAdapter, and for the E333 site only when sUseYijieSdkForE333 is set.
		if(ServerConfig.SiteID == PlatformConfig.SITE_ID.YI_JIE
			|| ServerConfig.SiteID == PlatformConfig.SITE_ID.Yijie_Fennetix_01) {
			var yAdpt = NordaNor.IPlatform.Current as NordaNor.YijieAdapter;
			if (null != yAdpt)
			{
				addJsonData("channel_id", yAdpt.GetChannelid());
			}
		}

        if(ServerConfig.SiteID == PlatformConfig.SITE_ID.E_333_Offical && CocUIUtility.sUseYijieSdkForE333) {
            var channelId = E333Proxy.Instance.GetChannelid(); 
            addJsonData("channel_id", channelId);
        }

        //- para_base
    }

    public Hashtable Data
    {
        get
        {
            return RecvData;
        }
    }
    
    public DT_RET getData() {

        // The fields t, u and the server time are applied before the login result is checked, so
        // they are updated even when getData returns a failure.
        int my_reason  = Convert.ToInt32(RecvData["login"]);
        t           = Convert.ToInt32(RecvData["t"]);
        u           = Convert.ToString(RecvData["u"]);

        // add time verify
        if (RecvData.ContainsKey("server_ts"))
        {
            server_ts = Convert.ToDouble(RecvData["server_ts"]);
            DalteRen.instance.SetServerTime(server_ts);
        }

        // "login" -1 means under attack, -2 a version error and -3 an MD5 error. After those,
        // CodeErr 9007 means a server error, and any other case counts as success.
        if (my_reason==-1) {
            // Player is under  attack
            OnAttackLeftTime = (float)(double)RecvData["left_time"];
            return DT_RET.UNDER_ATTACK; 
        } else if (my_reason == -2) {
			return DT_RET.VERSION_ERROR;  
        } else if (my_reason == -3) {
			return DT_RET.MD5_ERROR;  
        } else if (CodeErr==9007) {
			return DT_RET.SERVER_ERROR; 
		}

        PlayerManager.instance.Player.GUID = (string)RecvData["uid"];
        UnityEngine.Debug.Log(PlayerManager.instance.Player.GUID);
        PlayerManager.instance.Player.InitNickName((string)RecvData["nickname"]);
        PlayerManager.instance.Player.roleName = (string)RecvData["nickname"];

        if (RecvData.ContainsKey("email"))
        {
            var email   = RecvData["email"];
            if (email != null)
            {
                PlayerPrefs.SetString("EnrollEmail", email.ToString());
            }
        }

        string field = "package_list";
        if (RecvData.ContainsKey(field))
        {
            var list = RecvData[field] as ArrayList;
            var appstoreIds = JsonDataReflector.Instance.getCustomGenericObjectFromArray<List<string>>(list);
            if (appstoreIds != null)
            {
                IxleRia.WoeLuaProxy.Instance.AppstoreIds = appstoreIds;
            }
        }

        ServerConfig svConfig = AssetsHelper.Instance.SvConfig;

        field = "site_id";
        if (RecvData.ContainsKey(field) && RecvData[field] != null)
        {
            // Each successful getData appends again: a site_id of 5 adds "&site_id=5" to the
            // existing gameConfigUrl, and server_id follows in the same way.
            svConfig.gameConfigUrl = svConfig.gameConfigUrl + "&" + field + "=" + RecvData[field].ToString();
        }

        field = "server_id";
        if (RecvData.ContainsKey(field) && RecvData[field] != null)
        {
            svConfig.gameConfigUrl = svConfig.gameConfigUrl + "&" + field + "=" + RecvData[field].ToString();
        }

        return DT_RET.LOGION_SUCCESS; 
    }

	public enum DT_RET { 
		UNDER_ATTACK,
		VERSION_ERROR,
		MD5_ERROR,
		SERVER_ERROR,
		LOGION_SUCCESS,
	}
}
