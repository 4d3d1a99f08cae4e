/*
 * Maps each hero skill ID to one config object and keeps the per-hero-level summon tables.
 * InitDict reflects over the manager's own public fields. For every field typed as a SkillConf
 * subclass and tagged with CocSkillIDAttribute, it creates an instance, stores it in that field
 * and registers it in mDict under the tag's ID. ParseServerConf then splits the combined CFG_KEY
 * on '-', fills those same objects from the skills section and merges the vals section into
 * mSkillValCnfs, keyed by hero level and skill type. Field and dictionary share each instance, so
 * both routes see parsed data.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using SgJson;

namespace Conf
{
	#region attribute
	/// <summary>
	/// CocSkillID must be added to all skill conf class for int the dictionary
	/// </summary>
	public class CocSkillIDAttribute:Attribute
	{
		WOESkillID mId;
		public CocSkillIDAttribute(WOESkillID uid){
			mId = uid;
		}
		/// <summary>
		/// Read by InitDict to set each created SkillConf's type and its dictionary key.
		/// </summary>
		public WOESkillID SKID{
			get{return mId;}
		}
	}
	#endregion

	#region  data define

	/// <summary>
	/// 技能升级数据模式
	/// </summary>
	public class SkillUpgradeConf
	{
		public CryptoIntVar attackValue = (CryptoIntVar)0;
		public CryptoFloatVar attackRange = (CryptoFloatVar)0f;
        public CryptoFloatVar probability = (CryptoFloatVar)0f;
	}
	/// <summary>
	/// 技能数据基类
	/// </summary>
	public class SkillConf
	{
		public WOESkillID type;
		public CryptoFloatVar triggerTime = (CryptoFloatVar)0f;
	}



	/// <summary>
	/// Whirlwind数据结构
	/// </summary>
	public class WhirlwindConf:SkillConf
	{
		public List<WhirlwindUpgradeConf> upgradeData;
	}

	public class AuroraConf:SkillConf
	{
		public CryptoFloatVar speed = (CryptoFloatVar)0f;
		public List<SkillUpgradeConf> upgradeData;
	}
	/// <summary>
	/// 支援配置
	/// </summary>
	public class SupportCallUpgradeConf:SkillUpgradeConf
	{
		public CryptoFloatVar intervalTime = (CryptoFloatVar)0f;
		public CryptoIntVar hero_level = (CryptoIntVar)0;
	}
		

	public class SupportCallConf:SkillConf
	{
		public List<SupportCallUpgradeConf> upgradeData;
	}

	public class Summon_01Conf:SkillConf
	{
		public List<SupportCallUpgradeConf> upgradeData;
	}

	public class Shockwave_01Conf:SkillConf
	{
		public CryptoFloatVar speed = (CryptoFloatVar)0f;
		public List<SkillUpgradeConf> upgradeData;
	}

	/// <summary>
	/// Whirlwind升级配置
	/// </summary>
	public class WhirlwindUpgradeConf:SkillUpgradeConf
	{
		public CryptoFloatVar duration = (CryptoFloatVar)0f;
		public CryptoFloatVar interval = (CryptoFloatVar)0f;
	}

	public class Whirlwind_01Conf:SkillConf
	{
		public List<WhirlwindUpgradeConf> upgradeData;
	}

	public class Whirlwind_02Conf:SkillConf
	{
		public List<WhirlwindUpgradeConf> upgradeData;
	}
	/// <summary>
	/// FlashStorm升级配置
	/// </summary>
	public class FlashStormUpgradeConf:SkillUpgradeConf
	{
		public CryptoIntVar attackTimes = (CryptoIntVar)0;
		public CryptoFloatVar rndRadius = (CryptoFloatVar)0f;
	}
	/// <summary>
	/// FlashStorm数据结构
	/// </summary>
	public class FlashStormConf:SkillConf
	{
		public float attackValue;
		public float attackRange;
		public float interval;
		public List<FlashStormUpgradeConf> upgradeData;
	}


	/// <summary>
	/// Production特化配置
	/// </summary>
	public class ProductionConf:SkillConf
	{
		public float attackValue;
		public float attackRange;
		public float interval;
		public List<SkillUpgradeConf> upgradeData;
	}
		

	public class ThunderstrikeConf:SkillConf
	{
		public List<SkillUpgradeConf> upgradeData;
		public CryptoFloatVar interval = (CryptoFloatVar)0f;
		public CryptoIntVar attackTimes = (CryptoIntVar)0;
	}
		

	public class SkillValUpgradeConf{
		public CryptoIntVar army_level = (CryptoIntVar)0;
		public CryptoIntVar probability = (CryptoIntVar)0;
		public WOEObjectID objectID = WOEObjectID.AID_Archer;
		public CryptoIntVar count = (CryptoIntVar)0;
	}

	public class SkillValConf{
		public WOESkillID skill_type;
		public CryptoIntVar hero_level = (CryptoIntVar)0;
		public List<SkillValUpgradeConf> upgradeData;
	}
	#endregion

	/// <summary>
	/// 技能配置管理
	/// </summary>
	public class HeroSkillConfManager:BaseConf<HeroSkillConfManager>
	{
		#region const
		static string CFG_KEY = "cnf_client_hero_skills-" + "cnf_client_hero_skill_vals";
		#endregion

		#region dynamic data define
		MonoBehaviour mRunner;
		/// <summary>
		/// 基础数据存储结构
		/// </summary>
		Dictionary<WOESkillID,SkillConf> mDict;
		/// <summary>
		/// The attribute value, not the field name, decides the dictionary key; two fields with the
		/// same ID would make Dictionary.Add throw.
		/// </summary>
		[CocSkillIDAttribute(WOESkillID.Whirlwind)]
		public WhirlwindConf whirlwind;
		[CocSkillIDAttribute(WOESkillID.Aurora)]
		public AuroraConf aurora;
		[CocSkillIDAttribute(WOESkillID.SupportCall)]
		public SupportCallConf supportCall;
		/// <summary>
		/// Shares the SupportCallConf type with supportCall but carries its own ID, so it gets a
		/// separate instance.
		/// </summary>
		[CocSkillIDAttribute(WOESkillID.FootCall)]
		public SupportCallConf footCall;
		[CocSkillIDAttribute(WOESkillID.Summon_01)]
		public Summon_01Conf summon_01;
		[CocSkillIDAttribute(WOESkillID.Shockwave_01)]
		public Shockwave_01Conf shockwave_01;
		[CocSkillIDAttribute(WOESkillID.Whirlwind_01)]
		public Whirlwind_01Conf whirlwind_01;
		[CocSkillIDAttribute(WOESkillID.Whirlwind_02)]
		public Whirlwind_02Conf whirlwind_02;
		[CocSkillIDAttribute(WOESkillID.FlashStorm)]
		public FlashStormConf flashStorm;
		[CocSkillIDAttribute(WOESkillID.Production)]
		public ProductionConf production;
		[CocSkillIDAttribute(WOESkillID.Thunderstrike)]
		public ThunderstrikeConf thump;
		/// <summary>
		/// 可召唤兵种技能配
		/// </summary>
		List<SkillValConf> mSkillValCnfs;
		#endregion

		#region override
		public override void LoadAssets(MonoBehaviour mono, Action dlg)
		{
			this.mRunner = mono;
			this.mDlg = dlg;
			
			this.LoadAssetsWithKey(mono,
				new BaseConf<ConfKeysManager>.DlgCheck(BaseConf<ConfKeysManager>.Instance.IsAssetNeedUpdata),
				new BaseConf<ConfKeysManager>.DlgUrl(BaseConf<ConfKeysManager>.Instance.GetUrl),
				CFG_KEY);

		}
		protected override void Init() {
			// The old dictionary is dropped first because InitDict returns early while mDict
			// exists. This gives fresh skill objects and a new empty mSkillValCnfs, so reloaded
			// data is not merged into old values.
			base.Init();
			if(mDict!=null){
				mDict.Clear();
				mDict = null;
			}

			InitDict ();
		}


		public SkillConf GetData(WOESkillID sId)
		{
			// Returns null for an ID with no tagged field; needs Init to have built mDict.
			if (mDict.ContainsKey (sId))
				return mDict [sId];
			return null;
		}

		/// <summary>
		/// 当战斗服配置下来的时候在跟据Id与数据建立映射
		/// </summary>
		protected override void ParseServerConf (byte[] bts)
		{
			string str = NSSnsProxy.Instance.DecompressBytes (bts);
			Hashtable hs = NSSnsProxy.Instance.jsonDecode (str) as Hashtable;
			// The decoded root is a Hashtable keyed by section name: part 0 holds skill
			// definitions and part 1 holds summon values.
			ArrayList  arrData = hs [CFG_KEY.Split ('-')[0]] as ArrayList;
			FillSkillDataToDict (arrData);

			arrData = hs [CFG_KEY.Split ('-')[1]] as ArrayList;
			FillValDataToList (arrData);
		}

		/// <summary>
		/// Parses each entry's "type" as a WOESkillID name, which throws for unknown names. IDs
		/// that parse but have no tagged field are skipped. A matched entry is copied into the
		/// existing object, with SkillUpgradeConf passed as the row type whatever the subclass.
		/// </summary>
		private void FillSkillDataToDict(ArrayList srcArr){
			Type leveldataType = typeof(SkillUpgradeConf);
			foreach (Hashtable s in srcArr) {
				WOESkillID sid = (WOESkillID)Enum.Parse (typeof(WOESkillID),s ["type"].ToString ());
				if (!mDict.ContainsKey (sid))
					continue;
				SkillConf conf = mDict [sid];
				CopyCombatDataToObject (s, conf, leveldataType);
			}
		}

		private void FillValDataToList(ArrayList srcArr ){
			// Keys each entry by its "hero_level" integer and "skill_type" name. An entry matching
			// a stored pair is copied into that conf; otherwise a new conf is appended first.
			// SkillValUpgradeConf is the row type.
			Type leveldataType = typeof(SkillValUpgradeConf);
			foreach (Hashtable s in srcArr) {
				CryptoIntVar hl = (CryptoIntVar)(int.Parse(s ["hero_level"].ToString ()));
				WOESkillID sid = (WOESkillID)Enum.Parse (typeof(WOESkillID),s ["skill_type"].ToString ());

				SkillValConf conf = GetSkillValConf ((int)hl,sid);
				if (conf == null) {
					conf = new SkillValConf ();
					mSkillValCnfs.Add (conf);
				}
				CopyCombatDataToObject (s, conf, leveldataType);
			}
		}

		public SkillValConf GetSkillValConf(int hero_level,WOESkillID sId){

			// Both fields must match exactly: a request for hero level 5 does not find a row
			// stored for level 4. Returns null when nothing matches.
			for (int i = 0; i<mSkillValCnfs.Count; i++) {
				if (hero_level==(int)mSkillValCnfs [i].hero_level && sId == mSkillValCnfs [i].skill_type) {
					return mSkillValCnfs [i];
				}
			}
			return null;
		}

		/// <summary>
		/// 初始化字典数据
		/// </summary>
		private void InitDict()
		{
			if (this.mDict != null)
				return;
			this.mDict = new Dictionary<WOESkillID, SkillConf>();
			System.Reflection.FieldInfo[] infos = null;
			// GetFields returns only public instance fields, so private members such as mDict
			// never take part.
			infos = this.GetType().GetFields();
			foreach(System.Reflection.FieldInfo info in infos)
			{
				// IsSubclassOf is strict, so a field declared as SkillConf itself is skipped.
				if(!info.FieldType.IsSubclassOf(typeof(SkillConf)))
				{
					continue;
				}
				CocSkillIDAttribute tmpAtt = WOEUtility.GetCustomAttribute<CocSkillIDAttribute>(info);
				if(tmpAtt == null)
					continue;
				// Created with the parameterless constructor; its type comes from the attribute
				// before registration.
				SkillConf sk = Activator.CreateInstance(info.FieldType) as SkillConf;
				sk.type = tmpAtt.SKID;
				info.SetValue(this,sk);

				this.mDict.Add(sk.type,sk);
			}

			// Created only after the guard, so it exists once InitDict has run.
			mSkillValCnfs = new List<SkillValConf>();
		}
		#endregion 
	}
}
