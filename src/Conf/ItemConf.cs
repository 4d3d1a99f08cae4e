/*
 * Item config types: effect tables ordered by level, and ItemConfig subclasses that name their
 * runtime item class through ItemType. ConsumableConf keeps its benefits as a JSON string and
 * parses it on first access.
 */
using Inv;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Conf
{
    /// <summary>
    /// 特效升级配置
    /// </summary>
    public class ItemEffectUpgradeConf
    {
        public CryptoIntVar level = (CryptoIntVar)0;
        public CryptoIntVar effect_level = (CryptoIntVar)0;
        public string effect_name = string.Empty;
        public string ui_effect_name = string.Empty;
        public string atk_effect_name = string.Empty;
    }

    /// <summary>
    /// 带特效道具配置，在ItemConfig上添加特效
    /// </summary>
    public class ItemEffectConf
    {
        public string item_code = string.Empty;
        public List<ItemEffectUpgradeConf> effects;

        public void Sort()
        {
            // Does nothing when effects is null. Otherwise sorts ascending by level, so levels 3,
            // 1, 2 become 1, 2, 3. List.Sort is unstable, so rows with equal levels may swap.
            if (null == effects)
                return;
            effects.Sort(new Comparison<ItemEffectUpgradeConf>(SortItemEffectUpgrade));
        }

        private int SortItemEffectUpgrade(ItemEffectUpgradeConf one, ItemEffectUpgradeConf two)
        {
            if ((int)one.level > (int)two.level)
                return 1;
            if ((int)one.level < (int)two.level)
                return -1;
            return 0;
        }
    }

    /// <summary>
    /// 货币类道具配置
    /// </summary>
    public class CashConf : ItemConfig
    {
        public Resource type;


        public override Type ItemType
        {
            get
            {
                // The Inv class whose instances this config describes.
                return typeof(Cash);
            }
        }
    }

    /// <summary>
    /// 消耗类道具配置
    /// </summary>
    public class ConsumableConf : ItemConfig
    {
        List<BenefitConfig> mEffects;
        public CryptoIntVar duration = (CryptoIntVar)0;
		[LuaInterface.NoToLua]
        public string buffCfs = string.Empty;

        /// <summary>
        /// 道具的效果
        /// </summary>
		[LuaInterface.NoToLua]
        public string effects = string.Empty;

        public override Type ItemType
        {
            get
            {
                return typeof(Consumable);
            }
        }

        public List<BenefitConfig> Effects
        {
            get
            {
                // Parsed once through ParsedCustomJsonArray and cached, so later changes to the
                // effects string are not seen.
                if (this.mEffects == null)
                    mEffects = this.ParsedCustomJsonArray<BenefitConfig>(this.effects);
                return mEffects;
            }
        }
    }
}
