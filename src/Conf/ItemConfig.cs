/*
 * Defines item configuration classes, each naming the inventory item type it builds through
 * ItemType, plus a singleton manager that loads, parses and looks up the client item table.
 * ParseServerConf decompresses the bytes and JSON-decodes them into a Hashtable. It reads the
 * typed lists through ServerRecvData, using a temporary custom parser so equipment rows can become
 * ArtifactConf. It then splits accessories by category and merges the quality, artifact-level and
 * effect rows into private lists that persist across parses. Lookups scan these lists linearly,
 * and getItemConfig searches a reflection-built cache of every ItemConfig held in the public list
 * fields.
 */
using UnityEngine;
using EConfig;

using System;
using System.Collections;
using System.Collections.Generic;

namespace Conf
{
	public class DecompositionConf : ItemConfig
	{
		public override Type ItemType
		{
			get
			{
				return typeof(Inv.Decomposition);
			}
		}
	}

	/// <summary>
	/// Compound recipe config; the requirement lists arrive as raw JSON-array text and are turned
	/// into typed lists on first access.
	/// </summary>
	public class CompoundsConf : ItemConfig
	{
		public string target_item_code;
		
		/// <summary>
		/// Raw JSON text hidden from Lua; read it through Require_items, not directly.
		/// </summary>
		[LuaInterface.NoToLua]public string require_items = string.Empty;
		private List<RequiredConfig> mRequireItems;
		/// <summary>
		/// Parses require_items once, on the first read, and caches the result in mRequireItems.
		/// Changing require_items after that first read has no effect on the returned list.
		/// </summary>
		public List<RequiredConfig> Require_items 
		{
			get
			{
				if(mRequireItems == null)
				{
					mRequireItems = ParsedCustomJsonArray<RequiredConfig>(require_items);
				}
				return mRequireItems;
			}
		}

		[LuaInterface.NoToLua]public string require_rescoure = string.Empty;
		/// <summary>
		/// Public backing field, so code that assigns it skips parsing; setting it back to null
		/// makes the next read of Require_rescoure parse require_rescoure again.
		/// </summary>
		public List<ResConfig> mRequire_rescoure;
		public List<ResConfig> Require_rescoure 
		{
			get
			{
				if(mRequire_rescoure == null)
				{
					mRequire_rescoure = ParsedCustomJsonArray<ResConfig>(require_rescoure);
				}
				return mRequire_rescoure;
			}
		}

		public override Type ItemType
		{
			get
			{
				return typeof(Inv.Compound);
			}
		}
	}

	/// <summary>
	/// Gift config whose contents come from the target_items JSON text, parsed lazily into loot
	/// entries.
	/// </summary>
	public class GiftConf : ItemConfig
	{
		[LuaInterface.NoToLua] public string target_items = string.Empty;
		public List<LootConfig> mTarget_items;
		/// <summary>
		/// Same lazy parse-and-cache pattern as Require_items: one parse, on first access.
		/// </summary>
		public List<LootConfig> Target_items 
		{
			get
			{
				if(mTarget_items == null)
				{
					mTarget_items = ParsedCustomJsonArray<LootConfig>(target_items);
				}
				return mTarget_items;
			}
		}

		public override Type ItemType
		{
			get
			{
				return typeof(Inv.Gift);
			}
		}
	}

	public class CoinConf : ItemConfig
	{
		public override Type ItemType
		{
			get
			{
				return typeof(Inv.Coin);
			}
		}
	}

	public class AlchemyNewConf : ItemConfig
	{
		/// <summary>
		/// CryptoIntVar is initialised from the int literal 0 through its implicit conversion.
		/// </summary>
		public CryptoIntVar recoverTime = 0;

		public override Type ItemType
		{
			get
			{
				return typeof(Inv.Alchemy);
			}
		}
	}

	public class EnergyConf : ItemConfig
	{
		[LuaInterface.NoToLua] public string effects = string.Empty;
		private List<BenefitConfig> mEffects;
		/// <summary>
		/// Parses the effects JSON text into benefit entries on first access and keeps the list
		/// afterwards.
		/// </summary>
		public List<BenefitConfig> Effects 
		{
			get
			{
				if(mEffects == null)
				{
					mEffects = ParsedCustomJsonArray<BenefitConfig>(effects);
				}
				return mEffects;
			}
		}

