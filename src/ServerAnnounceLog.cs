/*
 * Shows a panel of announcement cards, either from data passed in or from XML downloaded from the
 * configured announce URL. Init opens the panel and starts a coroutine that parses the download,
 * falls back to a single built-in notice when nothing was parsed, caches the result in
 * AgreementManager.sCachedAnnounce and then builds the cards. DisplayAnnounce rebuilds the cards
 * from mData, so mData must be set first. Closing hides the panel, destroys the cards and raises
 * EvtOnUiClosed with 0.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Conf;

public class ServerAnnounceLog : MonoBehaviour
{
    public GameObject 		AnnouncePrefab;
    public GameObject       AnnounceParent;

    public int              LogNum = 10;

	/// <summary>
	/// Raised with 0 whenever the panel closes through OnClickClose, including the automatic close
	/// when no card is shown.
	/// </summary>
	public Action<int>		EvtOnUiClosed;


    /// <summary>
    /// Cards currently shown, in top-to-bottom order; this component owns their GameObjects and
    /// destroys them in ClearAnnounces.
    /// </summary>
    public List<AnnounceCardUI> announceList = new List<AnnounceCardUI>();
    public AnnounceData Data
    {
        get
        {
            return mData;
        }
        set
        {
            mData = value;
        }
    }

    private AnnounceData mData;

    public virtual void Init()
    {
        Open();
        string url = AssetsHelper.Instance.SvConfig.announceUrl;

        // 加随机数是为了防止幂等性
        url = url + "?ver=" + UnityEngine.Random.Range(100, 10000);
        StartCoroutine(AsyncLoadAnnounce(url));
    }

    public void InitWithData(AnnounceData dt)
    {
        Open();
        mData = dt;
        DisplayAnnounce();
    }

    void OnDestroy()
    {
        ClearAnnounces();
    }


    public void Hide()
    {
        OnClickClose();
    }

    void ClearAnnounces()
    {
        GameObject go = null;
        // Each card is deactivated before Destroy because Unity only destroys the object at the
        // end of the frame, and this hides it at once.
        foreach (AnnounceCardUI announce in announceList)
        {
            go = announce.gameObject;

            go.SetActive(false);
            Destroy(go);
        }
        announceList.Clear();
    }

    protected void DisplayAnnounce()
    {
        ClearAnnounces();

        int siteId = ServerConfig.IntSiteID;

        // Cards stack downward from y = 210 with a 6-unit gap: a first card of height 50 sits at
        // 210 and the next at 154.
        float lastY = 210.0f;
        int count = 0;
        if (null == mData.notices)
        {
            return;
        }
        for(int i = 0; i < mData.notices.Count; i ++)
        {
            NoticeData notice = mData.notices[i];
            // A site id of -1 shows the notice on every site; any other value must equal the
            // current site.
            if (-1 != notice.site_id_i && siteId != notice.site_id_i)
            {
                continue;
            }

            // Once LogNum cards exist, the loop keeps scanning but adds nothing more.
            if (count < LogNum)
            {
                count++;
                GameObject go = (GameObject)GameObject.Instantiate(AnnouncePrefab);
                go.transform.parent = AnnounceParent.transform;
                go.transform.localScale = Vector3.one;

                AnnounceCardUI cardUI = go.GetComponent<AnnounceCardUI>();
                cardUI.InitAnnounce(notice.title_s, notice.text_s);
                go.transform.localPosition = new Vector3(0, lastY, -1);
                lastY -= cardUI.Height + 6.0f;

                announceList.Add(cardUI);
            }
        }

        // With no matching notice the panel closes itself, which also fires EvtOnUiClosed.
        if (announceList.Count <= 0)
        {
            OnClickClose();
        }
    }

    protected void OnClickClose()
    {
        Close();
        ClearAnnounces();

		if ( null != EvtOnUiClosed )
		{
			EvtOnUiClosed(0);
		}
    }

    protected void Open()
    {
		gameObject.SetActive(true);
    }

    public void Close()
    {        
        gameObject.SetActive(false);
    }

    public class NoticeData
    {
        public int site_id_i;
        public int isnew_i;
        public string id_i = string.Empty;
        public string title_s = string.Empty;
        public string text_s = string.Empty;
        public string date_s = string.Empty;
    }

    public class AnnounceData
    {
        public List<NoticeData> notices;

    };

    protected IEnumerator AsyncLoadAnnounce(string url)
    {
        var www = new WWW(url);

        yield return www;


        // On a download error mData keeps whatever value it already had, so the fallback below
        // only applies when it is still null.
        if (string.IsNullOrEmpty(www.error))
        {
            mData = CocUIUtility.MonoXmlToObject<AnnounceData>(www.text);
        }
        www.Dispose();

        if (null == mData)
        {
            // 因为有的人需要默认公告，所以我在这里加一个默认公告，设计不是很理想
            mData = new AnnounceData();
            mData.notices = new List<NoticeData>();
            NoticeData nDt = new NoticeData();
            nDt.site_id_i = ServerConfig.IntSiteID;
            nDt.title_s = "健康游戏公告";
            nDt.text_s = "抵制不良游戏，拒绝盗版游戏。注意自我保护，谨防上当受骗。\n适度游戏益脑，沉迷游戏伤身。合理安排时间，享受健康生活。";
            mData.notices.Add(nDt);
        }

        AgreementManager.sCachedAnnounce = mData;

        DisplayAnnounce();
    }
}
