/*
 * Shows a chat entry asking other players to donate soldiers, with a slider for how full the
 * requester's storage is. The public setter stores the server message, passes the sender details
 * to setPlayerInfo and calls the protected overload for layout. UpdateSoldierRequest later
 * refreshes the same bar. OnClickSendSoldier passes the stored message, player and position to
 * whichever chat manager the NewChat setting selects.
 */
using UnityEngine;
using protocol;
using s2c = protocol.s2c;

public class NewMsgSendSoldier : NewMsgBase
{
    public UISlider barStorage;
    public UIButtonEx btnDonate;
    public UILabel lblThanks;

    public int localSendNum = 0;

    /// <summary>
    /// Free capacity, maxStorage minus curStorage, kept so the click handler can pass it to
    /// ChatManager.
    /// </summary>
    private int leftStorage;
    public void SetSoldierRequest(s2c.Scmd11152 data)
    {
        WData = data;
        setPlayerInfo(data.c0_player_id, data.c1_player_name, data.c2_player_rank);
        SetSoldierRequest(data.e_current,
                    data.f_max,
                    data.d_message_id,
                    data.b_sendTime);
    }

    protected void SetSoldierRequest(int curStorage, int maxStorage, string messageID, int timeStamp)
    {
        this.lblThanks.gameObject.SetActive(false);

        // The float casts keep the ratio fractional: 30 of 50 gives 0.6 rather than the integer
        // result 0.
        barStorage.sliderValue = (float)curStorage / (float)maxStorage;
        MessageID = messageID;
        TimeStamp = timeStamp;
        // A full storage hands the entry to DestoryMessage and returns, skipping the button,
        // leftStorage and layout steps below.
        if (curStorage == maxStorage)
        {
            DestoryMessage();
            return;
        }
        if (PlayerID == PlayerManager.instance.Player.GUID)
        {
            btnDonate.gameObject.SetActive(false);

        }
        else
        {
            btnDonate.gameObject.SetActive(true);
        }

        leftStorage = maxStorage - curStorage;

        BoxCollider col = (this.gameObject.GetComponent<Collider>() as BoxCollider);
        this.height = col.size.y;
        Vector3 pos = this.sptBar.transform.localPosition;
        pos.y = -height;
        this.sptBar.transform.localPosition = pos;
        FadeIn();
    }

    public void UpdateSoldierRequest(string id, int curStorage, int maxStorage)
    {
        if (curStorage == maxStorage)
        {
            leftStorage = 0;
            DestoryMessage();
            return;
        }
        barStorage.sliderValue = (float)curStorage / (float)maxStorage;
        leftStorage = maxStorage - curStorage;
    }

    public void UpdateSoldierCloseStatus()
    {
        // Exactly 5 hides the donate button and shows the thanks label; any other count only hides
        // the label and leaves the button as it is.
        if (localSendNum == 5)
        {
            btnDonate.gameObject.SetActive(false);
            lblThanks.gameObject.SetActive(true);
        }
        else
        {
            lblThanks.gameObject.SetActive(false);
        }
    }

    public void OnClickSendSoldier()
    {
        Vector3 msgPos = this.gameObject.transform.localPosition;
        float height = (this.gameObject.GetComponent<Collider>() as BoxCollider).size.y;
        float panelPos = this.gameObject.transform.parent.localPosition.y;
        if (!Conf.BaseConf<Conf.GameSettingsConfManager>.Instance.NewChat)
        {
            // Only the older ChatManager path receives leftStorage.
            ChatManager.instance.SetLeftStorage(leftStorage);
            ChatManager.instance.SelectSendSoldierPanel(MessageID, PlayerID, msgPos, height, panelPos);
        }
        else
        {
            NewChatManagerV2.instance.SelectSendSoldierPanel(MessageID, PlayerID, msgPos, height, panelPos);
        }
    }
}