		public override Type ItemType
		{
			get
			{
				return typeof(Inv.Energy);
			}
		}
	}

	public class ResShieldConf : ItemConfig
	{
		public override Type ItemType
		{
			get
			{
				return typeof(Inv.ResShield);
			}
		}
	}

	public class NoviceShieldConf : ItemConfig 
	{
		public override Type ItemType
		{
			get
			{
				return typeof(Inv.NoviceShield);
			}
		}
	}
	
	public class HornConf : ItemConfig
	{
		public override Type ItemType
		{
			get
			{
				return typeof(Inv.Horn);
			}
		}
	}

	public class ResExchangeConf : ItemConfig
	{
		public Resource exchangeType;
		public CryptoIntVar exchangeNum = 0;

		public override Type ItemType
		{
			get
			{
				return typeof(Inv.ResExchange);
			}
		}
	}

	public class HeroPartsConf : ItemConfig
	{
		public int requiredPartsNum;

		public override Type ItemType
		{
			get
			{
				return typeof(Inv.HeroParts);
			}
		}
	}

	public class FightItemConf : ItemConfig
	{
		public int price;
		public override Type ItemType
		{
			get
			{
				return typeof(Inv.FightItem);
			}
		}
	}

	/// <summary>
	/// Has no ItemType of its own; category decides which of the four subclass lists GetTypeList
	/// places an accessory row in.
	/// </summary>
	public class AccessoryConf : ItemConfig
	{
		public AccessorySK category;
	}

	public class BuildAccTimeConf : AccessoryConf
	{
		public CryptoIntVar time = 0;

		public string icontext = string.Empty;
		public override Type ItemType
		{
			get
			{
				return typeof(Inv.BuildAccTime);
			}
		}
	}

	public class RecruitConf : AccessoryConf
	{
		public override Type ItemType
		{
			get
			{
				return typeof(Inv.Recruit);
			}
		}
	}

	public class EmpireConf : AccessoryConf
	{
		public override Type ItemType
		{
			get
			{
				return typeof(Inv.Empire);
			}
		}
	}

	public class HeroMedicationConf : AccessoryConf
	{
		public override Type ItemType
		{
			get
			{
				return typeof(Inv.HeroMedication);
			}
		}
	}

	public class ItemConfManager : BaseConf<ItemConfManager>
	{
		/// <summary>
		/// Field names mirror the top-level keys of the decoded JSON. Accessory, quality,
		/// artifact-level and effect data are not listed here because ParseServerConf reads them by
		/// hand.
		/// </summary>
		private class ServerRecvData
		{
			//root server data
			public List<ConsumableConf> cnf_item_consumables;
			public List<EquipmentConf> cnf_item_equipments;
			public List<DecompositionConf> cnf_item_decompositions;
			public List<CompoundsConf> cnf_item_compounds;
			public List<GiftConf> cnf_item_gifts;
			public List<CoinConf> cnf_item_coins;
			public List<AlchemyNewConf> cnf_item_alchemies;
			public List<EnergyConf> cnf_item_energies;
			public List<ResShieldConf> cnf_item_resshields;
			public List<NoviceShieldConf> cnf_item_noviceshields;
			public List<HornConf> cnf_item_horns;
			public List<ResExchangeConf> cnf_item_resRxchange;
			public List<CashConf> cnf_item_cashes;
			public List<HeroPartsConf> cnf_item_parts;
			public List<FightItemConf> cnf_item_fights;
			
			public List<NewEnhanceRate> cnf_enhance_rate;
		}

		/// <summary>
		/// Key passed to LoadAssetsWithKey to select this config asset.
		/// </summary>
		private const string CFG_KEY = "cnf_client_items";
		
