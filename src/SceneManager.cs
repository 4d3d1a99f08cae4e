/*
 * Keeps the scene's objects (buildings, avatars, magic) in category dictionaries keyed by unique
 * id, creates them from prefabs, and answers lookup and targeting queries for defenses, armies and
 * spells. Awake builds empty dictionaries and a static prefab cache shared by every instance.
 * Creation runs OnCreate(list) → OnCreate(data) → GetPrefab → OnCreate(data, prefab), which
 * instantiates, assigns a uid, files the object through GetDictFromType, initialises it and
 * attaches a subclass-defined state machine. Army queries read RealArmyDict/RealEnemyArmyDict,
 * which switch to the battle dictionaries during a real replay. Sorting helpers share state
 * through fields: GetPotentialTargetList sets mArmy, GetTargets(Defence) sets compareDefPos, and
 * CulAllWallNode must fill allWallNode before the wall helper reads it.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Awake reads the Prefabs component with GetComponent, so the attribute keeps that lookup from
/// returning nothing.
/// </summary>
[RequireComponent(typeof(Prefabs))]
public abstract class SceneManager : MonoBehaviour
{
	/// <summary>
	/// Cap on how many candidates GetPotentialTargetHelper and GetPotentialWallHelper keep after
	/// sorting; with 7 candidates, only the 3 best-ranked by SortTargetCompare remain.
	/// </summary>
	private const int POTENTIAL_TARGET_MAX = 3;
	/// <summary>
	/// Number of farmers CreateFarmer spawns, each placed at a randomly chosen visible building.
	/// </summary>
	private const int FARMER_COUNT = 6;
	/// <summary>
	/// Radius around the given position within which TellArmyToAttackEnemy re-evaluates armies;
	/// armies farther away are left alone.
	/// </summary>
	private const float NOTICE_RANGE = 5f;
	
	/// <summary>
	/// Consecutive values counting up from None = 0; mEventType holds one of them.
	/// </summary>
	public enum GemEventType
	{
		None = 0,
		Build,
		Upgrade,
		Train,
		Research,
		FreeUp,
		FindOpponent,
		Repair,
		RepairAll,
	}

	/// <summary>
	/// Uids above this value are searched in the avatar dictionaries by GetObjectFromID, and
	/// refUID_Avatar starts here and is pre-incremented, so the first avatar created gets 100001.
	/// </summary>
	protected const int AVATAR_UID_MIN = 100000;
	/// <summary>
	/// Offset added to rally point uids in OnCreate(data, prefab); with refUID_Building at 7, a new
	/// rally point gets 50008 and the counter becomes 8. Loaded rally point uids have the offset
	/// removed before the counter is raised.
	/// </summary>
	protected const int RALLY_POINT_UID_MIN = 50000;

	public GameObject vipShip;
	public Transform root;

	protected GemEventType mEventType;
	/// <summary>
	/// Subscribers receive the resource type and both amounts as CryptoIntVar; EventGemExchangeRes
	/// is a virtual hook with the same parameters.
	/// </summary>
	public delegate void GemExchangeResDelegate(Resource resource, CryptoIntVar gemNum, CryptoIntVar resourceNum);
	public GemExchangeResDelegate gemExchangeResDelegate;

	/// <summary>
	/// Object currently selected; OnCreate(objectID, pos) replaces it with the new building and
	/// drives it through SendMessage calls.
	/// </summary>
	protected GameObject mSelected;
    
	/// <summary>
	/// Virtual so a subclass can add behaviour when the selection changes; the base version only
	/// stores the reference.
	/// </summary>
	public virtual GameObject Selected
	{
		get
		{
			return mSelected;
		}

		set
		{
			mSelected = value;
		}
	}
	
    /// <summary>
    /// True from the moment OnCreate(objectID, pos) starts a UI placement until
    /// ConfirmCreateBuilding registers the building.
    /// </summary>
    public bool createBuildingFromUI
    {
        get { return mCreateBuildingFromUI; }
    }

	/// <summary>
	/// Map-grid cell under the last press, set by UpdateButtonDownPos.
	/// </summary>
	protected MapPos mOrginalSelectPos;
	protected bool mCreateBuildingFromUI;
	
	/// <summary>
	/// Reference army for SortTargetCompare; GetPotentialTargetList assigns it before any sort
	/// runs, and the comparer reads distances from it.
	/// </summary>
	protected Army mArmy;

    #region datas
    protected PlayerData mPlayerData;
    protected PlayerData mOpponentData;
    #endregion

    #region prefabs
    /// <summary>
    /// Static, so every SceneManager shares one cache; the first Awake to run fills it and later
    /// instances reuse it as is.
    /// </summary>
    private static Dictionary<WOEObjectID, WOEObject> mDictPrefabs;
	#endregion
	
	#region buildings
	/// <summary>
	/// Building dictionaries keyed by uID; GetDictFromType decides which one an objectID belongs
	/// to, and several objectIDs can share one dictionary.
	/// </summary>
	protected WorseDictionary<int, WOEObject> mDictHut;
	protected WorseDictionary<int, WOEObject> mDictResource;
	protected WorseDictionary<int, WOEObject> mDictDefense;
	protected WorseDictionary<int, WOEObject> mDictWall;
	protected WorseDictionary<int, WOEObject> mDictOther;
    #endregion

    #region avatar
    /// <summary>
    /// Avatar dictionaries used outside real replay; GetObjectFromID searches these when the uid is
    /// above AVATAR_UID_MIN.
    /// </summary>
    protected WorseDictionary<int, WOEObject> mDictArmy;
	protected WorseDictionary<int, WOEObject> mDictNpc;
	protected WorseDictionary<int, WOEObject> mDictEnemyArmy;
	#endregion

    #region misc
    protected WorseDictionary<int, WOEObject> mDictNatural;
	protected WorseDictionary<int, WOEObject> mDictDecoration;
	protected WorseDictionary<int, WOEObject> mDictTrap;
	protected WorseDictionary<int, WOEObject> mDictRallyPoint;
    #endregion
    /// <summary>
    /// Used instead of mDictArmy/mDictEnemyArmy whenever IsRealReplay is true; mDictMagic receives
    /// ids in the 801–898 range.
    /// </summary>
    protected WorseDictionary<int, WOEObject> mDictBattleArmy;
	protected WorseDictionary<int, WOEObject> mDictBattleEnemyArmy;
	protected WorseDictionary<int, WOEObject> mDictMagic;
	#region speical buildings
	/// <summary>
	/// Cached references to unique buildings, filled lazily by the properties below from
	/// mDictOther.
	/// </summary>
	protected TownCenter mTownCenter;
    protected List<EmpireCastle> mCastleList;
    protected Shrine mShrine;

    protected AlchemyFactory mAlchemyFactory;
	protected DarkOilFactory mDarkOilFactory;

    /// <summary>
    /// Scans mDictOther for the first town center and keeps it, so later reads skip the scan;
    /// returns null while none is registered.
    /// </summary>
    public TownCenter townCenter
    {
        get
        {
            if (mTownCenter == null)
            {
                foreach (WOEObject bld in mDictOther.Values)
                {
                    if (bld.objectID == WOEObjectID.BID_TownCenter)
                    {
                        mTownCenter = bld as TownCenter;
                        break;
                    }
                }
            }
            return mTownCenter;
        }
    }

    /// <summary>
    /// On the first read, collects every castle in mDictOther into mCastleList and reuses that list
    /// afterwards; returns the first castle, or null when the list is empty.
    /// </summary>
    public EmpireCastle empireCastle
    {
      get
      {
         if (mCastleList == null)
         {
            mCastleList = new List<EmpireCastle>();
            foreach (WOEObject bld in mDictOther.Values)
            {
               if (bld.objectID == WOEObjectID.BID_EmpireCastle)
               {
                  mCastleList.Add(bld as EmpireCastle);
               }
            }
         }
         return mCastleList.Count == 0 ? null : mCastleList[0];
      }
    }

    /// <summary>
    /// The loop has no break, so when several alchemy factories exist the last one enumerated is
    /// cached.
    /// </summary>
    public AlchemyFactory alchemyFactory{
		get{
			if(mAlchemyFactory == null){
				foreach (WOEObject bld in mDictOther.Values)
				{
					if (bld.objectID == WOEObjectID.BID_AlchemyFactory)
					{
						mAlchemyFactory = bld as AlchemyFactory;
					}
				}
			}
			return mAlchemyFactory;
		}
	}

    /// <summary>
    /// Same lazy lookup as townCenter: the first shrine found is kept and returned on later reads.
    /// </summary>
    public Shrine shrine
    {
      get
      {
         if (mShrine == null)
         {
            foreach (WOEObject bld in mDictOther.Values)
            {
               if (bld.objectID == WOEObjectID.BID_Shrine)
               {
                  mShrine = bld as Shrine;
                  break;
               }
            }
         }
         return mShrine;
      }
    }

    /// <summary>
    /// Not cached: each read builds a fresh list of every military camp currently in mDictOther.
    /// </summary>
    public List<MilitaryCamp> militaryCampList
    {
        get
        {
            List<MilitaryCamp> mclist = new List<MilitaryCamp>();
            foreach (var pair in mDictOther)
            {
                if (pair.Value.objectID == WOEObjectID.BID_MilitaryCamp)
                    mclist.Add(pair.Value as MilitaryCamp);
            }
            return mclist;
        }
    }

    /// <summary>
    /// Like alchemyFactory, keeps the last matching building enumerated because the loop does not
    /// break.
    /// </summary>
    public DarkOilFactory DarkOilFactory
	{
		get{
			if(mDarkOilFactory == null){
				foreach (WOEObject bld in mDictOther.Values)
				{
					if (bld.objectID == WOEObjectID.BID_DarkOilFactory)
					{
						mDarkOilFactory = bld as DarkOilFactory;
					}
				}
			}
			return mDarkOilFactory;
		}
	}
	#endregion

	/// <summary>
	/// Highest building uid seen so far; Enter resets it to 0, new buildings pre-increment it, and
	/// loaded uids raise it to their value.
	/// </summary>
	protected int refUID_Building = 0;
	/// <summary>
	/// Next avatar uid minus one; Exit resets it to AVATAR_UID_MIN.
	/// </summary>
	protected int refUID_Avatar = AVATAR_UID_MIN;

	/// <summary>
	/// Position Compare measures from; GetTargets(Defence) sets it just before sorting.
	/// </summary>
	private Vector3 compareDefPos;

    public WorseDictionary<int, WOEObject> npcDict
    {
        get
        {
            return mDictNpc;
        }
    }

    /// <summary>
    /// Creates a fresh set of per-instance dictionaries, then fills the static prefab cache only if
    /// no earlier instance did. Null prefab entries are skipped, and for duplicate objectIDs the
    /// first entry in the Prefabs array wins.
    /// </summary>
    protected virtual void Awake ()
	{
		mDictHut = new WorseDictionary<int, WOEObject>();
		mDictResource = new WorseDictionary<int, WOEObject>();
		mDictDefense = new WorseDictionary<int, WOEObject>();
		mDictWall = new WorseDictionary<int, WOEObject>();
		mDictOther = new WorseDictionary<int, WOEObject>();
		mDictNpc = new WorseDictionary<int, WOEObject> ();
		mDictArmy = new WorseDictionary<int, WOEObject>();
		mDictEnemyArmy = new WorseDictionary<int, WOEObject>();
		
		mDictNatural = new WorseDictionary<int, WOEObject>();
		mDictDecoration = new WorseDictionary<int, WOEObject>();
		mDictTrap = new WorseDictionary<int, WOEObject>();
		mDictRallyPoint = new WorseDictionary<int, WOEObject>();
        mDictBattleArmy = new WorseDictionary<int, WOEObject>();
		mDictBattleEnemyArmy = new WorseDictionary<int, WOEObject>();
		mDictMagic = new WorseDictionary<int, WOEObject>();

        if (mDictPrefabs == null)
        {
            mDictPrefabs = new Dictionary<WOEObjectID, WOEObject>();
            Prefabs prefabs = GetComponent<Prefabs>();
            for (int i = 0; i < prefabs.prefabs.Length; i++)
            {
                WOEObject trans = prefabs.prefabs[i];
                if (trans != null && !mDictPrefabs.ContainsKey(trans.objectID))
                    mDictPrefabs.Add(trans.objectID, trans);
            }
        }
	}

	/// <summary>
	/// Returns the cached prefab when the objectID is in mDictPrefabs; otherwise loads by level
	/// through WOEUtility, as a magic prefab for ids 801–898 and as an army prefab for anything
	/// else. Returns null when nothing is found or the loaded GameObject has no WOEObject
	/// component.
	/// </summary>
	protected WOEObject GetPrefab(WOEObjectID objectID, int level)
	{
		WOEObject prefab = null;
		if (mDictPrefabs.ContainsKey(objectID))
		{
			prefab = mDictPrefabs[objectID];
		}
		else if ((int)objectID > 800 && (int)objectID < 899)
		{
			// Level only matters on this path and the army path; cached prefabs ignore it.
			GameObject prefabObj = WOEUtility.GetMagicPrefab(objectID, level);
			if (prefabObj != null)
			{
				prefab = prefabObj.GetComponent<WOEObject>();
			}
		}
		else
		{
			GameObject prefabObj = WOEUtility.GetArmyPrefab(objectID, level);
			if (prefabObj != null)
			{
				prefab = prefabObj.GetComponent<WOEObject>();
			}
		}
		return prefab;
	}

	/// <summary>
	/// Caches player and opponent data from PlayerManager before creating anything, then creates
	/// one object per non-null entry; the created objects are not collected here.
	/// </summary>
	public virtual void OnCreate(List<ObjectData> initData)
	{
		mPlayerData = PlayerManager.instance.Player;
		mOpponentData = PlayerManager.instance.Opponent;
		for (int i = 0; i != initData.Count; i++)
		{
			ObjectData objectData = initData[i];
			if (objectData == null) continue;
			WOEObject obj = OnCreate(objectData);
		}
	}

	/// <summary>
	/// Farmers are spawned only in BuildSceneManager and before the Enter messages, so the farmers'
	/// own Enter messages are sent first. Each building then gets MSG_RESERVED_Enter with its uid
	/// as sender and receiver, and the loading cloud fades out last.
	/// </summary>
	public virtual void LateOnCreate()
	{
		if (this is BuildSceneManager)
		{
			CreateFarmer();
		}
		
		foreach (WOEBuilding building in GetBuildingList())
		{
			MessageRouter.instance.SendMessage(WOEMessageID.MSG_RESERVED_Enter, building.uID, building.uID, 0);
		}
		
		CloudFadeUI.instance.FadeOut();

    }

	/// <summary>
	/// Converts the stored int id to the enum and picks the prefab matching the saved level.
	/// </summary>
	public WOEObject OnCreate(ObjectData data)
	{
		WOEObjectID objectID = (WOEObjectID)data.objectID;
		WOEObject prefab = GetPrefab(objectID, data.level);
		return OnCreate(data, prefab);
	}

	/// <summary>
	/// Starts a UI placement: instantiates the level-0 prefab under root, drops the previous
	/// selection, marks the new object as UI-created, selects it and sends it "Build" with the
	/// target cell. The object is not registered in any dictionary until ConfirmCreateBuilding
	/// runs.
	/// </summary>
	public WOEObject OnCreate(WOEObjectID objectID, MapPos pos)
    {
		WOEObject prefab = GetPrefab(objectID, 0);
        if (prefab == null) return null;
        WOEObject obj = Instantiate(prefab, transform.position, Quaternion.identity) as WOEObject;
		obj.transform.parent = root.transform;
		// A previous UI placement still pending is cancelled with "CancelBuild"; any other
		// selection goes through RevertBuilding, which undoes an uncommitted move and deselects
		// it.
		if (mSelected != null && mCreateBuildingFromUI)
        {
			mSelected.SendMessage("CancelBuild");
        }
        else
        {
            RevertBuilding();
        }
        mCreateBuildingFromUI = true;
		mSelected = obj.gameObject;
		
		AttachStateMachine(obj);
		
		mSelected.SendMessage("Build", pos);
        return obj;
	}
	
	/// <summary>
	/// Builds a display-only copy: only prefabs in the cache qualify, every MonoBehaviour on the
	/// root object is disabled, and the hierarchy is moved to the "Pop" layer. For buildings, every
	/// child except "BuildingRoot" is hidden, and that one is unrotated and shown idle at the
	/// requested level. The copy is never added to a dictionary or given a uid.
	/// </summary>
	public Transform OnCreate(WOEObjectID objectID, int level)
	{
		if (!mDictPrefabs.ContainsKey(objectID))
        {
			return null;
		}
        WOEObject obj = Instantiate(mDictPrefabs[objectID], transform.position, Quaternion.identity) as WOEObject;
		MonoBehaviour[] scripts = obj.GetComponents<MonoBehaviour>();
        for (int i = 0; i < scripts.Length; i++)
        {
            scripts[i].enabled = false;
        }
		Transform objTransform = obj.transform;
		WOEUtility.SetLayer(objTransform, LayerMask.NameToLayer("Pop"));
		if (obj is WOEBuilding)
        {
			for (int i = 0; i < objTransform.GetChildCount(); i++)
            {
				Transform child = objTransform.GetChild(i);
				if (!child.name.Equals("BuildingRoot"))
                {
					child.gameObject.SetActive(false);
				}
                else
                {
					child.eulerAngles = Vector3.zero;
					ObjectAnim objectAnim = child.GetComponent<ObjectAnim>();
                    if (objectAnim != null)
                    {
						objectAnim.SetLevel(level);
						objectAnim.SetIdle();
					}
				}
			}
		}
		return objTransform;
	}

	/// <summary>
	/// Spawns FARMER_COUNT farmers through OnCreate(data), so each gets a fresh avatar uid and
	/// lands in mDictNpc, then announces each with MSG_RESERVED_Enter. GetFarmerTarget needs at
	/// least one visible building: Random.Range(0, 0) returns 0, and indexing an empty list throws.
	/// </summary>
	protected void CreateFarmer()
	{
		for (int i = 0; i < FARMER_COUNT; i++)
		{
			WOEObjectID objectID = WOEObjectID.AID_Farmer;
			WOEBuilding target = GetFarmerTarget();
			MapPos pos = target.GetBuildPosition(objectID);
			
			ObjectData data = new AvatarData(objectID, 1, pos, true);
			WOEObject farmer = OnCreate(data);
			MessageRouter.instance.SendMessage(WOEMessageID.MSG_RESERVED_Enter, farmer.uID, farmer.uID, 0);
		}
	}
	
	/// <summary>
	/// Registers a building placed from the UI. A uid of 0 takes the next counter value (counter 12
	/// gives uid 13); an existing uid raises the counter to at least that value (uid 20 with
	/// counter 12 sets it to 20). Clearing the flag ends the pending placement that
	/// OnCreate(objectID, pos) started.
	/// </summary>
	public void ConfirmCreateBuilding(WOEObject obj)
    {
		if (obj.uID == 0)
		{
			obj.uID = ++refUID_Building;
		}
		else
		{
			refUID_Building = refUID_Building < obj.uID ? obj.uID : refUID_Building;
		}
		WorseDictionary<int, WOEObject> dict = GetDictFromType(obj.objectID, true);
        dict.Add(obj.uID, obj);
		mCreateBuildingFromUI = false;
	}

	/// <summary>
	/// Only a building in the Moved state is sent "CancelMove" and has its old rectangle restored
	/// in the map graph; every selected object is then sent "UnSelect". The selection reference
	/// itself is not cleared.
	/// </summary>
	protected virtual void RevertBuilding()
    {
		if (mSelected == null) return;
        
        WOEBuilding bld = mSelected.GetComponent<WOEBuilding>();
		if (bld != null && bld.operateState == WOEBuilding.OperateState.Moved)
        {
			mSelected.SendMessage("CancelMove");
			MapManager.instance.UpdateGraph(bld, bld.OldBuildingRect, true);
		}
		mSelected.SendMessage("UnSelect");
	}
	
	/// <summary>
	/// Looks the dictionary up with friend = true, so for army ids it searches the friendly army
	/// dictionary; the entry is removed only if the uid is present, and the GameObject is destroyed
	/// either way.
	/// </summary>
	public void DestroyObject(WOEObject obj)
    {
		WorseDictionary<int, WOEObject> dict = GetDictFromType(obj.objectID, true);
        if (dict.ContainsKey(obj.uID)) dict.Remove(obj.uID);
        Destroy(obj.gameObject);
	}
	
	/// <summary>
	/// Battle buildings come first, then non-battle ones; entries are cast with "as", so any object
	/// that is not a WOEBuilding appears as null.
	/// </summary>
	public List<WOEBuilding> GetBuildingList()
	{
		List<WOEBuilding> bldList = new List<WOEBuilding>();
		bldList.AddRange(GetBattleBuildingList());
		bldList.AddRange(GetUnBattleBuildingList());
		return bldList;
	}

    /// <summary>
    /// Hut, resource, defense, wall and other buildings: the set that area attacks test by corner
    /// distance.
    /// </summary>
    public List<WOEBuilding> GetBattleBuildingList()
    {
        List<WOEBuilding> bldList = new List<WOEBuilding>();
        foreach (var pair in mDictHut)
        {
            bldList.Add(pair.Value as WOEBuilding);
        }
        foreach (var pair in mDictResource)
        {
            bldList.Add(pair.Value as WOEBuilding);
        }
        foreach (var pair in mDictDefense)
        {
            bldList.Add(pair.Value as WOEBuilding);
        }
        foreach (var pair in mDictWall)
        {
            bldList.Add(pair.Value as WOEBuilding);
        }
        foreach (var pair in mDictOther)
        {
            bldList.Add(pair.Value as WOEBuilding);
        }
        return bldList;
    }

    /// <summary>
    /// Natural objects, decorations, traps and rally points, in that order.
    /// </summary>
    public List<WOEBuilding> GetUnBattleBuildingList()
    {
        List<WOEBuilding> bldList = new List<WOEBuilding>();
        foreach (var pair in mDictNatural)
        {
            bldList.Add(pair.Value as WOEBuilding);
        }
        foreach (var pair in mDictDecoration)
        {
            bldList.Add(pair.Value as WOEBuilding);
        }
        foreach (var pair in mDictTrap)
        {
            bldList.Add(pair.Value as WOEBuilding);
        }
        foreach (var pair in mDictRallyPoint)
        {
            bldList.Add(pair.Value as WOEBuilding);
        }
        return bldList;
    }

	/// <summary>
	/// Gathers all five avatar dictionaries, including NPCs and both battle dictionaries; magic
	/// objects are not included.
	/// </summary>
	public List<WOEAvatar> GetAvatarList()
	{
		List<WOEAvatar> avatarList = new List<WOEAvatar>();
		foreach (var pair in mDictArmy)
		{
			avatarList.Add(pair.Value as WOEAvatar);
		}
		foreach (WOEObject avatar in mDictNpc.Values)
		{
			avatarList.Add(avatar as WOEAvatar);
		}
		foreach (WOEObject avatar in mDictEnemyArmy.Values)
		{
			avatarList.Add(avatar as WOEAvatar);
		}
		foreach (var pair in mDictBattleArmy)
        {
            avatarList.Add(pair.Value as WOEAvatar);
        }
        foreach (var pair in mDictBattleEnemyArmy)
        {
            avatarList.Add(pair.Value as WOEAvatar);
        }
        return avatarList;
	}

    /// <summary>
    /// Combines mDictArmy with mDictBattleArmy regardless of replay mode; RealArmyDict picks only
    /// one of them.
    /// </summary>
    public List<WOEAvatar> GetArmyList()
    {
        List<WOEAvatar> armyList = new List<WOEAvatar>();
        foreach (var pair in mDictArmy)
        {
            armyList.Add(pair.Value as WOEAvatar);
        }
        foreach (var pair in mDictBattleArmy)
        {
            armyList.Add(pair.Value as WOEAvatar);
        }
        return armyList;
    }

    public List<WOEAvatar> GetEnemyArmyList()
    {
        List<WOEAvatar> armyList = new List<WOEAvatar>();
        foreach (var pair in mDictEnemyArmy)
        {
            armyList.Add(pair.Value as WOEAvatar);
        }
        foreach (var pair in mDictBattleEnemyArmy)
        {
            armyList.Add(pair.Value as WOEAvatar);
        }
        return armyList;
    }

	/// <summary>
	/// Outside real replay, isNpc is forced to true, so NPCs are always searched; during real
	/// replay they are searched only if the caller asks. Uids above AVATAR_UID_MIN search the
	/// avatar dictionaries, others the building ones, in the order written; the first hit wins, and
	/// null is returned when nothing matches. Rally points (50000 and up) stay on the building
	/// side.
	/// </summary>
	public WOEObject GetObjectFromID(int uid, bool isNpc = false)
    {
        WOEObject obj = null;
		if(!IsRealReplay)
			isNpc = true;
		
		if (uid > AVATAR_UID_MIN)
        {
            if (mDictArmy.ContainsKey(uid))
            {
                obj = mDictArmy[uid];
			}
            else if (isNpc && mDictNpc.ContainsKey(uid))
            {
                obj = mDictNpc[uid];
            }
            else if (mDictEnemyArmy.ContainsKey(uid))
            {
                obj = mDictEnemyArmy[uid];
            }
            else if (mDictBattleArmy.ContainsKey(uid))
            {
                obj = mDictBattleArmy[uid];
            }
            else if (mDictBattleEnemyArmy.ContainsKey(uid))
            {
                obj = mDictBattleEnemyArmy[uid];
            }
            else if (mDictMagic.ContainsKey(uid))
            {
                obj = mDictMagic[uid];
            }
        }
        else
        {
            if (mDictHut.ContainsKey(uid))
            {
                obj = mDictHut[uid];
			}
            else if (mDictResource.ContainsKey(uid))
            {
                obj = mDictResource[uid];
            }
            else if (mDictDefense.ContainsKey(uid))
            {
                obj = mDictDefense[uid];
            }
            else if (mDictWall.ContainsKey(uid))
            {
                obj = mDictWall[uid];
            }
            else if (mDictOther.ContainsKey(uid))
            {
                obj = mDictOther[uid];
            }
            else if (mDictNatural.ContainsKey(uid))
            {
                obj = mDictNatural[uid];
            }
            else if (mDictDecoration.ContainsKey(uid))
            {
                obj = mDictDecoration[uid];
            }
            else if (mDictTrap.ContainsKey(uid))
            {
                obj = mDictTrap[uid];
            }
            else if (mDictRallyPoint.ContainsKey(uid))
            {
                obj = mDictRallyPoint[uid];
            }
        }
        return obj;
    }

	/// <summary>
	/// The dictionary can hold several object types, so entries are filtered by exact objectID;
	/// friend only changes the result for army ids.
	/// </summary>
	public List<WOEObject> GetObjectsFromType(WOEObjectID objectID, bool friend = true)
    {
		List<WOEObject> list = new List<WOEObject>();
		WorseDictionary<int, WOEObject> dict = GetDictFromType(objectID, friend);
		foreach (WOEObject obj in dict.Values)
        {
            if (obj.objectID == objectID)
            {
				list.Add(obj);
			}
		}
		return list;
	}

    /// <summary>
    /// Checks run top to bottom, so specific ids are tested before the numeric ranges; SmallCastle
    /// goes to mDictNpc together with farmers and workers. Ranges: 2–5 resource, 202 up to 202 +
    /// SoliderTypeCount − 1 or 601–634 army, 101–112 natural, 14–22 defense, 501–553 decoration,
    /// 701–798 trap, 801–898 magic, and anything unmatched goes to other. An id of 203 with friend
    /// false returns RealEnemyArmyDict.
    /// </summary>
    protected WorseDictionary<int, WOEObject> GetDictFromType(WOEObjectID objectID, bool friend = true)
    {
        if (objectID == WOEObjectID.AID_Farmer || objectID == WOEObjectID.AID_Worker || objectID == WOEObjectID.BID_SmallCastle)
            return mDictNpc;

        if (objectID == WOEObjectID.BID_Hut)
            return mDictHut;

        if (objectID == WOEObjectID.BID_Wall)
            return mDictWall;

        if ((int)objectID >= 2 && (int)objectID <= 5
           || objectID == WOEObjectID.BID_GemBox || objectID == WOEObjectID.BID_IronStorage)
            return mDictResource;

        // Army ids are split by side: friendly ones go to RealArmyDict and the rest to
        // RealEnemyArmyDict, so the chosen dictionary also depends on the replay mode.
        if (((int)objectID >= 202 && (int)objectID < 202 + PlayerData.SoliderTypeCount) ||
            ((int)objectID > 600 && (int)objectID < 635))
        {
            if (friend)
                return RealArmyDict;
            else
                return RealEnemyArmyDict;
        }

        if ((int)objectID > 100 && (int)objectID < 113)
            return mDictNatural;

		if ((int)objectID >= 14 && (int)objectID <= 22
		   || objectID == WOEObjectID.BID_HellTower || objectID == WOEObjectID.BID_GuardianEagle || objectID == WOEObjectID.BID_SlimeTower)
			return mDictDefense;
		
        if ((int)objectID > 500 && (int)objectID < 554
            || objectID == WOEObjectID.BID_Arch || objectID == WOEObjectID.BID_Vault)
            return mDictDecoration;

        if ((int)objectID > 700 && (int)objectID < 799)
            return mDictTrap;

        if (objectID == WOEObjectID.BID_RallyPoint)
            return mDictRallyPoint;

        if ((int)objectID > 800 && (int)objectID < 899)
            return mDictMagic;

        if(objectID == WOEObjectID.BID_Dungeon_Castle || objectID == WOEObjectID.BID_Dungeon_HeroRally)
            return mDictDecoration;

        return mDictOther;
    }

    /// <summary>
    /// Counts buildings per objectID. Ids whose enum name contains "_Time" are counted under the id
    /// 50 lower, so they share a bucket with that id.
    /// </summary>
    public Dictionary<WOEObjectID, int> GetBuildingOverview()
    {
        Dictionary<WOEObjectID, int> ret = new Dictionary<WOEObjectID, int>();

        List<WOEBuilding> bldList = GetBuildingList();
        foreach (var item in bldList)
        {
            WOEObjectID k = item.objectID;
            if (k.ToString().Contains("_Time"))
                k = (WOEObjectID)((int)k - 50);

            if (ret.ContainsKey(k))
                ret[k]++;
            else
                ret.Add(k, 1);
        }

        return ret;
    }

    /// <summary>
    /// Counts exact objectID matches in the friendly dictionary for that type; returns 0 when none
    /// exist.
    /// </summary>
    public int GetBuildingCount(WOEObjectID objectID)
    {
		int ret = 0;
		WorseDictionary<int, WOEObject> dict = GetDictFromType(objectID, true);
		foreach (WOEObject obj in dict.Values)
        {
            if (obj.objectID == objectID)
            {
				ret ++;
			}
		}
		return ret;
	}

    /// <summary>
    /// Same filter as GetBuildingCount, but returns the matching objects.
    /// </summary>
    public List<WOEObject> GetBuilding(WOEObjectID objectID)
    {
        List<WOEObject> buildList = new List<WOEObject>();
        WorseDictionary<int, WOEObject> dict = GetDictFromType(objectID, true);
        foreach (WOEObject obj in dict.Values)
        {
            if (obj.objectID == objectID)
            {
                buildList.Add(obj);
            }
        }
        return buildList;
    }

    /// <summary>
    /// Picks the nearest live Army in RealArmyDict inside the defense's ring: within range but not
    /// within forbidRange, and on a layer the defense can hit. Types in AvoidObjects are never
    /// chosen as the nearest target. If every army in the ring is avoided, the first in-ring army
    /// enumerated is returned instead.
    /// </summary>
    public WOEObject GetTarget(Defence defence)
    {
        WOEObject target = null;
        float dis = float.PositiveInfinity;
        WOEObject findDifferentLayerArmy = null;
        WorseDictionary<int, WOEObject> tempMArmyDict = RealArmyDict;
        foreach (WOEObject obj in tempMArmyDict.Values)
        {
            Army army = obj as Army;
            if (army == null || obj.State == WOEStateID.STATE_Destroy)
                continue;
            if ((defence.attackComponent.targets == Targets.TARGETS_Ground && army.armyType == ArmyType.AT_Air)
                || (defence.attackComponent.targets == Targets.TARGETS_Air && army.armyType == ArmyType.AT_Ground))
                continue;
            if (WOEUtility.InAttackRange(defence.transform.position, obj.transform.position, defence.attackComponent.range) 
                && !WOEUtility.InAttackRange(defence.transform.position, obj.transform.position, defence.attackComponent.forbidRange))
            {
                float curDis = WOEUtility.Distance(defence.transform.position, obj.transform.position);
                if (curDis < dis)
                {
                    // The first army that reaches this point is always closer than infinity, so
                    // this fallback is the first in-ring army in dictionary order, stored whether
                    // or not it is avoided.
                    if (null == findDifferentLayerArmy)
                        findDifferentLayerArmy = obj;

                    bool isIgnore = false;
                    if (defence.attackComponent.AvoidObjects != null && defence.attackComponent.AvoidObjects.Count > 0)
                    {
                        foreach (WOEObjectID id in defence.attackComponent.AvoidObjects)
                        {
                            if (id == army.objectID)
                            {
                                isIgnore = true;
                                break;
                            }
                        }
                    }
                    if (!isIgnore)
                    {
                        dis = curDis;
                        target = obj;
                    }
                }
            }
        }
        if (null == target)
        {
            target = findDifferentLayerArmy;
        }


        return target;
    }

    /// <summary>
    /// Collects every live, layer-compatible army in the defense's ring, sorts by distance to the
    /// defense, and returns at most findNum of them. With 5 candidates and findNum 3, the 3 nearest
    /// are returned; findNum of 0 or less gives an empty list.
    /// </summary>
    public List<WOEObject> GetTargets(Defence defence, int findNum)
    {
		List<WOEObject> targetList = new List<WOEObject>();
        WorseDictionary<int, WOEObject> tempMArmyDict = RealArmyDict;
		foreach (WOEObject obj in tempMArmyDict.Values)
		{
			Army army = obj as Army;
            if (army == null || obj.State == WOEStateID.STATE_Destroy)
                continue;
            if ((defence.attackComponent.targets == Targets.TARGETS_Ground && army.armyType == ArmyType.AT_Air)
               || (defence.attackComponent.targets == Targets.TARGETS_Air && army.armyType == ArmyType.AT_Ground))
                continue;
            if (WOEUtility.InAttackRange(defence.transform.position, obj.transform.position, defence.attackComponent.range)
               && !WOEUtility.InAttackRange(defence.transform.position, obj.transform.position, defence.attackComponent.forbidRange))
            {
				targetList.Add(obj);
			}
		}
		//进行排序
		compareDefPos = defence.transform.position;
		System.Comparison<WOEObject> sortMethod = new System.Comparison<WOEObject>(Compare);
		targetList.Sort(sortMethod);
		List<WOEObject> retList = new List<WOEObject>();
		for (int i = 0; i < findNum; i++)
        {
			if (targetList.Count > i)
				retList.Add(targetList[i]);
		}
		return retList;
	}
	
	/// <summary>
	/// CaseInsensitiveComparer treats non-string arguments through the default comparer, so the two
	/// boxed float distances are compared as numbers and the nearer object sorts first.
	/// </summary>
	private int Compare(WOEObject info1, WOEObject info2)
	{
		int ret;
		System.Collections.CaseInsensitiveComparer CaseInsensitive = new System.Collections.CaseInsensitiveComparer();
		float dis1 = WOEUtility.Distance(compareDefPos, info1.transform.position); 
		float dis2 = WOEUtility.Distance(compareDefPos, info2.transform.position); 
		ret = CaseInsensitive.Compare(dis1, dis2);
		return ret;
	}
	
	/// <summary>
	/// Returns the first live army enumerated within the castle's attackRange, not the nearest one;
	/// there is no air/ground filter.
	/// </summary>
	public WOEObject GetTarget(EmpireCastle castle)
    {
		WOEObject target = null;
		WorseDictionary<int, WOEObject> tempMArmyDict = RealArmyDict;
		foreach (WOEObject obj in tempMArmyDict.Values)
        {
            Army army = obj as Army;
            if (army == null || obj.State == WOEStateID.STATE_Destroy)
                continue;
            if (WOEUtility.InAttackRange(castle.transform.position, obj.transform.position, castle.attackRange))
            {
				target = obj;
				break;
			}
		}
		return target;
	}

    /// <summary>
    /// Returns null for a missing hero. Range is measured from the rally point, but the air/ground
    /// filter uses the hero's attack settings; the first match in dictionary order wins.
    /// </summary>
    public WOEObject GetTarget(RallyPoint rallyPoint, Hero hero)
    {
        WOEObject target = null;
        WorseDictionary<int, WOEObject> tempMArmyDict = RealArmyDict;
        if (null == hero)
        {
            return target;
        }
        foreach (WOEObject obj in tempMArmyDict.Values)
        {
            Army army = obj as Army;
            if (army == null || obj.State == WOEStateID.STATE_Destroy)
                continue;
            if ((hero.attackComponent.targets == Targets.TARGETS_Ground && army.armyType == ArmyType.AT_Air)
               || (hero.attackComponent.targets == Targets.TARGETS_Air && army.armyType == ArmyType.AT_Ground))
                continue;
            if (WOEUtility.InAttackRange(rallyPoint.transform.position, obj.transform.position, rallyPoint.attackRange))
            {
                target = obj;
                break;
            }
        }
        return target;
    }
    
    /// <summary>
    /// Like GetTarget(RallyPoint, Hero) but returns every match; hero is dereferenced without a
    /// null check.
    /// </summary>
    public List<WOEObject> GetTargets(RallyPoint rallyPoint, Hero hero)
    {
        List<WOEObject> list = new List<WOEObject>();
        WorseDictionary<int, WOEObject> tempMArmyDict = RealArmyDict;
        foreach (WOEObject obj in tempMArmyDict.Values)
        {
            Army army = obj as Army;
            if (army == null || obj.State == WOEStateID.STATE_Destroy)
                continue;
            if ((hero.attackComponent.targets == Targets.TARGETS_Ground && army.armyType == ArmyType.AT_Air)
               || (hero.attackComponent.targets == Targets.TARGETS_Air && army.armyType == ArmyType.AT_Ground))
                continue;
            if (WOEUtility.InAttackRange(rallyPoint.transform.position, obj.transform.position, rallyPoint.attackRange))
            {
                list.Add(obj);
            }
        }
        return list;
    }

	/// <summary>
	/// Sets mArmy first, since every sort in the helpers depends on it. A non-friend hero with a
	/// rally point takes targets from the active scene manager's rally-point query. A non-friend
	/// Flamen searches RealEnemyArmyDict, where GetDictFromType files non-friend armies, and other
	/// non-friend armies search RealArmyDict. Friend armies try their favourite category first and
	/// fall back when it yields nothing.
	/// </summary>
	public List<WOEObject> GetPotentialTargetList(Army army)
    {
		List<WOEObject> targetList = new List<WOEObject>();
		
        mArmy = army;
        if (!army.friend)
        {
            Hero hero = army as Hero;
            if (hero != null && null != hero.rp && !hero.friend)
            {
                targetList = WOECamera.instance.activeSceneManager.GetTargets(hero.rp, hero);
            }
            else
            {
                if (army.objectID == WOEObjectID.AID_Flamen)
                {
                    WorseDictionary<int, WOEObject> tempMArmyDict = RealEnemyArmyDict;
                    GetPotentialTargetHelper(tempMArmyDict, ref targetList, army);
                }
                else
                {
                    WorseDictionary<int, WOEObject> tempMArmyDict = RealArmyDict;
                    GetPotentialTargetHelper(tempMArmyDict, ref targetList, army);
                }
            }
        }
        else
        {
            switch (army.attackComponent.favoriteTarget)
            {
                case FavoriteTarget.FTT_Resource:
                    GetPotentialTargetHelper(mDictResource, ref targetList, army);
                    break;
                case FavoriteTarget.FTT_Defense:
                    GetPotentialTargetHelper(mDictDefense, ref targetList, army);
                    break;
                case FavoriteTarget.FTT_Wall:
                    GetPotentialTargetHelper(mDictWall, ref targetList, army);
                    break;
                default:
                    break;
            }
            // Each helper call adds to the same list, re-sorts it and trims it to
            // POTENTIAL_TARGET_MAX. If the enemy armies leave 3 entries and the huts add 4, all 7
            // are sorted and the best 3 kept, so the final list is the top 3 across every
            // dictionary searched.
            if (targetList.Count == 0)
            {
                if (army.objectID == WOEObjectID.AID_Flamen)
                {
                    WorseDictionary<int, WOEObject> tempMArmyDict = RealArmyDict;
                    GetPotentialTargetHelper(tempMArmyDict, ref targetList, army);
                }
                else
                {
                    WorseDictionary<int, WOEObject> tempMArmyDict = RealEnemyArmyDict;
                    GetPotentialTargetHelper(tempMArmyDict, ref targetList, army);
                    GetPotentialTargetHelper(mDictHut, ref targetList, army);
                    GetPotentialTargetHelper(mDictResource, ref targetList, army);
                    GetPotentialTargetHelper(mDictDefense, ref targetList, army);
                    GetPotentialTargetHelper(mDictOther, ref targetList, army);
                }
            }
        }
		
		return targetList;
	}

    /// <summary>
    /// Skips destroyed objects and armies on a layer the attacker can't hit. A Flamen also skips
    /// itself, air armies, and anything at full HP, so it only considers damaged targets. The list
    /// is passed by ref because GetRange produces a new list, which replaces the caller's.
    /// </summary>
    private void GetPotentialTargetHelper(WorseDictionary<int, WOEObject> dict, ref List<WOEObject> targetList, Army army)
    {
        foreach (WOEObject obj in dict.Values)
        {
            if (obj.State == WOEStateID.STATE_Destroy)
                continue;

            Army objArmy = obj as Army;
            if (objArmy != null && (army.attackComponent.targets == Targets.TARGETS_Ground && objArmy.armyType == ArmyType.AT_Air
                                   || army.attackComponent.targets == Targets.TARGETS_Air && objArmy.armyType == ArmyType.AT_Ground))
                continue;

            if (army.objectID == WOEObjectID.AID_Flamen && objArmy != null && (objArmy.uID == army.uID || objArmy.armyType == ArmyType.AT_Air))
                continue;

            if (army.objectID == WOEObjectID.AID_Flamen && obj.curHP == obj.totalHP)
                continue;

            targetList.Add(obj);
        }

        // When a Flamen finds no damaged target, it falls back to the nearest live, non-air object
        // in the dictionary other than itself, whatever its HP.
        if (army.objectID == WOEObjectID.AID_Flamen && targetList.Count == 0)
        {
            float dis = float.MaxValue;
            WOEObject curF = null;
            foreach (WOEObject obj in dict.Values)
            {
                if (obj == army || obj.State == WOEStateID.STATE_Destroy || (obj is Army && (obj as Army).armyType == ArmyType.AT_Air))
                    continue;
                float curDis = WOEUtility.Distance(obj.transform.position, army.transform.position);
                if (curDis < dis)
                {
                    dis = curDis;
                    curF = obj;
                }
            }
            if (null != curF)
            {
                targetList.Add(curF);
            }
        }

        if (targetList.Count == 0)
            return;

        targetList.Sort(new System.Comparison<WOEObject>(SortTargetCompare));

        int count = targetList.Count > POTENTIAL_TARGET_MAX ? POTENTIAL_TARGET_MAX : targetList.Count;
        targetList = targetList.GetRange(0, count);
    }

    /// <summary>
    /// Reads allWallNode, so CulAllWallNode must have run; otherwise the foreach meets null. Live
    /// wall nodes are ranked and trimmed to POTENTIAL_TARGET_MAX, and with none available the whole
    /// wall dictionary is searched instead.
    /// </summary>
    private void GetPotentialWallHelper(ref List<WOEObject> targetList, Army army)
    {
        foreach (Wall wall in allWallNode)
        {
            if (wall.State == WOEStateID.STATE_Destroy)
                continue;

            targetList.Add(wall);
        }

        if (targetList.Count != 0)
        {
            targetList.Sort(new System.Comparison<WOEObject>(SortTargetCompare));

            int count = targetList.Count > POTENTIAL_TARGET_MAX ? POTENTIAL_TARGET_MAX : targetList.Count;
            targetList = targetList.GetRange(0, count);
        }
        else
        {
            GetPotentialTargetHelper(mDictWall, ref targetList, army);
        }
    }

    /// <summary>
    /// Picks key wall cells from the map grid in two passes. The first keeps walls with two
    /// consecutive walls on one side along both grid axes, such as corners and junctions. The
    /// second handles straight runs: a wall is kept when at least lineNodeCondition consecutive
    /// walls not already picked lie on each side. On a straight horizontal wall of 9 cells, j = 4
    /// has 4 on each side and is picked. j = 5 then stops at j = 4 on its left and is not.
    /// </summary>
    public void CulAllWallNode()
    {
        allWallNode = new List<Wall>();
        WOEBuilding[,] arrMap = MapManager.instance.arrayMap;
        int lineCount = arrMap.GetLength(0);
        int rowCount = arrMap.GetLength(1);

        for (int i = 0; i < lineCount; i++)
            for (int j = 0; j < rowCount; j++)
            {
                WOEBuilding building = arrMap[i, j];
                if (checkIsValidWall(building))
                {
                    Wall wallNode = building as Wall;

                    // A wall counts for the first pass only if it extends two cells along the
                    // second index and also along the first index.
                    bool hasLine2Neigbhor = checkHasLineNeighbor(i, j, 2);
                    bool hasRow2Neighbor = checkHasRowNeighbor(i, j, 2);
                    if (hasRow2Neighbor && hasLine2Neigbhor)
                    {
                        allWallNode.Add(wallNode);
                    }
                }
            }
        for (int i = 0; i < lineCount; i++)
            for (int j = 0; j < rowCount; j++)
            {
                WOEBuilding building = arrMap[i, j];
                if (checkIsValidWall(building))
                {
                    Wall wallNode = building as Wall;

                    bool hasLine2Neigbhor = checkHasLineNeighbor(i, j, 2);
                    bool hasRow2Neighbor  = checkHasRowNeighbor(i, j, 2);

                    // This branch runs for cells whose two-cell neighbours lie only along the
                    // second index; the else branch takes cells with neighbours along the first
                    // index and repeats the run check vertically.
                    if (hasLine2Neigbhor && !hasRow2Neighbor)
                    {
                        int affectedLine = 0;
                        int acceptedDirectionCount = 0;
                        WOEBuilding tmpBld;
                        for (int tmpCol = j - 1; tmpCol >= 0; tmpCol--)
                        {
                            tmpBld = arrMap[i, tmpCol];
                            // A run stops at the first cell that is not a live wall or is already
                            // picked, so picked nodes split long walls into separate segments.
                            if (checkIsValidWall(tmpBld) && allWallNode.IndexOf(tmpBld as Wall) == -1)
                                affectedLine++;
                            else
                                break;
                        }
                        if (affectedLine >= lineNodeCondition)
                            acceptedDirectionCount++;

                        affectedLine = 0;
                        for (int tmpCol = j + 1; tmpCol < rowCount; tmpCol++)
                        {
                            tmpBld = arrMap[i, tmpCol];
                            if (checkIsValidWall(tmpBld) && allWallNode.IndexOf(tmpBld as Wall) == -1)
                                affectedLine++;
                            else
                                break;
                        }
                        if (affectedLine >= lineNodeCondition)
                            acceptedDirectionCount++;
                        if (acceptedDirectionCount >= 2)
                            allWallNode.Add(wallNode);
                    }//end high line direction
                    else if (hasRow2Neighbor)
                    {
                        int affectedRow = 0;
                        int acceptedDirectionCount = 0;
                        WOEBuilding tmpBld;
                        for (int tmpLine = i -1; tmpLine >=0; tmpLine--)
                        {
                            tmpBld = arrMap[tmpLine, j];
                            if (checkIsValidWall(tmpBld) && allWallNode.IndexOf(tmpBld as Wall) == -1)
                                affectedRow++;
                            else
                                break;
                        }
                        if (affectedRow >= lineNodeCondition)
                            acceptedDirectionCount++;

                        affectedRow = 0;
                        for (int tmpLine = i + 1 ; tmpLine < lineCount; tmpLine++)
                        {
                            tmpBld = arrMap[tmpLine, j];
                            if (checkIsValidWall(tmpBld) && allWallNode.IndexOf(tmpBld as Wall) == -1)
                                affectedRow++;
                            else
                                break;
                        }
                        if (affectedRow >= lineNodeCondition)
                            acceptedDirectionCount++;
                        if (acceptedDirectionCount >= 2)
                            allWallNode.Add(wallNode);
                    }//end hight rowdirection
                }
            }
    }
    /// <summary>
    /// Null until CulAllWallNode builds it.
    /// </summary>
    private List<Wall> allWallNode = null;
    /// <summary>
    /// Number of consecutive unpicked walls needed on each side for the second pass to accept a
    /// straight-run cell.
    /// </summary>
    private int lineNodeCondition = 4;
    /// <summary>
    /// True when the range cells just before rowId in row lineId are all live walls, or the range
    /// cells just after are. Cells outside the grid are not counted, so with range 2 and rowId 1
    /// only index 0 is on the left and that side fails.
    /// </summary>
    private bool checkHasLineNeighbor(int lineId, int rowId, int range = 2)
    {
        int valideNodeCount = 0;
        bool ret = false;
        WOEBuilding[,] arrMap = MapManager.instance.arrayMap;
        int rowCount = arrMap.GetLength(1);
        WOEBuilding building;
        for (int tmpRow = range; tmpRow > 0; tmpRow--)
        {
            if (rowId - tmpRow >= 0)
            {
                building = arrMap[lineId, rowId - tmpRow];
                if (checkIsValidWall(building))
                    valideNodeCount++;
            }
        }
        if (valideNodeCount >= range)
            ret = true;
        valideNodeCount = 0;
        for (int tmpRow = range; tmpRow > 0; tmpRow--)
        {
            if (rowId + tmpRow < rowCount)
            {
                building = arrMap[lineId, rowId + tmpRow];
                if (checkIsValidWall(building))
                    valideNodeCount++;
            }
        }
        if (valideNodeCount >= range)
            ret = true;
        valideNodeCount = 0;
        return ret;
    }
    /// <summary>
    /// Same test as checkHasLineNeighbor, but stepping along the first index with rowId fixed.
    /// </summary>
    private bool checkHasRowNeighbor(int lineId, int rowId, int range = 2)
    {
        int valideNodeCount = 0;
        bool ret = false;
        WOEBuilding[,] arrMap = MapManager.instance.arrayMap;
        int lineCount = arrMap.GetLength(0);
        WOEBuilding building;
        for (int tmpLine = range; tmpLine > 0; tmpLine--)
        {
            if (lineId - tmpLine >= 0)
            {
                building = arrMap[lineId - tmpLine, rowId];
                if (checkIsValidWall(building))
                    valideNodeCount++;
            }
        }
        if (valideNodeCount >= range)
            ret = true;
        valideNodeCount = 0;
        for (int tmpLine = range; tmpLine > 0; tmpLine--)
        {
            if (lineId + tmpLine < lineCount)
            {
                building = arrMap[lineId + tmpLine, rowId];
                if (checkIsValidWall(building))
                    valideNodeCount++;
            }
        }
        if (valideNodeCount >= range)
            ret = true;
        valideNodeCount = 0;
        return ret;
    }

    /// <summary>
    /// The Unity bool conversion is false for a null or destroyed Unity object, so only existing,
    /// non-destroyed walls pass.
    /// </summary>
    private bool checkIsValidWall(WOEBuilding building)
    {
        if (building && building.objectID == WOEObjectID.BID_Wall && building.State != WOEStateID.STATE_Destroy)
            return true;
        return false;
    }

    /// <summary>
    /// Re-targets every live Flamen on the same side as army. A Flamen that is seeking, has no
    /// target, or already targets this army gets a Seek state message. Otherwise it switches to
    /// this army with TraceSeek only if the army is closer than its current target. Another Flamen
    /// is accepted only if it is not the same unit and not an air unit.
    /// </summary>
    public void TellFlamenReseek(Army army)
    {
        WorseDictionary<int, WOEObject> tempMArmyDict = null;
        if (army.friend)
        {
            tempMArmyDict = RealArmyDict;
        }
        else
        {
            tempMArmyDict = RealEnemyArmyDict;
        }

        foreach (WOEObject obj in tempMArmyDict.Values)
        {
            if (obj.objectID != WOEObjectID.AID_Flamen || obj.State == WOEStateID.STATE_Destroy)
            {
                continue;
            }
            else
            {
                if (obj.State == WOEStateID.STATE_Seek || null == obj.target || obj.target.uID == army.uID)
                {
                    MessageRouter.instance.SendSetStateMessage(WOEStateID.STATE_Seek, obj.uID, obj.uID);
                }
                else
                {
                    float curDis = WOEUtility.Distance(obj.transform.position, obj.target.transform.position);
                    float newDis = WOEUtility.Distance(obj.transform.position, army.transform.position);
                    if (newDis < curDis)
                    {
                        if (army.objectID != WOEObjectID.AID_Flamen)
                        {
                            (obj as WOEAvatar).TraceSeek(army);
                        }
                        else
                        {
                            if (army.uID != obj.uID && army.armyType != ArmyType.AT_Air)
                            {
                                (obj as WOEAvatar).TraceSeek(army);
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Reacts to an event at pos for every live non-Flamen army in RealArmyDict within
    /// NOTICE_RANGE. An army targeting a live wall attacks if pos is within its own attack range.
    /// Otherwise it counts calls and is sent back to Seek on the 60th, resetting its counter.
    /// Armies with any other target are sent to Seek immediately.
    /// </summary>
    public void TellArmyToAttackEnemy(Vector3 pos)
    {
        WorseDictionary<int, WOEObject> tempMArmyDict = RealArmyDict;
        foreach (WOEObject obj in tempMArmyDict.Values)
        {
            if (obj.objectID == WOEObjectID.AID_Flamen || obj.State == WOEStateID.STATE_Destroy)
            {
                continue;
            }
            else
            {
                if (WOEUtility.InAttackRange(pos, obj.transform.position, NOTICE_RANGE))
                {
                    if (obj.target is Wall && obj.target.State != WOEStateID.STATE_Destroy)
                    {
                        if (WOEUtility.InAttackRange(pos, obj.transform.position, obj.attackComponent.range))
                        {
                            MessageRouter.instance.SendSetStateMessage(WOEStateID.STATE_Attack, obj.uID, obj.uID);
                        }
                        else
                        {
                            obj.reseekRangeCount++;
                            if (obj.reseekRangeCount >= 60)
                            {
                                obj.reseekRangeCount = 0;
                                MessageRouter.instance.SendSetStateMessage(WOEStateID.STATE_Seek, obj.uID, obj.uID);
                            }
                        }
                    }
                    else
                    {
                        MessageRouter.instance.SendSetStateMessage(WOEStateID.STATE_Seek, obj.uID, obj.uID);
                    }
                }
            }
        }
    }

	/// <summary>
	/// Picks uniformly among non-hidden huts, resource, defense, other, natural and decoration
	/// buildings; walls, traps and rally points are never chosen.
	/// </summary>
	public WOEBuilding GetFarmerTarget()
    {
		List<WOEBuilding> list = new List<WOEBuilding>();
		foreach (WOEObject bld in mDictHut.Values)
        {
			if (!(bld as WOEBuilding).IsHide) list.Add(bld as WOEBuilding);
		}
		foreach (WOEObject bld in mDictResource.Values)
        {
			if (!(bld as WOEBuilding).IsHide) list.Add(bld as WOEBuilding);
		}
		foreach (WOEObject bld in mDictDefense.Values)
        {
			if (!(bld as WOEBuilding).IsHide) list.Add(bld as WOEBuilding);
		}
		foreach (WOEObject bld in mDictOther.Values)
        {
			if (!(bld as WOEBuilding).IsHide) list.Add(bld as WOEBuilding);
		}
		foreach (var pair in mDictNatural)
        {
			if (!(pair.Value as WOEBuilding).IsHide) list.Add(pair.Value as WOEBuilding);
		}
		foreach (var pair in mDictDecoration)
        {
			if (!(pair.Value as WOEBuilding).IsHide) list.Add(pair.Value as WOEBuilding);
		}
		int index = Random.Range(0, list.Count);
		return list[index];
	}

	/// <summary>
	/// Orders targets by distance from mArmy and never returns 0, so ties return 1. For a Flamen,
	/// armies come before non-armies, non-Flamen armies before Flamen, and the Flamen itself after
	/// other Flamen. A friendly attacker subtracts 25 from a non-friend army's distance, so such an
	/// army 28 away (counted as 3) ranks ahead of a building 5 away.
	/// </summary>
	private int SortTargetCompare(WOEObject target1, WOEObject target2)
    {
		float armyToTarget1 = 9999999.0f;
		float armyToTarget2 = 9999999.0f;
        armyToTarget1 = WOEUtility.Distance(target1.transform.position, mArmy.transform.position);
        armyToTarget2 = WOEUtility.Distance(target2.transform.position, mArmy.transform.position);
        if (mArmy.objectID == WOEObjectID.AID_Flamen)
        {
            Army army1 = target1 as Army;
            Army army2 = target2 as Army;

            if (army2 == null && army1 != null)   return -1;
            if (army1 == null && army2 != null)   return 1;

            if (army1 != null && army2 != null)
            {
                if (army1.objectID != WOEObjectID.AID_Flamen && army2.objectID == WOEObjectID.AID_Flamen) return -1;
                if (army2.objectID != WOEObjectID.AID_Flamen && army1.objectID == WOEObjectID.AID_Flamen) return 1;
                if (army1.objectID == WOEObjectID.AID_Flamen && army2.objectID == WOEObjectID.AID_Flamen)
                {
                    if (mArmy.uID == army2.uID)  return -1;
                    if (mArmy.uID == army1.uID) return 1;
                }
            }
        }
        else if (mArmy.friend)
        {
            Army army1 = target1 as Army;
            Army army2 = target2 as Army;
            if (null != army1 && !army1.friend)
				armyToTarget1 -= 25;
			
			if (null != army2 && !army2.friend)
				armyToTarget2 -= 25;
		}
        if (armyToTarget1 < armyToTarget2) return -1;
        return 1;
    }
	
	/// <summary>
	/// Collects what an area effect at pos hits, choosing dictionaries by the owner's kind and
	/// side. Armies hit by armies are filtered by the owner's air/ground targets, and a Flamen
	/// excludes itself and air Flamen. A friendly non-Flamen army also hits battle buildings with
	/// any corner in range. Destroyed state is not checked here.
	/// </summary>
	public List<WOEObject> GetAreaAttackTargetList(WOEObject owner, Vector3 pos, float range)
    {
		List<WOEObject> waitForBurstList = new List<WOEObject>();
        Army army = owner as Army;
		if (army != null)
		{
            Dictionary<int, WOEObject> dict = new Dictionary<int, WOEObject>();
            if (!army.friend)
            {
                if (army.objectID == WOEObjectID.AID_Flamen)
                {
                    WorseDictionary<int, WOEObject> tempMArmyDict = RealEnemyArmyDict;
                    foreach (WOEObject obj in tempMArmyDict.Values)
                    {
                        Army targetArmy = obj as Army;
                        if ((owner.attackComponent.targets == Targets.TARGETS_Ground && targetArmy.armyType == ArmyType.AT_Air)
                            || (owner.attackComponent.targets == Targets.TARGETS_Air && targetArmy.armyType == ArmyType.AT_Ground))
                            continue;
                        if (WOEUtility.InAttackRange(pos, obj.transform.position, range))
                        {
                            if (targetArmy.objectID != WOEObjectID.AID_Flamen)
                            {
                                waitForBurstList.Add(obj);
                            }
                            else
                            {
                                if (targetArmy.uID != owner.uID && targetArmy.armyType != ArmyType.AT_Air)
                                {
                                    waitForBurstList.Add(obj);
                                }
                            }
                        }
                    }
                }
                else
                {
                    WorseDictionary<int, WOEObject> tempMArmyDict = RealArmyDict;
                    foreach (WOEObject obj in tempMArmyDict.Values)
                    {
                        Army targetArmy = obj as Army;
                        if ((owner.attackComponent.targets == Targets.TARGETS_Ground && targetArmy.armyType == ArmyType.AT_Air)
                            || (owner.attackComponent.targets == Targets.TARGETS_Air && targetArmy.armyType == ArmyType.AT_Ground))
                            continue;
                        if (WOEUtility.InAttackRange(pos, obj.transform.position, range))
                        {
                            waitForBurstList.Add(obj);
                        }
                    }
                }
            }
            else
            {
				if(army.objectID == WOEObjectID.AID_Flamen){
					WorseDictionary<int, WOEObject> tempMArmyDict = RealArmyDict;
					foreach (WOEObject obj in tempMArmyDict.Values){
						Army targetArmy = obj as Army;
						if ((owner.attackComponent.targets == Targets.TARGETS_Ground && targetArmy.armyType == ArmyType.AT_Air)
							|| (owner.attackComponent.targets == Targets.TARGETS_Air && targetArmy.armyType == ArmyType.AT_Ground))
							continue;
						if (WOEUtility.InAttackRange(pos, obj.transform.position, range)){
							if (targetArmy.objectID != WOEObjectID.AID_Flamen)
                            {
                                waitForBurstList.Add(obj);
                            }
                            else
                            {
                                if (targetArmy.uID != owner.uID && targetArmy.armyType != ArmyType.AT_Air)
                                {
                                    waitForBurstList.Add(obj);
                                }
                            }
                        }
					}
				}else{
					WorseDictionary<int, WOEObject> tempMArmyDict = RealEnemyArmyDict;
					foreach (WOEObject obj in tempMArmyDict.Values)
					{
						Army targetArmy = obj as Army;
						if ((owner.attackComponent.targets == Targets.TARGETS_Ground && targetArmy.armyType == ArmyType.AT_Air)
							|| (owner.attackComponent.targets == Targets.TARGETS_Air && targetArmy.armyType == ArmyType.AT_Ground))
							continue;
						if (WOEUtility.InAttackRange(pos, obj.transform.position, range))
						{
							waitForBurstList.Add(obj);
						}
					}
					foreach(WOEObject obj in GetBattleBuildingList()){
						WOEBuilding targetBuilding = obj as WOEBuilding;
						if(targetBuilding == null) continue;
                        // The break adds a building once even if several of its corners are in
                        // range.
                        foreach (Vector3 corner in targetBuilding.corners)
                        {
                            if (WOEUtility.InAttackRange(pos, corner, range))
                            {
                                waitForBurstList.Add(obj);
                                break;
                            }
                        }
                    }
				}
            }
        }
        else if((int)owner.objectID > 800 && (int)owner.objectID < 899){

			WorseDictionary<int, WOEObject> tempMArmyDict = RealEnemyArmyDict;
			if(owner.objectID == WOEObjectID.TMID_MagicLighting || owner.objectID == WOEObjectID.TMID_MagicFroze){
				foreach (WOEObject obj in tempMArmyDict.Values){
					if (WOEUtility.InAttackRange(pos, obj.transform.position, range)){
						waitForBurstList.Add(obj);
					}
				}
				foreach(WOEObject obj in GetBattleBuildingList()){
					WOEBuilding targetBuilding = obj as WOEBuilding;
					if(targetBuilding == null) continue;
                    foreach (Vector3 corner in targetBuilding.corners)
                    {
                        if (WOEUtility.InAttackRange(pos, corner, range))
                        {
                            waitForBurstList.Add(obj);
                            break;
                        }
                    }
                }
			}
			else if(owner.objectID == WOEObjectID.TMID_MagicEarthquake){
				foreach(WOEObject obj in GetBattleBuildingList()){
					WOEBuilding targetBuilding = obj as WOEBuilding;
					if(targetBuilding == null) continue;
                    foreach (Vector3 corner in targetBuilding.corners)
                    {
                        if (WOEUtility.InAttackRange(pos, corner, range))
                        {
                            waitForBurstList.Add(obj);
                            break;
                        }
                    }
                }
			}else{
				WorseDictionary<int, WOEObject> tempMArmyDict1 = RealArmyDict;
				foreach (WOEObject obj in tempMArmyDict1.Values){
					Army targetArmy = obj as Army;
					if (WOEUtility.InAttackRange(pos, obj.transform.position, range)){
						waitForBurstList.Add(obj);
					}
				}
			}

		}else{
			WorseDictionary<int, WOEObject> tempMArmyDict = RealArmyDict;
			foreach (WOEObject obj in tempMArmyDict.Values)
			{
				Army targetArmy = obj as Army;
                if ((owner.attackComponent.targets == Targets.TARGETS_Ground && targetArmy.armyType == ArmyType.AT_Air)
                   || (owner.attackComponent.targets == Targets.TARGETS_Air && targetArmy.armyType == ArmyType.AT_Ground))
                    continue;
                if (WOEUtility.InAttackRange(pos, obj.transform.position, range))
                {
                    waitForBurstList.Add(obj);
                }
            }
        }
		return waitForBurstList;
	}

	/// <summary>
	/// Zeroes the stored amount in every storage of the resource's type before a redistribution;
	/// gold and food also zero the town center's own store. Any resource other than gold or iron is
	/// treated as food (barns).
	/// </summary>
	public void InitResourceStorages(Resource resource)
    {
		WOEObjectID objectID = WOEObjectID.ID_None;
		if (resource == Resource.RESOURCE_Gold)
        {
			objectID = WOEObjectID.BID_GoldStorage;
			townCenter.curStoredGold = 0;
		}
        else if (resource == Resource.RESOURCE_Iron)
        {
			objectID = WOEObjectID.BID_IronStorage;
		}
        else
        {
			objectID = WOEObjectID.BID_Barn;
			townCenter.curStoredFood = 0;
		}
		foreach (WOEObject wrg in mDictResource.Values)
        {
			if (wrg.objectID != objectID) continue;
            (wrg as ResourceGarage).curStorageCapacity = 0;
		}
	}

	/// <summary>
	/// Spreads resourceCount over every storage of the matching type plus, for gold and food, the
	/// town center. Every store is zeroed first, so the result replaces old values instead of
	/// adding to them. For gold with isAssignVault, the first vault's current amount is subtracted
	/// first, floored at 0. Resource types without a storage mapping are logged and ignored.
	/// </summary>
	public void AssignResourceToStorages(Resource resource, int resourceCount, bool isAssignVault=true)
    {
		//输入：给定的资源种类（resource）和数量（resourceCount），
		//输出：各游戏对象上资源计数的更新，对王城也适用条件
		WOEObjectID objectID = WOEObjectID.ID_None;
        List<ResourceGaragePacker> sortByCapacityMaxPackerList = new List<ResourceGaragePacker>();
        if (resource == Resource.RESOURCE_Gold) objectID = WOEObjectID.BID_GoldStorage;
        else if (resource == Resource.RESOURCE_Food) objectID = WOEObjectID.BID_Barn;
        else if (resource == Resource.RESOURCE_Iron) objectID = WOEObjectID.BID_IronStorage;
        else if (resource == Resource.RESOURCE_Diamond) objectID = WOEObjectID.BID_GemBox;
        else
        {
            Debug.LogError("Err: no defination for resource "+resource + " in AssignResourceToStorages");
            return;
        }
        //1 对存储设备 找到资源类型一致的存储设备
        ResourceGaragePacker packer = null;
        foreach (WOEObject obj in mDictResource.Values)
        {
			if (obj.objectID != objectID) continue;
            packer = new ResourceGaragePacker();
            packer.building = obj;
            ResourceGarage rg = obj as ResourceGarage;
            packer.capacityMax = rg.totalStorageCapacity;
            packer.resource = rg.storageResource;
            // Zeroed here so the distribution below sets totals instead of adding to old ones.
            rg.curStorageCapacity = 0;
            sortByCapacityMaxPackerList.Add(packer);
        }
		if(isAssignVault && resource==Resource.RESOURCE_Gold){
			List<WOEObject> vaultList = GetBuilding(WOEObjectID.BID_Vault);
			if(vaultList !=null && vaultList.Count > 0){
				Vault valut = vaultList[0] as Vault;
				resourceCount = System.Math.Max(0, resourceCount - valut.curStorageCapacity);
			}
		}
		//2 其他
        if(resource == Resource.RESOURCE_Gold || resource == Resource.RESOURCE_Food)//王城
        {
            packer = new ResourceGaragePacker();
            packer.building = townCenter;
            packer.resource = resource;
			int max = 0;
			if(resource == Resource.RESOURCE_Gold){
				max = townCenter.maxStoredGold;
				townCenter.curStoredGold = 0;
			}else if(resource == Resource.RESOURCE_Food){
				max = townCenter.maxStoredFood;
				townCenter.curStoredFood = 0;
			}
            packer.capacityMax = max;
            sortByCapacityMaxPackerList.Add(packer);
        }
		
        //排序之后 查找最小的
        sortByCapacityMaxPackerList.Sort(new System.Comparison<ResourceGaragePacker>(SortWithCapacityMax));
        //3、算出平均值，不够则加一
        while(resourceCount != 0 && sortByCapacityMaxPackerList.Count != 0)//还有剩余资源; 存储设备都还没装满
        {
            // Integer split: 100 over 3 stores gives 33 each with 1 left over, and that 1 becomes
            // an extra unit for the first store in the list.
            int averageResourceCount = resourceCount / sortByCapacityMaxPackerList.Count;
            int leftOverCount = resourceCount % sortByCapacityMaxPackerList.Count;
            ResourceGaragePacker rGP = sortByCapacityMaxPackerList[0];
            // The list is sorted by ascending capacity, so if the smallest store can take an equal
            // share, every store can. Example with 100 gold over capacities 10, 50, 80: 34 does
            // not fit in 10, so that store is filled and removed. 90 over 50 and 80 then gives 45
            // each, ending at 10, 45, 45.
            if(averageResourceCount + (leftOverCount > 0 ? 1 : 0) <= rGP.capacityMax)
            {
                foreach (ResourceGaragePacker rgp in sortByCapacityMaxPackerList)
                {
                    int assignCount = averageResourceCount;
                    if (leftOverCount != 0)
                    {
                        assignCount++;
                        leftOverCount--;
                    }
                    AssignResourceHelper(rgp, assignCount);
                    resourceCount -= assignCount;
                }
            }else{
                // Filling the smallest store and removing it shrinks the list. If every store
                // fills up, the list empties, the loop ends, and the excess is not stored
                // anywhere.
                AssignResourceHelper(rGP, rGP.capacityMax);
                resourceCount -= rGP.capacityMax;
                sortByCapacityMaxPackerList.RemoveAt(0);
            }
        }
	}

    /// <summary>
    /// The town center keeps gold and food in separate fields, so the packer's resource picks the
    /// field; any other building is treated as a ResourceGarage.
    /// </summary>
    private void AssignResourceHelper(ResourceGaragePacker packer, int count)
    {
        if (packer.building.objectID == WOEObjectID.BID_TownCenter)
        {
            if (packer.resource == Resource.RESOURCE_Gold)
            {
                (packer.building as TownCenter).curStoredGold += count;
            }
            else if (packer.resource == Resource.RESOURCE_Food)
            {
                (packer.building as TownCenter).curStoredFood += count;
            }
        }
        else
        {
            (packer.building as ResourceGarage).curStorageCapacity += count;
        }
    }

    /// <summary>
    /// Ascending by capacity and never returns 0, so equal capacities compare as greater.
    /// </summary>
    private int SortWithCapacityMax(ResourceGaragePacker rgp1, ResourceGaragePacker rgp2)
    {
        if (rgp1.capacityMax < rgp2.capacityMax)
            return -1;
        return 1;
    }

    /// <summary>
    /// Destroys every registered object in all fifteen dictionaries and empties them, then clears
    /// the path-finding, map and message-router singletons.
    /// </summary>
    protected void Clear()
    {
		ClearHelper(mDictHut);
		ClearHelper(mDictResource);
		ClearHelper(mDictDefense);
		ClearHelper(mDictWall);
		ClearHelper(mDictOther);
		ClearHelper(mDictArmy);
		ClearHelper(mDictEnemyArmy);
		ClearHelper(mDictNpc);

		ClearHelper(mDictNatural);
		ClearHelper(mDictDecoration);
		ClearHelper(mDictTrap);
		ClearHelper(mDictRallyPoint);
        ClearHelper(mDictBattleArmy);
        ClearHelper(mDictBattleEnemyArmy);
        ClearHelper(mDictMagic);
		
		AStarPath.instance.Clear();
		MapManager.instance.Clear();
		MessageRouter.instance.Clear();
	}

	/// <summary>
	/// Non-NPC avatars release their materials before destruction. The dictionary is cleared only
	/// after the loop, because removing entries while enumerating would break the foreach.
	/// </summary>
	protected void ClearHelper(WorseDictionary<int, WOEObject> dict)
    {
		WOEAvatar avatar = null;

		foreach(KeyValuePair<int,WOEObject> pair in dict)
        {
			if (pair.Value != null)
            {
				avatar = pair.Value as WOEAvatar;
                if (null != avatar && !(avatar is NPC))
                {
                    avatar.ClearMaterials();
                }

                Destroy(pair.Value.gameObject);
			}
		}
		dict.Clear();
	}
	
	/// <summary>
	/// Stores the building-grid cell under the press position.
	/// </summary>
	public void UpdateButtonDownPos(Vector3 pos)
    {
        mOrginalSelectPos = WOEUtility.WorldPosToMapPos(pos, ObjectType.OT_Building);
	}

	/// <summary>
	/// Empty hooks; subclasses override the input handling they need.
	/// </summary>
	public virtual void OnContinuePress(GameObject obj, Vector3 hitPos)
    {
    }

	public virtual void OnRelease()
    {
	}

	/// <summary>
	/// Returns false by default, meaning no drag was handled.
	/// </summary>
	public virtual bool OnDrag(GameObject obj, Vector3 hitPos)
    {
		return false;
	}

	/// <summary>
	/// Restarts building uids at 0 so a newly loaded scene numbers from its own saved ids, resets
	/// the camera and the random source, and hides the VIP ship if one is assigned.
	/// </summary>
	public virtual void Enter()
    {
		refUID_Building = 0;
        WOECamera.instance.Reset(1f);

		RandomManager.instance.Reset();
		if (null != vipShip)
        {
			vipShip.SetActive(false);
		}
	}

	/// <summary>
	/// Clears everything first, then restarts avatar uids at AVATAR_UID_MIN for the next scene.
	/// </summary>
	public virtual void Exit()
    {
		Clear();
		refUID_Avatar = AVATAR_UID_MIN;
	}

	public virtual void FindOpponent(){}
	
	protected virtual void EventGemExchangeRes(Resource resource, CryptoIntVar gemNum, CryptoIntVar resourceNum){}

	/// <summary>
	/// Subclasses decide how presses and state machines work; OnCreate calls AttachStateMachine for
	/// every object it creates.
	/// </summary>
	public abstract void OnPress(GameObject obj, Vector3 hitPos);
	protected abstract void AttachStateMachine(WOEObject obj);
	
	/// <summary>
	/// Empty hook for reinforcements; subclasses that support them override it.
	/// </summary>
	public virtual void OnSupportCall(WOEObjectID armyId, int level, int count, Vector3 originPos, bool friend){}

    /// <summary>
    /// Battle dictionary during a real replay, otherwise the normal army dictionary; all
    /// friendly-side army queries go through here.
    /// </summary>
    private WorseDictionary<int, WOEObject> RealArmyDict
    {
        get
        {
            WorseDictionary<int, WOEObject> tempMArmyDict = null;
            if (IsRealReplay)
            {
                tempMArmyDict = mDictBattleArmy;
            }
            else
            {
                tempMArmyDict = mDictArmy;
            }
            return tempMArmyDict;
        }
    }
    /// <summary>
    /// Enemy counterpart of RealArmyDict, switching on the same IsRealReplay test.
    /// </summary>
    protected WorseDictionary<int, WOEObject> RealEnemyArmyDict
    {
        get
        {
            WorseDictionary<int, WOEObject> tempMArmyDict = null;
            if (IsRealReplay)
            {
                tempMArmyDict = mDictBattleEnemyArmy;
            }
            else
            {
                tempMArmyDict = mDictEnemyArmy;
            }
            return tempMArmyDict;
        }
    }

    /// <summary>
    /// Only in BattleSceneManager: records a replay event for each enemy avatar, carrying its
    /// objectID as receiver and its uid as the new uid. In real replay, OnCreate keys enemy avatars
    /// without a uid by objectID.
    /// </summary>
    protected void RecordHeroUids()
    {
        if (this is BattleSceneManager)
        {
            foreach (WOEObject obj in mDictEnemyArmy.Values)
            {
                RenameHeroEvent evt = new RenameHeroEvent();
                evt.msgType = 2;
                evt.recvier = (int)obj.objectID;
                evt.newUid = obj.uID;
                ReplayManager.instance.SetRecordEvent(evt);
            }
        }
    }

    /// <summary>
    /// True only for a ReplaySceneManager outside tutorial mode; every other manager, and tutorial
    /// replays, use the normal dictionaries.
    /// </summary>
    protected bool IsRealReplay
    {
        get
        {
            bool live = false;
            if (this is ReplaySceneManager && !TutRoot.sTutorialMode)
            {
                live = true;
            }
            return live;
        }
    }

    public WorseDictionary<int, WOEObject> Walls
    {
        get
        {
            return mDictWall;
        }
    }

    /// <summary>
    /// Core creation path: returns null before touching any counter when there is no prefab,
    /// otherwise instantiates under root, assigns a uid and files the object. Init uses the
    /// player's data in a virtual scene or when the active manager is BuildSceneManager, and the
    /// opponent's data otherwise. The state machine is attached after Init, and in
    /// HighLimitSceneManger a new army also makes nearby Flamen re-evaluate.
    /// </summary>
    public WOEObject OnCreate(ObjectData data, WOEObject prefab)
    {
        WOEObjectID objectID = (WOEObjectID)data.objectID;

        if (prefab == null) return null;
        WOEObject obj = Instantiate(prefab, transform.position, Quaternion.identity) as WOEObject;
        obj.transform.parent = root.transform;

        WorseDictionary<int, WOEObject> dict = null;
        if (data is AvatarData)
        {
            // Outside real replay every avatar gets a new uid. During real replay only farmers,
            // workers and small castles do; other avatars keep the uid in data. The new uid is
            // written back into data.uniqueID.
            if (!IsRealReplay || objectID == WOEObjectID.AID_Farmer || objectID == WOEObjectID.AID_Worker || objectID == WOEObjectID.BID_SmallCastle)
            {
                data.uniqueID = ++refUID_Avatar;
            }
            dict = GetDictFromType(objectID, (data as AvatarData).friend);
        }
        else
        {
            // A saved uid raises the counter instead of being replaced. A loaded rally point 50012
            // counts as 12, so the counter becomes at least 12.
            if (data.uniqueID == 0)
            {
                data.uniqueID = objectID == WOEObjectID.BID_RallyPoint ? RALLY_POINT_UID_MIN + (++refUID_Building) : ++refUID_Building; // for rally point!! refUID_Building < 50000
            }
            else
            {
                int loadedUid = (objectID == WOEObjectID.BID_RallyPoint && data.uniqueID > RALLY_POINT_UID_MIN) ? data.uniqueID - RALLY_POINT_UID_MIN : data.uniqueID;
                refUID_Building = refUID_Building < loadedUid ? loadedUid : refUID_Building;
            }
            dict = GetDictFromType(objectID, true);
        }
        if (dict != null)
        {
            AvatarData avatarData = null;
            if (IsRealReplay)
            {
                avatarData = data as AvatarData;
                if (avatarData != null && avatarData.uniqueID == 0 && !avatarData.friend)
                {
                    // Enemy avatars without a uid in real replay are keyed by objectID, so two of
                    // the same type would share one key.
                    dict.Add(data.objectID, obj);
                }
                else
                {
                    dict.Add(data.uniqueID, obj);
                }
            }
            else
            {
                dict.Add(data.uniqueID, obj);
            }
            
        }
        

        if (DalsaVan.VirtualSceneSimulator.Instance.IsInVirtualScene || WOECamera.instance.activeSceneManager is BuildSceneManager)
        {
            obj.Init(data, PlayerManager.instance.Player);
        }
        else
        {
            obj.Init(data, PlayerManager.instance.Opponent);
        }

        AttachStateMachine(obj);

        if (obj is Army && WOECamera.instance.activeSceneManager is HighLimitSceneManger)
        {
            TellFlamenReseek(obj as Army);
        }
        return obj;
    }

    /// <summary>
    /// Returns armies of exactly the given type within range. The search uses RealEnemyArmyDict for
    /// a non-friend army owner and RealArmyDict otherwise. A friendly army owner also hits battle
    /// buildings with any corner in range; non-army owners never hit buildings.
    /// </summary>
    public List<WOEObject> GetAreaTargetsV2(WOEObject owner, Vector3 pos, float range, ArmyType tType)
    {
        List<WOEObject> targetList = new List<WOEObject>();
        Army army = owner as Army;
        WorseDictionary<int, WOEObject> tempMArmyDict = RealArmyDict;
        if (null != army && !army.friend)
        {
            tempMArmyDict = RealEnemyArmyDict;
        }

        foreach (WOEObject obj in tempMArmyDict.Values)
        {
            Army targetArmy = obj as Army;
            if (null == targetArmy || tType != targetArmy.armyType)
                continue;
            if (WOEUtility.InAttackRange(pos, obj.transform.position, range))
            {
                targetList.Add(obj);
            }
        }

        if (null != army && army.friend)
        {
            foreach (WOEObject obj in GetBattleBuildingList())
            {
                WOEBuilding targetBuilding = obj as WOEBuilding;
                if (targetBuilding == null) continue;
                foreach (Vector3 corner in targetBuilding.corners)
                {
                    if (WOEUtility.InAttackRange(pos, corner, range))
                    {
                        targetList.Add(obj);
                        break;
                    }
                }
            }
        }
        return targetList;
    }

    /// <summary>
    /// Owner-free variant: every enemy army within range plus every battle building with a corner
    /// in range, with no layer or destroyed-state filter.
    /// </summary>
    public List<WOEObject> GetAreaAttackTargetList(Vector3 pos, float range)
    {
        List<WOEObject> waitForBurstList = new List<WOEObject>();
        WorseDictionary<int, WOEObject> tempMArmyDict = RealEnemyArmyDict;
        foreach (WOEObject obj in tempMArmyDict.Values)
        {
            if (WOEUtility.InAttackRange(pos, obj.transform.position, range))
            {
                waitForBurstList.Add(obj);
            }
        }
        foreach (WOEObject obj in GetBattleBuildingList())
        {
            WOEBuilding targetBuilding = obj as WOEBuilding;
            if (targetBuilding == null) continue;
            foreach (Vector3 corner in targetBuilding.corners)
            {
                if (WOEUtility.InAttackRange(pos, corner, range))
                {
                    waitForBurstList.Add(obj);
                    break;
                }
            }
        }
        return waitForBurstList;
    }

    /// <summary>
    /// Same rule as GetTarget(EmpireCastle): the first live army enumerated within the dungeon
    /// castle's AttackRange.
    /// </summary>
    public WOEObject GetTarget(DalsaVan.DungeonCastle castle)
    {
        WOEObject target = null;
        WorseDictionary<int, WOEObject> tempMArmyDict = RealArmyDict;
        foreach (WOEObject obj in tempMArmyDict.Values)
        {
            Army army = obj as Army;
            if (army == null || obj.State == WOEStateID.STATE_Destroy)
                continue;
            if (WOEUtility.InAttackRange(castle.transform.position, obj.transform.position, castle.AttackRange))
            {
                target = obj;
                break;
            }
        }
        return target;
    }

    /// <summary>
    /// Empty by default; subclasses that track buildings separately override it.
    /// </summary>
    public virtual void AddBuildToDict(WOEBuilding bld) { }


    /// <summary>
    /// Empty by default; subclasses supply the home-scene state machine.
    /// </summary>
    public virtual void AttachHomeStateMachine(WOEObject tgt) { }
  
}
