/*
 * An info button that opens the shared BuildingInfoUI for the selected building.
 */
using UnityEngine;

public class BOInfo : BuildingOperate
{
    protected override void OnClick()
    {
        BuildingInfoUI buildingInfoUI = CocGameManager.instance.buildingInfoUI;
        buildingInfoUI.Init(mBuilding);
    }

    public override string type
    {
        get
        {
            return "OPERATE_Info";
        }
    }
}