		/// <summary>
		/// Every public List field here is scanned by CachedItemConfigs, so adding a public list of
		/// an ItemConfig subclass makes its entries reachable through getItemConfig.
		/// </summary>
		public List<ConsumableConf> cnf_item_consumables;
		public List<EquipmentConf> cnf_item_equipments;
		public List<DecompositionConf> cnf_item_decompositions;
		public List<CompoundsConf> cnf_item_compounds;
		public List<GiftConf> cnf_item_gifts;
		public List<CoinConf> cnf_item_coins;
		public List<AlchemyNewConf> cnf_item_alchemies;
		public List<EnergyConf> cnf_item_energies;
		public List<ResShieldConf> cnf_item_resshields;
		public List<NoviceShieldConf> cnf_item_noviceshields;
		public List<HornConf> cnf_item_horns;
		public List<ResExchangeConf> cnf_item_resRxchange;
		public List<CashConf> cnf_item_cashes;
		public List<HeroPartsConf> cnf_item_parts;
		public List<FightItemConf> cnf_item_fights;
		public List<BuildAccTimeConf> cnf_item_acctimes;
		public List<RecruitConf> cnf_item_recruits;
		public List<EmpireConf> cnf_item_empires;
		public List<HeroMedicationConf> cnf_item_medications;
		
		/// <summary>
		/// Keeps the completion callback in mDlg, then hands ConfKeysManager's need-update check
		/// and URL lookup to the shared loader together with CFG_KEY.
		/// </summary>
		public override void LoadAssets(MonoBehaviour launcher, Action dlg)
		{
			mDlg = dlg;
			LoadAssetsWithKey(launcher, BaseConf<ConfKeysManager>.Instance.IsAssetNeedUpdata, BaseConf<ConfKeysManager>.Instance.GetUrl, CFG_KEY);
		}
		
		protected override void ParseServerConf(byte[] bts)
		{
			// The payload is compressed JSON; it must be decompressed before it can be decoded
			// into a Hashtable.
			string jsonstr = NSSnsProxy.Instance.DecompressBytes(bts);
			Hashtable hashtable = NSSnsProxy.Instance.jsonDecode(jsonstr) as Hashtable;
			
			// The custom parser is registered only while ServerRecvData is read, so each
			// EquipmentConf element goes through EquipmentConfDeserialize. It is unregistered
			// right afterwards so that later reflector calls in this method, such as those in
			// GetTypeList, use the default path.
			Type customSrvDataType = typeof(EquipmentConf);
			SgJson.JsonDataReflector.Instance.RegisterCustomParser(customSrvDataType, EquipmentConfDeserialize);
			ServerRecvData serverData = SgJson.JsonDataReflector.Instance.getCustomObjectFromJsonData<ServerRecvData>(hashtable);
			SgJson.JsonDataReflector.Instance.UnregisterCustomParser(customSrvDataType);

			// These lists are replaced wholesale on each parse, unlike the accessory lists below,
			// which keep their previous values when the accessories key is absent.
			cnf_item_consumables = serverData.cnf_item_consumables;
			cnf_item_equipments = serverData.cnf_item_equipments;
			cnf_item_decompositions = serverData.cnf_item_decompositions;
			cnf_item_compounds = serverData.cnf_item_compounds;
			cnf_item_gifts = serverData.cnf_item_gifts;
			cnf_item_coins = serverData.cnf_item_coins;
			cnf_item_alchemies = serverData.cnf_item_alchemies;
			cnf_item_energies = serverData.cnf_item_energies;
			cnf_item_resshields = serverData.cnf_item_resshields;
			cnf_item_noviceshields = serverData.cnf_item_noviceshields;
			cnf_item_horns = serverData.cnf_item_horns;
			cnf_item_resRxchange = serverData.cnf_item_resRxchange;
			cnf_item_cashes = serverData.cnf_item_cashes;
			cnf_item_parts = serverData.cnf_item_parts;
			cnf_item_fights = serverData.cnf_item_fights;
			cnf_enhance_rate = serverData.cnf_enhance_rate;
			serverData = null;

			// One JSON array holds every accessory kind. Each GetTypeList call deserializes the
			// whole array as its own type and keeps only its category, so the array is read four
			// times. A row whose category is Recruit, for example, ends up only in
			// cnf_item_recruits.
			ArrayList arrList = null;
			string key = "cnf_item_accessories";
			if(hashtable.ContainsKey(key))
			{
				arrList = hashtable[key] as ArrayList;
				cnf_item_acctimes = GetTypeList<BuildAccTimeConf>(arrList, AccessorySK.Fast);
				cnf_item_recruits = GetTypeList<RecruitConf>(arrList, AccessorySK.Recruit);
				cnf_item_empires = GetTypeList<EmpireConf>(arrList, AccessorySK.Empire);
				cnf_item_medications = GetTypeList<HeroMedicationConf>(arrList, AccessorySK.Hero);
			}
			
			#region 品质前端独立配置
			// The quality lists are created once and then merged into: a row whose quality already
			// has an entry updates that entry instead of adding a duplicate.
			key = "cnf_item_qualities";
			if(cnf_item_qualities == null)
			{
				cnf_item_qualities = new List<NewQualityConf>();
			}
			if(hashtable.ContainsKey(key))
			{
				arrList = hashtable[key] as ArrayList;
				CopyQualityDataToConfs(cnf_item_qualities, arrList);
			}
			
			key = "cnf_item_artifact_qualities";
			if(cnf_item_artifact_qualities == null)
			{
				cnf_item_artifact_qualities = new List<NewQualityConf>();
			}
			if(hashtable.ContainsKey(key))
			{
				arrList = hashtable[key] as ArrayList;
				CopyQualityDataToConfs(cnf_item_artifact_qualities, arrList);
			}
			#endregion
			
			#region 装备与神器最大等级前端独立配置
			// Artifact-level rows are merged per item_code; each entry's Sort runs only after all
			// rows have been copied in.
			key = "cnf_item_artifact_levels";
			if(cnf_item_artifact_levels == null)
			{
				cnf_item_artifact_levels = new List<ItemSkillLevelConf>();
			}
			if(hashtable.ContainsKey(key))
			{
				arrList = hashtable[key] as ArrayList;
				CopyItemSkillLevelDataToConfs(arrList);
				for(int i = 0; i < cnf_item_artifact_levels.Count; i++)
				{
					cnf_item_artifact_levels[i].Sort();
				}
			}
			#endregion

			#region 物品属性对应等级升级表
			// Effect rows are merged per item_code the same way and then sorted.
			// GetEffectUpgradeConf's scan depends on the resulting order of each entry's effects.
			key = "cnf_item_effects";
			if (cnf_item_effects == null)
			{
				cnf_item_effects = new List<ItemEffectConf>();
			}
			if (hashtable.ContainsKey(key))
			{
				arrList = hashtable[key] as ArrayList;
				CopyEffectDataToConfs(arrList);
				for (int i = 0; i < cnf_item_effects.Count; i++)
				{
					cnf_item_effects[i].Sort();
				}
			}
			#endregion
		}

