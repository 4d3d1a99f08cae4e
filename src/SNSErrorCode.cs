/*
 * The success code of the empire badge calls, named as the ServerErrorCode that NSSnsEvent.code holds.
 */
public static class SNSErrorCode
{
    public const ServerErrorCode WOE_OK = ServerErrorCode.OK;
}
