/*
 * A button that passes the selected building to mCommonUI.ShowMoreItems; Init only runs the base
 * setup.
 */
using UnityEngine;
using Conf;

public class BOMoreUpgrades : BuildingOperate
{
    public UISprite BgSprite;
    
    public override void Init(WOEBuilding building)
    {
        base.Init(building);
    }

    protected override void OnClick()
    {
        mCommonUI.ShowMoreItems(mBuilding);
    }

    public override string type
    {
        get
        {
            return "OPERATE_MoreUpgrades";
        }
    }
}
