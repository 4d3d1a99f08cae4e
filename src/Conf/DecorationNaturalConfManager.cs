/*
 * Loads decoration and natural-object settings from one download whose JSON object holds two
 * arrays, under cDecorationsKey and cNaturalsKey. Decorations map straight to DecorationConf. The
 * naturals array mixes row kinds, so each row's type tag routes it either to NaturalConf or to
 * respawn handling, where rows are grouped by levelMax into RespawnConf entries. The lookups by
 * object ID and the RespawnProbability list are built from the parsed data on first access and
 * kept afterwards. ConfKeysManager supplies the freshness check and URL.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

namespace Conf
{
    /// <summary>
    /// A decoration row: the BuildingConf fields plus a build cost.
    /// </summary>
    public class DecorationConf : BuildingConf
    {
        /// <summary>
        /// 装饰物建造铜钱    【sk:eq】
        /// </summary>
        public CryptoIntVar buildCost = (CryptoIntVar)0;
    }

    /// <summary>
    /// Holds only the tag that GetTypeArray reads to route a row.
    /// </summary>
    public class NaturalBaseConf
    {
        public NaturalSk type;
    }

	#region class data 大自然
    /// <summary>
    /// The row type used for naturals rows whose type is NaturalSk.Natural.
    /// </summary>
    public class NaturalConf : NaturalBaseConf
    {
        /// <summary>
        /// Id   【sk:eq】
        /// </summary>
		public WOEObjectID id = WOEObjectID.NID_AppleTree;

        /// <summary>
        /// 自然物名称 【sk:default】
        /// </summary>
        public string name = string.Empty;

        /// <summary>
        /// 清除所花金钱 【sk:eq】
        /// </summary>
        public CryptoIntVar clearCost = (CryptoIntVar)0;

        /// <summary>
        /// 清除掉落数 1 【sk:eq】
        /// </summary>
        public CryptoIntVar lootCount1 = (CryptoIntVar)0;

        /// <summary>
        /// 清除掉落数 2 【sk:eq】
        /// </summary>
        public CryptoIntVar lootCount2 = (CryptoIntVar)0;

        /// <summary>
        /// Y轴偏移  【sk:default】
        /// </summary>
        public float uiYOffset;

        /// <summary>
        /// 占地宽度 【sk:default】
        /// </summary>
        public int buildingWidth;

        /// <summary>
        /// 占地高度 【sk:default】
        /// </summary>
        public int buildingHeight;

        /// <summary>
        /// 碰撞器宽度 【sk:default】
        /// </summary>
        public int colliderWidth;

        /// <summary>
        /// 碰撞器高度 【sk:default】
        /// </summary>
        public int colliderHeight;

        /// <summary>
        /// 清除需要的自然精灵粉末
        /// </summary>
        public Resource clearResource;

        /// <summary>
        /// 清除时间*小时 【sk:default】
        /// </summary>
        public int clearTimeHour;

        /// <summary>
        /// 清除时间*分钟 【sk:default】
        /// </summary>
        public int clearTimeMinute;

        /// <summary>
        /// 清除时间*秒钟 【sk:default】
        /// </summary>
        public int clearTimeSecond;

        /// <summary>
        /// 清出来的自然精灵粉末 1    【sk:default】
        /// </summary>
        public Resource lootResource1;

        /// <summary>
        /// 清出来的自然精灵粉末 2    【sk:default】
        /// </summary>
        public Resource lootResource2;
    }
	#endregion //end of class data

	#region class data 刷新处理 自然物刷新时要根据类型做不同的判断和处理
    /// <summary>
    /// One respawn candidate with its probability.
    /// </summary>
    public class RespawnData
    {
        public float probability;
        public WOEObjectID objectID = WOEObjectID.NID_AppleTree;
    }

    /// <summary>
    /// Respawn settings for one levelMax; all respawn rows that share a levelMax are merged into
    /// the same instance.
    /// </summary>
    public class RespawnConf : NaturalBaseConf
    {
        public CryptoIntVar levelMax = (CryptoIntVar)0;
        public List<RespawnData> respawnData;
    }

	#endregion //end of class data

	public class DecorationNaturalConfManager : BaseConf<DecorationNaturalConfManager>
	{
        private const string cDecorationsKey = "cnf_client_decorations";
        private const string cNaturalsKey = "cnf_client_naturals";
		/// <summary>
		/// Both section names joined by "-"; this combined string is the key looked up in
		/// ConfKeysManager.
		/// </summary>
		private const string CFG_KEY = cDecorationsKey + "-" + cNaturalsKey;
        private List<DecorationConf> cnf_decorations;
        private List<NaturalConf> cnf_naturals;

        /// <summary>
        /// Respawn settings keyed by levelMax, created anew on every parse.
        /// </summary>
        private Dictionary<int, RespawnConf> mRespawnDict;
        /// <summary>
        /// Built on first access and kept afterwards; ParseServerConf does not reset it.
        /// </summary>
        private List<RespawnConf> mCachedRespawns;

		/// <summary>
		/// Lazy lookup caches; ParseServerConf does not reset them, so once built they keep the
		/// rows from the parse that was current at that time.
		/// </summary>
		private Dictionary<WOEObjectID, NaturalConf> mNaturalDict;
		private Dictionary<WOEObjectID, DecorationConf> mDecorationDict;

		public DecorationNaturalConfManager()
		{
		}

        public override void LoadAssets(MonoBehaviour launcher, Action dlg)
		{
            mDlg = dlg;

            LoadAssetsWithKey(launcher, new AConf.DlgCheck(ConfKeysManager.Instance.IsAssetNeedUpdata), 
                              new AConf.DlgUrl(ConfKeysManager.Instance.GetUrl), CFG_KEY);
		}

		/// <summary>
		/// The order matters. Both arrays are read from the top-level object, and the naturals
		/// array is then split twice by type, once for natural rows and once for respawn rows. Only
		/// after that is the respawn dictionary created and filled.
		/// </summary>
		protected override void ParseServerConf(byte[] bts)
		{
			string plainString = NSSnsProxy.Instance.DecompressBytes(bts);
			Hashtable lst = NSSnsProxy.Instance.jsonDecode(plainString) as Hashtable;

            // decoration
            ArrayList arrSrc = lst[cDecorationsKey] as ArrayList; 
            cnf_decorations = SgJson.JsonDataReflector.Instance.getCustomGenericObjectFromArray<List<DecorationConf>>(arrSrc);
            
            // naturals
            arrSrc = lst[cNaturalsKey] as ArrayList;
            
            // naturals
            ArrayList arrNaturals = GetTypeArray(arrSrc, NaturalSk.Natural);
            cnf_naturals = SgJson.JsonDataReflector.Instance.getCustomGenericObjectFromArray<List<NaturalConf>>(arrNaturals);
            
            // respawns
            ArrayList arrRespawns = GetTypeArray(arrSrc, NaturalSk.Respawn);
            // 初始化数据结构
            mRespawnDict = new Dictionary<int, RespawnConf>();
            FillDataToRespawnDict(arrRespawns);
        }

        /// <summary>
        /// For each respawn row with a non-empty levelMax, finds or creates the RespawnConf for
        /// that level and passes the row to CopyCombatDataToObject along with the RespawnData type.
        /// Rows without levelMax are skipped. For example, rows with levelMax 5, 5 and 8 give two
        /// entries, keyed 5 and 8, and both level-5 rows go into one object.
        /// </summary>
        private void FillDataToRespawnDict(ArrayList srcArr)
        {
            Type type = typeof(RespawnData);
            string keyLvMax = "levelMax";
            foreach (Hashtable itor in srcArr)
            {
                string tmpStr = string.Empty;
                if (itor.ContainsKey(keyLvMax))
                {
                    tmpStr = itor[keyLvMax].ToString();
                }
                if (string.IsNullOrEmpty(tmpStr))
                {
                    continue;
                }
                // int.Parse throws if levelMax is not an integer string.
                int lvMax = int.Parse(tmpStr);
                RespawnConf dataInfo = null;
                if(mRespawnDict.ContainsKey(lvMax))
                {
                    dataInfo = mRespawnDict[lvMax];
                }
                else
                {
                    dataInfo = new RespawnConf();
                    mRespawnDict[lvMax] = dataInfo;
                }
                CopyCombatDataToObject(itor, dataInfo, type);
            }
        }
        /// <summary>
        /// Deserializes each row as NaturalBaseConf only to read its type. It returns the matching
        /// raw Hashtable rows unchanged, in their original order.
        /// </summary>
        private ArrayList GetTypeArray(ArrayList srcLst, NaturalSk sk)
        {
            ArrayList ret = new ArrayList();
            foreach (Hashtable itor in srcLst)
            {
                NaturalBaseConf baseCnf = SgJson.JsonDataReflector.Instance.getCustomObjectFromJsonData<NaturalBaseConf>(itor);
                if (sk == baseCnf.type)
                {
					ret.Add(itor);
                }
            }
            return ret;
        }

        /// <summary>
        /// Returns null for an ID that has no decoration row.
        /// </summary>
        public DecorationConf GetDecorationData(WOEObjectID objectID)
        {
			var dict = DecorationDict;
            if (!dict.ContainsKey(objectID))
            {
                return null;
            }
            return dict[objectID];
        }

        public NaturalConf GetNaturalData(WOEObjectID oId)
        {
			var dict = NaturalDict;
            if (!dict.ContainsKey(oId))
            {
                return null;
            }
            return dict[oId];
        }

        /// <summary>
        /// Built once from mRespawnDict in its enumeration order, which Dictionary does not
        /// document as sorted by levelMax. Each element stands for a distinct levelMax.
        /// </summary>
        public List<RespawnConf> RespawnProbability
        {
            get
            {
                if (null == mCachedRespawns)
                {
                    mCachedRespawns = new List<RespawnConf>();
                    foreach (var itor in mRespawnDict.Values)
                    {
                        mCachedRespawns.Add(itor);
                    }
                }
                return mCachedRespawns;
            }
        }

		/// <summary>
		/// Dictionary.Add throws on a repeated id, so each natural id must appear only once.
		/// </summary>
		private Dictionary<WOEObjectID, NaturalConf> NaturalDict
		{
			get
			{
				if (null == mNaturalDict)
				{
					mNaturalDict = new Dictionary<WOEObjectID, NaturalConf>();
					foreach (var itor in cnf_naturals)
					{
						mNaturalDict.Add(itor.id, itor);
					}
				}
				return mNaturalDict;
			}
		}

		/// <summary>
		/// Decoration ids must likewise be unique, or Add throws.
		/// </summary>
		private Dictionary<WOEObjectID, DecorationConf> DecorationDict
		{
			get
			{
				if (null == mDecorationDict)
				{
					mDecorationDict = new Dictionary<WOEObjectID, DecorationConf>();
					foreach (var itor in cnf_decorations)
					{
						mDecorationDict.Add(itor.id, itor);
					}
				}
				return mDecorationDict;
			}
		}
	}
}
