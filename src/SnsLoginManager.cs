using UnityEngine;
using Conf;
using DalsaVan;

public class SnsLoginManager : MonoBehaviour {

	private string targetUID;

	private static SnsLoginManager _instance = null;

	private int mSiteID = 0;    // quick access member for player's site ID


    private string m_server_device_id = string.Empty;

	public static SnsLoginManager instance
	{
		get 
		{ 


			if(null == SnsLoginManager._instance) {
			}
			return SnsLoginManager._instance; 
		}
	}

    private void Awake()
    {

        if (null == SnsLoginManager._instance)
        {

            SnsLoginManager._instance = this;
        }
        else
        {
            //if other instance exists, abort this one
            return;
        }


        RegisterTypes();

    }

	// Use this for initialization
	void Start () 
	{
		if (SnsLoginManager._instance != this)
			return;
		NSSnsProxy.SnsReceived delHandle = snsReceived;
		NSSnsProxy.Instance.addListener(delHandle, false);
	}
	
	void OnDestroy()
	{
		if(NSSnsProxy.IsCreated)
			NSSnsProxy.Instance.removeListener(this as object);
	}

	// Update is called once per frame
	void Update () 
	{


	}

	public bool snsReceived(object evt)
	{
		GCLoginAdvEvent gcLoginEvent = null;
		CreateNewGameEvent gcCreateNewGame = null;
		UpdateDTEvent gcUpdateDTEvent = null;

		if(evt is GCLoginAdvEvent) {
			gcLoginEvent = evt as GCLoginAdvEvent;

			mSiteID = PlayerManager.instance.Player.SITE_ID;

			GCLoginAdvEvent.RetData data = gcLoginEvent.Data;
			switch(data.state) {
			case 1: // currently binded DT, or just update DT with SNS 
				DalteRen.instance.SnsLoginSuccess = true;
                DalteRen.instance.popupTips.PushTip(LangMappingKeys.SBM_SNSBINDSUCCESS, Color.green);   // "Device is binded with sns ID successfully!"

				OnCompleteLoginHandle(true);

				break;

			case 2: // binded device did not change, it might just switch sns 
				DalteRen.instance.SnsLoginSuccess = true;

                DalteRen.instance.popupTips.PushTip(LangMappingKeys.SBM_SNSLOGINSUCCESS, Color.green);  // "Device is switched with sns ID successfully!"			

				OnCompleteLoginHandle(true);

				break;

			case 3: // SNSid and DT has been binded
				DalteRen.instance.SnsLoginSuccess = true;
				// do nothing 

				OnCompleteLoginHandle(true);
				break;
			case 4: // DT was binded with a different SNSid -> need user decide wether to lost save data
				DalteRen.instance.SnsLoginSuccess = false;

                DalteRen.instance.dialogUI.InitComplex(OnClickUseNewSnsIDGame, LangMappingKeys.SBM_LOADBINDGAME, LangMappingKeys.SBM_WARNING);	// SBM_WARNING:"Warning" SBM_LOADBINDGAME: "Current game's save data will be lost if you login with this account and load it's binded data. Ok to procedd?"

                Debug.Log("id bind_device_id=" + data.bind_device_id);
                m_server_device_id = data.bind_device_id;

				break;
			case 5:
				DalteRen.instance.SnsLoginSuccess = false;

				// SNSid is empty and DT has been binded in server --> tell user SaveData will be lost if keep going and login with empty snsID  
				DalteRen.instance.dialogUI.InitComplex(OnClickUseNewSnsIDGameNotBind, LangMappingKeys.SBM_LOADBINDGAME, LangMappingKeys.SBM_WARNING); // SBM_WARNING:"Warning" SBM_LOADBINDGAME: "Current game's save data will be lost if you login with this account and load it's binded data. Ok to procedd?"

				break;

			default: 

				break;
			}
		} else if(evt is CreateNewGameEvent) { // --> this will reset map to the first card

			gcCreateNewGame = evt as CreateNewGameEvent;
			DalteRen.instance.HasChangedUT = true;
			DalteRen.instance.GameReset(false);

		} else if(evt is UpdateDTEvent) {
			gcUpdateDTEvent = evt as UpdateDTEvent;
			gcUpdateDTEvent.getData();

			DalteRen.instance.HasChangedUT = true;

            //据测试反馈应该重置数据
            DalteRen.instance.GameReset(false);

		}
		
		return true;
	}
	
