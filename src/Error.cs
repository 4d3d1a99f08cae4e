/*
 * The success code of the training card call, named as the ServerErrorCode that NSSnsEvent.code holds.
 */
public static class Error
{
    public const ServerErrorCode SUCCEED = ServerErrorCode.OK;
}
