/*
 * Holds level data as a ScriptableObject: maps, stages and difficulty-specific challenges. It is
 * loaded through GameDataLoader the first time Instance is read, and Init then builds lookup
 * dictionaries and links each challenge to its map and stage. The reward helpers convert challenge
 * gold, food and diamond rewards to and from a JSON form, so values sent by the server can
 * overwrite the gold and food amounts.
 */
using UnityEngine;
using System.Collections.Generic;
using System;




public class LevelSaveData : ScriptableObject
{
    //安放默认为章节索引的0
    public const string kStageIdDefault = "Default";
    //！教学章节ID
    public const string kStageIdTutorial = "Tutorial";

	//! 帝国挑战章节
	public const string kStageIdChallenge = "EmpireChallenge";
    //！教学地图ID
    public const string kMapIdTutorial = "TutMap";
    /// <summary>
    /// Values run from 0 to 4; UniqueId formats them as numbers, so Elite becomes "1".
    /// </summary>
    public enum Difficulty
	{
		Normal = 0,
		Elite,
		Boss,
		EmpireChallenge,
		Hero,
	}

	[Serializable]
	public class Reward
	{
		public Resource m_Res;
		public CryptoIntDefined m_Value;
	}

	[Serializable]
	public class Map
	{
		public string m_Id;
		/// <summary>
		/// Still serialized; it is only hidden in the Inspector.
		/// </summary>
		[HideInInspector]
		public string m_Data;   

		/// <summary>
		/// The NonSerialized fields here and below are filled by Init, not loaded from the asset.
		/// </summary>
		[NonSerialized]
		public int mIndex;
		[NonSerialized]
		public List<Challenge>	mChallenges = new List<Challenge>();
	}

	[Serializable]
	public class Stage
	{
		public string m_Id;
		public string[] m_Condition;
		public bool m_IsClose;

		[NonSerialized]
		public int mIndex;
		[NonSerialized]
		public bool mFinished;
		[NonSerialized]
		public List<Challenge>	mChallenges = new List<Challenge>();
	}

	[Serializable]
	public class Challenge
	{
		public string m_StageId;
		public string m_MapId;
		public Difficulty m_Difficulty;
		public Reward[] m_Rewards;
		public int m_Index;
		public int[] m_Limits;

		[NonSerialized]
		public Stage mStage;
		[NonSerialized]
		public Map mMap;
		[NonSerialized]
		public int mStar;

		private string	mChallengeId;
		private string	mUniqueId;

		/// <summary>
		/// Built lazily and cached. For stage "S1", map "M2" and Elite, the result is "S1_M2_1".
		/// </summary>
		public string UniqueId
		{
			get
			{
				if (string.IsNullOrEmpty(mUniqueId))
				{
					mUniqueId = ChallengeId + "_" + m_Difficulty.ToString("D");
				}

				return mUniqueId;
			}
		}

		/// <summary>
		/// Shared by every difficulty of the same stage and map pair; this is the key for
		/// mDictChallenges.
		/// </summary>
		public string ChallengeId
		{
			get
			{
				if (string.IsNullOrEmpty(mChallengeId))
				{
					mChallengeId = m_StageId + "_" + m_MapId;
				}

				return mChallengeId;
			}
		}
	}

    //！用来本地化的资源数据
    [Serializable]
    public class JsonResource 
    {
        public int gold;
        public int oil;
        public int gem;
        public string m_MapId = string.Empty;
    }

    [Serializable]
    public class MapResources
    {
        public MapResources()
        {
            maps = new List<JsonResource>();
        }
        public List<JsonResource> maps;
    }

	public LevelSaveData.Map[]			m_Maps;
	public LevelSaveData.Stage[]		m_Stages;
	public LevelSaveData.Challenge[]	m_Challenges;
	public int m_PlayerChallengeMinCount;
	public int[]	m_ChallengeDonateValue;
    public int m_EnergyCost;

	[NonSerialized]
	public SerializableDictionary<string, LevelSaveData.Map>		mDictMaps;
	[NonSerialized]
	public SerializableDictionary<string, LevelSaveData.Stage>		mDictStages;
	[NonSerialized]
	public SerializableDictionary<string, List<LevelSaveData.Challenge>>	mDictChallenges;

	public const string NAME = "LevelSaveData";
	public static LevelSaveData s_CachedInstance;
	/// <summary>
	/// The first read loads the asset and runs Init. Assigning s_CachedInstance directly would skip
	/// Init.
	/// </summary>
	public static LevelSaveData Instance
	{
		get
		{
			if (s_CachedInstance == null)
			{
				s_CachedInstance = GameDataLoader.Load<LevelSaveData>(NAME);
				s_CachedInstance.Init();
			}

			return s_CachedInstance;
		}
	}
		
	public static void Save()
	{
	}

