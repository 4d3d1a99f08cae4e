/*
 * Soldier request detail panel. SetData chooses between the donate button and the thanks label and
 * fills the storage bar; the click handler only raises a NewChatOperateEvent Click.
 */
using UnityEngine;

public class PartSoldierPanel : NewEventDispatcher
{
    public GameObject Btn_Donate;

    public GameObject lblThanks;

    public UISlider barStorage;

    void Start()
    {

    }

    void Update()
    {

    }

    public void SetData(string playerID, string messageID, int curStorage, int maxStorage)
    {
        // The requester sees neither control. Others see the thanks label once the saved send
        // count for this message is exactly 5, and the donate button otherwise.
        if (string.Equals(playerID, PlayerManager.instance.Player.GUID))
        {
            Btn_Donate.SetActive(false);
            lblThanks.SetActive(false);
        }
        else if (SaveDataManager.instance.GetSendSoldierNumber(messageID) == 5)
        {
            Btn_Donate.gameObject.SetActive(false);
            lblThanks.gameObject.SetActive(true);
        }
        else
        {
            Btn_Donate.gameObject.SetActive(true);
            lblThanks.gameObject.SetActive(false);
        }
        barStorage.sliderValue = (float)curStorage / (float)maxStorage;
    }

    void OnClickSendSoldier()
    {
        DispatchEvent(new NewChatOperateEvent(NewChatOperateEvent.Click));
    }
}
