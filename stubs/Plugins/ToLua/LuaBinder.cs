// Stand-in for ToLua's generated LuaBinder: registers every *Wrap binder of the loaded assemblies into a LuaState.
using System;
using System.Linq;
using System.Reflection;
using LuaInterface;

internal static class LuaBinder
{
    /// <summary>Calls Register(L) of each class named *Wrap that has one, in name order.</summary>
    public static void Bind(LuaState L)
    {
        foreach (Type t in AppDomain.CurrentDomain.GetAssemblies().Where(UsesToLua).SelectMany(Types).Where(t => t.Name.EndsWith("Wrap")).OrderBy(t => t.FullName))
        {
            MethodInfo register = t.GetMethod("Register", BindingFlags.Public | BindingFlags.Static, null, new[] { typeof(LuaState) }, null);
            if (register != null)
            {
                register.Invoke(null, new object[] { L });
            }
        }
    }

    static bool UsesToLua(Assembly a)
    {
        return a.GetReferencedAssemblies().Any(n => n.Name == typeof(LuaState).Assembly.GetName().Name);
    }

    static Type[] Types(Assembly a)
    {
        try
        {
            return a.GetTypes();
        }
        catch (ReflectionTypeLoadException e)
        {
            return e.Types.Where(t => t != null).ToArray();
        }
    }
}
