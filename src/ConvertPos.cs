/*
 * Walks through server-listed NPC uids, one town level at a time. For each uid it creates rally
 * points from hero defence positions when none exist and builds a random castle reinforcement
 * army, then queues an event that uploads the layout and soldiers. ConvertPos sets the options and
 * starts getNpcUids, which downloads one level's uid list and passes each uid to BuildToFriend
 * through GetNextUid. The loop moves on only when convertPosDelegate (CulConvertPos while a list
 * is active) is invoked, because CulConvertPos does the work and then calls GetNextUid again.
 * After a level's last uid the next level is fetched, up to townLevelEnd, and statistics
 * accumulate for the getters.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class ConvertNpcHeroPos : MonoBehaviour {
	public delegate void ConvertPosDelegate();

	/// <summary>
	/// Holds CulConvertPos while a uid list is being processed and is cleared to null once the list
	/// is used up; invoking it is what advances to the next uid.
	/// </summary>
	public ConvertPosDelegate convertPosDelegate;

	private static ConvertNpcHeroPos mInstance = null;

	/// <summary>
	/// Obtained lazily from UISingletonManager on first access and cached after that.
	/// </summary>
	public static ConvertNpcHeroPos instance
	{
		get {
			if (null == mInstance) {
				mInstance = UISingletonManager.Instance.Singleton<ConvertNpcHeroPos>();
			}
			return mInstance;
		}
	}

	private ServerPlatform serverPlat;
	private bool isConvertHeroPosData;

	private List<string> uidList;
	/// <summary>
	/// Index of the next uid to take; GetNextUid increments it right after reading, so it also
	/// counts the uids started so far.
	/// </summary>
	private int listIndex;
	private string curUid;
	public int curTownLevel;
	/// <summary>
	/// Inclusive range of town levels to process; ConvertPos overwrites both defaults.
	/// </summary>
	private int townLevelStart = 3;
	private int townLevelEnd = 9;

	private bool isConvertEmpireCastleData = true;

	private int noReinforceNpcNum = 0;
	/// <summary>
	/// Counts Titan or Jakiro placements; ConvertPos never resets it, so it accumulates across
	/// runs, unlike the other two counters.
	/// </summary>
	private int angelOrTitanNum = 0;
	private int npcTotalNum = 0;

	/// <summary>
	/// Resets the per-run NPC counters and starts at townLevelS; the remaining levels are chained
	/// from GetNextUid.
	/// </summary>
	public void ConvertPos(ServerPlatform serverPlatform, int townLevelS, int townLevelE, bool convertHeroPosData, bool convertEmpireCastleData)
	{
		serverPlat = serverPlatform;
		townLevelStart = townLevelS;
		townLevelEnd = townLevelE;
		isConvertHeroPosData = convertHeroPosData;

		isConvertEmpireCastleData = convertEmpireCastleData;

		npcTotalNum = 0;
		noReinforceNpcNum = 0;
		curTownLevel = townLevelStart;
		StartCoroutine(getNpcUids(curTownLevel));
	}
	
	IEnumerator getNpcUids(int townLevel)
	{
		// The default host is used unless serverPlat selects one of the two alternative hosts; the
		// town level is the only query parameter.
		WWW www = new WWW("http://v2.npc-dev.example/get_npc_uid.php?town=" + townLevel );

		if (serverPlat == ServerPlatform.V3DEV) {
			www = new WWW ("http://v3.npc-dev.example/get_npc_uid.php?town=" + townLevel);
		} else if (serverPlat == ServerPlatform.WOECN2) {
			www = new WWW ("http://woecn2.npc-live.example/get_npc_uid.php?town=" + townLevel);
		}

		yield return www;
			
		// On a failed request the error is only logged and the chain stops, so no later town
		// levels are fetched.
		if (www.isDone && string.IsNullOrEmpty(www.error))
		{
			convertPosDelegate = CulConvertPos;
			
			uidList = new List<string>();
			ArrayList tData = NSSnsProxy.Instance.jsonDecode(www.text) as ArrayList;

			// Each element of the decoded JSON array is taken as a uid string.
			foreach(string tempData in tData)
			{
				uidList.Add(tempData);
			}

			listIndex = 0;
			// Processing starts at the first uid of the freshly loaded list.
			GetNextUid();
		}
		else
		{
			UnityEngine.Debug.Log("www.error;" + www.error);
		}	
	}

	void GetNextUid()
	{
		if(listIndex< uidList.Count)
		{
			curUid = uidList[listIndex];

			// BuildToFriend is given the uid and nothing here waits for it; the next step comes
			// only when convertPosDelegate is invoked.
			listIndex++;
			
			//get Opponent data
			CocGameManager.instance.BuildToFriend(curUid);
		}
		else
		{
			// The delegate stays null until the next level's list arrives, or for good once
			// townLevelEnd has been handled.
			convertPosDelegate = null;
			if(curTownLevel<townLevelEnd)
			{
				curTownLevel++;
				StartCoroutine(getNpcUids(curTownLevel));
			}
		}
		
	}

	/// <summary>
	/// Rally points and reinforcements are built before SendNpcCmdCallEvent serializes the scene
	/// and opponent data, and GetNextUid comes last so the next opponent is requested only after
	/// this one is queued.
	/// </summary>
	void CulConvertPos()
	{
        if(isConvertHeroPosData)
        {
            SaveNewRpPos();
        }

		if(isConvertEmpireCastleData)
		{
			SaveCastleArmy();
		}
			
		SendNpcCmdCallEvent();
		GetNextUid();
	}

	void SaveNewRpPos()
	{
		List<WOEObject> rallypointList = WOECamera.instance.activeSceneManager.GetBuilding(WOEObjectID.BID_RallyPoint);
		// A layout that already has any rally point is left unchanged.
		if(rallypointList!=null && rallypointList.Count>0)
			return;

		PlayerData opponent = PlayerManager.instance.Opponent;

		Conf.TownLimitedConfManager limitedInternal = Conf.BaseConf<Conf.TownLimitedConfManager>.Instance;
		Conf.BuildingCountConf limitedInfo = limitedInternal.GetData(WOEObjectID.BID_RallyPoint);
		// The town limit for rally points caps how many heroes are examined.
		int max_limit = limitedInfo.Count;

		int index = 0;

		// Every hero uses up a slot, even one without a defence position. For example, with
		// max_limit 2 and heroes A(-1), B(5), C(7), only A and B are checked and a single rally
		// point is made, for B.
		foreach( HeroData heroData in opponent.heroDict.Values )
		{
			index++;
			if(index>max_limit)
				break;

			// -1 means the hero has no defence position, so no rally point is created for it.
			if(heroData.defencePos !=-1 )
			{
				WOEObject obj = WOECamera.instance.activeSceneManager.OnCreate( 
					new RallyPointData( 97, 1, heroData.defencePos, WOEStateID.STATE_Idle));
			
				RallyPoint rallyPoint = obj as RallyPoint;
			
				// Ties the new rally point to the hero by the hero's object id.
				rallyPoint.heroID = (WOEObjectID)heroData.objectID;
			}
		}
	}

    void SaveCastleArmy()
    {
		PlayerData opponent = PlayerManager.instance.Opponent;
		List<WOEObject> castleList = WOECamera.instance.activeSceneManager.GetBuilding(WOEObjectID.BID_EmpireCastle);

		// Without a castle nothing is generated and the NPC is not counted in npcTotalNum.
		if (castleList == null || castleList.Count == 0) {
			return;
		}
			
		//清除已有士兵
		opponent.reinforcements.militaryList.Clear();

		// Existing reinforcements were already cleared, so if the rolls below produce no units the
		// castle ends up empty and the NPC counts toward noReinforceNpcNum.
		List<WOEObject> buildList = WOECamera.instance.activeSceneManager.GetBuilding(WOEObjectID.BID_EmpireCastle);
		
		if(buildList != null && buildList.Count>0)
		{
			EmpireCastle castle = buildList[0] as EmpireCastle;
			int housingSpace = castle.housingSpace;
			// Integer Random.Range excludes its upper bound, so x is 1 to 5 and the army fills 20%
			// to 100% of housingSpace; for example, 50 space with x = 3 gives 30.
			int x = UnityEngine.Random.Range(1,6);
			float factor = (float)x * 0.2f;
			
			housingSpace = (int)(housingSpace*factor);

			// Truncation can reach zero for small castles; for example, 4 space at factor 0.2
			// gives 0 and no army.
			if (housingSpace > 0)
			{
				int spaceValue = 0;
				int footManValue = 0;
				int archerValue = 0;

				int dragonValue = 0;
				int dragonSpace = (int)Conf.BaseConf<Conf.AvatarConfManager>.Instance.GetData(WOEObjectID.AID_Jakiro).housingSpace;
				int angelValue = 0;
				int titanSpace = (int)Conf.BaseConf<Conf.AvatarConfManager>.Instance.GetData(WOEObjectID.AID_Titan).housingSpace;

				List<ArmyData> unitList = new List<ArmyData>();

				// At town level 4 or below there is a 50% chance of no army at all. Otherwise
				// archers and footmen split the space; for example, 10 space and a roll of 0.33
				// give ceil(3.3) = 4 archers and 6 footmen.
				if (curTownLevel <= 4) {
					bool condition1 = UnityEngine.Random.Range(0.0f, 1.0f) >= 0.5f;
					if(condition1 ) {
						archerValue = (int)Mathf.Ceil(housingSpace * UnityEngine.Random.Range(0.0f, 1.0f));
						footManValue = housingSpace - archerValue;

						if (archerValue != 0) {
							unitList.Add(GetArmyData(WOEObjectID.AID_Archer, archerValue, curTownLevel));
						}
						if (footManValue != 0) {
							unitList.Add(GetArmyData(WOEObjectID.AID_Footman, footManValue, curTownLevel));
						}
						spaceValue = housingSpace;
					}
				}
				else {
					bool condition1 = false;
					bool condition2 = false;
					// A Titan gets a 1% chance if it fits. Jakiro gets a 2% chance only when no
					// Titan was chosen, so at most one of them is added.
					if (curTownLevel >= 8) { // 8级城及以上
						if (housingSpace >= titanSpace && UnityEngine.Random.Range(0.0f, 1.0f) <= 0.01f) {
							angelOrTitanNum++;
							unitList.Add(GetArmyData(WOEObjectID.AID_Titan, 1, curTownLevel));
							spaceValue += titanSpace;
							condition1 = true;
						}
						if (condition1 == false && housingSpace >= dragonSpace && UnityEngine.Random.Range(0.0f, 1.0f) <= 0.02f) {
							angelOrTitanNum++;
							unitList.Add(GetArmyData(WOEObjectID.AID_Jakiro, 1, curTownLevel));
							spaceValue += dragonSpace;
							condition2 = true;
						}
					}
					// The space left after the big unit goes entirely to archers; for example, 60
					// space with a Titan taking 40 leaves 20 archers.
					if (condition1 || condition2) { // 规则：填充剩余空间 如果有大天使或泰坦 随机填充混合部队 如果没有大天使或者泰坦
						archerValue = housingSpace - spaceValue;
						if (archerValue > 0) {
							unitList.Add(GetArmyData(WOEObjectID.AID_Archer, archerValue, curTownLevel));
							spaceValue = housingSpace;
						}
					}
					else {
						// Used for levels 5 to 7, and for level 8 and up when no big unit was
						// rolled. In the mixed case, 30 space and a 0.6 roll give ceil(18) = 18
						// archers and 12 footmen.
						float randomUnitType = UnityEngine.Random.Range(0.0f, 1.0f);
						if (randomUnitType <= 0.6) { // 60%概率打弓箭手
							unitList.Add(GetArmyData(WOEObjectID.AID_Archer, housingSpace, curTownLevel));
							spaceValue = housingSpace;
						}
						else if (randomUnitType <= 0.7) { // 10%概率打矮人
							unitList.Add(GetArmyData(WOEObjectID.AID_Footman, housingSpace, curTownLevel));
							spaceValue = housingSpace;
						}
						else { // 30%的概率打混合部队
							archerValue = (int)Mathf.Ceil(housingSpace * UnityEngine.Random.Range(0.5f, 0.75f));
							footManValue = housingSpace - archerValue;

							if (archerValue != 0) {
								unitList.Add(GetArmyData(WOEObjectID.AID_Archer, archerValue, curTownLevel));
							}
							if (footManValue != 0) {
								unitList.Add(GetArmyData(WOEObjectID.AID_Footman, footManValue, curTownLevel));
							}
							spaceValue = housingSpace;
						}
					}
				}

				// Each ArmyData is wrapped as a ReinforceArmy. IsDirty makes
				// NpcCmdCallEvent.setData include the soldiers, and setData then clears the flag.
				foreach(ArmyData army in unitList)	//生成救援部队
				{
					ReinforceArmy reArmy = new ReinforceArmy(army);
		
					opponent.reinforcements.militaryList.Add(reArmy);
				}
				opponent.reinforcements.IsDirty = true;
			}
		}

		// Counted only for NPCs that have a castle, because of the early return above.
		npcTotalNum++;
		if (opponent.reinforcements.militaryList.Count == 0)
			noReinforceNpcNum++;
    }

	/// <summary>
	/// Integer Random.Range excludes its max, so Range(3, 6) yields levels 3 to 5. Town levels
	/// outside 5 to 9, and units not named for a level, stay at level 1.
	/// </summary>
	private ArmyData GetArmyData(WOEObjectID avatarId, int num, int townLevel) {
		//获取等级

		ArmyData armyData = new ArmyData();
		armyData.avatar_id = (int)avatarId;
		armyData.num = num;
		int avatar_level = 1;
		if (townLevel <= 4) { // 4本城及以下 全部为1级部队
			avatar_level = 1;
		}
		else if (townLevel == 5) { // 5本城 攫灵矮人和弓箭手 1-2级随机
			if (avatarId == WOEObjectID.AID_Footman || avatarId == WOEObjectID.AID_Archer) {
				avatar_level = UnityEngine.Random.Range(1, 3);
			}
		}
		else if (townLevel == 6) { // 6本城 攫灵矮人和弓箭手 1-3级随机
        	if (avatarId == WOEObjectID.AID_Footman || avatarId == WOEObjectID.AID_Archer) {
				avatar_level = UnityEngine.Random.Range(1, 4);
			}
		}
		else if (townLevel == 7) { // 7本城 攫灵矮人和弓箭手 2-4级随机
			if (avatarId == WOEObjectID.AID_Footman || avatarId == WOEObjectID.AID_Archer) {
				avatar_level = UnityEngine.Random.Range(2, 5);
			}
		}
		else if (townLevel == 8) { // 8本城 攫灵矮人和弓箭手 3-5级随机 大魔王天使 1级-2级随机 ; 泰坦是1级
			if (avatarId == WOEObjectID.AID_Footman || avatarId == WOEObjectID.AID_Archer) {
				avatar_level = UnityEngine.Random.Range(3, 6);
			}
			else if (avatarId == WOEObjectID.AID_Jakiro) { // 大魔王天使
				avatar_level = UnityEngine.Random.Range(1, 3);
			}
			else if (avatarId == WOEObjectID.AID_Titan) { // 泰坦
				avatar_level = 1;
			}
		}
		else if (townLevel == 9) { // 9本城 攫灵矮人和弓箭手 4-6级随机 大魔王天使 2-3级随机 ; 泰坦1-2随机
			if (avatarId == WOEObjectID.AID_Footman || avatarId == WOEObjectID.AID_Archer) {
				avatar_level = UnityEngine.Random.Range(4, 7);
			}
			else if (avatarId == WOEObjectID.AID_Jakiro) { // 大魔王天使
				avatar_level = UnityEngine.Random.Range(2, 4);
			}
			else if (avatarId == WOEObjectID.AID_Titan) { // 泰坦
				avatar_level = UnityEngine.Random.Range(1, 3);
			}
		}
		armyData.level = avatar_level;

		return armyData;
	}
	
	/// <summary>
	/// setData fills the payload directly. Its isDirty starts true and is only ever set to true, so
	/// the event is always queued.
	/// </summary>
	void SendNpcCmdCallEvent()
	{
        NpcCmdCallEvent evt = new NpcCmdCallEvent ();
		
		if(evt.setData())
			NSSnsProxy.Instance.addToSendQueue(evt);
    }
    
	/// <summary>
	/// Returns "3/20" while the third of 20 uids is being handled, because listIndex is advanced
	/// before BuildToFriend. Returns "null" before any list has loaded.
	/// </summary>
	public string getProgress() {
        if (uidList == null) {
            return "null";
        }

		return listIndex + "/" + uidList.Count;
	}

	/// <summary>
	/// Share of counted NPCs left without reinforcements; for example, 3 of 12 gives 0.25. Returns
	/// 0 before any NPC is counted.
	/// </summary>
	public float getNoReinforceRate() {
		if (npcTotalNum == 0) {
			return 0;
		}
		return (float)noReinforceNpcNum / npcTotalNum;
	}

	public int getAngelOrTitanNum() {
		return angelOrTitanNum;
	}
}

/// <summary>
/// Upload of the current opponent's layout and castle soldiers. The payload is added by setData,
/// not encode, so setData has to run before the event is queued.
/// </summary>
public class NpcCmdCallEvent : NSSnsEvent {
	private string api_name = "api.cmdsCall";
	
	public NpcCmdCallEvent ()
	{
		
	}
	
	public override void encode ()
	{
		base.encode ();
	}

	public override void decode ()
	{
		base.decode ();
	}

	public bool setData()
	{
		bool isDirty = true;
		
		addJsonData("api_name",  this.api_name);
		addJsonData("client", "1");
		// The opponent's GUID identifies the record, and ct is the server time cast to int.
		addJsonData("uid", PlayerManager.instance.Opponent.GUID);
		addJsonData("ct", (int)DalteRen.instance.GetServerTime());
		
		Hashtable	structJH = WOEDataManager.instance.SaveToString(true, true);
		if(structJH != null)
		{
			// Each entry of the saved "map" list is appended to build_list one at a time.
			ArrayList jal = (ArrayList)structJH["map"];

			for (int i = 0; i < jal.Count; i++) {
				addJsonDataArray("build_list", jal [i]);
			}

			isDirty = true;
		}

		PlayerData opponent = PlayerManager.instance.Opponent;
		// Soldiers are sent only when SaveCastleArmy marked them dirty, and clearing the flag here
		// keeps an unchanged list from being sent again.
		if(opponent.reinforcements.IsDirty)
		{
			opponent.reinforcements.IsDirty = false;
         
			ArrayList jarMarr = SgJson.JsonDataReflector.Instance.getArrayFromGenericObject(opponent.reinforcements.militaryList);
			addJsonData("castle_soldiers", jarMarr);
			isDirty = true;
		}
		
		return isDirty;
	}   
}
