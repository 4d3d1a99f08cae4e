/*
 * A sell button that asks for confirmation before selling. OnClick maps upgradeResource to its
 * localized resource name. It fills MSG_SUREFORSELL with the building's localized name, its
 * sellPrice and that resource name. It then opens a dialog with SellCallback as the result
 * handler. Only a yes answer passes on to Sell on the active BuildSceneManager.
 */
using UnityEngine;
using Conf;

public class BOSell : BuildingOperate
{
    protected override void OnClick()
    {
        string sResource = string.Empty;

        switch(mBuilding.upgradeResource)
        {
            case Resource.RESOURCE_Gold:
                sResource = Conf.LangMappingKeys.RT_GOLD;
                break;
            
            case Resource.RESOURCE_Food:
                sResource = Conf.LangMappingKeys.RT_FOOD;
                break;
            
            case Resource.RESOURCE_Diamond:
                sResource = Conf.LangMappingKeys.RT_DIAMOND;
                break;
            
            case Resource.RESOURCE_Iron:
                sResource = Conf.LangMappingKeys.RT_IRON;
                break;
            
            // Other resources leave the resource name empty in the message.
            default:
                break;
        }

        string str = string.Format(Conf.LangMappingKeys.MSG_SUREFORSELL, Conf.LangMappingKeys.GetString(mBuilding.name), mBuilding.sellPrice, sResource);
        DalteRen.instance.dialogUI.InitComplex(SellCallback, str, Conf.LangMappingKeys.MSG_SUREFORSELLTITLE);
    }

    void SellCallback(bool sell)
    {
        if(sell)
        {
            BuildSceneManager buildSceneManager = WOECamera.instance.activeSceneManager as BuildSceneManager;
            if (buildSceneManager != null)
            {
                buildSceneManager.Sell();
            }
        }
    }

    public override string type
    {
        get
        {
            return "OPERATE_Sell";
        }
    }
}
