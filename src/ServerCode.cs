/*
 * The success code of the training queue calls, named as the ServerErrorCode that NSSnsEvent.code holds.
 */
public static class ServerCode
{
    public const ServerErrorCode Success = ServerErrorCode.OK;
}
