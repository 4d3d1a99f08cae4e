/*
 * Shows system and GM broadcasts in the chat list. Both setters hide the ladder, name, job, time
 * and guild name widgets, set the text, and fit the collider and bar to it. Only the Scmd31005
 * path keeps or changes the guild icon by type; the Scmd31007 path hides it. Taps on these entries
 * do nothing.
 */
using UnityEngine;
using protocol;
using s2c = protocol.s2c;

public class NewSystemMsgChat : NewMsgBase
{
    public UILabel lblMessage;

    public UISprite ladderBg;

    public UISprite ladderLv;

    public void SetChatMessage(s2c.Scmd31005 data)
    {
        this.WData = data;

        ladderBg.gameObject.SetActive(false);
        ladderLv.gameObject.SetActive(false);
        lblPlayerName.gameObject.SetActive(false);
        lblJob.gameObject.SetActive(false);
        lblTime.gameObject.SetActive(false);
        lblEmpireName.gameObject.SetActive(false);
        SetIcon(data.a_type);
        SetMessage(data.b_gm_message);
        FadeIn();
    }

    public void SetChatMessage(s2c.Scmd31007 data)
    {
        this.WData = data;

        ladderBg.gameObject.SetActive(false);
        ladderLv.gameObject.SetActive(false);
        lblPlayerName.gameObject.SetActive(false);
        lblJob.gameObject.SetActive(false);
        lblTime.gameObject.SetActive(false);
        empireIcon.gameObject.SetActive(false);
       lblEmpireName.gameObject.SetActive(false);
        SetMessage(data.b_gm_message);
        FadeIn();
    }

    private void SetIcon(int type)
    {
        // Type 1 hides the icon and type 2 swaps its sprite; any other type leaves the icon as it
        // was.
        if (type == 1)
        {
            empireIcon.gameObject.SetActive(false);
        }
        else if (type == 2)
        {
            empireIcon.spriteName = "BtnTask";
        }
    }

    private void SetMessage(string srcMsg)
    {
        lblMessage.text = srcMsg;

        // This uses the same rule as player chat: the label offset plus the scaled text height,
        // with the collider centred at minus half of it.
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

    public override void OnClick()
    {
    }
}
