/*
 * Runs a one-time user agreement prompt as a state machine that Update polls each frame. Open
 * creates the prefab unless an instance exists or the global config turns it off, and Start hashes
 * any agreement XML saved on the device. From there the states go LoadConf (post the device id and
 * parse a JSON UrlConf), then GetXml (reuse the saved XML when its MD5 matches, else download and
 * save it), then Update (show the UI when required or forced), then Accept (post consent). Each
 * coroutine sets mState itself; Waiting keeps Update idle meanwhile, and Done is terminal.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using IxleRia;
using Conf;

public class AgreementManager : MonoBehaviour
{
    private const string cResName = "AgreementUI";
    private const string KeyAgreement = "Agreement";

    private const string cFilename = "Agreement.xml";
    /// <summary>
    /// MD5 of the agreement XML saved on the device, set in Start. It stays empty when no file
    /// exists, so any non-empty server MD5 differs from it and forces a download.
    /// </summary>
    private string mCachedMd5 = string.Empty;

    public class AgreementConf
    {
        /// <summary>
        /// Open skips the agreement when this is 0 or less. A missing config (null) does not block
        /// it.
        /// </summary>
        public int HasAgreement = 0;
    }

    /// <summary>
    /// Parsed from the JSON reply of the agreement URL. A code above 0 makes the Update state show
    /// the agreement, url is where the XML is fetched, and md5 is compared with the saved file's
    /// hash.
    /// </summary>
    public class UrlConf
    {
        public int code = 0;
        public string url = string.Empty;
        public string md5 = string.Empty;
    }

    /// <summary>
    /// Waiting is set while a coroutine runs so Update does nothing; the coroutine then picks the
    /// next state.
    /// </summary>
    private enum AgreementSk
    {
        None = 0,
        LoadConf,
        GetXml,
        Waiting,
        Update,
        Accept,
        Done,
    }

    public ServerAgreementUI agreementUI;
    public ServerAnnounceLog announceUI;

    public GameObject rootMask;
    public GameObject rootAgreement;
    public GameObject rootButtons;

    /// <summary>
    /// Handed to announceUI by ShowAnnounce; nothing in this class assigns it.
    /// </summary>
    public static ServerAnnounceLog.AnnounceData sCachedAnnounce;

    AgreementSk mState = AgreementSk.None; 
    ServerAgreementUI.AgreementData mData;
    UrlConf mCachedConf = null;
    /// <summary>
    /// Set by ShowAgreement when no data is loaded yet, so the Update state shows the UI even when
    /// code is 0. Cleared once shown.
    /// </summary>
    bool bForceShow = false;

    public static AgreementManager sInstance = null;
    public static void Open()
    {
        // Awake of the created prefab sets sInstance, so later calls do nothing until that object
        // is destroyed.
        if ((Object)null != (Object)sInstance)
        {
            return;
        }

        AgreementConf conf = GameplayConfManager.Instance.GetGlobalConfig<AgreementConf>();
        if ( null != conf && conf.HasAgreement <= 0)
        {
            return;
        }

        GameObject pfb = Resources.Load(cResName, (typeof(GameObject))) as GameObject;
        Instantiate(pfb);
    }

    void Awake()
    {
        sInstance = this;
    }

    void OnDestroy()
    {
        sInstance = null;
    }

	void Start() 
    {
        bForceShow = false;

        string fullpath = Application.persistentDataPath + "/" + cFilename;
        if ( File.Exists(fullpath) )
        {
            mCachedMd5 = CocUIUtility.CalculateFileMd5(fullpath);
        }

        mState = AgreementSk.None;
    }
	
	void Update() 
    {
        switch (mState)
        {
            case AgreementSk.None:
                {
                    mState = AgreementSk.LoadConf;
                }
                break;

            case AgreementSk.LoadConf:
                {
                    string tStr = AssetsHelper.Instance.SvConfig.agreementUrl;
                    // Switching to Waiting at once stops a new request from starting every frame;
                    // AsyncLoadConf chooses the next state.
                    StartCoroutine(AsyncLoadConf(tStr));
                    mState = AgreementSk.Waiting;
                }
                break;

            case AgreementSk.GetXml:
                {
                    // The mask stays up during the check or download and is hidden in the Update
                    // state or when loading the config fails.
                    rootMask.SetActive(true);

                    bool bLoadXml = false;

                    // Example: with nothing saved, mCachedMd5 is empty and differs from the
                    // server's md5, so the XML is downloaded rather than read.
                    if (mCachedMd5 != mCachedConf.md5)
                    {
                        bLoadXml = true;
                    }
                    else
                    {
                        string fullpath = Application.persistentDataPath + "/" + cFilename;
                        if (!System.IO.File.Exists(fullpath))
                        {
                            bLoadXml = true;
                        }
                        else
                        {
                            string text = System.IO.File.ReadAllText(fullpath);
                            if (null != (object)text)
                            {
                                mData = CocUIUtility.MonoXmlToObject<ServerAgreementUI.AgreementData>(text);
                                // Both the server hash and the saved-file hash travel with the
                                // data to the UI.
                                mData.curMd5 = mCachedConf.md5;
                                mData.cachedMd5 = mCachedMd5;

                                // A matching saved file goes straight to the Update state with no
                                // network request.
                                mState = AgreementSk.Update;
                            }
                            else
                            {
                                bLoadXml = true;
                            }
                        }
                    }

                    if (bLoadXml)
                    {
                        string url = mCachedConf.url;
                        StartCoroutine(AsyncLoadAnnounce(url));
                        mState = AgreementSk.Waiting;
                    }
                }
                break;

            case AgreementSk.Update:
                {
                    // A code above 0 means the server still expects acceptance; bForceShow covers
                    // a manual ShowAgreement when code is 0.
                    if (bForceShow || mCachedConf.code > 0)
                    {
                        bForceShow = false;

                        mData.code = mCachedConf.code;
                        agreementUI.InitWithData(mData, OnAcceptAgreement);
                    }

                    // The mask hides and the state ends at Done whether or not the UI opened; an
                    // accept from the UI later moves the state to Accept.
                    rootMask.SetActive(false);
                    mState = AgreementSk.Done;
                }
                break;

            case AgreementSk.Accept:
                {
                    string tStr = AssetsHelper.Instance.SvConfig.agreementUrl;
                    StartCoroutine(AsyncAcceptAgreement(tStr));
                    mState = AgreementSk.Waiting;
                }
                break;

            case AgreementSk.Done:
                break;
        }
	}

    /// <summary>
    /// Posts the device id, plus a channel id on the YI_JIE site when the current platform is that
    /// adapter. A network error, an unparsable reply or a code of 0 or less ends at Done with the
    /// mask hidden, and mCachedConf is always left non-null. Only a positive code continues to
    /// GetXml.
    /// </summary>
    protected IEnumerator AsyncLoadConf(string url)
    {
        WWWForm form = new WWWForm();
        form.AddField("device_id", PlayerManager.instance.Player.DT_ID);

        if ( ServerConfig.SiteID == PlatformConfig.SITE_ID.YI_JIE )
        {
            NordaNor.YijieAdapter proxy = NordaNor.IPlatform.Current as NordaNor.YijieAdapter;
            if (null != proxy)
            {
                form.AddField("channel_id", proxy.GetChannelid());
            }
        }


        WWW www = new WWW(url, form);
        yield return www;

        if (!string.IsNullOrEmpty(www.error))
        {
            mCachedConf = new UrlConf();
            rootMask.SetActive(false);
            mState = AgreementSk.Done;
            yield break;
        }

        mCachedConf = WOEUtility.ParseJsonObject<UrlConf>(www.text);
        if (null == mCachedConf || mCachedConf.code <= 0)
        {
            if (null == mCachedConf)
            {
                mCachedConf = new UrlConf();
            }

            rootMask.SetActive(false);
            mState = AgreementSk.Done;
            yield break;
        }
        else
        {
            mState = AgreementSk.GetXml;
        }
    }

    /// <summary>
    /// Downloads the agreement XML from UrlConf.url, parses it into mData and saves the raw text so
    /// a later launch can reuse it while the MD5 still matches. If the request fails and there is
    /// no earlier mData, it builds a placeholder with one fixed notice for the current site. This
    /// means the Update state always has data to show.
    /// </summary>
    protected IEnumerator AsyncLoadAnnounce(string url)
    {
        WWW www = new WWW(url);
        yield return www;
        
        if (string.IsNullOrEmpty(www.error))
        {
            string strXml = www.text;
            mData = CocUIUtility.MonoXmlToObject<ServerAgreementUI.AgreementData>(strXml);
            mData.curMd5 = mCachedConf.md5;
            mData.cachedMd5 = mCachedMd5;

            // mCachedMd5 is computed only in Start, so the new file's hash is seen only on the
            // next launch.
            SaveXmlToDocuments(strXml);
        }
        www.Dispose();

        if (null == mData)
        {
            mData = new ServerAgreementUI.AgreementData();
            mData.notices = new List<ServerAnnounceLog.NoticeData>();
            ServerAnnounceLog.NoticeData nDt = new ServerAnnounceLog.NoticeData();
            nDt.site_id_i = ServerConfig.IntSiteID;
            nDt.title_s = "帝国时代之罗马复兴";
            nDt.text_s = "亲爱的玩家，欢迎您进入帝国时代！";
            mData.notices.Add(nDt);
        }

        mState = AgreementSk.Update;
    }

    /// <summary>
    /// Sends the same identity fields as AsyncLoadConf plus agree=yes. On error it stops at Done
    /// with the UI still open. On success it sets code to 0, which ShowAgreement later passes to
    /// the UI, records the current MD5 and closes the UI.
    /// </summary>
    protected IEnumerator AsyncAcceptAgreement(string url)
    {
        WWWForm form = new WWWForm();
        form.AddField("device_id", PlayerManager.instance.Player.DT_ID);
        form.AddField("agree", "yes");
        

        if ( ServerConfig.SiteID == PlatformConfig.SITE_ID.YI_JIE )
        {
            NordaNor.YijieAdapter proxy = NordaNor.IPlatform.Current as NordaNor.YijieAdapter;
            if (null != proxy)
            {
                form.AddField("channel_id", proxy.GetChannelid());
            }
        }

        WWW www = new WWW(url, form);
        yield return www;

        if (!string.IsNullOrEmpty(www.error))
        {
            mState = AgreementSk.Done;
            yield break;
        }

        mCachedConf.code = 0;
        mData.curMd5 = mCachedConf.md5;
        agreementUI.Close();

        mState = AgreementSk.Done;
    }

    /// <summary>
    /// If nothing is loaded yet, this restarts at GetXml with bForceShow set, so the UI opens even
    /// when code is 0. Otherwise it reopens the UI right away with the current code.
    /// </summary>
    public void ShowAgreement()
    {
        if (null == mData)
        {
            bForceShow = true;
            mState = AgreementSk.GetXml;
        }
        else
        {
            mData.code = mCachedConf.code;
            agreementUI.InitWithData(mData, OnAcceptAgreement);
        }
    }

    public void ShowAnnounce()
    {
        announceUI.InitWithData(sCachedAnnounce);
    }

    /// <summary>
    /// Callback from the agreement UI. A negative result shows a red warning tip for 2 seconds and
    /// leaves the state unchanged; 0 or above queues the Accept state.
    /// </summary>
    public void OnAcceptAgreement(int result)
    {
        if ( result < 0 )
        {
            DalteRen.instance.popupTips.PushTip(LangMappingKeys.FLT_AgreementWarning,
                Color.red, 2f);
            return;
        }

        mState = AgreementSk.Accept;
    }

    public void DeclineAgreement()
    {
        Application.Quit();
    }

    public void SaveXmlToDocuments(string text)
    {
        string fullpath = Application.persistentDataPath + "/" + cFilename;
        // Overwrites any earlier saved copy.
        File.WriteAllText(fullpath, text);
    }
}
