/*
 * Drives the email binding and registration panels and the game-side login that follows. Both
 * panels submit through RequestBindingEmail or RequestEnrollEmail, which check the input, hide the
 * panels and post the base form to the platform email URL in a coroutine. The decoded reply is
 * parked in recvData and handled on the next Update by loginSocial, which sets the player's SNS id
 * and sends a login event. The server's answer arrives in snsReceived, whose status decides
 * between finishing, creating a new game or switching to game data found under another id.
 * Finishing records the email in PlayerPrefs and raises evtBindingComplete.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using SgJson;

public class EMailManager : BaseEmail
{
    /// <summary>
    /// Raised after the bound email is saved to PlayerPrefs.
    /// </summary>
    public System.Action evtBindingComplete = null;

    public UIUserData uiBinding = null;
    public UIUserData uiEnroll = null;

    string mEnrollEmail = null;
    /// <summary>
    /// Id of game data found under another binding. It is taken from the login reply for statuses 4
    /// and 5 and sent later by UpdateDeviceToken.
    /// </summary>
    string targetUID = null;

    public class EmailData
    {
        public int code;
        public string uid;
        public string error_desc;
    }

    /// <summary>
    /// Set by the request coroutines; Update uses it once and then clears it.
    /// </summary>
    public EmailData recvData = null;

    public static EMailManager sInstance = null;

    /// <summary>
    /// The last instance to wake becomes the static instance.
    /// </summary>
    void Awake()
    {
        sInstance = this;
    }

    // Use this for initialization
    void Start()
    {
        // Both panels start hidden; Open shows the binding panel.
        Close();
        attachEvents();
    }

    // Update is called once per frame
    void Update()
    {
        // Because the reply is handed to Update, loginSocial runs once per reply, after the
        // coroutine has finished.
        if (recvData != null)
        {
            loginSocial();
            recvData = null;
        }
    }

    /// <summary>
    /// Removes the listener that loginSocial registered, if the proxy still exists.
    /// </summary>
    void OnDestroy()
    {
        if (NSSnsProxy.IsCreated)
        {
            NSSnsProxy.Instance.removeListener(this);
        }
    }

    public void Open()
    {
        onOpenBinding();
    }

    /// <summary>
    /// Also runs when CheckEmail finds binding disabled, hiding both panels.
    /// </summary>
    protected override void Close()
    {
        uiBinding.gameObject.SetActive(false);
        uiEnroll.gameObject.SetActive(false);
    }

    /// <summary>
    /// A non-zero code shows the server's error_desc after the failure text. Only code 0 goes on to
    /// the game login.
    /// </summary>
    void loginSocial()
    {
        GCLoginEvent evt = null;

        if (null == recvData)
        {
            string itemval = Conf.LangMappingKeys.ITEM_BindingFailed;
            DalteRen.instance.popupTips.PushTip(itemval);
            return;
        }

        if (0 != recvData.code)
        {
            string itemval = Conf.LangMappingKeys.ITEM_BindingFailed;
            DalteRen.instance.popupTips.PushTip(itemval + "->" + recvData.error_desc);
            return;
        }

        NSSnsProxy.SnsReceived handler = new NSSnsProxy.SnsReceived(this.snsReceived);
        // The listener is registered before sending, so the reply to the login event reaches
        // snsReceived.
        NSSnsProxy.Instance.addListener(handler, false);

        Debug.Log("++++++++++++++++++");
        PlayerManager.instance.Player.SNS_ID = recvData.uid;
        evt = new GCLoginEvent();
        evt.setData();
        NSSnsProxy.Instance.addToSendQueue(evt);
    }

    /// <summary>
    /// Saves the email from the last request that passed the checks, which makes IsEnroll true from
    /// then on.
    /// </summary>
    void onBindingComplete(bool bSuccess)
    {
        PlayerPrefs.SetString(EnrollKey, mEnrollEmail);

        if (null != evtBindingComplete)
        {
            evtBindingComplete();
        }
    }

    /// <summary>
    /// Cancel on either panel switches to the other, so the user can move between binding an
    /// existing email and registering a new one.
    /// </summary>
    void attachEvents()
    {
        uiBinding.evtOnCancel = onOpenEnroll;
        uiBinding.evtOnEmailBinding = RequestBindingEmail;

        uiEnroll.evtOnCancel = onOpenBinding;
        uiEnroll.evtOnEmailBinding = RequestEnrollEmail;
    }

    void detachEvents()
    {
        uiBinding.evtOnCancel = null;
        uiBinding.evtOnEmailBinding = null;

        uiEnroll.evtOnCancel = null;
        uiEnroll.evtOnEmailBinding = null;
    }

    void onOpenBinding()
    {
        Close();
        uiBinding.OnOpen();
        uiBinding.refreshInfo();
    }

    void onOpenEnroll()
    {
        Close();
        uiEnroll.OnOpen();
    }

    private bool CheckEmailEx(string email, string pw, string twicePw)
    {
        bool bRet = CheckEmail(email, pw, twicePw);
        if (!bRet) return false;

        // The address is remembered only after it passes the checks, so it can be saved on
        // completion.
        mEnrollEmail = email;
        return true;
    }

    /// <summary>
    /// The password is trimmed and lowercased like the email before the checks and hashing.
    /// </summary>
    void RequestEnrollEmail(string email, string pw, string twicePw)
    {
        email = email.Trim().ToLower();
        pw = pw.Trim().ToLower();
        twicePw = twicePw.Trim().ToLower();

        bool bRet = CheckEmailEx(email, pw, twicePw);
        if (!bRet) return;

        Close();
        StartCoroutine(AsyncEnrollEmail(mEnrollEmail, pw));
    }

    void RequestBindingEmail(string email, string pw, string twicePw)
    {
        email = email.Trim().ToLower();
        pw = pw.Trim().ToLower();
        twicePw = twicePw.Trim().ToLower();

        bool bRet = CheckEmailEx(email, pw, twicePw);
        if (!bRet) return;

        Close();
        StartCoroutine(AsyncBindingEmail(mEnrollEmail, pw));
    }

    IEnumerator AsyncBindingEmail(string email, string password)
    {
        WWWForm form = GetBaseForm(email, password);

        PlatformConfig pCfg = AssetsHelper.Instance.SvConfig.platformCf;
        WWW www = new WWW(pCfg.email_url, form);
        yield return www;

        if (string.IsNullOrEmpty(www.error))
        {
            Hashtable tmp = NSSnsProxy.Instance.jsonDecode(www.text) as Hashtable;
            recvData = JsonDataReflector.Instance.getCustomObjectFromJsonData<EmailData>(tmp);
        }
        else
        {
            DalteRen.instance.popupTips.PushTip(Conf.LangMappingKeys.ITEM_BindingFailed + "->" + www.error);
        }
    }

    /// <summary>
    /// Same request as binding, plus a register field set to 1.
    /// </summary>
    IEnumerator AsyncEnrollEmail(string email, string password)
    {
        WWWForm form = GetBaseForm(email, password);
        form.AddField("register", 1);

        PlatformConfig pCfg = AssetsHelper.Instance.SvConfig.platformCf;
        WWW www = new WWW(pCfg.email_url, form);
        yield return www;

        if (string.IsNullOrEmpty(www.error))
        {
            Hashtable tmp = NSSnsProxy.Instance.jsonDecode(www.text) as Hashtable;
            recvData = JsonDataReflector.Instance.getCustomObjectFromJsonData<EmailData>(tmp);
        }
        else
        {
            DalteRen.instance.popupTips.PushTip(Conf.LangMappingKeys.ITEM_BindingFailed + "->" + www.error);
        }
    }

    #region sns
    /// <summary>
    /// Always returns true; other event types are ignored.
    /// </summary>
    public bool snsReceived(object evt)
    {
        GCLoginEvent loginEvent = null;
        UpdateDTEvent updateDTEvent = null;

        if (evt is GCLoginEvent)
        {
            loginEvent = evt as GCLoginEvent;
            loginEvent.getData();

            // Statuses 1 and 2 finish at once. 3 asks whether to create a new game, and 4 asks
            // whether to load the game data bound elsewhere. 5 asks the same as 4 and then asks
            // for a second, data-loss confirmation.
            switch (loginEvent.GetSnsIdStatus)
            {
                case 1:
                    //assoc socialbox acc & game data
                    DalteRen.instance.popupTips.PushTip(Conf.LangMappingKeys.SBM_SNSBINDSUCCESS, Color.green);
                    onBindingComplete(true);
                    break;

                case 2:
                    //assoc socialbox acc & game data
                    DalteRen.instance.popupTips.PushTip(Conf.LangMappingKeys.SBM_SNSLOGINSUCCESS, Color.green);
                    onBindingComplete(true);
                    break;

                case 3:
                    //could not found game data at all
                    DalteRen.instance.dialogUI.InitComplex(OnClickCreateNewGame, Conf.LangMappingKeys.SBM_NEWGAME, Conf.LangMappingKeys.SBM_WARNING);
                    break;

                case 4:
                    //found game data by other bindid
                    DalteRen.instance.dialogUI.InitComplex(OnClickUseNewSnsIDGame, Conf.LangMappingKeys.SBM_LOADBINDGAME, Conf.LangMappingKeys.SBM_WARNING);
                    targetUID = loginEvent.sns_bind_uid;
                    break;

                case 5:
                    //found game data by other not-bind grd
                    DalteRen.instance.dialogUI.InitComplex(OnClickUseNewSnsIDGameNotBind, Conf.LangMappingKeys.SBM_LOADBINDGAME, Conf.LangMappingKeys.SBM_WARNING);
                    targetUID = loginEvent.sns_bind_uid;
                    break;
            }
        }
        else if (evt is UpdateDTEvent)
        {	//new assoc bind id && deviceID
            // Reply to UpdateDeviceToken: the game is reset with the changed flag set.
            updateDTEvent = evt as UpdateDTEvent;
            updateDTEvent.getData();
            RebindDeviceID();
        }
        return true;
    }

    /// <summary>
    /// Declining the dialog leaves the binding unfinished with the panels closed.
    /// </summary>
    public void OnClickCreateNewGame(bool ret)
    {
        if (ret)
        {
            //Show createGame success msg
            onBindingComplete(true);
            //Save to server
            SnsGameManager.instance.SaveMapDataImmediate(true);
            //Create game data
            CreateNewGame();
        }
        else
        {

        }
    }

    void CreateNewGame()
    {
        CreateNewGameEvent evt = new CreateNewGameEvent();
        evt.setData();
        NSSnsProxy.Instance.addToSendQueue(evt);
    }

    public void OnClickUseNewSnsIDGame(bool ret)
    {
        if (ret)
        {
            OnClickLostData(true);
        }
        else
        {

        }
    }

    /// <summary>
    /// Saves the current map before asking the server to move the device and SNS id onto targetUID.
    /// </summary>
    public void OnClickLostData(bool ret)
    {
        if (ret)
        {
            onBindingComplete(true);
            //Save to server
            SnsGameManager.instance.SaveMapDataImmediate(true);
            //Update Device id & SNS_ID authorize
            UpdateDeviceToken();
        }
        else
        {

        }
    }

    void RebindDeviceID()
    {
        DalteRen.instance.HasChangedUT = true;
        DalteRen.instance.GameReset(false);
    }

    /// <summary>
    /// Status 5 needs this extra confirmation before OnClickLostData runs.
    /// </summary>
    public void OnClickUseNewSnsIDGameNotBind(bool ret)
    {
        if (ret)
        {
            DalteRen.instance.dialogUI.InitComplex(OnClickLostData, Conf.LangMappingKeys.GetString("SBM_LOSTDATA"), Conf.LangMappingKeys.GetString("SBM_WARNING"));
        }
        else
        {

        }
    }

    private void UpdateDeviceToken()
    {
        UpdateDTEvent evt = new UpdateDTEvent();
        evt.setData(targetUID);
        NSSnsProxy.Instance.addToSendQueue(evt);
    }
    #endregion
}
