/*
 * Button that shows the player's VIP level computed from accumulated cost. It refreshes whenever
 * VipManager notifies its listeners. A click invokes evtVipChanged, which AutoUIChooser assigns.
 */
using UnityEngine;

public class VipButton : MonoBehaviour
{
    public System.Action evtVipChanged;
    public UILabel txtLv;

    void Start()
    {
        // In edit mode the button neither registers with VipManager nor draws.
        if (DalteRen.instance.isEditMode)
        {
            return;
        }
        VipManager.Instance.AddListener(OnVipDataChanged);
        RefreshUI();
    }
    void OnDestroy()
    {
        // Mirrors the edit-mode skip in Start and also returns if the owner is already gone.
        // IsCreate makes sure the manager exists before unregistering.
        if (null == DalteRen.instance || DalteRen.instance.isEditMode)
        {
            return;
        }
        if (VipManager.IsCreate)
        {
            VipManager.Instance.RemoveListener(OnVipDataChanged);
        }
    }
	void Update()
	{
	}
    public void RefreshUI()
    {
        int lvPcoin = 0;
        lvPcoin = Conf.BaseConf<Conf.VipConfManager>.Instance.GetVipLevel(PlayerManager.instance.Player.vip.cost);
        txtLv.text = "" + lvPcoin;
    }

    public void OnClick()
    {
        if (evtVipChanged != null)
        {
            evtVipChanged();
        }
    }

    void OnVipDataChanged(NSSnsEvent evt)
    {
        RefreshUI();
    }
}
