/*
 * Shows a summary of the player's recent quick battle log. A fixed pool of LogNum rows is created
 * once in Awake. Each time the panel is enabled, the rows are filled from PlayerManager's
 * fastBattleLog and point totals are summed. The town center level, compared with the world war
 * unlock level, decides which total panel appears. Closing hides the panel and removes it from
 * SnsGameManager's popup list.
 */
using UnityEngine;

public class FastLog : MonoBehaviour
{
	public GameObject FastLogInfoPrefab;
	public GameObject FastLogInfoParent;
	public GameObject NormalPanel;
	public GameObject WorldPanel;
	public UILabel	  NormalTotalResult; 
	public UILabel	  WorldTotalExploitResult;
	public UILabel	  WorldTotalResult;
	public	int 		LogNum = 10;
	
	GameObject[]		FastLogInfo;
	FastLogInfo[]		infoScript;
	
	void Awake()
	{
		FastLogInfo = new GameObject[LogNum];
		infoScript  = new FastLogInfo[LogNum];
		
		for(int i=0; i<LogNum;i++)
		{
			FastLogInfo[i] = Instantiate(FastLogInfoPrefab) as GameObject;
			FastLogInfo[i].transform.parent = FastLogInfoParent.transform;			
			// Rows stack downward 55 units apart from y=50: row 0 sits at 50, row 1 at -5, row 2
			// at -60.
			FastLogInfo[i].transform.localPosition = new Vector3(0f, 50-i*55, 0f);
			FastLogInfo[i].transform.localScale = new Vector3(1f, 1f ,1f); 
			infoScript[i] = FastLogInfo[i].GetComponent<FastLogInfo>();
			FastLogInfo[i].SetActive(false);
		}
	}
	
	void Start () 
    {    
	}

	void OnDestroy()
	{
		for(int i=0; i<LogNum;i++)
		{
			Destroy(FastLogInfo[i]);
		}				
	}
	
	void OnEnable()
	{		
		DisplayFastLog();	
	}
	

	void DisplayFastLog()
	{
		int totalReputationPoint = 0;
		int totalExploitPoint = 0;
		
		for(int i=0; i<LogNum; i++)
		{
			FastLogInfo[i].SetActive(false);	
		}
		
		for(int i=0; i<PlayerManager.instance.fastBattleLog.Count; i++)
		{	
			// Entries past LogNum are neither shown nor counted: with LogNum 10 and 14 log
			// entries, only the first 10 add to the totals.
			if(i<LogNum)
			{
				FastLogInfo[i].SetActive(true);			
				infoScript[i].SetFastLogInfo(PlayerManager.instance.fastBattleLog[i]);
				
				// An isWorldBattle of 0 adds to the reputation total; any other value adds that
				// entry's ReputationPoint to the exploit total instead.
				if(PlayerManager.instance.fastBattleLog[i].isWorldBattle == 0)				
					totalReputationPoint += PlayerManager.instance.fastBattleLog[i].ReputationPoint;
				else
					totalExploitPoint += PlayerManager.instance.fastBattleLog[i].ReputationPoint;
			}
		}
		
		int currentTHLevel = WOECamera.instance.buildSceneManager.GetBuilding(WOEObjectID.BID_TownCenter)[0].level;	
		if(PlayerManager.instance.Player.UnlockWorldWarLevel<=currentTHLevel) {
			WorldPanel.SetActive(true);
			NormalPanel.SetActive(false);
			
			// Only positive totals get an explicit plus sign, so 5 shows as +5 while 0 and -3 show
			// as is.
			if(totalReputationPoint > 0)
				WorldTotalResult.text  = "+"+totalReputationPoint.ToString();
			else
				WorldTotalResult.text  = totalReputationPoint.ToString();
			
			if(totalExploitPoint > 0)
				WorldTotalExploitResult.text = "+"+totalExploitPoint.ToString();
			else
				WorldTotalExploitResult.text = totalExploitPoint.ToString();				
		}
		else {
			WorldPanel.SetActive(false);
			NormalPanel.SetActive(true);
			
			if(totalReputationPoint > 0)
				NormalTotalResult.text = "+" +totalReputationPoint.ToString();
			else
				NormalTotalResult.text  = totalReputationPoint.ToString();					
		}
		
		if(PlayerManager.instance.fastBattleLog.Count > 0)
			FlurryManager.Instance.LogEvent(FlurryManager.FEvent.OfflinePoint, "ReputationPoint", totalReputationPoint.ToString());
	}
	
	void OnClickClose()
	{
		this.gameObject.SetActive(false);
		SnsGameManager.instance.popUis.Remove(SnsGameManager.PopSk.FastLog);
	}
}
