/*
 * Loads the mailbox from "message.getUserMessages", passing the client's language name, and
 * rebuilds PlayerManager.instance.mails from the reply. Invitations are added in reply order, and
 * only when they name a guild. System gift and news mails take their text, attachments and items,
 * and are inserted newest first. Mails of other types are dropped.
 */
using System.Collections;

public class GetAllMailEvent : NSSnsEvent
{
    private string api_name = "message.getUserMessages";

    public GetAllMailEvent():base()
    {

    }

    public override void encode()
    {
        base.encode();
    }

    public override void decode()
    {
        base.decode();
    }

    //JSONデータセット
    public void setData()
    {
        addJsonData("api_name", api_name);
        
        // The configured language enum indexes the LanguageName table.
        addJsonData("lang", ConfigData.LanguageName[(int)SaveDataManager.instance.configData.language]);
    }

    //JSONデータ取得
    public void getData()
    {
        // The list is cleared before ret is checked, so a failed reply leaves the mailbox empty.
        PlayerManager.instance.mails.Clear();

		if ((bool)RecvData["ret"])
        {
            ArrayList dataArr = RecvData["data"] as ArrayList;

            for (int i = 0; i < dataArr.Count; i++)
            {
                Hashtable item = dataArr[i] as Hashtable;

                int mailType = System.Convert.ToInt32(item["msg_type"]);
                // Read for every mail but used only to pick the text of system news.
                string rewardReason = (string)item["reward_reason"];
                if (mailType == (int)WOEMailType.Invitation)
                {
                    WOEMailData.Invite invite = new WOEMailData.Invite();

                    invite.MailId = (string)item["msg_guid"];
                    invite.TimeStamp = System.Convert.ToInt32(item["sent_ts"]);
                    invite.InviterId = (string)item["send_id"];
                    string inviterName = (string)item["send_name"];
                    invite.InviterName = DalteRen.instance.ConstrainPlayerName(inviterName);
                    invite.InviterGuildId = (string)item["union_id"];
                    // An invitation without a guild id is skipped. For a kept invitation, the
                    // guild name, exp and banner come from "name", "exp" and "flag".
                    if (invite.InviterGuildId != string.Empty)
                    {
                        inviterName = (string)item["name"];
                        invite.InviterGuildName = DalteRen.instance.ConstrainPlayerName(inviterName);
                        invite.InviterExp = System.Convert.ToInt32(item["exp"]);
                        invite.InviterGuildBannerId = System.Convert.ToInt32(item["flag"]);


                        // Added at the end rather than by timestamp. A later system mail can still
                        // be placed ahead of it if newer.
                        PlayerManager.instance.mails.Add(invite);
                    }
                }
                else if (mailType == (int)WOEMailType.SystemGift
                    || mailType == (int)WOEMailType.SystemNews)
                {
                    WOEMailData.SystemGift sysMail = new WOEMailData.SystemGift();

                    sysMail.MailId = (string)item["msg_guid"];
                    sysMail.TimeStamp = System.Convert.ToInt32(item["sent_ts"]);
                    // System news with these two reward reasons use fixed localized text instead
                    // of the sent content.
                    if(mailType == (int)WOEMailType.SystemNews && rewardReason == "player_top100"){
                        sysMail.Message = Conf.LangMappingKeys.WM_PLAYERRANKREWARD;
                    }else if(mailType == (int)WOEMailType.SystemNews && rewardReason == "union_top3"){
                        sysMail.Message = Conf.LangMappingKeys.WM_EMPIRERANKREWARD;
                    }else{
                        sysMail.Message = (string)item["content"];
                    }

                    //content
                    if (item.ContainsKey("content") && !(mailType == (int)WOEMailType.SystemNews && (rewardReason == "player_top100" || rewardReason == "union_top3")))
                    {
                    sysMail.Message = item["content"] as string;
                    }

                    ArrayList attachArr = item["attach"] as ArrayList;
                    // Without attachments GiftId is set to null, and GiftCount is not assigned.
                    if (attachArr != null)
                    {
                        int attachCnt = attachArr.Count;
                        // Both arrays have one slot per attachment, with id and count paired by
                        // index.
                        sysMail.GiftId = new WOEObjectID[attachCnt];
                        sysMail.GiftCount = new CryptoIntVar[attachCnt];
                        for (int j = 0; j != attachCnt; j++)
                        {
                            Hashtable attachItem = attachArr[j] as Hashtable;
                            sysMail.GiftId[j] = (WOEObjectID)System.Convert.ToInt32(attachItem["id"]);
                            sysMail.GiftCount[j] = (CryptoIntVar)System.Convert.ToInt32(attachItem["num"]);
                        }
                    }
                    else
                    {
                        sysMail.GiftId = null;
                    }

                    ///アイテム処理
                    sysMail.Items = ItemDataManager.Instance.deserializeItems(item["items"]).ToArray();

                    //insert mail based on timestamp, newest first
                    bool mailInserted = false;
                    // The mail goes before the first one with a strictly older timestamp. For
                    // example, with [300, 200] a 250 mail lands at index 1, giving [300, 250,
                    // 200], while another 200 is appended after the existing 200.
                    for (int j = 0; j < PlayerManager.instance.mails.Count; j++)
                    {
                        if (sysMail.TimeStamp > PlayerManager.instance.mails[j].TimeStamp)
                        {
                            PlayerManager.instance.mails.Insert(j, sysMail);
                            mailInserted = true;
                            break;
                        }
                    }
                    if (!mailInserted)
                    {
                        PlayerManager.instance.mails.Add(sysMail);
                    }
                }
            }
        }
    }
}
