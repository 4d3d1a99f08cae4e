/*
 * Shows a panel of announcement cards built from the announcements cached on PlayerManager.
 * Display reuses that cache when it has entries; otherwise it registers a listener, queues a news
 * request and shows the "NetLag" child until snsReceived gets the reply and schedules
 * DisplayAnnounce half a second later. Closing destroys the cards, saves a news time stamp from
 * server time, clears the cache and removes the listener.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class AnnounceLog : CocUIBase 
{
	public List<AnnounceCardUI> announceList = new List<AnnounceCardUI>();

	public GameObject AnnouncePrefab;
	public GameObject AnnounceParent;
	public int LogNum = 10;
	/// <summary>
	/// Listener created by SendGetNews, kept so OnClickClose can remove that same delegate.
	/// </summary>
	NSSnsProxy.SnsReceived mDlg = null;
	GameObject mGoLag;
	
	void OnDestroy()
	{
		DestroyAnnounce();
	}

	public void Display()
	{
		if (null == mGoLag)
		{
			// Looked up here before SendGetNews, which uses mGoLag without a null check.
			mGoLag = transform.FindChild("NetLag").gameObject;
		}

		//player上可能有老数据
		if(PlayerManager.instance.announcemnets.Count > 0)
		{
			DisplayAnnounce();
		}
		else
		{
			SendGetNews();
		}
		
		Open(true);
	}

	public void Hide()
	{
		OnClickClose();
	}

	void DisplayAnnounce()
	{
		if (null != mGoLag)
			mGoLag.SetActive(false);

		// Clearing old cards first keeps repeated displays from stacking duplicates.
		DestroyAnnounce();

		// Cards stack downward from y=210, each placed its height plus 6 below the previous:
		// heights 100 and 80 give y=210, 104 and then the next at 18.
		float height = 210;
		for(int i=0;i<PlayerManager.instance.announcemnets.Count;i++)
		{
			// Only the first LogNum announcements become cards; later entries are skipped.
			if(i<LogNum)
			{
				GameObject goAnnounce = GameObject.Instantiate(AnnouncePrefab )as GameObject;
				goAnnounce.transform.parent = AnnounceParent.transform;
				goAnnounce.transform.localScale = Vector3.one;
				AnnounceCardUI cardItem = goAnnounce.GetComponent<AnnounceCardUI> ();
				cardItem.InitAnnounce(PlayerManager.instance.announcemnets[i]);
				goAnnounce.transform.localPosition = new Vector3(0,height,-1);
				height -= (cardItem.Height +6);

				announceList.Add(cardItem);
			}
		}
	}
    
	void OnClickClose()
	{
		Close(false);
		DestroyAnnounce();

		if(SnsGameManager.instance.NeedFastBattleLog)
		{
			CocGameManager.instance.FastLogUI.SetActive(true);	
			SnsGameManager.instance.NeedFastBattleLog = false;
		}
		
		SaveDataManager.instance.SaveTimeStamp(SaveDataManager.SAVETIMESTAMP.News, System.Convert.ToInt32(DalteRen.instance.GetServerTime()) );
        SnsGameManager.instance.popUis.Remove(SnsGameManager.PopSk.News);

		// Emptying the cache makes the next Display request fresh news instead of reusing these.
		PlayerManager.instance.announcemnets.Clear();

		NSSnsProxy.Instance.removeListener(mDlg);
		mDlg = null;
	}

	void SendGetNews()
	{
		mDlg = new NSSnsProxy.SnsReceived(snsReceived);
		NSSnsProxy.Instance.addListener(mDlg, true);
		GetNewsByLangEvent e = new GetNewsByLangEvent();
		e.setData();
		NSSnsProxy.Instance.addToSendQueue(e);
		mGoLag.SetActive(true);
	}

	IEnumerator AynscDisplayAnnounce(float delay) {
		yield return new WaitForSeconds(delay);
		DisplayAnnounce();
	}

	/// <summary>
	/// Handles only GetNewsByLangEvent, returning false for it and true for any other event.
	/// </summary>
	public bool snsReceived(object evt)
	{
		GetNewsByLangEvent ev = null;
		if (evt is GetNewsByLangEvent)
		{
			if(null != mGoLag)
				mGoLag.SetActive(false);

			ev = evt as GetNewsByLangEvent;
			if(ev.getData())
			{
				StartCoroutine(AynscDisplayAnnounce(0.5f));
			}
			return false;
		}
		return true;
	}
	void DestroyAnnounce()
	{
		foreach(AnnounceCardUI ui in announceList)
		{
			GameObject go = ui.gameObject;
			// Destroy takes effect only at the end of the frame, so deactivating hides the card at
			// once.
			go.SetActive(false);
			Destroy(go);
		}
		announceList.Clear();
	}

}
