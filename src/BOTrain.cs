/*
 * Opens the training screen for a clicked training building, or the integrated creator's Train tab
 * instead when the gameplay config field "IntegratedTraining" is positive.
 */
using UnityEngine;
using Conf;

public class BOTrain : BuildingOperate 
{
	public TrainingUI trainingUI;
	
	public BOTrain(): base(){}
	
	protected override void OnClick ()
	{
		TrainingBuilding bld = mBuilding as TrainingBuilding;
		
		// Buildings that are not TrainingBuilding are ignored, so a click does nothing for them.
		if (null == bld) return;

        int value = BaseConf<GameplayConfManager>.Instance.GetConfField("IntegratedTraining");
        if (value > 0)
        {
            CocUI.UIIntegratedCreator.Open(CocUI.UIIntegratedCreator.IntegratedTab.Train);
            return;
        }

		this.trainingUI.gameObject.SetActive(true);
		this.trainingUI.Init(bld);
	}
	
	#region implemented abstract members of BuildingOperate
	public override string type {
		get {
			return "OPERATE_Train";
		}
	}
	#endregion
}
