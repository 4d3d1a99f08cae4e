/// <summary>
/// Lets Lua scripts drive a UITweener: Register binds its methods, the `==` and `tostring`
/// operators and its properties to a Lua class, and each static function below is the native
/// callback behind one of those names. Every callback reads its arguments from the Lua stack, with
/// the tweener in slot 1 and any value in the following slots. It converts them to .NET types,
/// calls or assigns the matching UITweener member, and returns how many values it pushed back.
/// Exceptions are turned into Lua errors instead of crossing into native code. Register must run on
/// a LuaState before any script touches these names.
/// </summary>
public class UITweenerWrap
{
	/// <summary>
	/// Binds every name between BeginClass and EndClass, so the calls must stay inside that pair.
	/// IgnoreTimeScale is given as the base type, so scripts see UITweener as derived from it.
	/// </summary>
	public static void Register(LuaInterface.LuaState L)
	{
		L.BeginClass(typeof(UITweener), typeof(IgnoreTimeScale), null);
		L.RegFunction("Sample", new LuaInterface.LuaCSFunction(Sample));
		L.RegFunction("Play", new LuaInterface.LuaCSFunction(Play));
		L.RegFunction("Reset", new LuaInterface.LuaCSFunction(Reset));
		L.RegFunction("Toggle", new LuaInterface.LuaCSFunction(Toggle));
		// `__eq` and `__tostring` are Lua metamethods, so a script's `==` on two tweeners and its
		// `tostring(tweener)` are routed to these callbacks.
		L.RegFunction("__eq", new LuaInterface.LuaCSFunction(op_Equality));
		L.RegFunction("__tostring", new LuaInterface.LuaCSFunction(Lua_ToString));
		// Each RegVar pairs a getter with a setter, so a script reading `t.onFinished` calls the
		// getter and assigning it calls the setter.
		L.RegVar("onFinished", new LuaInterface.LuaCSFunction(get_onFinished), new LuaInterface.LuaCSFunction(set_onFinished));
		L.RegVar("method", new LuaInterface.LuaCSFunction(get_method), new LuaInterface.LuaCSFunction(set_method));
		L.RegVar("style", new LuaInterface.LuaCSFunction(get_style), new LuaInterface.LuaCSFunction(set_style));
		L.RegVar("animationCurve", new LuaInterface.LuaCSFunction(get_animationCurve), new LuaInterface.LuaCSFunction(set_animationCurve));
		L.RegVar("ignoreTimeScale", new LuaInterface.LuaCSFunction(get_ignoreTimeScale), new LuaInterface.LuaCSFunction(set_ignoreTimeScale));
		L.RegVar("delay", new LuaInterface.LuaCSFunction(get_delay), new LuaInterface.LuaCSFunction(set_delay));
		L.RegVar("duration", new LuaInterface.LuaCSFunction(get_duration), new LuaInterface.LuaCSFunction(set_duration));
		L.RegVar("steeperCurves", new LuaInterface.LuaCSFunction(get_steeperCurves), new LuaInterface.LuaCSFunction(set_steeperCurves));
		L.RegVar("tweenGroup", new LuaInterface.LuaCSFunction(get_tweenGroup), new LuaInterface.LuaCSFunction(set_tweenGroup));
		L.RegVar("eventReceiver", new LuaInterface.LuaCSFunction(get_eventReceiver), new LuaInterface.LuaCSFunction(set_eventReceiver));
		L.RegVar("callWhenFinished", new LuaInterface.LuaCSFunction(get_callWhenFinished), new LuaInterface.LuaCSFunction(set_callWhenFinished));
		// Passing null as the setter leaves amountPerDelta, tweenFactor and direction read-only
		// from scripts.
		L.RegVar("amountPerDelta", new LuaInterface.LuaCSFunction(get_amountPerDelta), null);
		L.RegVar("tweenFactor", new LuaInterface.LuaCSFunction(get_tweenFactor), null);
		L.RegVar("direction", new LuaInterface.LuaCSFunction(get_direction), null);
		// Registered as a function, not a property: a script calls it with a Lua function to build
		// a UITweener.OnFinished delegate.
		L.RegFunction("OnFinished", new LuaInterface.LuaCSFunction(UITweener_OnFinished));
		L.EndClass();
	}

