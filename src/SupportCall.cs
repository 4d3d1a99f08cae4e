/*
 * Like Summon_01, it picks one army row by weighted random choice and summons it at the skill's
 * position, but with no delay or effect. For a friend hero it calls during Init itself, unless the
 * active scene manager is a build or friend scene manager. The interval is read from config at the
 * clamped level alongside the row list.
 */
using UnityEngine;
using System.Collections.Generic;
using Conf;

public class SupportCall : WOESkill {

	public WOESkillID type = WOESkillID.SupportCall;

	[SerializeField]
	protected float mInterval;
	protected List<SkillValUpgradeConf> mCallData;

	protected bool hasCalled = false;
	protected bool friend = false;

	protected override void InitWithPredefinedData()
	{
		SupportCallConf supportCallConf = HeroSkillConfManager.Instance.supportCall;
		int level = this.SkillLevel;
		level = Mathf.Clamp(level, 0, supportCallConf.upgradeData.Count -1);
		SupportCallUpgradeConf upgradeConf = supportCallConf.upgradeData[level];

		mInterval = (float)upgradeConf.intervalTime;
		mCallData =  HeroSkillConfManager.Instance.GetSkillValConf(level,type).upgradeData;
	}

	public override void Init (Hero hero)
	{
		base.Init (hero);
		this.friend = hero.friend;
		this.hasCalled = false;

		SceneManager sm = WOECamera.instance.activeSceneManager;
		if (sm is BuildSceneManager || sm is FriendSceneManager)
		{
			return;
		}

		if (friend)
		{
			// Marks the skill as used on the hero before summoning.
			hero.useSkill = true;
			CallRandomArmy();
		}
	}

	public override void Trigger ()
	{

	}

	public void CallRandomArmy()
	{
		if (this.hasCalled)
		{
			return;
		}

		this.hasCalled = true;
		int tempValue = 0;

		foreach (SkillValUpgradeConf subData in this.mCallData)
		{
			tempValue += (int)subData.probability;
		}

		// The roll uses the random stream keyed 0. With weights 20, 20 and 60 and a scaled roll of
		// 50, the running sums 20, 40 and 100 select the third row.
		int rand = RandomManager.instance.Get(0).Rand() * tempValue / 100;
		int tempCompareValue = 0;

		foreach (SkillValUpgradeConf subData in this.mCallData)
		{
			tempCompareValue += (int)subData.probability;
			if (tempCompareValue >= rand)
			{
				this.genarateArmy(subData);
				break;
			}
		}
	}

	private void genarateArmy(SkillValUpgradeConf subData)
	{
		Vector3 tempPos = this.transform.position;
		WOECamera.instance.activeSceneManager.OnSupportCall(subData.objectID, (int)subData.army_level, (int)subData.count, tempPos, friend);
	}
}
