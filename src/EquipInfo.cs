/*
 * Shows blessing items on a pair of labels. SetInfo() clears and hides the object. SetInfo(data)
 * shows the configured name, colored by quality, and the level through a localized format.
 * SetInfos fills each label from its own item.
 */
using UnityEngine;
using Conf;

public class EquipInfo : MonoBehaviour
{
    public UILabel TxtName;
    public UILabel TxtLv;

    public void SetInfo()
    {
        TxtName.text = string.Empty;
        TxtLv.text = string.Empty;
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Activates the object first so a panel hidden by SetInfo() becomes visible again.
    /// </summary>
    public void SetInfo(BlessingItemData data)
    {
        gameObject.SetActive(true);
        Conf.BlessingData hdata = Conf.BaseConf<Conf.BleesingConfigManager>.Instance.GetHoroscopeData(data.item_code);
        TxtName.text = hdata.name;
        TxtLv.text = string.Format(Conf.LangMappingKeys.IET_PRE_LV, data.level);

        TxtName.color = BlessingUI.GetBlessingColor((int)data.quality);
    }

    /// <summary>
    /// Does not change the active state, and a null item leaves its label blank but keeps the
    /// label's previous color.
    /// </summary>
    public void SetInfos(BlessingItemData one, BlessingItemData two)
    {
        TxtName.text = string.Empty;
        TxtLv.text = string.Empty;

        if (one != null)
        {
            TxtName.color = BlessingUI.GetBlessingColor((int)one.quality);
            TxtName.text = BlessingUI.GetBlessingLevelVal(one);
        }
        if (two != null)
        {
            TxtLv.color = BlessingUI.GetBlessingColor((int)two.quality);
            TxtLv.text = BlessingUI.GetBlessingLevelVal(two);
        }
    }
}
