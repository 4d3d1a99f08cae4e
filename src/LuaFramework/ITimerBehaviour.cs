/*
 * Single-method contract: TimerUpdate, taking no arguments and returning nothing.
 */
namespace LuaFramework
{
    public interface ITimerBehaviour
    {
        void TimerUpdate();
    }
}
