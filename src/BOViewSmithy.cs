/*
 * Opens the blacksmith shop when game settings enable it, creating the shop UI on first use and
 * reopening the existing instance on later clicks.
 */
using UnityEngine;
using CocUI;
using Conf;

public class BOViewSmithy : BuildingOperate
{
    public BOViewSmithy()
        : base()
    { }
    protected override void OnClick()
    {
        // With the shop disabled in settings the click does nothing.
        if (false == BaseConf<GameSettingsConfManager>.Instance.hasBlacksmithshop)
        {
            return;
        }

        if (null == UIBlacksmithshopCreator.sInstance)
        {
            UIBlacksmithshopCreator.create();
        }
        else
        {
            UIBlacksmithshopCreator.sInstance.Open();
        }
    }
    #region implemented abstract members of BuildingOperate
    public override string type
    {
        get
        {
            return "OPERATE_ViewSmithy";
        }
    }
    #endregion
}
