/*
 * Keeps a static handle to the live instance. Once started, it routes clicks on the VIP button to
 * open the VIP preview popup under rootPopUI, passing the player's accumulated VIP cost.
 */
using UnityEngine;

public class AutoUIChooser : MonoBehaviour
{
    public Transform rootPopUI;
    public Transform rootGameInUI;

    public VipButton btnVip;
    //~~~~~~~~~~~~~Core~~~~~~~~~~~
    public static AutoUIChooser sInstance = null;
    void Awake()
    {
        sInstance = this;
    }
    void OnDestroy()
    {
        sInstance = null;
    }
    void Start()
    {
        AttachEvents();
    }
    public void OnClickVip()
    {
        var p = PlayerManager.instance.Player;
        VipPreviewUI.Open(rootPopUI, p.vip.cost);     
    }
    //~~~~~~~~~~~~Private~~~~~~~~
    void AttachEvents()
    {
        // Plain assignment replaces any handler already on the button; DettachEvents clears it
        // again.
        btnVip.evtVipChanged = OnClickVip;
    }
    void DettachEvents()
    {
        btnVip.evtVipChanged = null;
    }
}
