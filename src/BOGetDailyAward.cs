/*
 * A daily award button for an Arch building that stays grey until the reward check reports the
 * award as not yet taken.
 */
using UnityEngine;

public class BOGetDailyAward : BuildingOperate
{
	public UISprite bgSprite;

	public delegate void ReflushUI(bool hasGotReward);
	public ReflushUI reflushUIDelegate;
	private bool hasGot;

	public override void Init(WOEBuilding building)
	{
		base.Init(building);
        // Starts as already received and grey, so taps only show a tip until the
        // CheckWorldBattleReward callback calls flushUI.
        hasGot = true;
        bgSprite.grayScale = 1;
		checkHasGot();
	}

    void checkHasGot()
    {
		reflushUIDelegate = flushUI;
        SnsGameManager.instance.CheckWorldBattleReward(reflushUIDelegate);
    }
    
	public void flushUI(bool hasGotReward)
	{
		hasGot = hasGotReward;
		if (hasGot)
		{
			bgSprite.grayScale = 1;
		}
		else
		{
			bgSprite.grayScale = 0;
		}
	}

	protected override void OnClick()
	{
		if (!hasGot)
		{
			SnsGameManager.instance.GetArchDailyAward();
			// Marks the award as taken on the client right after sending the request, then runs
			// the Arch collect with its dailyReward.
			flushUI(true);
			
			Arch arch = mBuilding as Arch;
			if(null != arch)
			{
				arch.Collect(arch.dailyReward);
			}
		}
		else
		{
			DalteRen.instance.popupTips.PushTip(string.Format(Conf.LangMappingKeys.DAILY_Received));
		}
	}

	public override string type
	{
		get
		{
			return "OPERATE_GetDailyAward";
		}
	}
}
