// Stand-in for ToLua's LuaState: one Lua 5.4 state (KeraLua) into which the generated *Wrap binders register their classes.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Text;
using KeraLua;
using LuaCallback = KeraLua.LuaFunction;

namespace LuaInterface
{
    public class LuaState
    {
        // The Lua half of the bridge. A class is a table that is also the metatable of its objects'
        // userdata: functions sit in it, property getters and setters in its ".get" and ".set"
        // tables, and its ".base" links the base class. A C# callback never raises a Lua error
        // itself (Lua's longjmp must not cross managed frames): it returns ERR and the message,
        // and wrap() raises the error on the Lua side.
        const string cBridge = @"
local gc = ...
local rawget, rawset, setmetatable, select, error, type = rawget, rawset, setmetatable, select, error, type
local ERR = {}
local function check(...)
    if (...) == ERR then error(select(2, ...), 2) end
    return ...
end
local function wrap(f)
    return function(...) return check(f(...)) end
end
local function lookup(cls, k)
    repeat
        local v = rawget(cls, k)
        if v ~= nil then return v, false end
        v = rawget(cls, '.get')[k]
        if v ~= nil then return v, true end
        cls = rawget(cls, '.base')
    until cls == nil
end
local function get(cls, self, k)
    local v, isget = lookup(cls, k)
    if isget then return v(self) end
    return v
end
local function set(cls, self, k, v)
    repeat
        local f = rawget(cls, '.set')[k]
        if f ~= nil then return f(self, v) end
        cls = rawget(cls, '.base')
    until cls == nil
    error('field or property ' .. tostring(k) .. ' does not exist', 2)
end
local function newclass(name)
    local cls = { ['.get'] = {}, ['.set'] = {}, __gc = gc }
    cls.__index = function(self, k) return get(cls, self, k) end
    cls.__newindex = function(self, k, v) return set(cls, self, k, v) end
    setmetatable(cls, { __index = cls.__index, __newindex = cls.__newindex })
    if name ~= nil then
        local t, last = _G, nil
        for part in string.gmatch(name, '[^.]+') do
            if last ~= nil then
                local n = rawget(t, last)
                if n == nil then n = {} rawset(t, last, n) end
                t = n
            end
            last = part
        end
        rawset(t, last, cls)
    end
    return cls
end
local function invoke(m, f, ...)
    local t = rawget(_G, m)
    local fn = type(t) == 'table' and t[f] or nil
    if type(fn) ~= 'function' then return false end
    return true, fn(...)
end
return ERR, wrap, newclass, setmetatable({}, { __mode = 'v' }), invoke
";

        static readonly Dictionary<IntPtr, LuaState> sStates = new Dictionary<IntPtr, LuaState>();

        internal readonly Lua mLua;
        readonly List<object> mObjects = new List<object> { null };
        readonly Stack<int> mFree = new Stack<int>();
        readonly Dictionary<object, int> mIndices = new Dictionary<object, int>(ReferenceEqualityComparer.Instance);
        readonly Dictionary<Type, int> mClasses = new Dictionary<Type, int>();
        readonly Dictionary<Type, Type> mBases = new Dictionary<Type, Type>();
        readonly List<LuaCallback> mCallbacks = new List<LuaCallback>();
        readonly int mErrRef, mWrapRef, mNewClassRef, mUboxRef, mInvokeRef, mObjectClassRef;
        int mClassRef;
        Type mClassType;

        internal LuaState()
        {
            mLua = new Lua();
            mLua.Encoding = Encoding.UTF8;
            sStates[mLua.Handle] = this;
            Check(mLua, mLua.LoadString(cBridge, "tolua"));
            mLua.PushCFunction(Keep(Collect));
            Check(mLua, mLua.PCall(1, 5, 0));
            mInvokeRef = mLua.Ref(LuaRegistry.Index);
            mUboxRef = mLua.Ref(LuaRegistry.Index);
            mNewClassRef = mLua.Ref(LuaRegistry.Index);
            mWrapRef = mLua.Ref(LuaRegistry.Index);
            mErrRef = mLua.Ref(LuaRegistry.Index);
            mObjectClassRef = NewClass(null);
        }

        internal static LuaState Get(IntPtr L)
        {
            return sStates[Lua.FromIntPtr(L).MainThread.Handle];
        }

        public void BeginClass(Type t, Type baseType, string name = null)
        {
            mClassType = t;
            mClassRef = NewClass(name ?? t.FullName.Replace('+', '.'));
            mClasses[t] = mClassRef;
            if (baseType != null)
            {
                mBases[t] = baseType;
            }
        }

        public void RegFunction(string name, Delegate func)
        {
            mLua.RawGetInteger(LuaRegistry.Index, mClassRef);
            mLua.PushString(name);
            PushFunction(func);
            mLua.RawSet(-3);
            mLua.Pop(1);
        }

