// Stand-in for the Yijie SDK (SFOnlineHelper): SFOnlineUser, the user a channel's sign-in hands back; nobody signs in through this stand-in, so one is only ever made by the game from a callback's data.
public class SFOnlineUser
{
    readonly string mChannelId;
    readonly string mChannelUserId;
    readonly string mToken;
    readonly string mProductCode;

    public SFOnlineUser(long id, string channelId, string channelUserId, string userName, string token, string productCode)
    {
        mChannelId = channelId;
        mChannelUserId = channelUserId;
        mToken = token;
        mProductCode = productCode;
    }

    public string getChannelId() { return mChannelId; }

    public string getChannelUserId() { return mChannelUserId; }

    public string getToken() { return mToken; }

    public string getProductCode() { return mProductCode; }
}
