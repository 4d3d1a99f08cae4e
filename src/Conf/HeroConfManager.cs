/*
 * Loads hero definitions and the town-level cap table from one server payload and answers lookups
 * by hero ID or town level. The combined CFG_KEY joins two JSON section names with '-'.
 * ParseServerConf splits it to pull out each array, sending heroes through CopySrcDataToConfs and
 * caps through the JSON reflector. Slot unlock costs come from GameplayConfManager's SlotConf and
 * are parsed lazily. Numeric fields use CryptoIntVar and CryptoFloatVar, converted to and from
 * plain numbers with explicit casts.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using SgJson;

namespace Conf
{
	#region data define
	/// <summary>
	/// 单个英雄升级配置
	/// </summary>
	public class HeroUpgradeConf
	{
		public int level;
		public CryptoIntVar hitPoints = (CryptoIntVar)0;
		public CryptoIntVar attackValue = (CryptoIntVar)0;
		public CryptoIntVar armorValue = (CryptoIntVar)0;
		public CryptoIntVar upgradeExp = (CryptoIntVar)0;
	}

	/// <summary>
	/// 各个主城等级可以升级的英雄等级数据
	/// </summary>
	public class RestrictionConf
	{
		public CryptoIntVar cityLevel = (CryptoIntVar)0;
		public CryptoIntVar heroLevel = (CryptoIntVar)0;
	}

	/// <summary>
	/// 单个英雄的配置数据
	/// </summary>
	public class HeroConf
	{
		public WOEObjectID id;
		public string name = string.Empty;
		public CryptoIntVar shrineLevel = (CryptoIntVar)0;
		public float uiYOffset;
		public CryptoFloatVar movementSpeed;
		public CryptoFloatVar attackRange;
		public CryptoIntVar additionalEffect = (CryptoIntVar)0;
		public CryptoFloatVar areaAttackRange = (CryptoFloatVar)0f;
		public CryptoFloatVar flightHeight = (CryptoFloatVar)0f;
		public CryptoFloatVar recoverPercent = (CryptoFloatVar)0f;
		public CryptoFloatVar attackInterval;
		public WOESkillID skillID = WOESkillID.Aurora;
		public FavoriteTarget favoriteTarget;
		public CryptoFloatVar minDamaged = (CryptoFloatVar)0f;
		// 攻击目标类型null攻击一切
		public ArmyType armyType ;
		public Targets targets ;
		// 兵种伤害类型
		public DamageType damageType ; 
		// 震动屏幕 shakeCamera true=震动 
		public int shakeCamera;
		public List<HeroUpgradeConf> upgradeData;
	}

	public class SlotConf
	{
		/// <summary>
		/// 英雄重生解锁金币
		/// </summary>
		public string slotUnlockReqs = string.Empty;
	}
	#endregion

	/// <summary>
	/// 英雄配置管理器
	/// </summary>
	public class HeroConfManager:BaseConf<HeroConfManager>
	{
		#region const
		/// <summary>
		/// ParseServerConf splits this on '-', so neither section name may contain '-'.
		/// </summary>
		static string CFG_KEY = "cnf_client_heros-" + "cnf_client_hero_restriction";
		#endregion

		#region dynamic data define
		/// <summary>
		/// 重生需要的金币
		/// </summary>
		List<CryptoIntVar> mSlotUnlockReqs;
		/// <summary>
		/// 英雄数据
		/// </summary>
		List<HeroConf> mHeroCfgs;

		List<RestrictionConf> mRstCfgs;
		#endregion

		#region proterties
		
		MonoBehaviour mRunner;
		#endregion

		#region override member
		public override void LoadAssets(MonoBehaviour mono,Action dlg)
		{
			this.mRunner = mono;
			this.mDlg = dlg;
		
				this.LoadAssetsWithKey(mono,
					new BaseConf<ConfKeysManager>.DlgCheck(BaseConf<ConfKeysManager>.Instance.IsAssetNeedUpdata),
					new BaseConf<ConfKeysManager>.DlgUrl(BaseConf<ConfKeysManager>.Instance.GetUrl),
					CFG_KEY);
			
		}

		protected override void Init ()
		{
			base.Init();
			mSlotUnlockReqs = null;

		}

		public void ParseHeroConfs(ArrayList srcArr)
		{
				// A fresh list each time, so a reparse drops heroes that are missing from the new
				// data.
				this.mHeroCfgs = new List<HeroConf> ();
				CopySrcDataToConfs (srcArr);
		}
		protected override void ParseServerConf (byte[] bts)
		{
			string str = NSSnsProxy.Instance.DecompressBytes (bts);
			Hashtable hs = NSSnsProxy.Instance.jsonDecode (str) as Hashtable;

			// The decoded root is a Hashtable keyed by section name: part 0 holds heroes and part
			// 1 holds town restrictions.
			ArrayList arrData = hs [CFG_KEY.Split (new char[]{ '-' }) [0]] as ArrayList;
			this.ParseHeroConfs (arrData);

			arrData = hs [CFG_KEY.Split (new char[]{ '-' }) [1]] as ArrayList;
			this.ParseRestrictionConfs (arrData);
		}

		void ParseRestrictionConfs(ArrayList srcArr){
			mRstCfgs = JsonDataReflector.Instance.getCustomGenericObjectFromArray<List<RestrictionConf>> (srcArr);
		}
		#endregion

		public HeroConf GetData(WOEObjectID id)
		{
			return GetConf (id);
		}

		/// <summary>
		/// 重生需要的金币
		/// </summary>
		public List<CryptoIntVar> SlotUnlockReqs{
			get{
				// Built on the first read from SlotConf.slotUnlockReqs, split with
				// BuildingConf.Separators with each part int-parsed in order. Init resets it to
				// null so it rebuilds after a reload. GameplayConfManager must have parsed its
				// config first, since GetConfig returns null before that.
				if(this.mSlotUnlockReqs == null)
				{
					this.mSlotUnlockReqs = new List<CryptoIntVar>();
					SlotConf sc = BaseConf<GameplayConfManager>.Instance.GetConfig<SlotConf>();
					string[] ls = sc.slotUnlockReqs.Split(BuildingConf.Separators,StringSplitOptions.RemoveEmptyEntries);
					for(int i=0;i<ls.Length;i++)
					{
						CryptoIntVar val = (CryptoIntVar)int.Parse(ls[i]);
						this.mSlotUnlockReqs.Add(val);
					}
				}
				return this.mSlotUnlockReqs;
			}
		}


		/// <summary>
		/// Gets the conf.
		/// </summary>
		/// <returns>The conf.</returns>
		/// <param name="id">Identifier.</param>
		public HeroConf GetConf(WOEObjectID id)
		{
			// Linear scan that returns the first match; mHeroCfgs is only set by ParseHeroConfs.
			foreach (HeroConf d in this.mHeroCfgs) {
				if (id == d.id)
					return d;
			}
			return null;
		}

		/// <summary>
		/// 获取某英雄的最大等级
		/// </summary>
		/// <returns>英雄使用的配置不同数量有差异</returns>
		public int GetMaxLevel(WOEObjectID objectID)
		{
			// The maximum level is the number of upgradeData rows, and 0 is returned for an
			// unknown hero.
			HeroConf df = GetConf (objectID);
			if(df!=null)
				return df.upgradeData.Count;
			return 0;
		}

		public int GetMaxHeroLevel(int objID,int townLv){

			// Matches cityLevel exactly and the first row wins, with no fallback to a lower level:
			// with rows for towns 3 and 5, townLv 4 returns 0.
			foreach (RestrictionConf rc in mRstCfgs) {
				if (townLv == (int)rc.cityLevel) {
					return (int)rc.heroLevel;
				}
			}
			return 0;
		}

		private void CopySrcDataToConfs (ArrayList srcArr)
		{
			// For each entry, parses "id" as a WOEObjectID name, which throws for unknown names.
			// It reuses a stored conf with that id or appends a new one, then fills it through
			// CopyCombatDataToObject with HeroUpgradeConf as the per-level row type.
			Type leveldataType = typeof(HeroUpgradeConf);

			foreach (Hashtable hs in srcArr) {
				WOEObjectID id = (WOEObjectID)Enum.Parse (typeof(WOEObjectID), hs ["id"].ToString ());
				HeroConf d = GetConf (id);
				if (d == null) {
					d = new HeroConf ();
					this.mHeroCfgs.Add (d);
				}
				CopyCombatDataToObject (hs, d, leveldataType);
			}
		}
	}
}