	/// <summary>
	/// Returns null for an unknown id. mDictMaps exists only after Init has run.
	/// </summary>
	public LevelSaveData.Map FindMap(string id)
	{
		LevelSaveData.Map map;
		mDictMaps.TryGetValue(id, out map);

		return map;
	}

	private void Init()
	{
		mDictMaps = new SerializableDictionary<string, LevelSaveData.Map>();
		mDictStages = new SerializableDictionary<string, LevelSaveData.Stage>();
		mDictChallenges = new SerializableDictionary<string, List<LevelSaveData.Challenge>>();

		int i = 0;
		foreach (LevelSaveData.Map m in m_Maps)
		{
			// Dictionary.Add throws on a duplicate map id; mIndex is the map's position in m_Maps.
			mDictMaps.Add(m.m_Id, m);
			m.mIndex = i++;
		}

		i = 0;
		foreach (LevelSaveData.Stage s in m_Stages)
		{
			mDictStages.Add(s.m_Id, s);
			s.mIndex = i++;
		}

		// Sorts m_Challenges in place by m_Index, so every list filled below is in m_Index order.
		// Array.Sort is not stable, so challenges with equal m_Index can end up in any order.
		Array.Sort(m_Challenges, ChallengeUniqueIdComparer);
		foreach (LevelSaveData.Challenge c in m_Challenges)
		{
			string id = c.ChallengeId;

			List<LevelSaveData.Challenge> clist;
			if (!mDictChallenges.TryGetValue(id, out clist))
			{
				clist = new List<LevelSaveData.Challenge>();
				mDictChallenges.Add(id, clist);
			}
			clist.Add(c);

			LevelSaveData.Map m;
			// A challenge whose map or stage id is unknown is still grouped, but its mMap or
			// mStage stays null.
			if (mDictMaps.TryGetValue(c.m_MapId, out m))
			{
				m.mChallenges.Add(c);
				c.mMap = m;
			}

			LevelSaveData.Stage s;
			if (mDictStages.TryGetValue(c.m_StageId, out s))
			{
				s.mChallenges.Add(c);
				c.mStage = s;
			}
		}
	}

	public static int ChallengeUniqueIdComparer(
		LevelSaveData.Challenge c1, LevelSaveData.Challenge c2)
	{
		if (c1.m_Index < c2.m_Index)
			return -1;
		else if (c1.m_Index > c2.m_Index)
			return 1;

		return 0;
	}

    //！从静态数据获取本地化资源数据
    public MapResources GetLocalMapResources()
    {
        MapResources mapResources = new MapResources();
        // Reads the challenges of Instance, not this object. One entry is written per challenge,
        // so a map with several difficulties appears several times.
        foreach (var c in Instance.m_Challenges)
        {
            JsonResource jsonRes = new JsonResource();
            jsonRes.m_MapId = c.m_MapId;
            foreach (var r in c.m_Rewards)
            {
                // Food rewards go into the oil field and diamond rewards into gem.
                if (r.m_Res == Resource.RESOURCE_Gold)
                    jsonRes.gold = r.m_Value;
                else if (r.m_Res == Resource.RESOURCE_Food)
                    jsonRes.oil = r.m_Value;
                else if (r.m_Res == Resource.RESOURCE_Diamond)
                    jsonRes.gem = r.m_Value;
            }
            mapResources.maps.Add(jsonRes);
        }
        return mapResources;
    }
    /// <summary>
    /// 将服务端，以json的格式传入信息反序列
    /// </summary>
    public void FillMapResourcesFromJson(string jstr)
    {
        // JsonUtility matches the field names maps, gold, oil, gem and m_MapId.
        MapResources mapResources = JsonUtility.FromJson<MapResources>(jstr);
        FillMapResources(mapResources);
    }
    /// <summary>
    /// 将服务端传入的信息填充问本地化信息
    /// </summary>
    /// <param name="data"></param>
    public void FillMapResources(MapResources data)
    {
        // Each entry overwrites the gold and food rewards of every challenge on its map. If two
        // entries share a map id, the later one wins.
        foreach (var jsonRes in data.maps)
        {
            foreach (var challenge in m_Challenges)
            {
                if (challenge.m_MapId != jsonRes.m_MapId)
                    continue;

                foreach (var r in challenge.m_Rewards)
                {
                    if (r.m_Res == Resource.RESOURCE_Gold)
                        r.m_Value = jsonRes.gold;
                    else if (r.m_Res == Resource.RESOURCE_Food)
                        r.m_Value = jsonRes.oil;
                    //因为只要求修改UI上显示有这两个货币，所以可以忽略钻石
                }
            }
        }
    }

    /// <summary>
    /// Matches on map id rather than ChallengeId and returns the first match in the sorted order.
    /// </summary>
    private Challenge FindChallenge(string id)
    {
        foreach (var challenge in m_Challenges)
        {
            if (id == challenge.m_MapId)
                return challenge;
        }
        return null;
    }
}
