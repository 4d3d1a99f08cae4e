/*
 * A button that passes the selected building to SelectSameLevelVolBuilding when the active scene
 * manager is a BuildSceneManager.
 */
using UnityEngine;

public class BOSelectLvVol : BuildingOperate
{
	protected override void OnClick()
	{
		BuildSceneManager buildSceneManager = WOECamera.instance.activeSceneManager as BuildSceneManager;
		if (buildSceneManager != null)
		{
			buildSceneManager.SelectSameLevelVolBuilding(mBuilding);
		}
	}

	public override void Init(WOEBuilding building)
	{
		base.Init(building);
	}

	public override string type
	{
		get
		{
			return "OPERATE_SelectLvVol";
		}
	}
}