		/// <summary>
		/// Returns the first artifact whose hero and part both match, or null. Entries with
		/// is_artifact of zero or below are skipped before the cast.
		/// </summary>
		public ArtifactConf GetArtifact(WOEObjectID hid, EConfig.Parts pt)
		{
			for(int i = 0; i < cnf_item_equipments.Count; i++)
			{
				if(cnf_item_equipments[i].is_artifact <= 0)
				{
					continue;
				}
				ArtifactConf cf = cnf_item_equipments[i] as ArtifactConf;
				if(hid == cf.hero && pt == cf.part)
				{
					return cf;
				}
			}
			return null;
		}
		
		/// <summary>
		/// Searches the reflection cache for the first entry with this item_code. If none matches,
		/// the lookup is delegated to NewShopConfManager.
		/// </summary>
		public ItemConfig getItemConfig(string item_code)
		{
			int i = 0;
			for(i = 0; i < CachedItemConfigs.Count; i++)
			{
				if(item_code == CachedItemConfigs[i].item_code)
				{
					return CachedItemConfigs[i];
				}
			}
			return BaseConf<NewShopConfManager>.Instance.GetConf(item_code);
		}
		
		/// <summary>
		/// Finds the first compound recipe that lists this item as a requirement and returns the
		/// level it requires. For example, a recipe needing this item at level 3 gives 3; when no
		/// recipe lists the item, the result is 5.
		/// </summary>
		public int MaxCompoundLv(ItemConfig itCf)
		{
			foreach(CompoundsConf cp in cnf_item_compounds )
			{
				foreach(RequiredConfig req in cp.Require_items)
				{
					if(itCf.item_code == req.item_code)
						return (int)req.level;
				}
			}
			return 5;
		}
		
