/*
 * Red-packet detail panel. SetData shows the message and the donate button, ignoring both ids, and
 * the click handler only raises a NewChatOperateEvent Click.
 */
using UnityEngine;

public class PartRedpackPanel : NewEventDispatcher
{
    public GameObject Btn_Donate;

    public UILabel lblMessage;
    
    void Start()
    {

    }

    void Update()
    {

    }

    public void SetData(string playerID, string messageID, string message)
    {
        lblMessage.text = message;
        Btn_Donate.SetActive(true);
    }

    void OnGetRedPacketInfoClick()
    {
        DispatchEvent(new NewChatOperateEvent(NewChatOperateEvent.Click));
    }
}
