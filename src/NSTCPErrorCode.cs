/*
 * The success code of the single-play map calls, named as the ServerErrorCode that NSSnsEvent.code holds.
 */
public static class NSTCPErrorCode
{
    public const ServerErrorCode ERR_ALL_OK = ServerErrorCode.OK;
}
