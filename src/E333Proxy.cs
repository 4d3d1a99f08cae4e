/*
 * Handles the login callback of an SDK built on YijieSdkBase, where the JSON "result" field
 * chooses between logout ("0") and login ("1"). On a logout, or a login while already logged in, a
 * close-app tip is shown. Unless the Baidu config allows multiple accounts, the app then closes
 * through a coroutine. A logout with multiple accounts resets player data and sockets, logs in
 * again and reloads the Login scene. A successful login builds an SFOnlineUser from "userinfo" and
 * requests a passport for the device's hardware id.
 */
using UnityEngine;
using DalsaVan;
using Conf;
using NordaNor;

/// <summary>
/// 益节SDK
/// </summary>
public class E333Proxy : YijieSdkBase
{
    const string PackName = "com.draridorE333.warofempire";
    const string SdkName = "E333Sdk";
    static E333Proxy mInstance = null;
    public static E333Proxy Instance
    {
        get
        {
            if (null == mInstance)
            {
                mInstance = GetInstance<E333Proxy>();
                // InitSdk runs only on first access, with the fixed package and SDK names.
                mInstance.InitSdk(PackName, SdkName);
            }
            return mInstance;
        }
    }

	protected override void LoginResult(string result) {
		string myMsg = string.Empty;
		Debug.Log("------------loginResult");
		androidLog("snowfish", "------------loginResult");
		SFJSONObject json = new SFJSONObject(result);
		string type = (string)json.get("result");
		string customParams = (string)json.get("customParams");
		// Any result value other than "0" or "1" falls through both branches and changes nothing.
		if("0" == type)
		{
			myMsg = "login result = logout" + customParams;
			
			user = null;
			bLogined = false;
			Debug.Log("SdkProxy quit account cause quit!");

            DalteRen.instance.popupTips.PushTip(Conf.LangMappingKeys.SCM_CloseAppTip);

            GameplayConfManager.BaiduData baidu =  BaseConf<GameplayConfManager>.Instance.GetConfig<GameplayConfManager.BaiduData>();
            if (!baidu.MultiAccount)
            {
                StartCoroutine(CloseAppLater());
                return;
            }
            else
            {
                bLogined = false;
                string userId = PlayerManager.instance.Player.DT_ID;
                DalteRen.instance.ReinitPlayerData();
                SocketMessageCenter.instance.clearSocket();
                login();
                Application.LoadLevel("Login");
            }
        } 
		else if("1" == type)
		{
			// login
            if (bLogined)
            {
                Debug.Log("SdkProxy switch account cause quit!");
                DalteRen.instance.popupTips.PushTip(Conf.LangMappingKeys.SCM_CloseAppTip);

                GameplayConfManager.BaiduData baidu = BaseConf<GameplayConfManager>.Instance.GetConfig<GameplayConfManager.BaiduData>();
                // With multiple accounts allowed, a second login replaces the current user instead
                // of closing the app.
                if (!baidu.MultiAccount)
                {
                    StartCoroutine(CloseAppLater());
                    return;
                }
            }
			SFJSONObject userJson = (SFJSONObject)json.get("userinfo");
			// A login reply without "userinfo" leaves user and bLogined unchanged.
			if(null != userJson)
			{
				// long.Parse throws when "id" is missing or not numeric, and that ends this
				// handler before user is set.
				long id			 		= long.Parse((string)userJson.get("id"));
				string channelId 		= (string)userJson.get("channelid");
				string userId 	 		= (string)userJson.get("channeluserid");
				string username 		= (string)userJson.get("username");
				string token 			= (string)userJson.get("token");
				string productCode 		= (string)userJson.get("productcode");
				
				user = new SFOnlineUser(id,channelId,userId,username,token,productCode);
				androidLog("snowfish", "## id:"+id+" channelId:"+channelId+" ChannelUserId:" + userId + " UserName:" + username + " ProductCode:" + productCode);
							
				myMsg = "login result = login success" + customParams;

                string ChannelId = GetChannelid();
				bool isGame = false;
                isGame = true;
				if(isGame) {
					DalteRen.instance.isYiJieNeedBindEmail =true;
					//确保用于是登陆成功状态
					bLogined = true;
					string hardId = DalteRen.instance.GetHardID();
					// The passport request uses the hardware id, not the channel user id parsed
					// above.
					DalteRen.instance.Get91PassPort(hardId);
				}
			}
		}
	}
}