		/// <summary>
		/// Only ConsumableConf items qualify; anything else, including an unknown code, gives 0.
		/// The first effect matching att is returned with its value cast to float and then
		/// truncated toward zero, so 2.9 gives 2.
		/// </summary>
		public int GetBenefitValue(string item_code, Attrs att)
		{
			ItemConfig itemCnf = getItemConfig(item_code);
			ConsumableConf cnf = itemCnf as ConsumableConf;
			if(cnf == null)
			{
				return 0;
			}
			foreach(BenefitConfig bcnf in cnf.Effects)
			{
				if(att == bcnf.att)
				{
					return (int)((float)bcnf.val);
				}
			}
			return 0;
		}
		
		/// <summary>
		/// Rebuilt whenever the static DalteRen.hasGetCachedConfigs flag is false or no cache
		/// exists, and the flag is set after the build. Because the flag is shared static state,
		/// clearing it elsewhere forces a rebuild on the next lookup.
		/// </summary>
		private List<ItemConfig> CachedItemConfigs
		{
			get
			{
				if(!DalteRen.hasGetCachedConfigs || mCachedConfigs == null)
				{
					mCachedConfigs = new List<ItemConfig>();
					// Type.GetFields() with no arguments returns only public fields, so private
					// lists such as cnf_item_qualities never enter the cache.
					System.Reflection.FieldInfo[] fds = GetType().GetFields();
					foreach(System.Reflection.FieldInfo fd in fds)
					{
						// Only generic-typed fields are enumerated, and the ItemConfig check below
						// drops elements of any other list type.
						if(!fd.FieldType.IsGenericType) continue;
						
						var lst = fd.GetValue(this);
						if(lst == null) continue;
						foreach( object elem in lst as System.Collections.IEnumerable )
						{
							if(elem is ItemConfig)
							{
								mCachedConfigs.Add(elem as ItemConfig);
							}
						}
					}
					DalteRen.hasGetCachedConfigs = true;
				}
				return mCachedConfigs;
			}
		}

		/// <summary>
		/// Each element of srcArr must be a Hashtable, because foreach casts it. Rows whose
		/// deserialized category differs from the requested one are discarded, so the result may be
		/// empty.
		/// </summary>
		List<T> GetTypeList<T>(ArrayList srcArr, AccessorySK category) where T : AccessoryConf
		{
			List<T> target = new List<T>();
			foreach (Hashtable ht in srcArr)
			{
				T obj = SgJson.JsonDataReflector.Instance.getCustomObjectFromJsonData<T>(ht);
				if (category == obj.category)
				{
					target.Add(obj);
				}
			}
			return target;
		}
		
		/// <summary>
		/// Private, so CachedItemConfigs never sees it; it is filled only from ServerRecvData.
		/// </summary>
		private List<NewEnhanceRate> cnf_enhance_rate;
		private List<ItemConfig> mCachedConfigs;
		/// <summary>
		/// Returns the rate of the row matching both the enhance type and the level. When no table
		/// has been parsed or no row matches, it returns 1.0.
		/// </summary>
		public float GetRequiredOffset(int reqLv, EnhanceType tp)
		{
			if(cnf_enhance_rate == null)
			{
				return 1.0f;
			}
			for(int i = 0; i < cnf_enhance_rate.Count; i++)
			{
				if(tp == cnf_enhance_rate[i].type && reqLv == cnf_enhance_rate[i].level)
				{
					return cnf_enhance_rate[i].rate;
				}
			}
			return 1.0f;
		}
		
		#region 品质配置信息
		//quality缓存配置
		private List<NewQualityConf> cnf_item_qualities;
		private List<NewQualityConf> cnf_item_artifact_qualities;

		#region 神器等级升级数据
		private List<ItemSkillLevelConf> cnf_item_artifact_levels;
		#endregion
		
		
		
		//上层封装方法
		public NewQualityConf GetQualityConf(EConfig.QType type, int is_artifact)
		{
			// Any positive is_artifact selects the artifact quality table; zero or negative
			// selects the regular one.
			if(is_artifact > 0)
			{
				return GetQualityConf(cnf_item_artifact_qualities, type);
			}
			else
			{
				return GetQualityConf(cnf_item_qualities, type);
			}
		}

		//给上层顶层封装 根据传入的目标列表类型，返回某一个品质id对应的配置数据对象
		public NewQualityConf GetQualityConf(List<NewQualityConf> tgtLst, EConfig.QType type)
		{
			// Returns the first entry with this quality, or null. tgtLst must be non-null, which
			// holds once ParseServerConf has run.
			for(int i = 0; i < tgtLst.Count; i++)
			{
				if(type == tgtLst[i].quality)
				{
					return tgtLst[i];
				}
			}
			return null;
		}
		
