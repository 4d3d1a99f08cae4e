/*
 * Fills a skill detail panel from the skill configuration and the language table, and reports
 * closing through the callback given to Init. SetHero only switches the panel layout according to
 * the hero's extra_slot. Init sets the name, stat labels, description and icon for one skill at
 * one level.
 */
using UnityEngine;

public class SkillExplainUI : MonoBehaviour {

	public UILabelEx  skillName;
	public UILabelEx  attackValuePre;
	public UILabelEx  attackValuePost;
	public UILabelEx  attackRangePre; 
	public UILabelEx  attackRangePost;
	public UILabel skillDesc;
	public UISprite skillIcon;
	
	public delegate void OnClose();
	/// <summary>
	/// Set by each Init call and invoked by OnClickClose, so Init must run before the close button
	/// is used.
	/// </summary>
	protected OnClose OnCloseEvent;

    private CocUI.CustomUISettings mUiSettings = null;

    /// <summary>
    /// A null hero is ignored. The settings component is looked up once, and extra_slot above 0
    /// selects layout 1, otherwise layout 0.
    /// </summary>
    public void SetHero(HeroData h)
    {
        if (null == h)
        {
            return;
        }

        if (null == mUiSettings)
        {
            mUiSettings = GetComponent<CocUI.CustomUISettings>();
        }

        if (h.extra_slot > 0)
        {
            mUiSettings.SetUIIndex(1);
        }
        else
        {
            mUiSettings.SetUIIndex(0);
        }
    }

	public void Init(WOESkillID skillID, int level, OnClose evt)
	{
		OnCloseEvent = evt;

		// Levels of 0 or less show the plain name; higher levels add a bonus suffix, so level 2
		// ends in "(+2)".
		if(level <= 0)
		{
			skillName.text = Conf.LangMappingKeys.GetString("HM_" + skillID.ToString());
		}
		else
		{
			skillName.text = Conf.LangMappingKeys.GetString("HM_" + skillID.ToString()) + "(+"+level+")";
		}
			
		if (skillID == WOESkillID.Production)
		{
			attackValuePre.text = Conf.LangMappingKeys.ITT_Accelerate;
		}
		else
		{
			attackValuePre.text = Conf.LangMappingKeys.IBI_DAMAGE;
		}
		attackRangePre.text = Conf.LangMappingKeys.IBI_RANGE;

		Conf.SkillConf cf = Conf.BaseConf<Conf.HeroSkillConfManager>.Instance.GetData(skillID);

		float value = 0;
		float distance = 0;

		// The level is used directly as an index into upgradeData, so level 0 reads the first
		// entry. A level past the list, or a configuration of another type, leaves both values at
		// 0. Only Whirlwind, Aurora and FlashStorm set a range.
		switch (skillID)
		{
			case WOESkillID.Whirlwind:
				Conf.WhirlwindConf wwCf = cf as Conf.WhirlwindConf;
				if (wwCf != null && level < wwCf.upgradeData.Count)
				{
					value = (int)wwCf.upgradeData[level].attackValue;
					distance = wwCf.upgradeData[level].attackRange;
				}
				break;
			case WOESkillID.Aurora:
				Conf.AuroraConf auCf = cf as Conf.AuroraConf;
				if (auCf != null && level < auCf.upgradeData.Count)
				{
					value = (int)auCf.upgradeData[level].attackValue;
					distance = auCf.upgradeData[level].attackRange;
				}
				break;
			case WOESkillID.FlashStorm:
				Conf.FlashStormConf fCf = cf as Conf.FlashStormConf;
				if (fCf != null && level < fCf.upgradeData.Count)
				{
					value = (int)fCf.upgradeData[level].attackValue;
					distance = fCf.upgradeData[level].attackRange;
				}
				break;
			case WOESkillID.Production:
				Conf.ProductionConf pdCf = cf as Conf.ProductionConf;
				if (pdCf != null && level < pdCf.upgradeData.Count)
				{
					value = (int)pdCf.upgradeData[level].attackValue;
				}
				break;
			case WOESkillID.Thunderstrike:
				Conf.ThunderstrikeConf tsCf = cf as Conf.ThunderstrikeConf;
				if (tsCf != null && level < tsCf.upgradeData.Count)
				{
					value = (int)tsCf.upgradeData[level].attackValue;
				}
				break;
		}

		attackValuePost.text = value.ToString();

		// Production's value is shown as a percentage.
		if (skillID == WOESkillID.Production)
		{
			attackValuePost.text += "%";
		}

		attackRangePost.text = distance.ToString();

		// Text under "HM_<skill>Desc<level>" is preferred, and the general description is used
		// when that lookup is null or empty.
		string key = "HM_"+skillID.ToString()+"Desc";
		string globalDesc = Conf.LangMappingKeys.GetString(key);
		
		key = "HM_"+skillID.ToString()+"Desc"+level;
		string curLevelDesc = Conf.LangMappingKeys.GetString(key);
		
		if (!string.IsNullOrEmpty(curLevelDesc))
			skillDesc.text = curLevelDesc;
		else
			skillDesc.text = globalDesc;

		skillIcon.spriteName = "Skill-" + skillID.ToString();

		// NGUI's MakePixelPerfect resizes the icon to the native size of the newly chosen sprite.
		skillIcon.MakePixelPerfect();
	}

	private void OnClickClose()
	{
		OnCloseEvent();
	}
}