	/// <summary>
	/// Marks the method as a callback that native Lua code can call through a function pointer,
	/// which ahead-of-time compiled Mono builds require.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int Sample(System.IntPtr L)
	{
		try
		{
			// Expects exactly three stack values: the tweener (from a colon call), the factor, and
			// the boolean. Any other count throws and is reported below as a Lua error.
			LuaInterface.ToLua.CheckArgsCount(L, 3);
			UITweener obj = (UITweener)LuaInterface.ToLua.CheckObject(L, 1, typeof(UITweener));
			// Lua numbers are doubles, so the factor is narrowed to float before the call.
			float arg0 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			bool arg1 = LuaInterface.LuaDLL.luaL_checkboolean(L, 3);
			obj.Sample(arg0, arg1);
			// Returns 0 because nothing is pushed for Lua to receive.
			return 0;
		}
		catch (System.Exception e)
		{
			// Converts any .NET exception, including a failed argument check, into a Lua error,
			// and returns whatever toluaL_exception reports to the Lua runtime.
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int Play(System.IntPtr L)
	{
		try
		{
			// Two values are needed: the tweener and the boolean forwarded to Play.
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			UITweener obj = (UITweener)LuaInterface.ToLua.CheckObject(L, 1, typeof(UITweener));
			bool arg0 = LuaInterface.LuaDLL.luaL_checkboolean(L, 2);
			obj.Play(arg0);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int Reset(System.IntPtr L)
	{
		try
		{
			// Only the tweener itself is accepted; any extra argument makes the check throw.
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			UITweener obj = (UITweener)LuaInterface.ToLua.CheckObject(L, 1, typeof(UITweener));
			obj.Reset();
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int Toggle(System.IntPtr L)
	{
		try
		{
			// Like Reset, this takes only the tweener; Toggle receives no arguments from the
			// script.
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			UITweener obj = (UITweener)LuaInterface.ToLua.CheckObject(L, 1, typeof(UITweener));
			obj.Toggle();
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int UITweener_OnFinished(System.IntPtr L)
	{
		try
		{
			// There is no instance argument, so slot 1 must be the Lua function, as in
			// `UITweener.OnFinished(fn)`. Any other type makes CheckLuaFunction throw.
			LuaInterface.LuaFunction func = LuaInterface.ToLua.CheckLuaFunction(L, 1);
			System.Delegate arg0 = DelegateFactory.CreateDelegate(typeof(UITweener.OnFinished), func);
			// Pushes the new delegate so the script can store it or assign it to `onFinished`; the
			// 1 returned tells Lua one result is waiting.
			LuaInterface.ToLua.Push(L, arg0);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int op_Equality(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			// ToObject does no type check, so the cast to UnityEngine.Object is what rejects a
			// non-Unity value, throwing InvalidCastException into the catch below.
			UnityEngine.Object arg0 = (UnityEngine.Object)LuaInterface.ToLua.ToObject(L, 1);
			UnityEngine.Object arg1 = (UnityEngine.Object)LuaInterface.ToLua.ToObject(L, 2);
			// This uses UnityEngine.Object's overloaded `==`, which treats a destroyed object as
			// equal to null. For example, comparing a destroyed tweener with nil yields true.
			bool o = arg0 == arg1;
			LuaInterface.LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int Lua_ToString(System.IntPtr L)
	{
		object obj = LuaInterface.ToLua.ToObject(L, 1);

		// When slot 1 holds no object, nil is pushed, so `tostring` still returns a single value
		// instead of raising an error.
		if (obj != null)
		{
			LuaInterface.LuaDLL.lua_pushstring(L, obj.ToString());
		}
		else
		{
			LuaInterface.LuaDLL.lua_pushnil(L);
		}

		return 1;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_onFinished(System.IntPtr L)
	{
		// Declared outside the try so the catch can tell whether slot 1 was nil. A nil instance
		// reports "attempt to index onFinished on a nil value"; any other failure reports the
		// exception's own message.
		object obj = null;

		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			// Casting null succeeds, so with a nil self the error comes from reading the member. A
			// value of another type fails here with InvalidCastException; both cases land in the
			// catch.
			UITweener o = (UITweener)obj;
			UITweener.OnFinished ret = o.onFinished;
			// Pushes the stored delegate, which a script can pass back to set_onFinished.
			LuaInterface.ToLua.Push(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, obj == null ? "attempt to index onFinished on a nil value" : e.Message);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_method(System.IntPtr L)
	{
		object obj = null;

		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			UITweener o = (UITweener)obj;
			UITweener.Method ret = o.method;
			LuaInterface.ToLua.Push(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, obj == null ? "attempt to index method on a nil value" : e.Message);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_style(System.IntPtr L)
	{
		object obj = null;

		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			UITweener o = (UITweener)obj;
			UITweener.Style ret = o.style;
			LuaInterface.ToLua.Push(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, obj == null ? "attempt to index style on a nil value" : e.Message);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_animationCurve(System.IntPtr L)
	{
		object obj = null;

		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			UITweener o = (UITweener)obj;
			UnityEngine.AnimationCurve ret = o.animationCurve;
			// The curve is pushed with PushObject, as a general object reference, rather than with
			// a type-specific Push overload.
			LuaInterface.ToLua.PushObject(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, obj == null ? "attempt to index animationCurve on a nil value" : e.Message);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_ignoreTimeScale(System.IntPtr L)
	{
		object obj = null;

		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			UITweener o = (UITweener)obj;
			bool ret = o.ignoreTimeScale;
			// The field is pushed as a native Lua boolean, so scripts can test it directly with
			// `if`.
			LuaInterface.LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, obj == null ? "attempt to index ignoreTimeScale on a nil value" : e.Message);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_delay(System.IntPtr L)
	{
		object obj = null;

		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			UITweener o = (UITweener)obj;
			float ret = o.delay;
			// The float is widened to a Lua number. The same pattern is used for duration,
			// amountPerDelta and tweenFactor.
			LuaInterface.LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, obj == null ? "attempt to index delay on a nil value" : e.Message);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_duration(System.IntPtr L)
	{
		object obj = null;

		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			UITweener o = (UITweener)obj;
			float ret = o.duration;
			LuaInterface.LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, obj == null ? "attempt to index duration on a nil value" : e.Message);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_steeperCurves(System.IntPtr L)
	{
		object obj = null;

		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			UITweener o = (UITweener)obj;
			bool ret = o.steeperCurves;
			LuaInterface.LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, obj == null ? "attempt to index steeperCurves on a nil value" : e.Message);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_tweenGroup(System.IntPtr L)
	{
		object obj = null;

		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			UITweener o = (UITweener)obj;
			int ret = o.tweenGroup;
			// The int is pushed as a Lua integer, so set_tweenGroup receives the same whole number
			// back unchanged.
			LuaInterface.LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, obj == null ? "attempt to index tweenGroup on a nil value" : e.Message);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_eventReceiver(System.IntPtr L)
	{
		object obj = null;

		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			UITweener o = (UITweener)obj;
			UnityEngine.GameObject ret = o.eventReceiver;
			LuaInterface.ToLua.Push(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, obj == null ? "attempt to index eventReceiver on a nil value" : e.Message);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_callWhenFinished(System.IntPtr L)
	{
		object obj = null;

		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			UITweener o = (UITweener)obj;
			string ret = o.callWhenFinished;
			LuaInterface.LuaDLL.lua_pushstring(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, obj == null ? "attempt to index callWhenFinished on a nil value" : e.Message);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_amountPerDelta(System.IntPtr L)
	{
		object obj = null;

		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			UITweener o = (UITweener)obj;
			float ret = o.amountPerDelta;
			LuaInterface.LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, obj == null ? "attempt to index amountPerDelta on a nil value" : e.Message);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_tweenFactor(System.IntPtr L)
	{
		object obj = null;

		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			UITweener o = (UITweener)obj;
			// tweenFactor has no setter registered, so scripts can read it here but must change it
			// through Sample or the other registered methods.
			float ret = o.tweenFactor;
			LuaInterface.LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, obj == null ? "attempt to index tweenFactor on a nil value" : e.Message);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_direction(System.IntPtr L)
	{
		object obj = null;

		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			UITweener o = (UITweener)obj;
			// direction is an enum and read-only from scripts; Push hands it to Lua as an enum
			// value that the script can compare.
			AnimationOrTween.Direction ret = o.direction;
			LuaInterface.ToLua.Push(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, obj == null ? "attempt to index direction on a nil value" : e.Message);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_onFinished(System.IntPtr L)
	{
		object obj = null;

		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			UITweener o = (UITweener)obj;
			UITweener.OnFinished arg0 = null;
			// The value in slot 2 is either a raw Lua function or an existing OnFinished delegate,
			// such as one from the getter or from UITweener.OnFinished. The branch below handles
			// the two cases differently.
			LuaInterface.LuaTypes funcType2 = LuaInterface.LuaDLL.lua_type(L, 2);


			if (funcType2 != LuaInterface.LuaTypes.LUA_TFUNCTION)
			{
				// Anything that is not a Lua function must already be an OnFinished delegate
				// object; CheckObject throws otherwise.
				arg0 = (UITweener.OnFinished)LuaInterface.ToLua.CheckObject(L, 2, typeof(UITweener.OnFinished));
			}
			else
			{
				LuaInterface.LuaFunction func = LuaInterface.ToLua.ToLuaFunction(L, 2);
				// A raw Lua function is wrapped in a new delegate that calls back into Lua when
				// invoked.
				arg0 = (UITweener.OnFinished)DelegateFactory.CreateDelegate(typeof(UITweener.OnFinished), func);
			}

			// Plain assignment replaces whatever delegate was stored before rather than adding to
			// it.
			o.onFinished = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, obj == null ? "attempt to index onFinished on a nil value" : e.Message);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_method(System.IntPtr L)
	{
		object obj = null;

		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			UITweener o = (UITweener)obj;
			// The value must check as a UITweener.Method; a mismatched type throws, and the catch
			// reports the exception's message because the instance was found.
			UITweener.Method arg0 = (UITweener.Method)LuaInterface.ToLua.CheckObject(L, 2, typeof(UITweener.Method));
			o.method = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, obj == null ? "attempt to index method on a nil value" : e.Message);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_style(System.IntPtr L)
	{
		object obj = null;

		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			UITweener o = (UITweener)obj;
			UITweener.Style arg0 = (UITweener.Style)LuaInterface.ToLua.CheckObject(L, 2, typeof(UITweener.Style));
			o.style = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, obj == null ? "attempt to index style on a nil value" : e.Message);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_animationCurve(System.IntPtr L)
	{
		object obj = null;

		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			UITweener o = (UITweener)obj;
			// The curve in slot 2 is checked against AnimationCurve before it is assigned to the
			// tweener.
			UnityEngine.AnimationCurve arg0 = (UnityEngine.AnimationCurve)LuaInterface.ToLua.CheckObject(L, 2, typeof(UnityEngine.AnimationCurve));
			o.animationCurve = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, obj == null ? "attempt to index animationCurve on a nil value" : e.Message);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_ignoreTimeScale(System.IntPtr L)
	{
		object obj = null;

		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			UITweener o = (UITweener)obj;
			// luaL_checkboolean requires slot 2 to hold a boolean; the value is stored as given.
			bool arg0 = LuaInterface.LuaDLL.luaL_checkboolean(L, 2);
			o.ignoreTimeScale = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, obj == null ? "attempt to index ignoreTimeScale on a nil value" : e.Message);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_delay(System.IntPtr L)
	{
		object obj = null;

		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			UITweener o = (UITweener)obj;
			// The Lua number is narrowed to float before it is stored, so a value such as 0.1
			// keeps only single precision.
			float arg0 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			o.delay = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, obj == null ? "attempt to index delay on a nil value" : e.Message);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_duration(System.IntPtr L)
	{
		object obj = null;

		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			UITweener o = (UITweener)obj;
			float arg0 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			o.duration = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, obj == null ? "attempt to index duration on a nil value" : e.Message);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_steeperCurves(System.IntPtr L)
	{
		object obj = null;

		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			UITweener o = (UITweener)obj;
			bool arg0 = LuaInterface.LuaDLL.luaL_checkboolean(L, 2);
			o.steeperCurves = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, obj == null ? "attempt to index steeperCurves on a nil value" : e.Message);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_tweenGroup(System.IntPtr L)
	{
		object obj = null;

		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			UITweener o = (UITweener)obj;
			// The double is cast to int, which truncates toward zero: 2.7 becomes 2 and -1.5
			// becomes -1.
			int arg0 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			o.tweenGroup = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, obj == null ? "attempt to index tweenGroup on a nil value" : e.Message);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_eventReceiver(System.IntPtr L)
	{
		object obj = null;

		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			UITweener o = (UITweener)obj;
			// CheckUnityObject is used here because GameObject is a Unity object, unlike the
			// values checked with CheckObject in the other setters.
			UnityEngine.GameObject arg0 = (UnityEngine.GameObject)LuaInterface.ToLua.CheckUnityObject(L, 2, typeof(UnityEngine.GameObject));
			o.eventReceiver = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, obj == null ? "attempt to index eventReceiver on a nil value" : e.Message);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_callWhenFinished(System.IntPtr L)
	{
		object obj = null;

		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			UITweener o = (UITweener)obj;
			// CheckString requires a string in slot 2 and throws for other values. The result is
			// stored as-is in callWhenFinished.
			string arg0 = LuaInterface.ToLua.CheckString(L, 2);
			o.callWhenFinished = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, obj == null ? "attempt to index callWhenFinished on a nil value" : e.Message);
		}
	}
}
