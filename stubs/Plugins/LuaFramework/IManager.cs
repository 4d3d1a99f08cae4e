// Stand-in for LuaFramework's IManager: marks a framework manager.
public interface IManager
{
}
