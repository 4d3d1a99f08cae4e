/*
 * Opens the hero defence UI with the scene's shrine and the building as a RallyPoint, and does
 * nothing when the scene has no shrine.
 */
using UnityEngine;

public class BOSetDefence : BuildingOperate
{
	protected override void OnClick()
	{
		Shrine shrine = WOECamera.instance.buildSceneManager.shrine;
		if (shrine == null)
		{
			return;
		}

		HeroSetDefenceUI heroSetDefenceUI = CocGameManager.instance.heroSetDefenceUI;
		heroSetDefenceUI.Init(shrine, mBuilding as RallyPoint);
	}

	public override string type
	{
		get
		{
			return "OPERATE_SetDefence";
		}
	}
}