		//将数据从ArrayList中拷贝到list中 仅用于品质配置
		private void CopyQualityDataToConfs(List<NewQualityConf> tgtLst, ArrayList srcArr)
		{
			string ctrlKey = "quality";
			Type clsType = typeof(NewQualityUpgradeConf);
			foreach(Hashtable sData in srcArr)
			{
				// Enum.Parse accepts either an enum name or a numeric string. A row whose quality
				// is missing or does not match a QType throws here.
				QType type = (QType)(int)Enum.Parse(typeof(QType), sData[ctrlKey].ToString());
				//直接获取，如果没有，则新建并赋值，放入对应列表
				NewQualityConf tgtCnf = GetQualityConf(tgtLst, type);
				if(tgtCnf == null)
				{
					tgtCnf = new NewQualityConf();
					tgtLst.Add(tgtCnf);
				}
				// Every row carrying the same quality is copied into the same NewQualityConf, so
				// later rows add to or overwrite what earlier rows set.
				CopyCombatDataToObject(sData, tgtCnf, clsType);				
			}
		}

		//将数据从ArrayList中拷贝到list中 仅用于神器等级信息列表
		private void CopyItemSkillLevelDataToConfs(ArrayList srcArr)
		{
			string ctrlKey = "item_code";
			Type clsType = typeof(EquipmentSkillConf);
			foreach(Hashtable sData in srcArr)
			{
				// Rows without an item_code, or with a null one, are skipped rather than creating
				// an entry with no key.
				if(!sData.ContainsKey(ctrlKey)) continue;
				if(sData[ctrlKey] == null) continue;

				string iid = sData[ctrlKey].ToString();
				//直接获取，如果没有，则新建并赋值，放入对应列表
				ItemSkillLevelConf tgtCnf = GetItemSkillLevelConf(iid);
				if(tgtCnf == null)
				{
					tgtCnf = new ItemSkillLevelConf();
					cnf_item_artifact_levels.Add(tgtCnf);
				}
				CopyCombatDataToObject(sData, tgtCnf, clsType);				
			}
		}
		
		//根据物品id返回对应的神器等级配置数据对象
		private ItemSkillLevelConf GetItemSkillLevelConf(string iid)
		{
			// Requires cnf_item_artifact_levels to have been created by ParseServerConf.
			for(int i = 0; i < cnf_item_artifact_levels.Count; i++)
			{
				if(iid == cnf_item_artifact_levels[i].item_code)
				{
					return cnf_item_artifact_levels[i];
				}
			}
			return null;
		}

		//根据等级从神器等级升级配置里取该等级的对应配置
		public EquipmentSkillConf GetEquipmentSkillConf(string iid, int lv)
		{
			ItemSkillLevelConf iconf = GetItemSkillLevelConf(iid);
			if(iconf == null || iconf.upgradeDatas == null || iconf.upgradeDatas.Count <= 0)
			{
				return null;
			}
			// The level is used directly as an index and clamped into range. With 3 upgrade
			// entries, lv 7 gives index 2 and lv -1 gives index 0.
			int index = Mathf.Clamp(lv, 0, iconf.upgradeDatas.Count - 1);
			return iconf.upgradeDatas[index];
		}
		#endregion

		#region 物品升级属性相关配置
		private List<ItemEffectConf> cnf_item_effects;

		/// <summary>
		/// Keeps the last effect in list order whose level is at or below lv. With effects stored
		/// at levels 1, 5 and 10, lv 7 gives the level-5 entry and lv 0 gives null.
		/// </summary>
		public ItemEffectUpgradeConf GetEffectUpgradeConf(string item_code, int lv)
		{
			ItemEffectConf baseConf = GetEffectConf(item_code);
			if (baseConf == null)
			{
				return null;
			}
			ItemEffectUpgradeConf retConf = null;
			for (int i = 0; i < baseConf.effects.Count; i++)
			{
				if (lv >= baseConf.effects[i].level)
				{
					retConf = baseConf.effects[i];
				}
			}
			return retConf;
		}

