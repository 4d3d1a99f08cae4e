/*
 * The success code of the VIP shop calls, named as the ServerErrorCode that NSSnsEvent.code holds.
 */
public static class NSSnsResponseCode
{
    public const ServerErrorCode kNoError = ServerErrorCode.OK;
}
