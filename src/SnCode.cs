/*
 * The success code of the virtual server list call, named as the ServerErrorCode that NSSnsEvent.code holds.
 */
public static class SnCode
{
    public const ServerErrorCode OK = ServerErrorCode.OK;
}
