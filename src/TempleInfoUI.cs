/*
 * Fills one temple magic card with a name and a description, looked up from language keys built
 * out of the magic's enum name.
 */
using UnityEngine;

public class TempleInfoUI : MonoBehaviour {
    WOEObjectID tmID;
    TemplePreData templeData;

    //所需的组件
    public UILabelEx magicName;
    public UISprite magicIcon;
    public UILabelEx magicLevel;
    public UILabelEx magicInfo;
    public UILabelEx magicCDTime;
    public UILabelEx magicConstantTime;
    public UILabelEx offerNum;
    public GameObject CDTime;
    public GameObject ConstantTime;
    public GameObject offerFood;
    public GameObject offerDimond;
    public GameObject clearCD;

    public void Init(WOEObjectID templeMagicID)
    {
        templeData = WOEUtility.GetTemplePreData();

        string tID = System.Enum.GetName(typeof(WOEObjectID), templeMagicID);
        // The enum name is rewritten and uppercased into the key: a name "TMID_abc" becomes
        // "TMP_NAME_ABC" here and "TMP_INFO_ABC" on the next line.
        magicName.text = Conf.LangMappingKeys.GetString((tID.Replace("TMID_", "TMP_NAME_")).ToUpper());
        magicInfo.text = Conf.LangMappingKeys.GetString((tID.Replace("TMID_", "TMP_INFO_")).ToUpper()); 
    }
}
