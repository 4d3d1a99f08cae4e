// Stand-in for ToLua's generated DelegateFactory: a C# delegate of a given type that calls a Lua function.
using System;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using LuaInterface;

public static class DelegateFactory
{
    static readonly MethodInfo sCall = typeof(LuaFunction).GetMethod("Call");

    /// <summary>A delegate of type t whose call hands its arguments to func; null for a null func.</summary>
    public static Delegate CreateDelegate(Type t, LuaFunction func)
    {
        if (func == null)
        {
            return null;
        }
        ParameterExpression[] args = t.GetMethod("Invoke").GetParameters()
            .Select(p => Expression.Parameter(p.ParameterType, p.Name)).ToArray();
        Expression call = Expression.Call(Expression.Constant(func), sCall,
            Expression.NewArrayInit(typeof(object), args.Select(a => Expression.Convert(a, typeof(object)))));
        return Expression.Lambda(t, call, args).Compile();
    }
}