	private void LoginWithGameCenterID()
	{		
		GCLoginEvent gclEvt = new GCLoginEvent();
		gclEvt.setData();		
		NSSnsProxy.Instance.addToSendQueue(gclEvt);
	}

	private void LoginAdvWithGameCenterID()
	{		
		GCLoginAdvEvent gclEvt = new GCLoginAdvEvent();
		gclEvt.SetData();		
		NSSnsProxy.Instance.addToSendQueue(gclEvt);
	}

	private void UpdateDeviceToken()
	{
		UpdateDTEvent oUpdateDTEvent = new UpdateDTEvent();
		oUpdateDTEvent.setData(targetUID);
		NSSnsProxy.Instance.addToSendQueue(oUpdateDTEvent);
	}

	private void CreateNewGame()
	{

		CreateNewGameEvent oCreateNewGameEvent = new CreateNewGameEvent();
		oCreateNewGameEvent.setData();
		NSSnsProxy.Instance.addToSendQueue(oCreateNewGameEvent);								
	}	

	public void OnClickSnsLoginOK(string snsID, int siteID)  // from SnsLoginUI
	{
		PlayerManager.instance.Player.SNS_ID = snsID;
        PlayerManager.instance.Player.SITE_ID = siteID;

		mSiteID = siteID;


        LoginAdvWithGameCenterID();	

	}	

	public void OnClickCreateNewGame(bool ret)
	{
		if(ret) {

			// save progress immediately
			SnsGameManager.instance.SaveMapDataImmediate(true);


			CreateNewGame();
		} else {
			
			OnCompleteLoginHandle(false);
		}
	}

	public void OnClickUseNewSnsIDGame(bool ret)
	{
		if(ret) { // if user confirms that it's ok to lost data 
			//找回记录
			PlayerManager.instance.Player.DT_ID = m_server_device_id;
			LocalStorageUtility.Instance.SaveDeviceToLocals(m_server_device_id);
			OnClickLostData(true);
			
		} else {
			
			OnCompleteLoginHandle(false);
		}
	}

	//new account does not bind with dt
	public void OnClickUseNewSnsIDGameNotBind(bool ret)
	{
		if(ret) { // if user confirms that it's ok to lost data 
			
			DalteRen.instance.dialogUI.InitComplex(OnClickLostData, LangMappingKeys.GetString("SBM_LOSTDATA"), LangMappingKeys.GetString("SBM_WARNING")); 	// "Once you bind your account,data on this device will be lost.Ok to proceed?"
			
		} else {
			
			OnCompleteLoginHandle(false);
		}
	}

	public void OnClickLostData(bool ret)
	{
		if(ret) { // if user confirms that it's ok to lost data 
			// save progress immediately
			SnsGameManager.instance.SaveMapDataImmediate(true);
			RebindDeviceID();

		} else {

			OnCompleteLoginHandle(false);
		}
	}

	private void OnCompleteLoginHandle(bool isSuccess)
	{
        switch ((PlatformConfig.SITE_ID)mSiteID) {
		
		case PlatformConfig.SITE_ID.GAME_CENTER:
		case PlatformConfig.SITE_ID.IOS_Pay:
			break;			
		default:
			break;	
			
		}
		
	}

	private void RebindDeviceID()
	{		
		DalteRen.instance.HasChangedUT = true;

        DalteRen.instance.GameReset(false);
    }

	// these type parsers are for serialize and deserialize
	public void RegisterTypes() {
		// bool always failed to encrypt and decrypt, we use CryptoIntVar (int) instead, 0 for false, 1 for true
		
		string tName = typeof(CryptoIntVar).Name;
		NSSnsProxy.Instance.RegisterTypeParse(tName, WOEUtility.CryptoIntParser);
		

		tName = typeof(CryptoFloatVar).Name;
		NSSnsProxy.Instance.RegisterTypeParse(tName, WOEUtility.CryptoFloatParser);
	}
	
}