        public void RegVar(string name, Delegate get, Delegate set)
        {
            SetAccessor(".get", name, get);
            SetAccessor(".set", name, set);
        }

        public void EndClass()
        {
            // Classes may come in any order: link this one to its base, and those that derive from it.
            foreach (KeyValuePair<Type, Type> kv in mBases)
            {
                int other;
                if (kv.Key == mClassType && mClasses.TryGetValue(kv.Value, out other))
                {
                    Link(mClassRef, other);
                }
                else if (kv.Value == mClassType && mClasses.TryGetValue(kv.Key, out other))
                {
                    Link(other, mClassRef);
                }
            }
            mClassType = null;
            mClassRef = 0;
        }

        internal object[] DoString(string chunk, string chunkName)
        {
            int top = mLua.GetTop();
            Check(mLua, mLua.LoadString(chunk, chunkName));
            return Run(top, 0);
        }

        internal object[] DoBuffer(byte[] chunk, string chunkName)
        {
            int top = mLua.GetTop();
            Check(mLua, mLua.LoadBuffer(chunk, chunkName));
            return Run(top, 0);
        }

        internal object[] Call(int funcRef, object[] args)
        {
            int top = mLua.GetTop();
            mLua.RawGetInteger(LuaRegistry.Index, funcRef);
            foreach (object arg in args)
            {
                Push(mLua, arg);
            }
            return Run(top, args.Length);
        }

        /// <summary>Calls the function f of the global table m; null where m or m.f is missing.</summary>
        internal object[] CallMethod(string m, string f, object[] args)
        {
            int top = mLua.GetTop();
            mLua.RawGetInteger(LuaRegistry.Index, mInvokeRef);
            mLua.PushString(m);
            mLua.PushString(f);
            foreach (object arg in args)
            {
                Push(mLua, arg);
            }
            object[] rets = Run(top, args.Length + 2);
            if (false.Equals(rets[0]))
            {
                return null;
            }
            object[] results = new object[rets.Length - 1];
            Array.Copy(rets, 1, results, 0, results.Length);
            return results;
        }

        /// <summary>Pushes a C# function that Lua can call, with its errors raised on the Lua side.</summary>
        internal void PushFunction(Delegate func)
        {
            Func<IntPtr, int> fn = func as Func<IntPtr, int> ??
                (Func<IntPtr, int>)Delegate.CreateDelegate(typeof(Func<IntPtr, int>), func.Target, func.Method);
            mLua.RawGetInteger(LuaRegistry.Index, mWrapRef);
            mLua.PushCFunction(Keep(L => Invoke(fn, L)));
            Check(mLua, mLua.PCall(1, 1, 0));
        }

        internal void Push(Lua l, object o)
        {
            if (o == null || (o is UnityEngine.Object && (UnityEngine.Object)o == null))
            {
                l.PushNil();
            }
            else if (o is string)
            {
                l.PushString((string)o);
            }
            else if (o is bool)
            {
                l.PushBoolean((bool)o);
            }
            else if (o is int || o is long || o is short || o is sbyte || o is byte || o is ushort || o is uint)
            {
                l.PushInteger(Convert.ToInt64(o));
            }
            else if (o is double || o is float || o is ulong || o is decimal)
            {
                l.PushNumber(Convert.ToDouble(o));
            }
            else if (o is LuaFunction)
            {
                l.RawGetInteger(LuaRegistry.Index, ((LuaFunction)o).mRef);
            }
            else if (o is LuaTable)
            {
                l.RawGetInteger(LuaRegistry.Index, ((LuaTable)o).mRef);
            }
            else
            {
                PushObject(l, o);
            }
        }

        /// <summary>Pushes o as userdata of its class (the nearest registered one); the same object gives the same userdata.</summary>
        internal void PushObject(Lua l, object o)
        {
            if (o == null)
            {
                l.PushNil();
                return;
            }
            l.RawGetInteger(LuaRegistry.Index, mUboxRef);
            int index;
            if (mIndices.TryGetValue(o, out index))
            {
                if (l.RawGetInteger(-1, index) != LuaType.Nil)
                {
                    l.Remove(-2);
                    return;
                }
                l.Pop(1);
            }
            else
            {
                index = mFree.Count > 0 ? mFree.Pop() : mObjects.Count;
                if (index == mObjects.Count)
                {
                    mObjects.Add(o);
                }
                else
                {
                    mObjects[index] = o;
                }
                mIndices[o] = index;
            }
            Marshal.WriteInt32(l.NewUserData(sizeof(int)), index);
            l.RawGetInteger(LuaRegistry.Index, ClassOf(o.GetType()));
            l.SetMetaTable(-2);
            l.PushCopy(-1);
            l.RawSetInteger(-3, index);
            l.Remove(-2);
        }

