/// <summary>
/// Registers Conf.RedPacket, which is not the RedPacketConf item config, with Lua as a subtype of
/// Inv.Item. It binds only a no-argument New and __tostring and exposes no fields of its own, so
/// any other member lookup falls to what is bound for Inv.Item.
/// </summary>
public class Conf_RedPacketWrap
{
	public Conf_RedPacketWrap()
	{
	}

	public static void Register(LuaInterface.LuaState L)
	{
		L.BeginClass(typeof(Conf.RedPacket), typeof(Inv.Item), null);
		L.RegFunction("New", Conf_RedPacketWrap._CreateConf_RedPacket);
		L.RegFunction("__tostring", Conf_RedPacketWrap.Lua_ToString);
		L.EndClass();
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int _CreateConf_RedPacket(System.IntPtr L)
	{
		int result;
		try
		{
			int num = LuaInterface.LuaDLL.lua_gettop(L);
			// New refuses any arguments and raises a Lua error when the stack is not empty.
			if (num == 0)
			{
				Conf.RedPacket o = new Conf.RedPacket();
				LuaInterface.ToLua.PushObject(L, o);
				result = 1;
			}
			else
			{
				result = LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to ctor method: Conf.RedPacket.New");
			}
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int Lua_ToString(System.IntPtr L)
	{
		object obj = LuaInterface.ToLua.ToObject(L, 1);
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
}
