/*
 * Feedback panel with a commit view for sending reports and a history view of earlier ones. Start
 * subscribes snsReceived to NSSnsProxy events, and OnEnable and OnClickHistory ask DalteRen for
 * reports. When a GetReportsEvent arrives, the history rows are rebuilt from
 * PlayerManager.feedbackDataList and the first row is selected. A row click comes back through
 * SendMessage to FeedbackInfoClick. Input that CSysTools recognizes as a command is run locally
 * instead of being sent.
 */
using UnityEngine;
using System.Collections.Generic;
using DalsaVan;
using Conf;
using Gof;

public class FeedBackUI : MonoBehaviour
{
	public GameObject HistoryFeedBack;
	public GameObject	CommitFeedBack;
	public UIInput		inputName;
	public UIInput		inputContext;
	public GameObject  	FeedbackInfo;
	public GameObject	HistoryParent;
	public UILabel		displayContext;
	public UILabel		displayDealResult;
	public UILabel		displayTime;
	public UIPopupList	popupList;
	public UILabel		unReadNum;
	public GameObject	newLogo;
	
	private bool 		isGetReportData = false;
	private int			selectIndex = 0;
	private string		inputString;
	private string		nameString;
	private string[] 	ReportType;
	public GameObject goGdbRoot = null;
	
	private List<FeedBackInfo>  listInfo = new List<FeedBackInfo>();
	
	#region gdb Vector3
	private Vector3     svPos = Vector3.zero;
	public Vector3		LblStep = new Vector3(0, 50, 0);
	#endregion
  
	void Start()
	{      	
		NSSnsProxy.SnsReceived snsListener = new NSSnsProxy.SnsReceived(snsReceived);
		
		// add sns event.
		NSSnsProxy.Instance.addListener(snsListener, false);
		isGetReportData = false;		
		CommitFeedBack.SetActive(true);
		HistoryFeedBack.SetActive(false);
		
		// ReportType holds the localized text of each popup item in the same order, so a report
		// type index maps to its text and back.
		ReportType = new string[popupList.items.Count];
		for(int i=0; i<popupList.items.Count; i++) {
			ReportType[i] = LangMappingKeys.GetString(popupList.items[i] );
		}
		
		newLogo.SetActive(false); 			
	}
	
	void OnEnable()
	{	
		if(PlayerManager.instance!=null && (PlayerManager.instance.Player!=null))
		{
			string playerName = PlayerManager.instance.Player.GetNickName();
			if(playerName != string.Empty)
			{
				inputName.text = playerName;
			}
		}
		
		if(DalteRen.instance != null)
			DalteRen.instance.GetReports();		
	}
	
  void OnDestroy()
  {
    // remove sns event.
    if (NSSnsProxy.IsCreated) {
      NSSnsProxy.Instance.removeListener(this);
    }

  }
  
  // Update is called once per frame
  void Update ()
  {
  
  }

    /// <summary>
    /// Returns true for every event, including types it does not handle.
    /// </summary>
    public bool snsReceived(object evt)
    {
        GetReportsEvent getReportEvt = null;
        SendReportEvent sendReportEvt = null;

        if (evt is GetReportsEvent)
        {
            getReportEvt = evt as GetReportsEvent;
            isGetReportData = true;
            int unReadCount = DalteRen.instance.GetUnreadReportNum() ;
            if(unReadCount > 0)
            {
            	newLogo.SetActive(true);
            	unReadNum.text = unReadCount.ToString();
            }
            else
            {
            	newLogo.SetActive(false);
            }
            
            //Clear the original List
            int disPlayPos = 0;
            // Destroy takes effect at the end of the frame, so old rows still sit under
            // HistoryParent for a moment while the new ones are added.
            foreach(Transform child in HistoryParent.transform)
        		Destroy(child.gameObject);
            listInfo.Clear();
            
            //Display the history feedback
	      	for(int i=0; i<PlayerManager.instance.feedbackDataList.Count; i++)
	      	{
	      	    FeedbackData temp = PlayerManager.instance.feedbackDataList[i];
	      	    GameObject goTemp = Instantiate(FeedbackInfo) as GameObject;
	      	    goTemp.transform.parent = HistoryParent.transform;
	      	    goTemp.transform.localPosition = new Vector3(0, disPlayPos, 0f);
	      	    goTemp.transform.localScale = new Vector3(1f, 1f ,1f); 	      	    
	      	    FeedBackInfo script = goTemp.GetComponent<FeedBackInfo>();
				
				System.DateTime epoch = new System.DateTime(1970, 1, 1);
                // TimeStamp is treated as seconds since the epoch: multiplying by 10,000,000 gives
                // ticks, so 86400 lands one day after the epoch. ToLocalTime treats this
                // unspecified-kind value as UTC.
                System.DateTime time = new System.DateTime(temp.TimeStamp*10000000L + epoch.Ticks);
				string title = time.ToLocalTime().ToShortDateString() + "   " + time.ToLocalTime().ToShortTimeString();
	      	    
	      	    listInfo.Add(script);
            	// The row index matches its place in both listInfo and feedbackDataList, and this
            	// object receives its clicks.
            	script.InitTitle(i, title, temp.isRead, temp.isDealed, base.gameObject);
            	disPlayPos -= 40;
	      	}
	      	
	      	// When entries exist, the first one is selected at once; otherwise the detail area
	      	// shows the no-feedback message.
	      	if(PlayerManager.instance.feedbackDataList.Count > 0)
	      	  FeedbackInfoClick(0);
	      	else
	      	{
	      		displayContext.text = LangMappingKeys.GetString(LangMappingKeys.MSG_NOFEEDBACK);
    	        displayDealResult.text = string.Empty;
                displayTime.text = string.Empty;
	      	}
        }
        else if(evt is SendReportEvent)
        {
        	sendReportEvt = evt as SendReportEvent;
        	sendReportEvt.getData();
        	DalteRen.instance.dialogUI.InitSimple(LangMappingKeys.MSG_FINISHFEEDBACK);
        	inputContext.text = string.Empty;
        }
        	        
        return true;
    }
  		
