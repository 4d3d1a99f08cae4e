/*
 * A magic training button. When the IntegratedTraining config field is positive it opens the
 * integrated creator on its Magic tab; otherwise it shows trainingUI for the building as an
 * AlchemyFactory.
 */
using UnityEngine;

public class BOMagicTrain : BuildingOperate
{
    public MagicTrainingUI trainingUI;

    protected override void OnClick()
    {
        int b = Conf.BaseConf<Conf.GameplayConfManager>.Instance.GetConfField("IntegratedTraining");
        if (b > 0)
        {
            CocUI.UIIntegratedCreator.Open(CocUI.UIIntegratedCreator.IntegratedTab.Magic);
            return;
        }

        AlchemyFactory af = mBuilding as AlchemyFactory;
        // Buildings that are not an AlchemyFactory do nothing.
        if (af == null)
            return;

        trainingUI.gameObject.SetActive(true);
        trainingUI.Init(af);
    }

    public override string type
    {
        get
        {
            return "OPERATE_MagicTrain";
        }
    }
}
