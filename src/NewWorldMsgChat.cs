/*
 * Renders a world-channel chat entry with sender, guild, ladder badge and a body handled by horn
 * type. SetMessage first strips an optional ladder level wrapped in *[ul]* markers. It then shows
 * plain text, or strips a ==|n|== count from recruit messages and stores it on the local player
 * when it concerns their guild or comes from them, or expands a KEY[az]value pair through
 * COCLocalization.L. It ends by setting the time and fitting the collider and bar to the label.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using protocol;
using s2c = protocol.s2c;
using System.Text.RegularExpressions;
using System.Reflection;

public class NewWorldMsgChat : NewMsgBase
{
    public UILabel lblMessage;

    public UISprite ladderBg;

    public UISprite ladderLv;

    public void SetChatMessage(s2c.Scmd31001 data)
    {
        WData = data;
        setPlayerInfo(data.d_uid, data.e_name, data.i1_rank);
        SetEmpireInfo(data.h_guild_name, data.i0_guild_flag);
        SetMessage(data.a_type, data.j_message, data.f_color_id, data.i2_sendTime, data.g_guild_id);
        FadeIn();
    }

    protected void SetEmpireInfo(string guildName, int bannerId)
    {
        // The literal "undefined" marks a guildless sender, so the name, job and banner icon are
        // cleared instead of shown.
        if (guildName == "undefined")
        {
            lblEmpireName.text = string.Empty;
            empireIcon.gameObject.SetActive(false);
            lblJob.text = string.Empty;
        }
        else
        {
            lblEmpireName.text = guildName;
            empireIcon.spriteName = "ES" + bannerId.ToString();
        }
    }

    protected void SetMessage(int type, string srcMsg, int color, int timeStamp, string guild_id)
    {

        string strMsg = srcMsg;
        int ladderLevel = 0;
        // With two markers, "Hi*[ul]*7*[ul]*there" yields level 7 and the text "Hithere".
        if (srcMsg.Contains("*[ul]*"))
        {
            int firstTargetStrIndex = strMsg.IndexOf("*[ul]*");
            int lastTargetIndex = strMsg.LastIndexOf("*[ul]*");

            // With a single marker, the marker alone is removed when its index equals the length
            // of the first ==|n|== match; "==|3|==*[ul]*text" has the marker at index 7 and gives
            // "==|3|==text". Otherwise everything from the marker on is cut, and the level stays
            // 0.
            if (firstTargetStrIndex == lastTargetIndex)
            {
                Regex regex1 = new Regex("==\\|(\\d*)\\|==");

                Match match = regex1.Match(strMsg);
                string targetStr = match.Groups[0].Value;
                if (targetStr.Length == firstTargetStrIndex)
                {
                    strMsg = strMsg.Remove(firstTargetStrIndex, "*[ul]*".Length);
                }
                else
                {
                    strMsg = strMsg.Remove(firstTargetStrIndex);
                }
                ladderLevel = 0;
            }
            else
            {
                string subStr = strMsg.Substring(firstTargetStrIndex);
                int tempLen = subStr.Length;
                string tempSubStr = subStr.Substring("*[ul]*".Length);

                firstTargetStrIndex = tempSubStr.IndexOf("*[ul]*");
                string levelStr = tempSubStr.Remove(firstTargetStrIndex);
                try
                {
                    // A non-numeric level between the markers falls back to 0 instead of failing
                    // the message.
                    ladderLevel = int.Parse(levelStr);
                }
                catch
                {
                    ladderLevel = 0;
                }

                // preStr is the text before the first marker, because tempLen is the length from
                // that marker to the end.
                string preStr = strMsg.Substring(0, strMsg.Length - tempLen);
                firstTargetStrIndex = tempSubStr.IndexOf("*[ul]*");
                strMsg = tempSubStr.Substring(firstTargetStrIndex + "*[ul]*".Length);
                strMsg = preStr + strMsg;
            }

        }

        SetLadderIcons(ladderBg, ladderLv, ladderLevel);

        if (type == System.Convert.ToInt32(SendHornEvent.HornType.worldHorn))
        {
            lblMessage.GetComponent<UILabelEx>().maxLineCount = 2;
            lblMessage.text = strMsg;
        }
        else if (type == System.Convert.ToInt32(SendHornEvent.HornType.RecruitInvite))
        {
            lblMessage.GetComponent<UILabelEx>().maxLineCount = 3;
            CryptoIntVar recruitNum = this.setRecruitMessage(strMsg);

            // Only the message's guild id is upper-cased before the ordinal comparison with the
            // player's GuildID.
            string msgGuildId = guild_id.ToUpper();
            if (string.Equals(msgGuildId, PlayerManager.instance.Player.GuildInfo.GuildID))
            {
                PlayerManager.instance.Player.FreeRecruitNumber = recruitNum;
            }
        }
        else if (type == System.Convert.ToInt32(SendHornEvent.HornType.RecruitAsk))
        {
            lblMessage.GetComponent<UILabelEx>().maxLineCount = 3;
            CryptoIntVar recruitNum = this.setRecruitMessage(strMsg);
            // Ask messages update the count only when the sender is the local player, compared
            // with both ids upper-cased.
            if (string.Equals(this.PlayerID.ToUpper(), PlayerManager.instance.Player.GUID.ToUpper()))
            {
                PlayerManager.instance.Player.FreeAskNumber = recruitNum;
            }
        }
        else
        {
            // In KEY[az]value, the part before [az] is upper-cased and read as a public static
            // field of COCLocalization.L, and the rest fills its {0} inside a colour tag. For
            // example, "win[az]Bob" reads the field WIN. A missing field, a null value or a bad
            // format string falls back to the raw text.
            string ketStr = "[az]";
            int index = strMsg.IndexOf(ketStr);
            if (index == -1)
            {
                lblMessage.text = strMsg;
            }
            else
            {
                string key = strMsg.Substring(0, index);
                key = key.ToUpper();
                string value = strMsg.Substring(index + 4);
                FieldInfo field = typeof(COCLocalization.L).GetField(key, BindingFlags.Public | BindingFlags.Static);
                object fieldValue = field != null ? field.GetValue(null) : null;
                if (fieldValue == null)
                {
                    lblMessage.text = strMsg;
                }
                else
                {
                    try
                    {
                        string info = string.Format(fieldValue.ToString(), "[993500]" + value + "[-]");
                        lblMessage.text = info;
                    }
                    catch (FormatException)
                    {
                        lblMessage.text = strMsg;
                    }
                }
            }
        }
        TimeStamp = timeStamp;
        UpdateTime();

        // This is the same fit as the other entries: the label offset plus the scaled text height,
        // centred at half of it, with the bar at the bottom.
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

    /// <summary>
    /// Shows the text with every ==|n|== token removed and returns the digits of the first token.
    /// No token, or a token with no digits, gives 0; "Join us==|4|==" shows "Join us" and returns
    /// 4.
    /// </summary>
    private CryptoIntVar setRecruitMessage(string newMsg)
    {
        Regex regex1 = new Regex("==\\|(\\d*)\\|==");
        lblMessage.text = Regex.Replace(newMsg, "==\\|(\\d*)\\|==", string.Empty);
        string value = regex1.Match(newMsg).ToString();
        MatchCollection matches = Regex.Matches(value, @"(\d+)");
        CryptoIntVar recruitNum = 0;
        try
        {
            recruitNum = int.Parse(matches[0].Value);
        }
        catch
        {
            recruitNum = 0;
        }
        return recruitNum;
    }
}