        internal object ToVar(Lua l, int index)
        {
            switch (l.Type(index))
            {
            case LuaType.Boolean:
                return l.ToBoolean(index);
            case LuaType.Number:
                return l.ToNumber(index);
            case LuaType.String:
                return l.ToString(index, false);
            case LuaType.Table:
                l.PushCopy(index);
                return new LuaTable(this, l.Ref(LuaRegistry.Index));
            case LuaType.Function:
                l.PushCopy(index);
                return new LuaFunction(this, l.Ref(LuaRegistry.Index));
            case LuaType.UserData:
                return ToObject(l, index);
            default:
                return null;
            }
        }

        /// <summary>The C# object of a userdata made by PushObject, else null.</summary>
        internal object ToObject(Lua l, int index)
        {
            if (l.Type(index) != LuaType.UserData || !l.GetMetaTable(index))
            {
                return null;
            }
            l.PushString(".get");
            bool ours = l.RawGet(-2) == LuaType.Table;
            l.Pop(2);
            return ours ? mObjects[Marshal.ReadInt32(l.ToUserData(index))] : null;
        }

        internal void SetField(int tableRef, object key, object value)
        {
            mLua.RawGetInteger(LuaRegistry.Index, tableRef);
            Push(mLua, key);
            Push(mLua, value);
            mLua.RawSet(-3);
            mLua.Pop(1);
        }

        object[] Run(int top, int nargs)
        {
            Check(mLua, mLua.PCall(nargs, -1, 0));
            object[] rets = new object[mLua.GetTop() - top];
            for (int i = 0; i < rets.Length; i++)
            {
                rets[i] = ToVar(mLua, top + 1 + i);
            }
            mLua.SetTop(top);
            return rets;
        }

        static void Check(Lua l, LuaStatus status)
        {
            if (status != LuaStatus.OK)
            {
                string msg = l.ToString(-1, false);
                l.Pop(1);
                throw new LuaException(msg);
            }
        }

        static int Invoke(Func<IntPtr, int> fn, IntPtr L)
        {
            int n;
            try
            {
                n = fn(L);
            }
            catch (Exception e)
            {
                LuaDLL.sError = e.Message;
                n = 0;
            }
            string err = LuaDLL.sError;
            if (err == null)
            {
                return n;
            }
            LuaDLL.sError = null;
            Lua l = Lua.FromIntPtr(L);
            l.SetTop(0);
            l.RawGetInteger(LuaRegistry.Index, Get(L).mErrRef);
            l.PushString(err);
            return 2;
        }

        // __gc of every class: frees the object's slot unless it was pushed again since.
        int Collect(IntPtr L)
        {
            Lua l = Lua.FromIntPtr(L);
            int index = Marshal.ReadInt32(l.ToUserData(1));
            l.RawGetInteger(LuaRegistry.Index, mUboxRef);
            bool pushedAgain = l.RawGetInteger(-1, index) != LuaType.Nil;
            l.Pop(2);
            if (!pushedAgain && mObjects[index] != null)
            {
                mIndices.Remove(mObjects[index]);
                mObjects[index] = null;
                mFree.Push(index);
            }
            return 0;
        }

        LuaCallback Keep(LuaCallback callback)
        {
            mCallbacks.Add(callback);
            return callback;
        }

        int NewClass(string name)
        {
            mLua.RawGetInteger(LuaRegistry.Index, mNewClassRef);
            if (name == null)
            {
                mLua.PushNil();
            }
            else
            {
                mLua.PushString(name);
            }
            Check(mLua, mLua.PCall(1, 1, 0));
            return mLua.Ref(LuaRegistry.Index);
        }

        int ClassOf(Type t)
        {
            for (; t != null; t = t.BaseType)
            {
                int classRef;
                if (mClasses.TryGetValue(t, out classRef))
                {
                    return classRef;
                }
            }
            return mObjectClassRef;
        }

        void SetAccessor(string kind, string name, Delegate func)
        {
            if (func == null)
            {
                return;
            }
            mLua.RawGetInteger(LuaRegistry.Index, mClassRef);
            mLua.PushString(kind);
            mLua.RawGet(-2);
            mLua.PushString(name);
            PushFunction(func);
            mLua.RawSet(-3);
            mLua.Pop(2);
        }

        void Link(int derivedRef, int baseRef)
        {
            mLua.RawGetInteger(LuaRegistry.Index, derivedRef);
            mLua.PushString(".base");
            mLua.RawGetInteger(LuaRegistry.Index, baseRef);
            mLua.RawSet(-3);
            mLua.Pop(1);
        }
    }
}
