/*
 * A mail in the player's inbox. A SystemGift carries a message with resources (GiftId/GiftCount)
 * and items attached; an Invite asks the player into another player's guild. Mails are listed
 * newest first by TimeStamp (seconds since 1970; a long, as the inbox card turns it into ticks).
 */

public class WOEMailData
{
    public string MailId;
    public long TimeStamp;

    public class SystemGift : WOEMailData
    {
        public string Message;
        public WOEObjectID[] GiftId;
        public CryptoIntVar[] GiftCount;
        public Inv.Item[] Items;
    }

    public class Invite : WOEMailData
    {
        public string InviterId;
        public string InviterName;
        public int InviterExp;
        public string InviterGuildId;
        public string InviterGuildName;
        public int InviterGuildBannerId;
    }
}
