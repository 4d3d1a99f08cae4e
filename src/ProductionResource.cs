/*
 * Skill whose config step only clamps the level into the production table and looks up that entry;
 * its Trigger has an empty body.
 */
using UnityEngine;
using Conf;

public class ProductionResource : WOESkill {

	public WOESkillID type = WOESkillID.Production;
	
	[SerializeField]
	protected float mInterval;

	protected override void InitWithPredefinedData()
	{
		ProductionConf conf = HeroSkillConfManager.Instance.production;
		int level = this.SkillLevel;
		level = Mathf.Clamp(level, 0, conf.upgradeData.Count -1);
		SkillUpgradeConf upgradeConf = conf.upgradeData[level];
	}

	public override void Init (Hero hero)
	{
		base.Init (hero);
	}

	public override void Trigger ()
	{
	}

}