		/// <summary>
		/// Linear first-match lookup; cnf_item_effects must already exist, which ParseServerConf
		/// ensures.
		/// </summary>
		public ItemEffectConf GetEffectConf(string item_code)
		{
			for (int i = 0; i < cnf_item_effects.Count; i++)
			{
				if (item_code == cnf_item_effects[i].item_code)
				{
					return cnf_item_effects[i];
				}
			}
			return null;
		}

		/// <summary>
		/// Groups effect rows by item_code: the first row for a code creates an ItemEffectConf, and
		/// later rows for that code are copied into it.
		/// </summary>
		private void CopyEffectDataToConfs(ArrayList srcArr)
		{
			string ctrlKey = "item_code";
			Type clsType = typeof(ItemEffectUpgradeConf);
			foreach (Hashtable sData in srcArr)
			{
				string iid = sData[ctrlKey].ToString();
				//直接获取，如果没有，则新建并赋值，放入对应列表
				ItemEffectConf tgtCnf = GetEffectConf(iid);
				if (tgtCnf == null)
				{
					tgtCnf = new ItemEffectConf();
					cnf_item_effects.Add(tgtCnf);
				}
				CopyCombatDataToObject(sData, tgtCnf, clsType);
			}
		}
		#endregion
		
		#region 批量策划数据导入
		/// <summary>
		/// Custom parser for equipment rows. It returns null for rows lacking item_code or
		/// is_artifact. A positive is_artifact builds an ArtifactConf through the reflector;
		/// otherwise, including a non-numeric value that TryParse leaves at 0, a plain
		/// EquipmentConf is filled by CopySameProperties.
		/// </summary>
		private object EquipmentConfDeserialize(Hashtable hs)
		{
			string cItemCode = "item_code";
			string cIsArtifact = "is_artifact";
			if(!hs.ContainsKey(cItemCode) || !hs.ContainsKey(cIsArtifact) || hs[cIsArtifact] == null)
			{
				return null;
			}
			int cIsa = 0; int.TryParse(hs[cIsArtifact].ToString(), out cIsa);
			EquipmentConf retCnf = null;
			if( cIsa > 0)
			{
				retCnf = SgJson.JsonDataReflector.Instance.getCustomObjectFromJsonData<ArtifactConf>(hs);
			}
			else
			{
				retCnf = new EquipmentConf();
				CopySameProperties(hs, retCnf);
			}
			return retCnf;
		}
		
		/// <summary>
		/// Merges rows into cnf_item_equipments by item_code and skips rows with a missing or empty
		/// code. A new entry becomes an ArtifactConf only when is_artifact parses above zero; an
		/// absent key keeps the default of -1 and yields a plain EquipmentConf.
		/// </summary>
		private void CopyEquipmentDataToConfs(ArrayList srcArr)
		{
			string ctrlKey = "item_code";
			string cIsArtifact = "is_artifact";
			Type clsType = typeof(EquipmentSkillConf);
			foreach(Hashtable sData in srcArr)
			{
				if(!sData.ContainsKey(ctrlKey)) continue;
				
				string iid = sData[ctrlKey].ToString();
				if(string.IsNullOrEmpty(iid))
				{
					continue;
				}
				//直接获取，如果没有，则新建并赋值，放入对应列表
				EquipmentConf tgtCnf = GetEquipmentConf(iid);
				if(tgtCnf == null)
				{
					int cIsa = -1;
					if(sData.ContainsKey(cIsArtifact))
					{
						int.TryParse(sData[cIsArtifact].ToString(), out cIsa);
					}
					if(cIsa > 0)
					{
						 tgtCnf = new ArtifactConf();
					}
					else
					{
						tgtCnf = new EquipmentConf();
					}
					cnf_item_equipments.Add(tgtCnf);
				}
				CopyCombatDataToObject(sData, tgtCnf, clsType);				
			}
		}
		
		/// <summary>
		/// Linear first-match lookup by item_code; returns null when no equipment has that code.
		/// </summary>
		private EquipmentConf GetEquipmentConf(string item_code)
		{
			for(int i = 0; i < cnf_item_equipments.Count; i++)
			{
				if(item_code == cnf_item_equipments[i].item_code)
				{
					return cnf_item_equipments[i];
				}
			}
			return null;
		}
		
		#endregion
	}
}
