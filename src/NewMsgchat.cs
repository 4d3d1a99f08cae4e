/*
 * Fills a player chat entry from a server message, then fits its collider and bottom bar to the
 * rendered label.
 */
using UnityEngine;
using protocol;
using s2c = protocol.s2c;

public class NewMsgchat : NewMsgBase
{
    public UILabel lblMessage;

    public void SetChatMessage(s2c.Scmd11150 data)
    {
        WData = data;
        setPlayerInfo(data.c0_player_id, data.c1_player_name, data.c2_player_rank);
        SetMessage(data.e_message, data.d_message_id, data.b_sendTime);
        FadeIn();
    }

    protected void SetMessage(string msg, string messageID, int timeStamp)
    {
        this.MessageID = messageID;
        lblMessage.text = msg;
        this.TimeStamp = timeStamp;
        UpdateTime();

        // The height is the label's distance below the origin plus its scaled text height. For
        // example, a label at y -20 with scale 18 and two lines gives 20 + 36 = 56, so the
        // collider's centre is -28 and the bar sits at -56.
        float height = Mathf.Abs(lblMessage.transform.localPosition.y) + Mathf.Abs(lblMessage.transform.localScale.y) * lblMessage.relativeSize.y;
        BoxCollider col = (this.gameObject.GetComponent<Collider>() as BoxCollider);

        Vector3 size = col.size;
        size.y = height;
        col.size = size;
        Vector3 border = col.center;
        border.y = -height / 2;
        col.center = border;
        Vector3 barpos = sptBar.transform.localPosition;
        barpos.y = -height;
        sptBar.transform.localPosition = barpos;
        this.height = height;
    }
}
