// Stand-in for the Unity engine: AsyncOperation, work a coroutine can wait for; here it is done at once.
namespace UnityEngine
{
    public class AsyncOperation : YieldInstruction
    {
    }
}
