/*
 * The msg_type of a mail in the server's message list.
 */

public enum WOEMailType
{
    SystemNews,
    SystemGift,
    Invitation,
}
