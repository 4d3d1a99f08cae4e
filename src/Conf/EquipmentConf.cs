/*
 * Describes equipment, artifact and skill-level configuration records. List-valued settings arrive
 * as raw JSON text fields. Lazy properties turn them into typed lists on first read and keep the
 * result, so later edits to the text are not seen. ArtifactConf extends EquipmentConf, reports a
 * different item type and adds an optional list of required items. ItemSkillLevelConf orders its
 * upgrade rows by level.
 */
using EConfig;

using System;
using System.Collections.Generic;

namespace Conf
{
	public class EquipmentConf : ItemConfig
	{
		public EConfig.Parts part = EConfig.Parts.head;

		public Attrs attr = Attrs.hit;

		public int quality_config = 0;

		public CryptoIntVar level_requirement = 0;
		
		/// <summary>
		/// Raw JSON array text; read Occupation_requirements for the parsed list.
		/// </summary>
		[LuaInterface.NoToLua] public string occupation_requirements = string.Empty;
		private List<HeroClass> mOccupation_requirements;
		public List<HeroClass> Occupation_requirements
		{
			get
			{
				if(mOccupation_requirements == null)
				{
					mOccupation_requirements = ParsedCustomJsonArray<HeroClass>(occupation_requirements);
				}
				return mOccupation_requirements;
			}
		}
		
		[LuaInterface.NoToLua] public string enhance_cfgs = string.Empty;
		private List<BenefitConfig> mEnhance_cfgs;
		public List<BenefitConfig> Enhance_cfgs
		{
			get
			{
				if(mEnhance_cfgs == null)
				{
					mEnhance_cfgs = ParsedCustomJsonArray<BenefitConfig>(enhance_cfgs);
				}
				return mEnhance_cfgs;
			}
		}

		[LuaInterface.NoToLua]public string item_decompositions = string.Empty;
		private List<Item_BreakdownConfig> mItem_decompositions;
		public List<Item_BreakdownConfig> Item_decompositions
		{
			get
			{
				if(mItem_decompositions == null)
				{
					mItem_decompositions = ParsedCustomJsonArray<Item_BreakdownConfig>(item_decompositions);
				}
				return mItem_decompositions;
			}
		}
		
		[LuaInterface.NoToLua]public string resouce_decompositions = string.Empty;
		private List<Resouce_BreakdownConfig> mResouce_decompositions;
		public List<Resouce_BreakdownConfig> Resouce_decompositions 
		{
			get
			{
				if(mResouce_decompositions == null)
				{
					mResouce_decompositions = ParsedCustomJsonArray<Resouce_BreakdownConfig>(resouce_decompositions);
				}
				return mResouce_decompositions;
			}
		}

		/// <summary>
		/// Tells callers which inventory type to build for this record; ArtifactConf overrides it.
		/// </summary>
		public override Type ItemType
		{
			get
			{
				return typeof(Inv.Equipment);
			}
		}

		public int is_artifact = -1;

		public int sacrifice = -1;
	}

	public class EquipmentSkillConf
	{
		public int level;
		public CryptoIntVar skill_level = 0;
		public int skill_affected;
		public CryptoIntVar add_exp = 0;
		public CryptoIntVar upgrade_exp = 0;
		public CryptoIntVar total_exp = 0;
	}

	public class ArtifactConf : EquipmentConf
	{
		public override Type ItemType
		{
			get
			{
				return typeof(Inv.Artifact);
			}
		}
		
		public WOEObjectID hero = WOEObjectID.HID_Mercenary;
		public string sketch_sprite = string.Empty;
		
		public string upgrade_required_items = string.Empty;
		private List<string> mRequiredItems;
		public List<string> RequiredItems
		{
			get
			{
				// Unlike the other lazy lists, a null or empty source is never parsed and leaves
				// this null, so callers must check for null.
				if(mRequiredItems == null && !string.IsNullOrEmpty(upgrade_required_items))
				{
					mRequiredItems = ParsedCustomJsonArray<string>(upgrade_required_items);
				}
				return mRequiredItems;
			}
		}
	}

	public class ItemSkillLevelConf
	{
		public string item_code = string.Empty;
		public List<EquipmentSkillConf> upgradeDatas;

		/// <summary>
		/// Orders upgradeDatas in place by ascending level; a null list is left alone. List.Sort is
		/// not stable, so rows with equal level may change their relative order.
		/// </summary>
		public void Sort()
		{
			if(upgradeDatas == null)
			{
				return;
			}
			upgradeDatas.Sort(SortSkillLevel);
		}

		/// <summary>
		/// Compares levels without subtraction, so extreme values cannot overflow; levels 3 and 1
		/// give 1, which places 3 after 1.
		/// </summary>
		private int SortSkillLevel(EquipmentSkillConf one, EquipmentSkillConf two)  
		{
			if (one.level > two.level )
			{
				return 1;
			}
			else if (one.level < two.level )
			{
				return -1;
			}
			else
			{
				return 0;
			}
		}
	}
}
