using UnityEngine;
public class OptionUI : CocUIBase
{
    public GameObject normalPanel;
    public GameObject languagePanel;
    public GameObject languageBar;
    public GameObject btnBack;
    public UILabelEx lblTitle;
    public UILabelEx lblMusicChecked;          //checked label
    public UILabelEx lblSoundChecked;          //checked label
    public UICheckbox chkMusic;           //music btn
    public UICheckbox chkSE;              //se btn
    public UISlicedSprite languageIcon;
    public string[] spriteName;
    public GameObject helpUI;
    public UILabelEx lblUserID;
    public GameObject m_BarNd91;
    public GameObject m_BarGameCenter;
    public GameObject m_BarJF;
    public GameObject m_GameCenterLoginObjects;
    public GameObject m_GameCenterLogoutObjects;
    public GameObject FeedBackNumObject;
    public UILabel FeedBackNum;
    public GameObject modifyUserInfoBtn;
    public UILabel serverName;

	private ConfigData.Language mLanguage;
    void Start()
    {
		Conf.GameSettingsConfManager gameCong = Conf.GameSettingsConfManager.Instance;
		languageBar.SetActive(gameCong.HasMultiLanguage);
        languagePanel.SetActive(false);
        normalPanel.SetActive(true);
        btnBack.SetActive(false);
		lblTitle.text = Conf.LangMappingKeys.OM_OPTIONS;
        if(SaveDataManager.instance.configData.musicVolume == 0.8f)
        {
            chkMusic.isChecked = true;
        }else{
            chkMusic.isChecked = false;
        }
        OnClickMusic();
		
		if(SaveDataManager.instance.configData.seVolume == 0.8f)
        {
            chkSE.isChecked = true;
        }else{
            chkSE.isChecked = false;
        }
        OnClickSound();
		
		lblUserID.text = PlayerManager.instance.Player.DT_ID;
        switch (AssetsHelper.Instance.SvConfig.platformCf.site_id)
        {
            case PlatformConfig.SITE_ID.YI_JIE:
                lblUserID.transform.parent.gameObject.SetActive(false);
                break;
            default:
                break;
        }
        serverName.text = PlayerManager.instance.Player.SERVER_NAME;
		//91
		m_BarNd91.SetActive(false);
		m_BarGameCenter.SetActive(false);
        m_BarJF.SetActive(false);
        switch (AssetsHelper.Instance.SvConfig.platformCf.site_id)
        {
            case PlatformConfig.SITE_ID.ND91:
                m_BarNd91.SetActive(true);
                break;
            case PlatformConfig.SITE_ID.KAISA91:
                m_BarNd91.SetActive(true);
                break;
            case PlatformConfig.SITE_ID.G_FAN:
                GfanProxy.instance.isOnekeyUser();
                break;
            default:
                break;
        }
        //GameCenter
        m_BarGameCenter.SetActive(false);
    }
    //GFAN  一键用户判断
    void IsOnekeyUser(string result)
    {
        m_BarJF.SetActive(true);

        if (result == "true")
        {
            modifyUserInfoBtn.SetActive(true);
        }
        else
        {
            modifyUserInfoBtn.SetActive(false);
        }

        m_BarJF.transform.parent.GetComponent<UIGrid>().repositionNow = true;
    }
    public void OnEnable()
    {
        int unreadReportNum = DalteRen.instance.GetUnreadReportNum();
        if (unreadReportNum == 0)
        {
            FeedBackNumObject.SetActive(false);
        }
        else
        {
            FeedBackNumObject.SetActive(true);
            FeedBackNum.text = unreadReportNum.ToString();
        }
      
    }
    public void Display()
    {  
        Open();
    }

    //切换语言
    void OnClickLanguage()
    {
        normalPanel.SetActive(false);
        languagePanel.SetActive(true);
        btnBack.SetActive(true);
		lblTitle.text = Conf.LangMappingKeys.OM_CHOOSELANGUAGE;
    }

    //backBtn Clicked
    void OnClickBack()
    {
        normalPanel.SetActive(true);
        languagePanel.SetActive(false);
        btnBack.SetActive(false);
		lblTitle.text = Conf.LangMappingKeys.OM_OPTIONS;
    }

    //close Btn Clicked
    void OnClickClose()
    {
        Close();
    }

    //help Btn Clicked
    void OnClickHelp()
    {
        helpUI.GetComponent<HelpLog>().Display(HelpLog.HelpEnum.Desc);
    }