    void FeedbackInfoClick(int titleIndex)
    {
    	// titleIndex indexes feedbackDataList directly, so it has to come from the rows just
    	// built.
    	FeedbackData temp = PlayerManager.instance.feedbackDataList[titleIndex];
    	displayContext.text = temp.ShowReason;
    	// Viewing a dealt entry marks it read and saves the read state; the badge hides only when
    	// the returned count is 0.
    	if(temp.isDealed) {
    		displayDealResult.text = "[00FF00]"+ temp.dealResult+ "[-]";
    		temp.isRead = true;
    		int num = SaveDataManager.instance.SaveReadReportData();
    		if(num == 0)
    		{
    			newLogo.SetActive(false);
            	unReadNum.text = num.ToString();
    		}
    	}
    	else
    		displayDealResult.text = LangMappingKeys.MSG_WAITING;
    	
    	// displayTime shows the report type's localized name, looked up by temp.type in
    	// ReportType.
    	displayTime.text = "[00FF00]" + ReportType[temp.type] + "[-]";
    	
    	// The selected row shows plain text, and every other row is wrapped in grey color tags.
    	for(int i=0; i<listInfo.Count; i++)
    	{
    		if(i ==titleIndex)
    			listInfo[i].ChangeTextColor(true);
    		else
    			listInfo[i].ChangeTextColor(false);
    			
    	}
    	SetColliderBoxSize();
    }
  
	void OnClickClose()
	{
		this.gameObject.SetActive(false);
	}
	
	void OnClickBack()
	{
		CommitFeedBack.SetActive(true);
		HistoryFeedBack.SetActive(false);
		// The badge is refreshed only when unread reports remain; a count of zero leaves it as it
		// was.
		int unReadCount = DalteRen.instance.GetUnreadReportNum() ;
            if(unReadCount > 0)
            {
            	newLogo.SetActive(true);
            	unReadNum.text = unReadCount.ToString();
            }		
	}
	
	void OnClickHistory()
	{
		CommitFeedBack.SetActive(false);
		HistoryFeedBack.SetActive(true);
		DalteRen.instance.GetReports();
		// Cleared after the request, and set again by snsReceived when the reports arrive.
		isGetReportData = false;
	}
	
	void OnClickSubmit()
	{
		string rawString = inputContext.text;
		// The label position is saved so that OnClearInput can restore it after the arrow buttons
		// have scrolled the command output.
		if(Singleton<DalsaVan.CSysTools>.Instance.IsCmd(rawString))
		{
			svPos = inputContext.label.transform.localPosition;
			
			string result = Singleton<DalsaVan.CSysTools>.Instance.CmdCall(rawString);
			inputContext.text = result;
			goGdbRoot.SetActive(true);
			return;
		}
		else if(IsInvaildString(rawString) == false)
		{
			inputString = rawString.Trim();
			nameString = inputName.text.Trim();
			// The report text sent is the SNS id and the trimmed input joined by @.
			string snsId = PlayerManager.instance.Player.SNS_ID+"@"+inputString;
			
			DalteRen.instance.SendReport(selectIndex, snsId, PlayerManager.instance.Player.DT_ID, nameString);
		}
		else
		{
			DalteRen.instance.dialogUI.InitSimple(LangMappingKeys.MSG_INPUTFEEDBACK);
		}
	}
	
	void OnSelectionChange(string item)
	{
		int select = 0;		
		// Compares the chosen item's localized text with ReportType; with no match the index falls
		// back to 0.
		for(int i=0; i<ReportType.Length; i++)
		{
			if(ReportType[i] == LangMappingKeys.GetString(item))
			{
				select = i;
				break;
			}
		}
		
		selectIndex = select;
	}
	
  private bool IsInvaildString(string str)
  {
    return (string.IsNullOrEmpty(str) || (str.Trim().Length == 0));
  }
	
	public void OnClearInput()
	{
	    inputContext.label.transform.localPosition = svPos;
		inputContext.text = string.Empty;
		goGdbRoot.SetActive(false);
	}
	
	public void OnUpArrow()
	{
		Vector3 v = inputContext.label.transform.localPosition;
		v += new Vector3(0, 50, 0);
		inputContext.label.transform.localPosition = v;
	}
	
	public void OnDownArrow()
	{	
		Vector3 v = inputContext.label.transform.localPosition;
		v -= new Vector3(0, 50, 0);
		inputContext.label.transform.localPosition = v;
	}
		
	 void SetColliderBoxSize()
    {        
    	if(!HistoryFeedBack.activeSelf)        		
        	return;
        		
        var size = Vector3.one;    	
		BoxCollider boxcd = displayDealResult.transform.parent.GetComponent<BoxCollider>();
        // Collider height is the label's absolute y scale times relativeSize.y. The center is
        // moved down by half that height so the box extends downward from the parent's origin.
        size.y = Mathf.Abs(displayDealResult.transform.localScale.y) * displayDealResult.relativeSize.y;
      	boxcd.size = new Vector3(boxcd.size.x, size.y, boxcd.size.z);
        boxcd.center = new Vector3(0f, -size.y / 2f, 0f);   
        
        UIDragPanelContents cs = boxcd.GetComponent<UIDragPanelContents>();
        if (null != cs && null != cs.draggablePanel) 
        {
            cs.draggablePanel.ResetPosition();
        }
    }
}
