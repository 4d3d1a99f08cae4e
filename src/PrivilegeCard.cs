/*
 * Renders one VIP level's privileges as multi-line label text. SetVipConfig stores the level
 * config and rebuilds the text at once. Lines come, in order, from the level's own privileges, its
 * period item rewards, and blessing times when blessings are enabled. After those come the first
 * hero privilege and a VIP shop line once the level reaches the configured threshold. The title
 * label shows the level.
 */
using UnityEngine;

using System.Text;
using Conf;

public class PrivilegeCard : MonoBehaviour
{
    Conf.VipConf vCfg;

    public UILabel txtVipTitle;
    public UILabel txtPrevilege;

    public void SetVipConfig(Conf.VipConf cfg)
    {
        vCfg = cfg;
        RefreshUI();
    }
    void RefreshUI()
    {
        StringBuilder sBld = null;
        string oneDesc = string.Empty;
        int count = 0;

        // With no config set, the labels keep whatever text they had.
        if (vCfg == null)
        {
            return;
        }

        sBld = new StringBuilder();
        foreach (Conf.PrivilegeConf io in vCfg.privileges)
        {
            // The localisation key is VIP_ followed by the privilege type name; the result is a
            // format string that takes the count.
            oneDesc = Conf.LangMappingKeys.GetString("VIP_" + io.type.ToString());
            count = io.number;
            // GetIron counts come from the per-level iron table instead of the privilege's own
            // number.
            if (io.type == Conf.PrivilegeType.GetIron)
            {
                count = Conf.BaseConf<Conf.VipConfManager>.Instance.GetIronNum(vCfg.level);
            }
            // HeroAnthony text is used as is, without formatting a count into it.
            if (io.type != Conf.PrivilegeType.HeroAnthony)
                oneDesc = string.Format(oneDesc, count);

            sBld.Append(oneDesc);
            sBld.Append("\n");
        }
        Conf.PeriodConf period = Conf.BaseConf<Conf.VipConfManager>.Instance.GetPeriodConfig(vCfg.level);
        if (period != null)
        {
            int exp = 0;
            foreach (var item in period.privileges)
            {
                // Each line formats the item name, its exp benefit value and the stack granted, in
                // that order.
                exp = Conf.BaseConf<Conf.ItemConfManager>.Instance.GetBenefitValue(item.item_code, EConfig.Attrs.exp);
                oneDesc = string.Format(Conf.LangMappingKeys.VIP_ItemBenefitInfo, WOEUtility.GetItemName(item.item_code), exp, item.stack);
                sBld.Append(oneDesc);
                sBld.Append("\n");
            }
        }
        if (BlessingItemManager.Instance.IsOpenOfConfig())
        {
            string blessStr = Conf.BaseConf<Conf.LangConfManager>.Instance.GetString("VIP_Bless");
            string timesStr = Conf.BaseConf<Conf.BleesingConfigManager>.Instance.GetVipTimes(vCfg.level);
            string vipblessInfo = string.Format(blessStr, timesStr);
            sBld.Append(vipblessInfo);
            sBld.Append("\n");
        }

        // Only the first hero privilege of the level is listed.
        Conf.VipHeroConf hCfg = Conf.BaseConf<Conf.VipConfManager>.Instance.GetHeroConfig(vCfg.level);
        if (hCfg != null && hCfg.privileges.Count > 0)
        {
            oneDesc = Conf.LangMappingKeys.GetString("VIP_" + hCfg.privileges[0].type);
            sBld.Append(oneDesc);
            sBld.Append("\n");
        }

		// VIP商店
		WOEVipShip.VipshipLimitedConf vipShipCfg = BaseConf<GameSettingsConfManager>.Instance.GetConfig<WOEVipShip.VipshipLimitedConf>();
		int limitVipLvl = vipShipCfg.vipship_limit_vip_lv;
		// Levels at or above the shop threshold get a blank line and then the shop text.
		if (vCfg.level >= limitVipLvl)
		{
			sBld.Append("\n");
			sBld.Append(Conf.LangMappingKeys.VIP_VipShop);
		}

        txtPrevilege.text = sBld.ToString();
        // The title uses the config's level, independent of the privilege text above.
        txtVipTitle.text = string.Format(Conf.LangMappingKeys.VIP_ChargeInfo, vCfg.level);
    }
}
