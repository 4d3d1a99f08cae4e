/*
 * Static helpers for a 44x44 tile map. Grid code converts between world space and two map
 * resolutions: whole tiles for buildings, and a 3x3 sub-tile grid per tile for avatars. Other
 * helpers test combat range on the XZ plane, price time, training and resources in gems from
 * formula config, and format durations. Static fields lazily cache loaded predefined data, magic
 * and avatar prefabs, and the documents folder path; they persist for the process until
 * FreeArmyMat clears the avatar cache. The class also holds UI scaling, byte XOR and file helpers,
 * plus reflection and JSON parsing helpers.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;


public class WOEUtility : MonoBehaviour {
	public const float OneHundred = 100.0f;
	public const int MapWidth = 44;
	public const int MapHeight = 44;
	public const int HalfMapWidth = 22;
	public const int HalfMapHeight = 22;
    public const int BuildAreaWidth = 42;//建造区域，42x42
    public const int BuildAreaHeight = 42;
	/// <summary>
	/// Each tile splits into SubTileCount x SubTileCount avatar cells, so the avatar grid is
	/// 132x132 on a 44-tile map.
	/// </summary>
	public const int SubTileCount = 3;
	public const int LEVEL_MAX = 3;
	public const float TileSize = 1;
	/// <summary>
	/// One third of a tile; avatar coordinates use this as their cell size when converting to or
	/// from world space.
	/// </summary>
	public const float SubTileSize = 1.0f / SubTileCount;

    //the most left top position of this WOE map in world space
    public static Vector3 LeftTop = new Vector3(-HalfMapHeight, 0, HalfMapWidth);//地图左上角在nguiRoot中的位置,（为世界坐标）

	static BuildingPredefinedData mBPD_Multi = null;
	static BuildingPredefinedData mBPD_Single = null;
	static AvatarPredefinedData mAPD = null;
	static MagicPredefinedData mMPD = null;
	static TownCenterLevelPreData mTCLPD = null;
	static AchievementPreData mACPD = null;
	static VipPrevilegePredefineData mVPD = null;
	static VipPackPredefineData mVPaD = null;
	static RecAchievementPreData mRACPD = null;
	static NaturalPredefinedData mNPD = null;
	static DecorationPreData mDPD = null;
	static HeroPredefinedData mHPD = null;
	static SkillPredefinedData mSPD = null;
	static TemplePreData mTPD = null;
	static ServerStatePreData mSSPD = null;
	static RobResourceLimitPreData mRRLPD = null;
	static MagicPredefinedData mMBPD = null;
	/// <summary>
	/// Two-level cache: object ID, then level, then the loaded avatar prefab wrapper; created on
	/// first use by GetArmyStruct.
	/// </summary>
	static Dictionary<WOEObjectID,Dictionary<int,AvatarStruct>> avatarDict = null;
	/// <summary>
	/// Same two-level cache for magic prefabs; filled by GetMagicStruct and not cleared by
	/// FreeArmyMat.
	/// </summary>
	static Dictionary<WOEObjectID,Dictionary<int,GameObject>> magicDict = null;
	
	/// <summary>
	/// Multiplier applied to every value GetMatchCost returns.
	/// </summary>
	public static CryptoIntVar sMatchRatio = 1;
	/// <summary>
	/// Match cost indexed by town center level, 0 through 11; GetMatchCost uses the last entry for
	/// any level past the end.
	/// </summary>
	static CryptoIntVar[] cTownCosts = new CryptoIntVar[] {
		0,10,50,100,150,300,450,600,750,850,1000,1100
	};

    /// <summary>
    /// Returns the world-space centre of a cell, measured from LeftTop. The x axis grows with map
    /// x, and z shrinks as map y grows. Example: building (0,0) gives (-22+0.5, 0, 22-0.5) =
    /// (-21.5, 0, 21.5). Avatar (0,0) uses a cell size of 1/3 and gives (-22+1/6, 0, 22-1/6).
    /// </summary>
    public static Vector3 MapPosToWorldPos(MapPos mapPos, ObjectType ot)
    {
        float subTileSize = 1;
        if (ot == ObjectType.OT_Avatar)
            subTileSize = SubTileSize;

        Vector3 pos = Vector3.zero;
        pos = LeftTop;
        // The half-cell term moves the point from the cell's corner to its middle.
        pos.x += mapPos.x * subTileSize + subTileSize * 0.5f;  //世界坐标，每块地为1*1或者1/3*1/3
        pos.z += -mapPos.y * subTileSize - subTileSize * 0.5f;  //世界坐标，每块地为1*1或者1/3*1/3
        return pos;
    }

    /// <summary>
    /// Inverse of MapPosToWorldPos, mapping a world point to the cell that contains it. Map x is
    /// measured from the left edge (x = -22) and map y from the top edge (z = 22).
    /// </summary>
    public static MapPos WorldPosToMapPos(Vector3 pos, ObjectType ot)
    {
        float subTileSize = 1;
        if (ot == ObjectType.OT_Avatar)
            subTileSize = SubTileSize;

        MapPos mapPos = new MapPos();
        Vector3 newPos = Vector3.zero;
        newPos.x = HalfMapWidth + pos.x;//负数向下取整
        // The int cast below truncates toward zero. Subtracting one cell first makes small
        // negatives land at -1 instead of 0. Example, avatar: newPos.x = -0.1 becomes -0.433, and
        // /0.333 truncates to -1.
        if (newPos.x < 0)
            newPos.x -= subTileSize;
        newPos.z = HalfMapHeight - pos.z;//负数向下取整
        if (newPos.z < 0)
            newPos.z -= subTileSize;


        mapPos.x = (int)(newPos.x / subTileSize);
        mapPos.y = (int)(newPos.z / subTileSize);

        return mapPos;
    }
	/// <summary>
	/// Unpacks a row-major index. Rows are 44 wide for buildings and 132 for avatars. Example,
	/// building: 100 becomes x = 100 % 44 = 12, y = 100 / 44 = 2.
	/// </summary>
	public static MapPos OneDimenToTwoDimen(int pos, ObjectType ot) {
		int multiplier = 1;
		if (ot == ObjectType.OT_Avatar)
			multiplier = SubTileCount;
		
		MapPos ret = new MapPos();

		ret.x = pos % (MapWidth * multiplier);
		ret.y = pos / (MapWidth * multiplier);

		return ret;
	}

	/// <summary>
	/// Row-major packing that reverses OneDimenToTwoDimen. Both must get the same ObjectType, or
	/// the row width differs. Example, building (12,2) gives 2*44+12 = 100.
	/// </summary>
	public static int TwoDimenToOneDimen(MapPos pos, ObjectType ot) {
		int multiplier = 1;
		if (ot == ObjectType.OT_Avatar)
			multiplier = SubTileCount;
		
		return pos.y * (MapWidth*multiplier) + pos.x;
	}

	/// <summary>
	/// Integer division maps a sub-tile to its tile, e.g. (7,4) becomes (2,1). Negative inputs
	/// truncate toward zero, not down.
	/// </summary>
	public static MapPos ConvertMicroToMacro(MapPos pos) {
		return new MapPos(pos.x / SubTileCount,
		                  pos.y / SubTileCount);
	}
	
	/// <summary>
	/// Returns the 9 sub-tiles of one tile, with x in the outer loop and y in the inner. Example:
	/// tile (1,2) gives x 3..5 paired with y 6..8, starting (3,6),(3,7),(3,8).
	/// </summary>
	public static List<MapPos> ConvertMacroToMicro(MapPos pos) {
		List<MapPos> aList = new List<MapPos>();
		for (int i=0; i<SubTileCount; ++i) {
			for (int j=0;j<SubTileCount; ++j) {
				int x = pos.x * SubTileCount + i;
				int y = pos.y * SubTileCount + j;
				aList.Add(new MapPos(x,y));
			}
		}
		return aList;
	}
	
	/// <summary>
	/// Returns the world-space centre of a width x height footprint whose top-left tile is
	/// leftTopMapPos. Example: a 3x3 footprint at (0,0) gives halfWidth = 1, so x = -22+0+1.5 =
	/// -20.5 and z = 22-0-1.5 = 20.5. A 1x1 footprint matches MapPosToWorldPos for a building.
	/// </summary>
	public static Vector3 LeftTopToBuildingPos(MapPos leftTopMapPos, int width, int height) {
		Vector3 center = Vector3.zero;
		float halfWidth = (width - 1) * 0.5f;
		float halfHeight = (height - 1) * 0.5f;
	
		center = LeftTop;
		center.x += leftTopMapPos.x + TileSize * (0.5f + halfWidth);
		center.z += -leftTopMapPos.y - TileSize * (0.5f + halfHeight);
		return center;
	}
	
	public static Vector3 LeftTopToBuildingPos(MapRect rect) {
		return LeftTopToBuildingPos(rect.leftTop, rect.width, rect.height);
	}

	/// <summary>
	/// Scales a map offset into a world vector without the LeftTop origin or the y flip. Map y goes
	/// straight into world z here, unlike MapPosToWorldPos.
	/// </summary>
	public static Vector3 DeltaMapPosToWorldPos(MapPos pos) {
		Vector3 pos3 = Vector3.zero;
		pos3.x = pos.x * TileSize;
		pos3.z = pos.y * TileSize;
		
		return pos3;
	}
	
	/// <summary>
	/// Returns the squared distance on the XZ plane, ignoring height. Callers must compare it
	/// against a squared range, as InAttackRange does.
	/// </summary>
	public static float Distance(Vector3 a, Vector3 b) {
		Vector3 v = a - b;
		return v.x * v.x + v.z * v.z;
	}

	/// <summary>
	/// Manhattan distance in cells, e.g. (1,2) to (4,0) gives 3+2 = 5.
	/// </summary>
	public static int Distance(MapPos a, MapPos b) {
		return Mathf.Abs(a.x - b.x) + Mathf.Abs(a.y - b.y);
	}


	/// <summary>
	/// A negative range is clamped to 0, so only points at the same XZ spot pass. Example: range 3
	/// accepts a squared distance up to 9, boundary included.
	/// </summary>
	public static bool InAttackRange(Vector3 a, Vector3 b, float range) {
		float dis = Distance(a, b);
		if (range < 0)
			range = 0;
		float rr = range * range;	

		if (dis <= rr) {
			return true;
		}
		else {
			return false;
		}
	}
	
	/// <summary>
	/// Accepts a ring: the squared distance must be inside range and outside forbidRange, both
	/// bounds included. Example: range 5, forbid 2 accepts squared distances 4..25. Unlike the
	/// three-argument overload, this one does not clamp negative values.
	/// </summary>
	public static bool InAttackRange(Vector3 a, Vector3 b, float range, float forbidRange) {
		float dis = Distance(a, b);
		float rr = range * range;
		float fr = forbidRange * forbidRange;
		
		if (dis <= rr && dis >= fr) {
			return true;
		}
		else {
			return false;
		}
	}
	
	/// <summary>
	/// FTT_Any matches nothing here, so it never counts as a favourite. Each army ID matches only
	/// its own target kind. Resource and defence buildings match their group kind, walls match
	/// FTT_Wall, and every other ID returns false.
	/// </summary>
	public static bool IsFavoriteType(FavoriteTarget ft, WOEObjectID objectID) {
		if (ft == FavoriteTarget.FTT_Any)
			return false;
		
		switch(objectID) {
		case WOEObjectID.AID_Archer:
			return ft == FavoriteTarget.FTT_Archer;
		case WOEObjectID.AID_BombTrojans:
			return ft == FavoriteTarget.FTT_BombTrojans;
		case WOEObjectID.AID_Cavalry:
			return ft == FavoriteTarget.FTT_Cavalry;
		case WOEObjectID.AID_Flamen:
			return ft == FavoriteTarget.FTT_Flamen;
		case WOEObjectID.AID_Footman:
			return ft == FavoriteTarget.FTT_Footman;
		case WOEObjectID.AID_Griffin:
			return ft == FavoriteTarget.FTT_Griffin;
		case WOEObjectID.AID_Imperian:
			return ft == FavoriteTarget.FTT_Imperian;
		case WOEObjectID.AID_Jakiro:
			return ft == FavoriteTarget.FTT_Jakiro;
		case WOEObjectID.AID_Thief:
			return ft == FavoriteTarget.FTT_Thief;
		case WOEObjectID.AID_Titan:
			return ft == FavoriteTarget.FTT_Titan;
		case WOEObjectID.AID_Tauren:
			return ft == FavoriteTarget.FTT_Tauren;
		case WOEObjectID.AID_Centaur:
			return ft == FavoriteTarget.FTT_Centaur;

        case WOEObjectID.BID_GoldMine:
        case WOEObjectID.BID_Farm:
        case WOEObjectID.BID_GoldStorage:
        case WOEObjectID.BID_Barn:
        case WOEObjectID.BID_IronStorage:
            return ft == FavoriteTarget.FTT_Resource;

		case WOEObjectID.BID_ArcherTower:
		case WOEObjectID.BID_FireBombard:
		case WOEObjectID.BID_IceBombard:
		case WOEObjectID.BID_RocketDefence:
		case WOEObjectID.BID_VulcanStatue:
		case WOEObjectID.BID_JupiterStatue:
		case WOEObjectID.BID_BallistaTower:
		case WOEObjectID.BID_AntiAirTower:
		case WOEObjectID.BID_HellTower:
		case WOEObjectID.BID_GuardianEagle:
			return ft == FavoriteTarget.FTT_Defense;
		case WOEObjectID.BID_Wall:
			return ft == FavoriteTarget.FTT_Wall;

		default:
			return false;
		}
	}

	public static bool IsLetterDecoration(WOEObjectID objectID) {
		// Depends on the copper letter IDs being consecutive in the enum, from A to Z.
		return objectID >= WOEObjectID.DID_CopperLetterA && objectID <= WOEObjectID.DID_CopperLetterZ;
	}

    /// <summary>
    /// Picks the BuildingData subclass for an object ID. Several IDs can share one class, e.g.
    /// GoldMine and Farm. Any ID not listed gets a plain BuildingData, so the result is never null.
    /// </summary>
    public static BuildingData GetBuildingData(WOEObjectID objectID)
    {
        BuildingData d = null;
        switch (objectID)
        {
            case WOEObjectID.BID_GoldMine:
            case WOEObjectID.BID_Farm:
                d = new ResourceCollectorData();
                break;
            case WOEObjectID.BID_Barracks:
            case WOEObjectID.BID_DarkOilFactory:
                d = new BarracksData();
                break;
            case WOEObjectID.BID_MilitaryCamp:
                d = new MilitaryCampData();
                break;
            case WOEObjectID.BID_Laboratory:
                d = new LaboratoryData();
                break;
            case WOEObjectID.BID_Hut:
                d = new HutData();
                break;
            case WOEObjectID.BID_EmpireCastle:
                d = new GuildCastleData();
                break;
            case WOEObjectID.TID_Trapper_Time:
            case WOEObjectID.TID_Bomb_Time:
            case WOEObjectID.TID_BigBomb_Time:
            case WOEObjectID.TID_GoldenBomb_Time:
            case WOEObjectID.TID_FireworkBomb_Time:
            case WOEObjectID.TID_GFireworkBomb_Time:
                d = new TrapTimeData();
                break;
            case WOEObjectID.BID_RallyPoint: //集结点
                d = new RallyPointData();
                break;
            case WOEObjectID.BID_AlchemyFactory:
                d = new AlchemyData();
                break;
            case WOEObjectID.BID_VipShip:
                d = new ShipData();
                break;
            case WOEObjectID.BID_HellTower:
                d = new HellTowerData();
                break;
            case WOEObjectID.BID_GuardianEagle:
                d = new GuardianEagleData();
                break;
            case WOEObjectID.BID_SlimeTower:
                d = new SlimeTowerData();
                break;
            case WOEObjectID.BID_Dungeon_Castle:
                d = new DalsaVan.DungeonCastleData();
                break;
            default:
                d = new BuildingData();
                break;
        }
        return d;
    }
	/// <summary>
	/// Example: 1 day, 2 hours, 3 minutes gives (1440+120+3)*60 = 93780 seconds. Large day counts
	/// can overflow int.
	/// </summary>
	public static int ConvertToSec(int day, int hour, int minute, int second = 0) {
		int sec = ((day * 24 * 60 + hour * 60 + minute) * 60 + second);
		return sec;
	}
    /// <summary>
    /// Builds text from at most two units, largest first. Day and hour are always added when
    /// non-zero. Minute and second fill in only while fewer than two units are shown, so 1d 2h 5m
    /// prints day and hour only. When all parts are zero, the IRT_NONE text is returned.
    /// </summary>
    public static string ConvertToString(int day, int hour, int minute, int second = 0)
    {
		int valueCount = 0;	// 记录总共显示时间对象的数量，大于等于两个即不继续执行
        string timeStr = string.Empty;
        if (day != 0)
        {
            timeStr = timeStr + day + Conf.LangMappingKeys.HM_DAY;
			valueCount++;
        }

        if (hour != 0) 
        {
            timeStr = timeStr + hour + Conf.LangMappingKeys.HM_HOUR;
			valueCount++;
        }

		if (minute != 0 && valueCount < 2) 
        {
			timeStr = timeStr + minute + Conf.LangMappingKeys.HM_MINUTE;
			valueCount++;
        }

        if (second != 0 && valueCount < 2)
        {
			timeStr = timeStr + second + Conf.LangMappingKeys.HM_SECOND;
			valueCount++;
        }
        if (timeStr.Length == 0)
        {
            timeStr = Conf.LangMappingKeys.IRT_NONE;
        }

		return timeStr;
	}
	
	/// <summary>
	/// Splits the total into days, hours, minutes and seconds, then prints at most two non-zero
	/// units. Example: 3725 gives hour 1 and remainder 125, then minute 2 and second 5; only hour
	/// and minute are printed. Zero returns an empty string, not the IRT_NONE text, and a negative
	/// value also returns empty.
	/// </summary>
	public static string ConvertToString(int sec) {
        if (sec < 0)
        {
            return string.Empty;
        }
		int valueCount = 0;	// 记录总共显示时间对象的数量，大于等于两个即不继续执行
		string timeStr = string.Empty;
		int day = sec / 86400;	// 24 * 60 * 60
		sec -= day * 24 * 3600;
		int hour = sec / 3600;
		sec -= hour * 3600;
		int min = sec / 60;
		sec -= min * 60;

		// With this flag false, each test below depends only on whether that unit is non-zero.
		bool forceShowHS = false;
		if (day != 0) 
        {
			timeStr = timeStr + day + Conf.LangMappingKeys.HM_DAY;
			valueCount++;
		}
		
		if (forceShowHS || hour != 0) 
        {
			timeStr = timeStr + hour + Conf.LangMappingKeys.HM_HOUR;
			valueCount++;
		}
		
		if (forceShowHS || min != 0)
        {
			if (valueCount < 2) 
            {
				timeStr = timeStr + min + Conf.LangMappingKeys.HM_MINUTE;
				valueCount++;
			}
		}
		
		if (forceShowHS || sec != 0)
        {
			if (valueCount < 2) 
            {
				timeStr = timeStr + sec + Conf.LangMappingKeys.HM_SECOND;
				valueCount++;
			}
		}
		return timeStr;
	}

    /// <summary>
    /// Fixed hh:mm:ss text. The day part is split off but not printed, so hours stay 0..23.
    /// Example: 90061 s is 1 day + 3661 s and prints "01:01:01".
    /// </summary>
    public static string ConvertToStringShort(int sec)
    {
        if (sec < 0)
        {
            return string.Empty;
        }
        string timeStr = string.Empty;
        int day = sec / 86400;
        sec -= day * 24 * 3600;
        int hour = sec / 3600;
        sec -= hour * 3600;
        int min = sec / 60;
        sec -= min * 60;
        timeStr += string.Format("{0:D2}:", hour);
        timeStr += string.Format("{0:D2}:", min);
        timeStr += string.Format("{0:D2}", sec);
        return timeStr;
    }

	/// <summary>
	/// The getters below share one pattern: load a config asset by name on first use, then return
	/// the cached static. A null load leaves the field null, so the next call tries again.
	/// </summary>
	public static AchievementPreData GetAchievementPreData() {
		if (mACPD == null) {
			mACPD = GameDataLoader.Load<AchievementPreData>("Achievement");
		}
		return mACPD;
	}

	public static RecAchievementPreData GetRecAchievementPreData()
	{
		if (mRACPD == null) {
			mRACPD = GameDataLoader.Load<RecAchievementPreData>("RecAchievement");
		}
		return mRACPD;
	}

	public static VipPrevilegePredefineData GetVipPreData()
	{
		if( mVPD == null )
		{
			mVPD = GameDataLoader.Load<VipPrevilegePredefineData>("VipPrevilege");
		}
		return mVPD;
	}

	public static VipPackPredefineData GetVipPackPreData()
	{
		if( mVPaD == null )
		{
			mVPaD = GameDataLoader.Load<VipPackPredefineData>("VipPack");
		}
		return mVPaD;
	}

	public static NaturalPredefinedData GetNaturalPreData() {
		if (mNPD == null) {
			mNPD = GameDataLoader.Load<NaturalPredefinedData>("Natural");
		}
		return mNPD;
	}

	public static DecorationPreData GetDecorationPreData() {
		if (mDPD == null) {
			mDPD = GameDataLoader.Load<DecorationPreData>("Decoration");
		}
		return mDPD;
	}

	public static SkillPredefinedData GetSkillPreData() {
		if (mSPD == null)
			mSPD = GameDataLoader.Load<SkillPredefinedData>("Skills");
		
		return mSPD;
	}
	public static TemplePreData GetTemplePreData() {
		if (mTPD == null)
			mTPD = GameDataLoader.Load<TemplePreData>("TemplePreData");
		
		return mTPD;
	}
	/// <summary>
	/// 取服务器状态接口，用于校验客户端与服务端数据差
	/// 内部数据，只做检测不放出来
	/// </summary>
	/// <returns>The server state predata.</returns>
	public static ServerStatePreData GetServerStatePreData() {
		// Same load-once cache as the other getters, keyed on the "ServerState" asset.
		if (mSSPD == null)
			mSSPD = GameDataLoader.Load<ServerStatePreData>("ServerState");
		
		return mSSPD;
	}
	public static RobResourceLimitPreData GetRobResLimitPreData() {
		if (mRRLPD == null)
			mRRLPD = GameDataLoader.Load<RobResourceLimitPreData>("RobResourceLimit");
		
		return mRRLPD;
	}
	
	public static MagicPredefinedData GetMagicPreData() {
		if (mMBPD == null)
			mMBPD = GameDataLoader.Load<MagicPredefinedData>("MagicPredefinedData");
		
		return mMBPD;
	}
	/// <summary>
	/// Converts exp to a level and outputs the fractional progress in ratio. Up to 2000 exp the
	/// curve is linear, exp/100+1, e.g. 1500 gives level 16 with ratio 0. Above 2000 it is
	/// sqrt(exp/3)-4.8: 3000 gives 31.62-4.8 = 26.82, so level 26 and ratio 0.82. The two parts
	/// meet near level 21.
	/// </summary>
	public static int PlayerExp2Level(int exp, out float ratio) {
		float lvParam = 0;
		if (exp <= 2000)
			lvParam = exp / OneHundred + 1;
		else
			lvParam = Mathf.Sqrt(exp / 3f) - 4.80f;

		ratio = lvParam - (int)lvParam;
		
		return (int) lvParam;
	}
	
	public static int PlayerExp2Level(int exp) {
		float ratio = 0;
		return PlayerExp2Level(exp, out ratio);
	}
	/// <summary>
	/// Sums the exp to go from each level to the next, for levels 1 to level-1. Level 1 or below
	/// gives 0. Example: level 3 gives CalcExp(1) + CalcExp(2) = 30 + 40 = 70.
	/// </summary>
	public static int TotalExpFromlv1(int level) {
		int exp = 0;
		for (int i=1; i<level; i++) {
			exp += CalcExp(i);
		}
		return exp;
	}
	static int CalcExp(int level) {
		// Rounds up to a multiple of 10. Example: level 1 gives (3+2+18)/10 = 2.3, which rounds up
		// to 3, times 10 = 30.
		return Mathf.CeilToInt((3 * Mathf.Pow(level, 1.8f) + 2 * level + 18) / 10.0f) * 10;
	}
	
	/// <summary>
	/// Hero exp for one level-up, rounded up. Example: level 1 gives (1.4+3)*2 = 8.8, rounded up to
	/// 9.
	/// </summary>
	public static int CalcHeroExp(int level) {
		float exp = 1.4f * Mathf.Pow(level, 2.1f) + 3 * level;
		exp = exp * 2;
		return Mathf.CeilToInt(exp);
	}
	
	/// <summary>
	/// Spends addExp across level-ups, starting with what remains of the current level. The test is
	/// strict, so exactly reaching the requirement does not level up. The leftover exp is not
	/// returned. Example: level 1, curExp 0, add 20 uses 9 to reach level 2; the remaining 11 is
	/// below CalcHeroExp(2) = 25, so the result is 2.
	/// </summary>
	public static int CalcHeroLevel(int curLv, int curExp, int addExp) {
		int retLevel = 0;     
		int needExp = 0;//升级所需经验
		
		needExp = CalcHeroExp(curLv) - curExp;
		retLevel = curLv;
		while(addExp > needExp) {
			retLevel++;
			addExp -= needExp;
			needExp = CalcHeroExp(retLevel);
		}
		return retLevel;
	}
	
	public static int BuildingUpgradeExp(int level, int cost) {
		// Example: level 5 with cost 16000 gives 50 + floor(2.6) = 52.
		return level * 10 + Mathf.FloorToInt(cost * 1.3f / 8000);
	}
	
	public static int GetEmpireCapacity(int empireLevel) {
		return 30 + empireLevel * 2;
	}
#region 为了适配多语言处理
    /// <summary>
    /// Applies tiers from the formula config in list order. A tier converts only the seconds above
    /// its mass, then cuts sec back to mass, so later entries only see the remaining time. This
    /// acts as a piecewise sum only if entries run from larger mass to smaller. Example tier with
    /// mass 600, amount 100, factor 2 and sec 1000: 400/100*2 = 8, then scaled by both
    /// coefficients. The total goes through the player's SetChangeToGem, and the result comes from
    /// GetChangeToGem.
    /// </summary>
    public static int ConvertTimeToGem(int sec)
    {
        if (sec < 0)
        {
            return 0;
        }
        int day = 0;
        int sumvalue = 0;
        int lastvalue = 0;
        float mass = 0;
        float amount = 0;
        float factor = 0;
        var list = Conf.BaseConf<Conf.FormulaConfManager>.Instance.cnf_times;
        float collectorCoeff = Conf.BaseConf<Conf.FormulaConfManager>.Instance.TownCenterResCoefficient;
        for (int i = 0; i < list.Count; i++)
        {
            mass = list[i].mass;
            amount = list[i].amount;
            factor = list[i].factor;
            // When this is zero or less, the tier is skipped and sec is left as it is.
            lastvalue = sec - (int)mass;
            if (lastvalue > 0)
            {
                // Each coefficient step truncates to int, so fractional gems are dropped after the
                // first ceiling.
                day = Mathf.CeilToInt(lastvalue / amount * factor);
                day = (int)(day * list[i].main_coefficient);
                day = (int)(day * collectorCoeff);
                sumvalue = sumvalue + day;
                sec = sec - lastvalue;
            }
        }
        PlayerManager.instance.Player.SetChangeToGem(sumvalue);
        return PlayerManager.instance.Player.GetChangeToGem();
    }
    /// <summary>
    /// One unit per started 3 minutes, e.g. 400 s gives 3 before the coefficient; the coefficient
    /// comes from the first resource config entry.
    /// </summary>
    public static int ConvertTrainTimeToGem(int sec)
    {
        int harmfulValue = Mathf.CeilToInt(sec / 180.0f);
        harmfulValue = (int)(harmfulValue * Conf.BaseConf<Conf.FormulaConfManager>.Instance.cnf_reses[0].main_coefficient);
        return harmfulValue;
    }
    /// <summary>
    /// Fixed prices for short times: up to 30 s costs 1, up to 60 s costs 2, and neither is scaled.
    /// Longer times cost 1 + one unit per started minute, times the coefficient. Example: 61 s
    /// gives 1+2 = 3 before scaling.
    /// </summary>
    public static int ConvertTrainTimeToGemEx(int sec)
    {
        if (sec <= 30)
        {
            return 1;
        }
        else if (sec <= 60)
        {
            return 2;
        }
        else
        {
            int harmfulValue = 1 + Mathf.CeilToInt(sec / 60.0f);
            harmfulValue = (int)(harmfulValue * Conf.BaseConf<Conf.FormulaConfManager>.Instance.cnf_reses[0].main_coefficient);
            return harmfulValue;
        }
    }
    /// <summary>
    /// Uses only the first resource config entry. Below its mass the price is linear, num/amount
    /// rounded up. At or above mass it uses the power curve ((num^factor1)/div1 -
    /// num*amount2)^(factor2/div2) - rmMass, rounded up. Both coefficients are then applied with
    /// truncation, and the result is routed through the player's gem setter and getter.
    /// </summary>
    public static int ConvertResourceToGem(int num)
    {
        int lastvalue = 0;
        float mass = 0;
        float amount = 1f;
        float factor1 = 0;
        float div1 = 1.0f;
        float amount2 = 0;
        float factor2 = 0;
        float div2 = 1.0f;
        float rmMass = 0;
        Conf.PowerConf data = Conf.BaseConf<Conf.FormulaConfManager>.Instance.cnf_reses[0];
        mass = data.mass;
        amount = data.amount;

        if (num < mass)
        {
            lastvalue = Mathf.CeilToInt(num * 1.0f / amount);
        }
        else
        {
            factor1 = data.factor1;
            div1 = data.div1;
            amount2 = data.amount2;
            factor2 = data.factor2;
            div2 = data.div2;
            rmMass = data.rmMass;
            lastvalue = Mathf.CeilToInt(Mathf.Pow(Mathf.Pow(num, factor1) / div1 - num * amount2, factor2 / div2) - rmMass);
        }
        lastvalue = (int)(lastvalue * data.main_coefficient);
        float collectorCoeff = Conf.BaseConf<Conf.FormulaConfManager>.Instance.TownCenterResCoefficient;
        lastvalue = (int)(lastvalue * collectorCoeff);
        PlayerManager.instance.Player.SetChangeToGem(lastvalue);
        return PlayerManager.instance.Player.GetChangeToGem();
    }
    /// <summary>
    /// Piecewise-linear lookup over breakpoints of (baseIron, baseDiamond). The segment whose range
    /// holds num gives the slope, in iron per diamond. Example: breakpoints (1000,10) and (2000,30)
    /// give a slope of 1000/20 = 50, so 1500 iron costs 500/50+10 = 20. At or past the last
    /// breakpoint the slope is maxDiamondValueT.
    /// </summary>
    public static int ConvertResourceIronToGem(int num)
    {
        int lastvalue = 0;
        Conf.IronConf data = Conf.BaseConf<Conf.FormulaConfManager>.Instance.cnf_irons[0];

        float diamondSlope = data.maxDiamondValueT;
        var list = data.ironToDiamondDefs;
        Conf.IronToDiamondConf last = list[data.ironToDiamondDefs.Count - 1];

        if (num >= (int)list[data.ironToDiamondDefs.Count - 1].baseIron)
        {
            last = list[data.ironToDiamondDefs.Count - 1];
            diamondSlope = data.maxDiamondValueT;
        }
        else
        {
            for (int i = 0; i < data.ironToDiamondDefs.Count - 1; i++)
            {
                Conf.IronToDiamondConf front = list[i];
                Conf.IronToDiamondConf back = list[i + 1];
                if (num >= (int)front.baseIron && num < (int)back.baseIron)
                {
                    last = front;
                    diamondSlope = ((int)back.baseIron - (int)front.baseIron) / (float)((int)back.baseDiamond - (int)front.baseDiamond);
                    break;
                }
            }
        }

        lastvalue = (int)Mathf.Ceil((num - (int)last.baseIron) / diamondSlope + (int)last.baseDiamond);

        PlayerManager.instance.Player.SetChangeToGem(lastvalue);
        return PlayerManager.instance.Player.GetChangeToGem();
    }
#endregion
	
	public static int GetTotalRobMaxCount(int townCenterLevel) {
		return Conf.BaseConf<Conf.RobResourceLimitConfManager>.Instance.GetGarageMaxCount(townCenterLevel);
	}
	
	public static int GetCollectorRobMaxCount(int townCenterLevel) {
		return Conf.BaseConf<Conf.RobResourceLimitConfManager>.Instance.GetCollectorMaxCount(townCenterLevel);
	}
	
	/// <summary>
	/// The loop stops at index townCenterLevel. A level past the table leaves the last entry, 1100.
	/// Example: level 3 gives 100, times sMatchRatio.
	/// </summary>
	public static CryptoIntVar GetMatchCost(int townCenterLevel) {
		CryptoIntVar matchCost = 0;
		for(int i=0; i<cTownCosts.Length; ++i) {
			matchCost = cTownCosts[i];
			if (i == townCenterLevel)
				break;
		}
		matchCost = (int)matchCost * (int)sMatchRatio;
		return matchCost;
	}
	
	public static GameObject GetMagicPrefab(WOEObjectID objectID, int level) {
		return GetMagicStruct(objectID, level);
	}
	
	/// <summary>
	/// Looks up the prefab in the two-level cache; on a miss it loads "Magic/" plus the enum name
	/// with its "TMID_" prefix removed. The level is only a cache key, so every level loads the
	/// same prefab. A failed load is cached as null and not retried.
	/// </summary>
	static GameObject GetMagicStruct(WOEObjectID objectID, int level) {
		if ( magicDict == null) {
			magicDict = new Dictionary<WOEObjectID, Dictionary<int, GameObject>>();
		}
		
		Dictionary<int, GameObject> dict = new Dictionary<int, GameObject>();

		
		if (magicDict.ContainsKey(objectID)) {
			dict = magicDict[objectID];
		}
		else {
			magicDict.Add(objectID, dict);
		}
		
		GameObject ret;
		if (!dict.ContainsKey(level)) {
			// Enum names are used directly as resource names, so renaming an enum member breaks
			// the lookup.
			string prefabName = objectID.ToString().Replace("TMID_", string.Empty);
			ret = Resources.Load("Magic/" + prefabName) as GameObject;
			dict.Add(level, ret);
		}
		else {
			ret = dict[level];
		}
		return ret;
	}
	
	public static GameObject GetArmyPrefab(WOEObjectID objectID, int level) {
		return GetArmyStruct(objectID, level).prefab;
	}
	
	/// <summary>
	/// Looks up or creates the cached wrapper for this ID and level, loading "Avatar/" plus the
	/// name with its "AID_" prefix removed. On every call it reapplies the level's material from
	/// WoeArmyMaterialsUtil. It does so through the renderer at "Root/Avatar" on the loaded prefab,
	/// so the change affects the asset itself, not one instance.
	/// </summary>
	static AvatarStruct GetArmyStruct(WOEObjectID objectID, int level) 
	{
		if ( avatarDict == null) {
			avatarDict = new Dictionary<WOEObjectID, Dictionary<int, AvatarStruct>>();
		}
		
		Dictionary<int, AvatarStruct> dict = new Dictionary<int, AvatarStruct>();

		
		if (avatarDict.ContainsKey(objectID)) {
			dict = avatarDict[objectID];
		}
		else {
			avatarDict.Add(objectID, dict);
		}
		
		AvatarStruct ret = null;
		if (!dict.ContainsKey(level)) {
			string prefabName = objectID.ToString().Replace("AID_", string.Empty);
            GameObject pf = null;

            if (null == pf)
            {
                pf = Resources.Load("Avatar/" + prefabName) as GameObject;
            }

			ret = new AvatarStruct();
            ret.prefab = pf;
			dict.Add(level, ret);
		}
		else {
			ret = dict[level];
		}
        //>>替换主城中的模型的材质
		{
			// The renderer is looked up once per cached wrapper and reused afterwards.
			if (null == ret.render && null != ret.prefab )
			{
				ret.render = ret.prefab.transform.Find("Root/Avatar").GetComponent<MeshRenderer>();
			}
			if( null != ret.render )
			{
				Material mat = WoeArmyMaterialsUtil.Instance.GetAvatarMaterial (objectID, level) ;
				if (null != mat)
				{
					ret.render.sharedMaterial = mat;
					ret.render.material = mat;
				}
			
			}
		}
		return ret;
	}

	//释放保存在内存中的材质
	public static void FreeArmyMat()
	{
		// Clears only the avatar cache. The next GetArmyPrefab call reloads prefabs and finds
		// renderers again; magic prefabs stay cached.
		if (null == avatarDict) 
		{
			return;
		}
		avatarDict.Clear ();
	}

	/// <summary>
	/// Returns a texture name for the avatar types listed and levels 0 to 4. Levels 5 and up, and
	/// avatar types not listed, return an empty string.
	/// </summary>
	public static string GetAvaterMaterial(WOEObjectID avaterID,int level )
	{
		string[] footMans = new string[] { "FootmanTex", "FootmanTex", "FootmanTex", "FootmanTex", "FootmanTex"};
		string[] archers = new string[] { "ArcherTex","ArcherTex" ,"ArcherTex" ,"ArcherTex","ArcherTex"};
		string[] thiefs = new string[] { "ThiefTex","ThiefTex","ThiefTex","ThiefTex","ThiefTex"};
		string[] calvarys = new string[] { "CavalryTex","CavalryTex","CavalryTex","CavalryTex","CavalryTex"};
		string[] bomTojans = new string[] { "BombTrojansTex","BombTrojansTex","BombTrojansTex","BombTrojansTex","BombTrojansTex"};
		string[] gryphons = new string[] { "GriffinTex","GriffinTex","GriffinTex","GriffinTex","GriffinTex"};
		string[] imperians = new string[] { "ImperianTex","ImperianTex","ImperianTex","ImperianTex","ImperianTex"};
		string[] flamens = new string[] { "FlamenTex","FlamenTex","FlamenTex","FlamenTex","FlamenTex"};
		
		if (level >= footMans.Length)
		{
			return string.Empty;
		}
		else
		{
			if (avaterID == WOEObjectID.AID_Footman)
			{
				return footMans[level];
			}
			else if (avaterID == WOEObjectID.AID_Archer)
			{
				return archers[level];
			}
			else if (avaterID == WOEObjectID.AID_Thief)
			{
				return thiefs[level];
			}
			else if (avaterID == WOEObjectID.AID_Griffin)
			{
				return gryphons[level];
			}
			else if (avaterID == WOEObjectID.AID_Cavalry)
			{
				return calvarys[level];
			}
			else if (avaterID == WOEObjectID.AID_BombTrojans)
			{
				return bomTojans[level];
			}
			else if (avaterID == WOEObjectID.AID_Imperian)
			{
				return imperians[level];
			}
			else if (avaterID == WOEObjectID.AID_Flamen)
			{
				return flamens[level];
			}
		}
		return string.Empty;
	}
	

	/// <summary>
	/// 使用Bresenham算法寻找两个直线之间的所有方格
	/// </summary>
	/// <returns>路径列表</returns>
	/// <param name="start">起点.</param>
	/// <param name="end">终点</param>
	public static List<MapPos> Bresenham_SuperCover(MapPos start, MapPos end) 
	{
		// Supercover line rasterisation: lists every cell the segment from start to end passes
		// through, both ends included. When the line crosses exactly through a corner, both
		// neighbouring cells are added. If start equals end, only start is returned.
		List<MapPos> pointList = new List<MapPos>();
		int x0 = start.x;             // 起点X坐标  
	    int y0 = start.y;             // 起点Y坐标       
	    int x1 = end.x - start.x;     // 要绘制的线条的长度  
	    int y1 = end.y - start.y;     // 要绘制的线条的长度  
		
        int incX = 1;           // X坐标增量  
        int incY = 1;           // Y坐标增量  
        // From here x1 and y1 hold absolute lengths, and incX and incY hold the step direction
        // along each axis.
        if (x1 < 0)
        {
            incX = -1;
            x1 = -x1;           // 取绝对值
        }
        if (y1 < 0)
        {
            incY = -1;
            y1 = -y1;           // 取绝对值
        }
        
        int dx = 0;         
        int dy = 0;         
        int trend = 0;      
        
        // Doubled lengths keep the error term in integers. distance2 is 2|dx| and distance1 is
        // 2|dy|; the branch below steps along whichever axis is longer.
        int distance2 = 2 * x1;
        int distance1 = 2 * y1;
		pointList.Add(start);
		if (distance2 >= distance1)
        {
            // dx is the running error and dy keeps the previous error; both start at the length of
            // the longer axis.
            dy = dx = x1;
            
            for (int i = 0; i < x1; i++)
            {
                x0 = x0 + incX;
                dx = dx + distance1;
                
                if (dx > distance2)
                {
                    y0 = y0 + incY;
                    dx = dx - distance2;
                    
                    // Comparing the previous and current error with the threshold shows which of
                    // the two side cells the line entered before the diagonal step. Example, (0,0)
                    // to (2,1): the second step has dx+dy = 2+4 = 6 > 4, so (1,1) is added. The
                    // full result is (0,0),(1,0),(1,1),(2,1).
                    if ((dx + dy) < distance2)
                    {
                        pointList.Add(new MapPos(x0, y0 - incY));
                    }
                    else if ((dx + dy) > distance2)
                    {
                        pointList.Add(new MapPos(x0 - incX, y0));
                    }
                    else
                    {
                        pointList.Add(new MapPos(x0, y0 - incY));
                        pointList.Add(new MapPos(x0 - incX, y0));
                    }
                }
                pointList.Add(new MapPos(x0, y0));
                dy = dx;
            }
        }
        else
        {
            // Mirror of the branch above with x and y swapped, used when the vertical length is
            // greater.
            dy = dx = y1;
			
            for (int i = 0; i < y1; i++)
            {
                y0 = y0 + incY;
                dx = dx + distance2;
                
                if (dx > distance1)
                {
                    x0 = x0 + incX;
                    dx = dx - distance1;
                    
                    if ((dx + dy) < distance1)
                    {
                        pointList.Add(new MapPos(x0 - incX, y0));
                    }
                    else if ((dx + dy) > distance1)
                    {
                        pointList.Add(new MapPos(x0, y0 - incY));
                    }
                    else
                    {
                        pointList.Add(new MapPos(x0 - incX, y0));
                        pointList.Add(new MapPos(x0, y0 - incY));
                    }
                }
                pointList.Add(new MapPos(x0, y0));
                dy = dx;
            }
        }
        return pointList;
	}

	//根据vip等级返回价格(美元)
	public static int Price4VipLevel(int level){
		// Fixed table for VIP levels 1 to 11; any other level returns 0.
		switch(level){
		case 1:{
			return 6;
		}
		case 2: {
			return 50;
		}
		case 3: {
			return 100;
		}
		case 4:{
			return 500;
		}
		case 5:{
			return 1000;
		}
		case 6: {
			return 2000;
		}
		case 7: {
			return 5000;
		}		
		case 8:{
			return 10000;
		}
		case 9:{
			return 30000;
		}
		case 10: {
			return 60000;
		}
		case 11: {
			return 100000;
		}
		default: break;
		}
		return 0;
	}

    //设置层级
    public static void SetLayer(Transform root, int layer)
    {
        // Depth-first recursion, so every descendant of root gets the layer, not just direct
        // children.
        root.gameObject.layer = layer;
        foreach (Transform child in root)
        {
            SetLayer(child, layer);
        }
    }

    /// <summary>
    /// Gold is the starting value, so any purchase type not listed maps to gold.
    /// </summary>
    public static Resource ConvertPurchaseTypeToRes(WOEPurchaseType purchaseType) 
    {
        Resource res = Resource.RESOURCE_Gold;
        if (purchaseType == WOEPurchaseType.Gem)
        {
            res = Resource.RESOURCE_Diamond;
        }
        else if (purchaseType == WOEPurchaseType.Gold)
        {
            res = Resource.RESOURCE_Gold;
        }
        else if (purchaseType == WOEPurchaseType.Food)
        {
            res = Resource.RESOURCE_Food;
        }
        else if (purchaseType == WOEPurchaseType.Iron)
        {
            res = Resource.RESOURCE_Iron;
        }
        else if (purchaseType == WOEPurchaseType.Cash)
        {
            res = Resource.RESOURCE_Cash;
        }
        return res;
    }

    public static string GetItemName(Inv.Item it)
    {
        return GetItemName(it.ItCf);
    }

    public static string GetItemName(string item_code)
    {
        ItemConfig itCf = Conf.BaseConf<Conf.ItemConfManager>.Instance.getItemConfig(item_code);
        return GetItemName(itCf);
    }
    
    /// <summary>
    /// Looks up the "ITEM_Name_" key plus the item code first. If that yields null or empty, it
    /// falls back to the sprite name as a key.
    /// </summary>
    public static string GetItemName(ItemConfig itCf)
    {
        string strItemName = string.Empty;
			strItemName = Conf.LangMappingKeys.GetString("ITEM_Name_" + itCf.item_code);
        if (string.IsNullOrEmpty(strItemName))
        {
			strItemName = Conf.LangMappingKeys.GetString(itCf.sprite);

        }
        return strItemName;
    }

    public static string GetItemNameCN(string item_code)
    {
        ItemConfig itCf = Conf.BaseConf<Conf.ItemConfManager>.Instance.getItemConfig(item_code);
        return GetItemNameCN(itCf);
    }

    /// <summary>
    /// Forces the Chinese language table. Only a null result triggers the sprite-name fallback; an
    /// empty string is returned as it is.
    /// </summary>
    public static string GetItemNameCN(ItemConfig itCf)
    {
        string strItemName = string.Empty;
		strItemName = Conf.LangMappingKeys.GetString("ITEM_Name_" + itCf.item_code, ConfigData.Language.LANGUAGE_CHINA);
		if (strItemName == null)
			strItemName = Conf.LangMappingKeys.GetString(itCf.sprite, ConfigData.Language.LANGUAGE_CHINA);

        return strItemName;
    }

    /// <summary>
    /// Result of GetConstrainBounds: a local offset and a uniform scale for fitting NGUI content
    /// into a reference size.
    /// </summary>
    public class BoundsRect
    {
        public Vector3 positon = Vector3.zero;
        public Vector3 scale = Vector3.one;
    }
    /// <summary>
    /// Scale is the smaller of refSize/bounds on each axis, capped at 1, so content only shrinks.
    /// When content overflows an axis, the offset is half the overflow, negative, times the scale.
    /// Example: bounds 200x100 and ref 100x100 give scale 0.5 and x offset (100-200)/2*0.5 = -25,
    /// with y offset 0.
    /// </summary>
    public static BoundsRect GetConstrainBounds(Transform rootNgui,Vector3 refSize)
    {
        float scaleX = 1;
        float scaleY = 1;
        BoundsRect retRect = null;
        Bounds bds = NGUIMath.CalculateRelativeWidgetBounds(rootNgui);
        retRect = new BoundsRect();
        scaleX = (refSize.x) / (bds.size.x);
        scaleX = scaleX > 1.0f ? 1.0f : scaleX;
        scaleY = (refSize.y) / (bds.size.y);
        scaleY = scaleY > 1.0f ? 1.0f : scaleY;
        retRect.scale.x = (scaleX < scaleY )?scaleX:scaleY;
        retRect.scale.y = (scaleX < scaleY) ? scaleX : scaleY;

        if (bds.size.x > refSize.x)
        {
            retRect.positon.x = (refSize.x - bds.size.x) / 2;
            retRect.positon.x = retRect.positon.x * retRect.scale.x;
        }
        if (bds.size.y > refSize.y)
        {
            retRect.positon.y = (refSize.y - bds.size.y) / 2;
            retRect.positon.y = retRect.positon.y * retRect.scale.y;
        }
        return retRect;
    }

    //设置sprite精灵，按参考宽度等比缩放
    public static void SetSpritePerfectScale(UISprite tgtSprite,float refWidth)
    {
        // Scales the sprite's inner atlas size so its width equals refWidth, keeping the aspect
        // ratio. Example: inner 50x20 with refWidth 100 gives a factor of 2 and scale (100,40,2).
        // The z component is multiplied as well.
        float viewRectWidth = 1;
        
        UIAtlas.Sprite testSp = tgtSprite.GetAtlasSprite();
        viewRectWidth = refWidth / testSp.inner.width;
        Vector3 retV = new Vector3(testSp.inner.width, testSp.inner.height, 1);
        retV = retV * viewRectWidth;
        tgtSprite.cachedTransform.localScale = retV;
    }
    //精灵适应显示区域，取相对较小的缩放值
    public static void SetSpritePerfectScale(UISprite tgtSprite, Vector3 refSize)
    {
        // Fits the sprite inside refSize using the smaller axis ratio, capped at 1 so it never
        // grows. The third component is the sprite's local position z times that factor. A missing
        // atlas sprite leaves the transform as it is.
        UIAtlas.Sprite testSp = tgtSprite.GetAtlasSprite();
        if (null == testSp)
        {
            return;
        }
        float scaleWidth = refSize.x / testSp.inner.width;
        float scaleHeight = refSize.y / testSp.inner.height;
        float tgtScale = (scaleWidth > scaleHeight) ? scaleHeight : scaleWidth;
        
        if (tgtScale > 1.0f)
        {
            tgtScale = 1.0f;
        }
        Vector3 retV = new Vector3(testSp.inner.width, testSp.inner.height, tgtSprite.transform.localPosition.z);
        retV = retV * tgtScale;
        tgtSprite.cachedTransform.localScale = retV;
    }
    /// <summary>
    /// XORs each UTF-8 byte with keyInt; the cast back to byte keeps only the low 8 bits of the
    /// result. Calling DecryptoString with the same key restores the text.
    /// </summary>
    public static byte[] EncryptoString(int keyInt,string srcStr)
    {
        byte[] utf8Bts = System.Text.Encoding.UTF8.GetBytes(srcStr);
        for (int i = 0; i < utf8Bts.Length; i++)
        {
            utf8Bts[i] = (byte)((int)utf8Bts[i] ^ keyInt);
        }
        return utf8Bts;
    }
    /// <summary>
    /// Works in place, so the caller's array is overwritten with the XORed bytes before decoding.
    /// </summary>
    public static string DecryptoString(int keyInt, byte[] bts)
    {
        for (int i = 0; i < bts.Length; i++)
        {
            bts[i] = (byte)((int)bts[i] ^ keyInt);
        }
        string retStr = System.Text.Encoding.UTF8.GetString(bts);
        return retStr;
    }
    /// <summary>
    /// The file name is appended directly to DocumentsDir, which already ends in a slash. An
    /// existing file is overwritten.
    /// </summary>
    public static void SaveToDocuments(string filename, byte[] bts)
    {
        string pathPre = DocumentsDir;
        string path = pathPre + filename;
        System.IO.File.WriteAllBytes(path, bts);
    }
    /// <summary>
    /// Returns null when the file does not exist, rather than throwing.
    /// </summary>
    public static byte[] ReadFromDocuments(string filename) 
    { 
        string pathPre = DocumentsDir;
        string path = pathPre + filename;
        byte[] retBts = null;
        if(!System.IO.File.Exists(path))
        {
            return null;
        }
        retBts = System.IO.File.ReadAllBytes(path);
        return retBts;
    }

    /// <summary>
    /// Empty until the first DocumentsDir read builds and caches the path.
    /// </summary>
    static string mCachedDir = string.Empty;
    static string DocumentsDir
    {
        get
        {
            // Cuts the last two path segments from Application.dataPath and appends "/Documents/",
            // creating the folder if needed. Example: "/a/b/c/Data" becomes "/a/b/Documents/". The
            // result is computed once and cached.
            if (string.IsNullOrEmpty(mCachedDir))
            {
                mCachedDir = Application.dataPath;
                int lindex = mCachedDir.LastIndexOf("/");
                mCachedDir = mCachedDir.Substring(0, lindex);
                lindex = mCachedDir.LastIndexOf("/");
                mCachedDir = mCachedDir.Substring(0, lindex);
                mCachedDir = mCachedDir + "/" +"Documents"+ "/";
                if (!System.IO.Directory.Exists(mCachedDir))
                {
                   System.IO.Directory.CreateDirectory(mCachedDir);
                }
            }
            return mCachedDir;
        }

    }
    /// <summary>
    /// Returns the first attribute on the field that can be cast to T, ignoring inherited ones, or
    /// null when none matches.
    /// </summary>
    public static T GetCustomAttribute<T>(FieldInfo f) where T : class
    {
        T ret = null;
        object[] arr = f.GetCustomAttributes(false);
        foreach (var attr in arr)
        {
            ret = attr as T;
            if (null != ret)
            {
                break;
            }
        }
        return ret;
    }
    /// <summary>
    /// Converts the boxed CryptoIntVar to a plain int and returns it boxed as object. Any other
    /// argument type fails at the cast.
    /// </summary>
    public static object CryptoIntParser(object arg)
    {
        CryptoIntVar cVar = (CryptoIntVar)arg;
        int retV = (int)cVar;
        return retV;
    }
    public static object CryptoFloatParser(object arg)
    {
        CryptoFloatVar cVar = (CryptoFloatVar)arg;
        float retV = (float)cVar;
        return retV;
    }
    /// <summary>
    /// Formats as "yyyy-MM-dd HH:mm".
    /// </summary>
    public static string ConvertUnixTimestamp(int time)
    {
        return ConvertUnixTimestamp(time, "yyyy-MM-dd HH:mm");
    }
    public static string ConvertUnixTimestamp(int time,string fmt)
    {
        // The epoch DateTime has no kind set, so ToLocalTime treats it as UTC and shifts it to the
        // device's time zone.
        System.DateTime dt = new System.DateTime(1970, 1, 1, 0, 0, 0);//创建1970.1.1 0:0:0的DateTime对象
        System.DateTime dt1 = dt.AddSeconds((double)time).ToLocalTime(); //转换为本地时间
        return dt1.ToString(fmt);
    }

    /// <summary>
    /// Field types counted as base types by IsBaseType; only fields of exactly these types are
    /// handled by CloneSameProperties.
    /// </summary>
    static System.Type[] sCloneTypes = new System.Type[] { typeof(int), typeof(string), typeof(bool) ,typeof(float), 
    typeof(CryptoIntVar),typeof(CryptoFloatVar)};
    /// <summary>
    /// Pairs public instance fields by name, skipping any pair whose types differ or whose type is
    /// not in sCloneTypes. For each remaining pair it reads the value from newObj and writes it
    /// into srcObj.
    /// </summary>
    public static void CloneSameProperties(object srcObj, object newObj)
    {
        FieldInfo[] srcFs = srcObj.GetType().GetFields();
        System.Type newType = newObj.GetType();
        foreach (var f in srcFs)
        {
            var newF = newType.GetField(f.Name);
            //check null or types not same
            if (null == newF || f.FieldType != newF.FieldType) 
            {
                continue;
            }
            bool isBaseType = IsBaseType(f.FieldType);
            if (!isBaseType)//not base type then ignore it
            {
                continue;
            }
            f.SetValue(srcObj, newF.GetValue(newObj));
        }
    }
    //判断委托的实例是否被销毁
    public static bool IsDelegateTargetIsNull(System.Delegate dlg)
    {
        // Reports true for a null delegate and for one with no target; that includes a delegate
        // bound to a static method, whose Target is null.
        if (null == dlg)
        {
            return true;
        }
        System.Object dlgTarget = dlg.Target;
        if (null == dlgTarget)
        {
            return true;
        }
        // Unity overloads == for objects it has destroyed, so a destroyed MonoBehaviour compares
        // equal to null even though the reference is still set.
        if (dlgTarget is MonoBehaviour && null == (dlgTarget as MonoBehaviour))
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// 工厂处理新的消息类，将Json数据类型转换为相应的具体类
    /// </summary>
    /// <returns>The custom message from json data.</returns>
    /// <param name="type">Type.</param>
    /// <param name="has">Has.</param>
	public static protocol.s2c.Scmd30010.NewGeneralMessage GetNewMsgFromJosnData(int type, Hashtable has) {
		// Maps the numeric message type to a concrete message class and fills it from the
		// hashtable. Types 101 and 102 both become invite messages. Any unknown type returns null.
		protocol.s2c.Scmd30010.NewGeneralMessage msgObj = null;
		switch(type) {
		// 行军消息
		case 1:
			msgObj = SgJson.JsonDataReflector.Instance.getCustomObjectFromJsonData<protocol.s2c.Scmd30010.NewSendArmyMessage>(has);
			break;

		case 3:
			msgObj = SgJson.JsonDataReflector.Instance.getCustomObjectFromJsonData<protocol.s2c.Scmd30010.NewGuildNotifyMessage>(has);
			break;

		case 4:
			msgObj = SgJson.JsonDataReflector.Instance.getCustomObjectFromJsonData<protocol.s2c.Scmd30010.NewGuildMessage>(has);
			break;

		case 5:
			msgObj = SgJson.JsonDataReflector.Instance.getCustomObjectFromJsonData<protocol.s2c.Scmd30010.NewRedPackMessage>(has);
			break;

		case 101:
			msgObj = SgJson.JsonDataReflector.Instance.getCustomObjectFromJsonData<protocol.s2c.Scmd30010.NewInviteMessage>(has);
			break;

		case 102:
			msgObj = SgJson.JsonDataReflector.Instance.getCustomObjectFromJsonData<protocol.s2c.Scmd30010.NewInviteMessage>(has);
			break;

		case 7:
			msgObj = SgJson.JsonDataReflector.Instance.getCustomObjectFromJsonData<protocol.s2c.Scmd30010.NewWorldMessage>(has);
			break;
		case 71:
			msgObj = SgJson.JsonDataReflector.Instance.getCustomObjectFromJsonData<protocol.s2c.Scmd30010.FightDataMessage>(has);
			break;
		case 8:
			msgObj = SgJson.JsonDataReflector.Instance.getCustomObjectFromJsonData<protocol.s2c.Scmd30010.NewSystemMessage>(has);
			break;
		case 81:
			msgObj = SgJson.JsonDataReflector.Instance.getCustomObjectFromJsonData<protocol.s2c.Scmd30010.SystemFightMessage>(has);
			break;
		case 9:
			msgObj = SgJson.JsonDataReflector.Instance.getCustomObjectFromJsonData<protocol.s2c.Scmd30010.NewSystemUnionMessage>(has);
			break;
		case 10:
			msgObj = SgJson.JsonDataReflector.Instance.getCustomObjectFromJsonData<protocol.s2c.Scmd30010.NewEWarSendArmyMessage>(has);
			break;
		default:
			break;
		}
		return msgObj;
	}

    /// <summary>
    /// Exact type equality, so derived or nullable types do not match.
    /// </summary>
    static bool IsBaseType(System.Type t)
    {
        foreach (var tp in sCloneTypes)
        {
            if (tp == t)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// 由json数组生成泛型类的json字符串
    /// 支持如下格式：
    /// {"status":"ok","heroBonus":[{"positionBonusName":"位置类波","extraPercent":1}]}
    /// 以上json为指定<T>为类：
    /// public class HeroBonusCollection
    /// {
    //        public Array<HeroBonus> heroBonus;    //Garison Bonus  
    //   } 
    /// 也可不指定外层结构，直接指定json数组格式中各元素类型<T>，如下格式：
    ///  [{"die":0,"heroId":981046519},{"die":0,"heroId":-613439981},{"die":0,"heroId":-613439982}]
    ///  以上json格式指定类:
    ///  public class ArmyGarrisonData {
    ///  public int die;        //如果为1，表示死亡
    ///  public int heroId;    //见MSG_ID_GARISON
    ///  }
    ///  其他通过rt.json.decode得到的json串如果不符合以上格式，使用该接口生成的结果不可预期。
    /// </summary>
    /// <returns>The json array.</returns>
    /// <param name="jstr">Jstr.</param>
    /// <typeparam name="T">The 1st type parameter.</typeparam>
    public static T ParseJsonArray<T>(string jstr) where T:class
    {
        // Returns null when the decoded top level is not an array, e.g. for a JSON object string.
        T retGt = null;
        ArrayList jArr = SgJson.RuntimeJSON.jsonDecode(jstr) as ArrayList;
        if (null != jArr)
        {
            retGt = SgJson.JsonDataReflector.Instance.getCustomGenericObjectFromArray<T>(jArr);
        }
        return retGt;
    }

    /// <summary>
    /// 由json格式正规的类生成泛型类，应用为：
    /// 参考接口ParseJsonArray<T>(string jstr)
    /// </summary>
    /// <returns>The json object.</returns>
    /// <param name="jstr">Jstr.</param>
    /// <typeparam name="T">The 1st type parameter.</typeparam>
    public static T ParseJsonObject<T>(string jstr) where T:class
    {
        // Returns null when the decoded top level is not a JSON object, e.g. for an array string.
        T retGt = null;
        Hashtable jArr = SgJson.RuntimeJSON.jsonDecode(jstr) as Hashtable;
        if (null != jArr)
        {
            retGt = SgJson.JsonDataReflector.Instance.getCustomObjectFromJsonData<T>(jArr);
        }
        return retGt;
    }
    /// <summary>
    /// Server names for resources: Food maps to "oil". Cash and any other value give an empty
    /// string.
    /// </summary>
    public static string ConvertServerResName(Resource r)
    {
        switch (r)
        {
            case Resource.RESOURCE_Diamond:
                return "gem";
            case Resource.RESOURCE_Gold:
                return "gold";
            case Resource.RESOURCE_Food:
                return "oil";
            case Resource.RESOURCE_Iron:
                return "iron";
            default: break;
        }
        return string.Empty;
    }
	

	/// <summary>
	/// Cached entry per avatar ID and level. It holds the loaded prefab and, once found, the
	/// renderer that GetArmyStruct restyles.
	/// </summary>
	class AvatarStruct {
		public GameObject prefab = null;
		public Material mat = null;
		public MeshRenderer render = null;
	}
}