    void OnClick91PSLogOut()
    {
        //	91SDK推出账号
        SnsGameManager.instance.QuitSave(true);
        switch (AssetsHelper.Instance.SvConfig.platformCf.site_id)
        {
            case PlatformConfig.SITE_ID.ND91:
                Nd91Proxy.Instance.logout();
                break;
            case PlatformConfig.SITE_ID.KAISA91:
                Nd91Proxy.Instance.logout();
                break;
            case PlatformConfig.SITE_ID.G_FAN:
                GfanProxy.instance.startGfanLogout();
                Application.LoadLevel("GfanStart");
                break;
            case PlatformConfig.SITE_ID.QH360:
                DalteRen.isQh360SwitchAccount = true;
                Application.LoadLevel("GfanStart");
                break;
            case PlatformConfig.SITE_ID.PPS:
                DalteRen.isPPSSwitchAccount = true;
                Application.LoadLevel("GfanStart");
                break;
            default:
                break;
        }
    }

    void OnClickModifyInfo()
    {
        switch (AssetsHelper.Instance.SvConfig.platformCf.site_id)
        {
            case PlatformConfig.SITE_ID.ND91:
                break;
            case PlatformConfig.SITE_ID.KAISA91:
                break;
            case PlatformConfig.SITE_ID.G_FAN:
                GfanProxy.instance.startModfiyUserInfo();
                break;
            case PlatformConfig.SITE_ID.QH360:
                break;
            default:
                break;
        }
    }

    //sound btn clicked
    void OnClickSound()
    {
        if(chkSE.isChecked)
        {
            lblSoundChecked.text = Conf.LangMappingKeys.OM_ON;
            SaveDataManager.instance.configData.seVolume = 0.8f;
        }else{
            lblSoundChecked.text = Conf.LangMappingKeys.OM_OFF;
            SaveDataManager.instance.configData.seVolume = 0f;
        }
        SaveDataManager.instance.SaveConfigData();
        CocMusicManager.instance.SetSEValume(SaveDataManager.instance.configData.seVolume);
    }

    //musicBtn Clicked
    void OnClickMusic()
    {
        if(chkMusic.isChecked)
        {
            lblMusicChecked.text = Conf.LangMappingKeys.OM_ON;
            SaveDataManager.instance.configData.musicVolume = 0.8f;
        }else{
            lblMusicChecked.text = Conf.LangMappingKeys.OM_OFF;
            SaveDataManager.instance.configData.musicVolume = 0f;
        }
        SaveDataManager.instance.SaveConfigData();
        CocMusicManager.instance.SetMusicValume(SaveDataManager.instance.configData.musicVolume);
    }

    void OnClickChina()
    {
        SelectLanguage(ConfigData.Language.LANGUAGE_CHINA);
    }

    void OnClickChinaTR()
    {
        SelectLanguage(ConfigData.Language.LANGUAGE_TR);
    }

    void OnClickEnglish()
    {
        SelectLanguage(ConfigData.Language.LANGUAGE_ENGLISH);
    }

	void OnClickRussia()
    {
        SelectLanguage(ConfigData.Language.LANGUAGE_RUSSIA);
    }

    private void SelectLanguage(ConfigData.Language language)
    {
        if (language != SaveDataManager.instance.configData.language)
        {
            mLanguage = language;
            DalteRen.instance.dialogUI.InitComplex(OnClickSelectLanguage, Conf.LangMappingKeys.WM_SELECTLANGUAE, Conf.LangMappingKeys.WM_CHANGELANGUAE);
			
        }
    }

    void OnClickSelectLanguage(bool ret)
    {
        if (ret)
        {
			COCLocalization.L.SetLanguage(ConfigData.LanguageName[(int)mLanguage]);
			Conf.LangConfManager.SetLanguage(mLanguage);
            SaveDataManager.instance.configData.language = mLanguage;
            SaveDataManager.instance.SaveConfigData();

			lblTitle.text = Conf.LangMappingKeys.OM_CHOOSELANGUAGE;
            // the switches' On and Off in the new language
            OnClickMusic();
            OnClickSound();
        }
    }

    void OnClickLogOut()
    {
        if (ServerConfig.SiteID == PlatformConfig.SITE_ID.ND91 ||ServerConfig.SiteID == PlatformConfig.SITE_ID.KAISA91)
        {
            Nd91Proxy.Instance.GameExit();
        }
        else if (ServerConfig.SiteID == PlatformConfig.SITE_ID.YI_JIE || ServerConfig.SiteID == PlatformConfig.SITE_ID.Yijie_Fennetix_01)
        {
#if UNITY_ANDROID
            NordaNor.YijieAdapter yiJieAdapter = NordaNor.IPlatform.Current as NordaNor.YijieAdapter;
            if (null != yiJieAdapter)
            {
                yiJieAdapter.CocLogout();
            }
#endif
        }
        else
        {
            DalteRen.instance.dialogUI.InitComplex(DalteRen.GameQuit, Conf.LangMappingKeys.OM_LOGOUT_MSG, Conf.LangMappingKeys.OM_LOGOUT, Conf.LangMappingKeys.OM_LOGOUT, Conf.LangMappingKeys.DC_CANCEL, false);
        }
    }

    public void OnClickFeedback()
    {
        CocGameManager.instance.OnClickFeedback();
    }
}
