/*
 * The code of a training card call that went through, named as the ServerErrorCode that NSSnsEvent.code holds.
 */
namespace CocUI
{
    public static class ErrorCode
    {
        public const ServerErrorCode None = ServerErrorCode.OK;
    }
}
