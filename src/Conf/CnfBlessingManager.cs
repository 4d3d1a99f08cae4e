/*
 * Holds the blessing table. ParseServerConf decompresses the downloaded bytes, decodes a JSON
 * array and maps each element to a BlessingData, replacing the whole table, and GetData finds a
 * row by ID. The download check and URL come from ConfKeysManager, so its key index has to be
 * loaded before LoadAssets here runs. Each BlessingData turns its ten per-level fields into cached
 * lists on first use and clamps the requested level into range, so callers may pass levels outside
 * 1 to 10. GetTypeVal picks which of those lists a blessing type reads from.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Conf
{
    //迷雾神瞳配置
	public class CnfBlessingManager : BaseConf<CnfBlessingManager>
	{
        /// <summary>
        /// Key that ConfKeysManager maps to this table's URL and md5; IsAssetNeedUpdata also builds
        /// the local file name from it.
        /// </summary>
        private const string CFG_KEY = "cnf_blessing";
        /// <summary>
        /// Null until ParseServerConf runs, and null again after Clear.
        /// </summary>
        private CnfBlessing cnf;
        
		#region for client
        public CnfBlessing GetConfig()
		{
			return cnf;
		}

        /// <summary>
        /// Linear scan that returns the first row whose ID matches, or null when none does. The
        /// table must be loaded, because cnf is dereferenced without a check.
        /// </summary>
        public BlessingData GetData(string id)
        {
            foreach (var data in cnf.cnf_blessing)
            {
                // The static string.Equals compares ordinally and accepts a null id, which then
                // matches only a row whose ID is null.
                if (string.Equals(data.ID, id))
                {
                    return data;
                }
            }
            return null;
        }

		/// <summary>
		/// Drops the table, so GetConfig returns null and GetData cannot be used until the next
		/// parse.
		/// </summary>
		public void Clear()
		{
			cnf = null;
		}
		#endregion

		/// <summary>
		/// Keeps the completion callback in the base class's mDlg, then hands loading to
		/// LoadAssetsWithKey with ConfKeysManager's freshness check and URL lookup bound as
		/// delegates.
		/// </summary>
		public override void LoadAssets(MonoBehaviour mono, Action dlg)
		{
			mDlg = dlg;
			
			LoadAssetsWithKey(mono, new AConf.DlgCheck(ConfKeysManager.Instance.IsAssetNeedUpdata), 
			                  new AConf.DlgUrl(ConfKeysManager.Instance.GetUrl), CFG_KEY);
        }

        /// <summary>
        /// The bytes hold compressed JSON whose top level must be an array, because the as-cast
        /// yields null for anything else.
        /// </summary>
        protected override void ParseServerConf(byte[] bts)
        {
			string plainString = NSSnsProxy.Instance.DecompressBytes(bts);
			ArrayList lst = NSSnsProxy.Instance.jsonDecode(plainString) as ArrayList;
			// Every parse builds a new wrapper, so rows handed out earlier keep their values and
			// are no longer part of the table.
			cnf = new CnfBlessing();
			cnf.cnf_blessing = SgJson.JsonDataReflector.Instance.getCustomGenericObjectFromArray<List<BlessingData>>(lst);
        }
	}

	#region class data 祝福神瞳
	/// <summary>
	///  记录祝福神瞳的类型数值等信息
	/// </summary>
    public class BlessingData
    {
        /// <summary>
        /// Caches filled on first use by GetLevelVal, GetAntiAtkVal, GetAntiHpVal and AntiTypeIsOk.
        /// Each is built once from the public fields and is not rebuilt if those fields change
        /// later.
        /// </summary>
        private List<CryptoIntVar> lvs;
        private List<CryptoIntVar> mAntiAkts;
        private List<CryptoIntVar> mAntiHps;
        private List<WOEObjectID> mAntiTypes;

        /// <summary>
        ///  祝福瞳ID
        /// </summary>
        public string ID = string.Empty;

        /// <summary>
        ///  祝福瞳名字
        /// </summary>
        public string name = string.Empty;

        /// <summary>
        ///  祝福瞳等级品阶 【 sk:eq,sort::[6]comparator:{k=quality,sort=basic_sort,order=asc}】
        /// </summary>
        public CryptoIntVar quality = (CryptoIntVar)0;

        /// <summary>
        ///  祝福瞳类型[其中01-02是只受科技树影响的瞳，03-04是两种加成都受影响的瞳] 【 sk:eq,editor:toggle::[01] 增加建筑+单位属性,[02]增加建筑属性,[03]增加单位属性,[04]增加单位属性(仅对路障生效)】
        /// </summary>
        public CryptoIntVar type = (CryptoIntVar)0;

        /// <summary>
        ///  精灵出售所得本源 【 sk:eq】
        /// </summary>
        public CryptoIntVar sale = (CryptoIntVar)0;

        /// <summary>
        ///  阅览界面描述文字 【 sk:default,editor:showLable:1::0】
        /// </summary>
        public string info = string.Empty;

        /// <summary>
        ///  类型一所属的技能类型 【 sk:eq】
        /// </summary>
        public string Category_1 = string.Empty;

        /// <summary>
        ///  瞳的等级一的属性值 【 sk:eq,editor:showLable:1::0】
        /// </summary>
        public CryptoIntVar lv_1 = (CryptoIntVar)0;

        /// <summary>
        ///  瞳的等级二的属性值 【 sk:eq,editor:showLable:1::0】
        /// </summary>
        public CryptoIntVar lv_2 = (CryptoIntVar)0;

        /// <summary>
        ///  瞳的等级三的属性值 【 sk:eq,editor:showLable:1::0】
        /// </summary>
        public CryptoIntVar lv_3 = (CryptoIntVar)0;

        /// <summary>
        ///  瞳的等级四的属性值 【 sk:eq,editor:showLable:1::0】
        /// </summary>
        public CryptoIntVar lv_4 = (CryptoIntVar)0;

        /// <summary>
        ///  瞳的等级五的属性值 【 sk:eq,editor:showLable:1::0】
        /// </summary>
        public CryptoIntVar lv_5 = (CryptoIntVar)0;

        /// <summary>
        ///  瞳的等级六的属性值 【 sk:eq,editor:showLable:1::0】
        /// </summary>
        public CryptoIntVar lv_6 = (CryptoIntVar)0;

        /// <summary>
        ///  瞳的等级七的属性值 【 sk:eq,editor:showLable:1::0】
        /// </summary>
        public CryptoIntVar lv_7 = (CryptoIntVar)0;

        /// <summary>
        ///  瞳的等级八的属性值 【 sk:eq,editor:showLable:1::0】
        /// </summary>
        public CryptoIntVar lv_8 = (CryptoIntVar)0;

        /// <summary>
        ///  瞳的等级九的属性值 【 sk:eq,editor:showLable:1::0】
        /// </summary>
        public CryptoIntVar lv_9 = (CryptoIntVar)0;

        /// <summary>
        ///  瞳的等级十的属性值 【 sk:eq,editor:showLable:1::0】
        /// </summary>
        public CryptoIntVar lv_10 = (CryptoIntVar)0;

        /// <summary>
        ///  类型三影响的建筑类型 【 sk:seqByAnd,editor:array::[,]】
        /// </summary>
        public string anti_types = string.Empty;

        /// <summary>
        ///  类型三影响类型中的攻防 【 sk:eq,editor:showLable:1::0】
        /// </summary>
        public string anti_lv_1 = string.Empty;

        /// <summary>
        ///  类型三影响类型中的攻防 【 sk:eq,editor:showLable:1::0】
        /// </summary>
        public string anti_lv_2 = string.Empty;

        /// <summary>
        ///  类型三影响类型中的攻防 【 sk:eq,editor:showLable:1::0】
        /// </summary>
        public string anti_lv_3 = string.Empty;

        /// <summary>
        ///  类型三影响类型中的攻防 【 sk:eq,editor:showLable:1::0】
        /// </summary>
        public string anti_lv_4 = string.Empty;

        /// <summary>
        ///  类型三影响类型中的攻防 【 sk:eq,editor:showLable:1::0】
        /// </summary>
        public string anti_lv_5 = string.Empty;

        /// <summary>
        ///  类型三影响类型中的攻防 【 sk:eq,editor:showLable:1::0】
        /// </summary>
        public string anti_lv_6 = string.Empty;

        /// <summary>
        ///  类型三影响类型中的攻防 【 sk:eq,editor:showLable:1::0】
        /// </summary>
        public string anti_lv_7 = string.Empty;

        /// <summary>
        ///  类型三影响类型中的攻防 【 sk:eq,editor:showLable:1::0】
        /// </summary>
        public string anti_lv_8 = string.Empty;

        /// <summary>
        ///  类型三影响类型中的攻防 【 sk:eq,editor:showLable:1::0】
        /// </summary>
        public string anti_lv_9 = string.Empty;

        /// <summary>
        ///  类型三影响类型中的攻防 【 sk:eq,editor:showLable:1::0】
        /// </summary>
        public string anti_lv_10 = string.Empty;

        /// <summary>
        ///  类型四影响的建筑类型 【 sk:seqByAnd,editor:showLable:1::0】
        /// </summary>
        public string anti_types_1 = string.Empty;

        /// <summary>
        ///  类型四影响类型中的攻防 【 sk:eq,editor:showLable:1::0】
        /// </summary>
        public string anti_hp_lv_1 = string.Empty;

        /// <summary>
        ///  类型四影响类型中的攻防 【 sk:eq,editor:showLable:1::0】
        /// </summary>
        public string anti_hp_lv_2 = string.Empty;

        /// <summary>
        ///  类型四影响类型中的攻防 【 sk:eq,editor:showLable:1::0】
        /// </summary>
        public string anti_hp_lv_3 = string.Empty;

        /// <summary>
        ///  类型四影响类型中的攻防 【 sk:eq,editor:showLable:1::0】
        /// </summary>
        public string anti_hp_lv_4 = string.Empty;

        /// <summary>
        ///  类型四影响类型中的攻防 【 sk:eq,editor:showLable:1::0】
        /// </summary>
        public string anti_hp_lv_5 = string.Empty;

        /// <summary>
        ///  类型四影响类型中的攻防 【 sk:eq,editor:showLable:1::0】
        /// </summary>
        public string anti_hp_lv_6 = string.Empty;

        /// <summary>
        ///  类型四影响类型中的攻防 【 sk:eq,editor:showLable:1::0】
        /// </summary>
        public string anti_hp_lv_7 = string.Empty;

        /// <summary>
        ///  类型四影响类型中的攻防 【 sk:eq,editor:showLable:1::0】
        /// </summary>
        public string anti_hp_lv_8 = string.Empty;

        /// <summary>
        ///  类型四影响类型中的攻防 【 sk:eq,editor:showLable:1::0】
        /// </summary>
        public string anti_hp_lv_9 = string.Empty;

        /// <summary>
        ///  类型四影响类型中的攻防 【 sk:eq,editor:showLable:1::0】
        /// </summary>
        public string anti_hp_lv_10 = string.Empty;

        /// <summary>
        ///  祝福瞳掉落权重 【 sk:eq】
        /// </summary>
        public CryptoIntVar per = (CryptoIntVar)1;

        /// <summary>
        /// Maps a blessing type to its value table. Types 1 and 2 both read the lv_ fields and 3
        /// reads the anti_lv_ strings. Every other value, including 4, 0 or a negative, falls
        /// through to the anti_hp_lv_ strings. For example, type 3 with lv 2 returns anti_lv_2
        /// parsed as an int.
        /// </summary>
        public int GetTypeVal(int type, int lv)
        {
            if (type == 1)
            {
                return GetLevelVal(lv);
            }
            if (type == 2)
            {
                return GetLevelVal(lv);
            }
            if (type == 3)
            {
                return GetAntiAtkVal(lv);
            }
            return GetAntiHpVal(lv);
        }

        /// <summary>
        /// Returns the lv_ value for a 1-based level, clamped to the ten stored levels. For
        /// example, lv 0 or below gives lv_1, and lv 15 gives lv_10.
        /// </summary>
        public int GetLevelVal(int lv)
        {
            // The list is built once in field order, so index 0 holds lv_1 and index 9 holds
            // lv_10.
            if (null == lvs)
            {
                lvs = new List<CryptoIntVar>();
                lvs.Add(lv_1);
                lvs.Add(lv_2);
                lvs.Add(lv_3);
                lvs.Add(lv_4);
                lvs.Add(lv_5);
                lvs.Add(lv_6);
                lvs.Add(lv_7);
                lvs.Add(lv_8);
                lvs.Add(lv_9);
                lvs.Add(lv_10);
            }
            int count = lvs.Count;
            if (count <= 0)
            {
                return 0;
            }
            // Converts the 1-based level to a list index clamped into range.
            int index = NormalizeLevel(lv, count);
            return (int)lvs[index];
        }

        /// <summary>
        /// Returns the anti_lv_ value for a level, parsing all ten strings on the first call. lv is
        /// clamped the same way as in GetLevelVal.
        /// </summary>
        public int GetAntiAtkVal(int lv)
        {
            if (null == mAntiAkts)
            {
                // The array order fixes the index order, so index 0 is anti_lv_1.
                string[] strs = new string[] { anti_lv_1, anti_lv_2, anti_lv_3, anti_lv_4, anti_lv_5,
                                               anti_lv_6, anti_lv_7, anti_lv_8, anti_lv_9, anti_lv_10 };
                mAntiAkts = new List<CryptoIntVar>();
                FormatArray(mAntiAkts, strs);
            }
            int count = mAntiAkts.Count;
            int index = NormalizeLevel(lv, count);
            return (int)mAntiAkts[index];
        }

        /// <summary>
        /// Works like GetAntiAtkVal, but over the anti_hp_lv_ strings and with its own cache.
        /// </summary>
        public int GetAntiHpVal(int lv)
        {
            if (null == mAntiHps)
            {
                string[] strs = new string[] { anti_hp_lv_1, anti_hp_lv_2, anti_hp_lv_3, anti_hp_lv_4, anti_hp_lv_5,
                                               anti_hp_lv_6, anti_hp_lv_7, anti_hp_lv_8, anti_hp_lv_9, anti_hp_lv_10 };
                mAntiHps = new List<CryptoIntVar>();
                FormatArray(mAntiHps, strs);
            }
            int count = mAntiHps.Count;
            int index = NormalizeLevel(lv, count);
            return (int)mAntiHps[index];
        }

        /// <summary>
        /// Appends one entry per string in order, so the list length equals strs.Length.
        /// </summary>
        private void FormatArray(List<CryptoIntVar> dstArr, string[] strs)
        {
            for (int i = 0; i < strs.Length; i++)
            {
                CryptoIntVar val = (CryptoIntVar)0;
                // A null or empty string counts as 0, so unset levels read as zero.
                if (string.IsNullOrEmpty(strs[i]))
                {
                    dstArr.Add(val);
                }
                else
                {
                    // int.Parse throws a FormatException on text that is not an integer, and the
                    // exception reaches the caller of the getter.
                    val = (CryptoIntVar)int.Parse(strs[i]);
                    dstArr.Add(val);
                }
            }
        }

        /// <summary>
        /// Turns a 1-based level into a 0-based index clamped to 0..cnt-1. With cnt 10, lv 1 gives
        /// 0, lv 10 gives 9, lv 0 gives 0 and lv 12 gives 9. A cnt of 0 would give -1, so callers
        /// must pass a positive count.
        /// </summary>
        private int NormalizeLevel(int lv, int cnt)
        {
            int index = lv - 1;
            index = index >= 0 ? index : 0;
            index = index < cnt ? index : cnt - 1;
            return index;
        }

        /// <summary>
        /// Reports whether id is one of the building types in anti_types. The string is split on
        /// CocUIUtility.ServerArraySplit with empty pieces dropped, and each piece is parsed as a
        /// WOEObjectID; the parsed list is cached on the first call.
        /// </summary>
        public bool AntiTypeIsOk(WOEObjectID id)
        {
            if (null == mAntiTypes)
            {
                string[] strs = anti_types.Split(CocUIUtility.ServerArraySplit, StringSplitOptions.RemoveEmptyEntries);
                mAntiTypes = new List<WOEObjectID>();
                foreach (string str in strs)
                {
                    // Enum.Parse accepts a member name or a number, is case-sensitive here, and
                    // throws ArgumentException for anything else.
                    WOEObjectID objectID = (WOEObjectID)Enum.Parse(typeof(WOEObjectID), str);
                    mAntiTypes.Add(objectID);
                }
            }
            // An empty anti_types gives an empty list, so every id returns false.
            return mAntiTypes.Contains(id);
        }
    }

	/// <summary>
	/// Wrapper whose single list is filled by CnfBlessingManager.ParseServerConf.
	/// </summary>
	public class CnfBlessing
	{
        /// <summary>
        /// 祝福神瞳配置
        /// </summary>
		public List<BlessingData> cnf_blessing;  
	}

    #endregion //end of class data
}
