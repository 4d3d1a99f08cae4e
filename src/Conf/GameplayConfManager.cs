/*
 * Holds gameplay settings that arrive as flat key/data string pairs and turns them into typed
 * settings objects on request. ParseServerConf decompresses the server bytes, JSON-decodes them
 * and reflects them into a list of DataCfg. SetGlobalConfigs fills a second list from a Hashtable.
 * GetConfig and GetGlobalConfig both build an instance of the requested class by matching its
 * public field names to keys, then cache it by simple type name, so each class is built once per
 * cache lifetime. Several nested classes also parse their own string fields lazily on first
 * access.
 */
using SgJson;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Conf
{
	public class GameplayConfManager : BaseConf<GameplayConfManager>
	{
		#region const
		const string CFG_KEY = "cnf_gameplay";

		public const string cKeyIntegragedTrain = "IntegratedTraining";
        public const string cKeyAutoCollectResources = "AutoCollectResources";
        public const string cKeyIsArtifactCanRefine = "IsArtifactCanRefine";

		#endregion

		#region  define
		public class GameCfg
		{
			public List<DataCfg> cnf_gameplay = null;
		}

		/// <summary>
		/// 单个配置项
		/// </summary>
		public class DataCfg
		{
			public string key = string.Empty;
			public string data = string.Empty;
		}

		public class SwitchBranch
		{
			public int branch = 1;

		}

		/// <summary>
		/// 百度配置
		/// </summary>
		public class BaiduData
		{
			/// <summary>
			/// 1=重启，0＝不需要
			/// </summary>
			public int baidu_restart = 0;
			/// <summary>
			/// 这个版本号强制重启
			/// </summary>
			public string baidu_restart_ex = string.Empty;

			/// <summary>
			/// True only when the bundle version in AssetsHelper's server config equals
			/// baidu_restart_ex exactly; baidu_restart is not consulted here.
			/// </summary>
			public bool MultiAccount{
				get{
					ServerConfig svConf = AssetsHelper.Instance.SvConfig;
					if(svConf.platformCf.bundleVersion.Equals(baidu_restart_ex))
						return true;
					return false;
				}
			}	
		}

		/// <summary>
		/// 雇佣可领取条件配置
		/// </summary>
		public class EmpireLimitedData
		{
			/// <summary>
			/// 公会大本营小于3级，可申请数量
			/// </summary>
			public int union_join_limit_town;
			/// <summary>
			/// 公会大本营3级或3级以上，可申请数量
			/// </summary>
			public int union_join_old_limit;
			/// <summary>
			/// 未加入公会时，可申请数量
			/// </summary>
			public int union_join_other_limit;
			/// <summary>
			/// 已加入公会时，每周可领取数量
			/// </summary>
			public int union_weekly_join_limit;

		}

		public class NormalConfig
		{
			/// <summary>
			/// 修改名称设置
			/// </summary>
			public int change_name_charge = 1;
			public string open_change_name = "1:10";
			/// <summary>
			/// 1允许开启 -1 关闭
			/// </summary>
			public string open_player_avatar = "1|1|1";
			/// <summary>
			/// 是否允许开启头像
			/// </summary>
			public bool IsOpenPlayerAvatar {
				get {
					setAvatarInfo ();
					return isOpenPlayerAvatar;
				}
			}

			/// <summary>
			/// 是否允许开启头像框
			/// </summary>
			public bool IsOpenPlayerAvatarFrame {
				get {
					setAvatarInfo ();
					return isOpenPlayerAvatarFrame;
				}
			}

			/// <summary>
			/// 是否允许开启头衔
			/// </summary>
			public bool IsOpenPlayerTitle {
				get {
					setAvatarInfo ();
					return isOpenPlayerTitle;
				}
			}

			public string LimitChatNumber = "90|90|90";

			public int ChatTownLvLimit = 5;

			/// <summary>
			/// GetConfigFromHashtable matches on the C# field name, so when NormalConfig is filled
			/// there, the key read for this field is "unionMaxLevel".
			/// </summary>
			[SgJson.ServerName("union_max_level")]
			public int unionMaxLevel = 0;
			public int VipShipLimitVipLv = 11;

			private bool isOpenPlayerAvatar =false;
			private bool isOpenPlayerAvatarFrame =false;
			private bool isOpenPlayerTitle = false;
			private bool isSet = false;
			/// <summary>
			/// Parses open_player_avatar once, on the first read of any of the three properties.
			/// After that, isSet makes every read return the cached flags, so a later change to the
			/// string has no effect. The string must hold at least three '|'-separated integers,
			/// for avatar, frame and title in that order. A value of -1 disables its feature and
			/// any other number enables it, so "1|-1|1" gives avatar on, frame off and title on.
			/// Fewer parts throw IndexOutOfRangeException, and non-numbers throw FormatException.
			/// </summary>
			private void setAvatarInfo(){
				if (!isSet) {
					isSet = true;
					string[] vs = open_player_avatar.Split (new char[]{ '|' });
					isOpenPlayerAvatar = (int.Parse (vs [0]) == -1) ? false : true;
					isOpenPlayerAvatarFrame = (int.Parse (vs [1]) == -1) ? false : true;
					isOpenPlayerTitle = (int.Parse (vs [2]) == -1) ? false : true;
				}
			}
		}
		/// <summary>
		/// 切换目标队列
		/// </summary>
		public class NoRollback
		{
			/// <summary>
			/// 这些建筑不能切换目标（City,MineDrill,WallSegment）
			/// </summary>
			public string noRollbackTypes = string.Empty;

			private List<WOEObjectID> mNoTypes = null;
			/// <summary>
			/// On the first call, splits noRollbackTypes with CocUIUtility.ServerArraySplit, drops
			/// empty parts and parses each part as a WOEObjectID name; an unknown name makes
			/// Enum.Parse throw. The list is built once. Returns true when aId is not in it, so an
			/// empty noRollbackTypes lets every type roll back.
			/// </summary>
			public bool IsTypeCanRollback(WOEObjectID aId)
			{
				if(mNoTypes == null)
				{
					mNoTypes = new List<WOEObjectID>();
					string[] arrTypes = noRollbackTypes.Split(CocUIUtility.ServerArraySplit,StringSplitOptions.RemoveEmptyEntries);
					foreach(string t in arrTypes)
					{
						WOEObjectID tid = (WOEObjectID)Enum.Parse(typeof(WOEObjectID),t);
						mNoTypes.Add(tid);
					}
				}

				int index = mNoTypes.IndexOf(aId);
				if(index == -1)
					return true;
				return false;
			}
		}
		public class BuildAccTimeConf
		{
			/// <summary>
			/// 支持万能加速时间的物品,housand_gem1, housand_gem2, housand_gem3
			/// </summary>
			public string upgrade_acc_codes = string.Empty;

			private List<string> mCodes;
			/// <summary>
			/// Built once from upgrade_acc_codes, dropping empty parts, and the same list instance
			/// is returned on every read, so edits by one caller are seen by later readers. An
			/// empty string yields an empty list.
			/// </summary>
			public List<string> ItemCodes
			{
				get{
					if(mCodes == null)
					{
						mCodes = new List<string>();
						string[] codes = upgrade_acc_codes.Split(CocUIUtility.ServerArraySplit,StringSplitOptions.RemoveEmptyEntries);
						foreach(string c in codes)
						{
							mCodes.Add(c);
						}
					}
					return mCodes;
				}
			}
		}
		#endregion

		#region dynamic data
		List<DataCfg> mCfgs;
		Hashtable mCachedCfgs;

		List<DataCfg> mSrcGlobalCfgs;
		Hashtable mCachedGlobalCfgs;

		#endregion

		#region override
		/// <summary>
		/// 获取指定属性的配置
		/// </summary>
		/// <param name="fname">Fname.</param>
		public int GetConfField(string fname)
		{
			// Scans mCfgs for the first key equal to fname and parses its data as an int,
			// returning 0 when no key matches. Needs ParseServerConf to have set mCfgs first, and
			// non-integer data throws FormatException.
			int ret = 0;
			foreach(DataCfg c in this.mCfgs)
			{
				if(fname == c.key)
				{
					ret = int.Parse(c.data);
					break;
				}
			}
			return ret;
		}

		public T GetConfig<T>() where T:class
		{
			// Returns null until Init has created the cache and ParseServerConf has filled mCfgs.
			if(mCachedCfgs == null || mCfgs == null)
				return null;

            return GetConfigFromHashtable<T>(mCachedCfgs, mCfgs);
		}

		
		public override void LoadAssets (MonoBehaviour mono, Action dlg)
		{
			// Keeps the completion callback in mDlg and requests data under CFG_KEY, with
			// ConfKeysManager's singleton deciding whether an update is needed and resolving the
			// URL.
			this.mDlg = dlg;
            //only svr data
			this.LoadAssetsWithKey(mono,
				new BaseConf<ConfKeysManager>.DlgCheck(BaseConf<ConfKeysManager>.Instance.IsAssetNeedUpdata),
				new BaseConf<ConfKeysManager>.DlgUrl(BaseConf<ConfKeysManager>.Instance.GetUrl),
				CFG_KEY);
		}

		protected override void Init ()
		{
            base.Init();
			// Empties the typed-object cache, so the next GetConfig rebuilds objects from mCfgs;
			// the global cache is left untouched.
			if(this.mCachedCfgs == null)
				this.mCachedCfgs = new Hashtable();
			else
				this.mCachedCfgs.Clear();
		}


		/// <summary>
		/// Looks up by simple type name; "as T" yields null when the key is absent or holds an
		/// object of another type.
		/// </summary>
		private T GetCachedCfg<T>(Hashtable hs)where T:class{
			T ret = null;
			string key = typeof(T).Name;
			if (hs.ContainsKey (key)) {
				ret = hs [key] as T;
			}
			return ret;
		}

		/// <summary>
		/// Returns the first entry whose key equals key exactly (case-sensitive), or null.
		/// </summary>
		DataCfg GetDataCfg(string key,List<DataCfg> data)
		{
			foreach (DataCfg d in data) {
				if (key.Equals (d.key))
					return d;
			}
			return null;
		}
			

		protected override void ParseServerConf (byte[] bts)
		{
			// Replaces mCfgs but leaves mCachedCfgs alone, so objects already built keep their old
			// values until Init clears the cache.
			string str = NSSnsProxy.Instance.DecompressBytes (bts);
			ArrayList arrData = NSSnsProxy.Instance.jsonDecode (str) as ArrayList;
			this.mCfgs = JsonDataReflector.Instance.getCustomGenericObjectFromArray<List<DataCfg>> (arrData);
		}

		#endregion

		#region gloabl config

		public void SetGlobalConfigs(Hashtable hs)
		{

			// Rebuilds the global source list from hs: each non-null value is stored as its
			// ToString() under its key, and null values are skipped. The loop casts keys to
			// string, so a non-string key throws. Clearing the global cache makes the next
			// GetGlobalConfig rebuild objects from these values.
			if(this.mSrcGlobalCfgs == null)
				this.mSrcGlobalCfgs = new List<DataCfg>();
			else
				this.mSrcGlobalCfgs.Clear();

			if(this.mCachedGlobalCfgs == null)
				this.mCachedGlobalCfgs = new Hashtable();
			else
				this.mCachedGlobalCfgs.Clear();

			DataCfg cfg = null;
			foreach(string key in hs.Keys)
			{
				if(hs[key] == null)
					continue;
				cfg = new DataCfg();
				cfg.key = key;
				cfg.data = hs[key].ToString();
				this.mSrcGlobalCfgs.Add(cfg);
			}
		}

		public T GetGlobalConfig<T>()where T:class{
		
			// Returns null until SetGlobalConfigs has run at least once.
			if(this.mCachedGlobalCfgs == null || this.mSrcGlobalCfgs == null)
				return null;

			return GetConfigFromHashtable<T>(this.mCachedGlobalCfgs, this.mSrcGlobalCfgs);
		}

        private T GetConfigFromHashtable<T>(Hashtable hs, List<DataCfg> data)where T:class
        {

			// Returns the cached instance if there is one. Otherwise creates T with its
			// parameterless constructor and fills each public field from the DataCfg with the same
			// name. Fields with no entry or empty data keep their defaults. Int and float values
			// are parsed (floats with the invariant culture), strings are copied and other field
			// types are ignored. For example, an entry ChatTownLvLimit="8" sets that field of a
			// NormalConfig to 8, and every other field keeps its initial value.
			T ret = null;
			ret = GetCachedCfg<T>(hs);
			if (ret != null)
				return ret;
			
			Type t = typeof(T);
			ret = Activator.CreateInstance<T>();
			System.Reflection.FieldInfo[] infos = t.GetFields();
			foreach(System.Reflection.FieldInfo info in infos)
			{
				string data2Set = string.Empty;
				DataCfg dc = GetDataCfg (info.Name,data);
				if (dc != null)
					data2Set = dc.data;
				if(string.IsNullOrEmpty(data2Set))
					continue;

				if(info.FieldType == typeof(int))
				{
					info.SetValue(ret,int.Parse(data2Set));
				}
				else if(info.FieldType == typeof(float))
				{
					info.SetValue(ret,float.Parse(data2Set, System.Globalization.CultureInfo.InvariantCulture));
				}
				else if(info.FieldType == typeof(string))
				{
					info.SetValue(ret,data2Set);
				}
			}

			// Add throws ArgumentException if an object of a different class with the same simple
			// name is already cached under this key.
			hs.Add(t.Name,ret);

			return ret;
        }
		#endregion
	}
}
