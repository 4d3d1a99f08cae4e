using LuaFramework;
using LuaInterface;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class LuaTests
    {
        // The Lua that the gateway's start hands on to: START_UP adds the managers, once.
        static LuaManager StartedLua()
        {
            AppFacade.Instance.StartUp();
            return AppFacade.Instance.GetManager<LuaManager>(ManagerName.Lua);
        }

        static LuaUpdateBehaviour Probe(string module)
        {
            return new GameObject(module).AddComponent<LuaUpdateBehaviour>();
        }

        [Fact]
        public void ChunkCallsCSharpThroughTheBinder()
        {
            LuaManager lua = StartedLua();
            lua.DoString(@"
Probe = { n = 0 }
function Probe.Update() Probe.n = Probe.n + 1 end
function Probe.Run(b)
    b.needUpate = true
    b:Update()
    return b.needUpate, Probe.n
end");
            LuaUpdateBehaviour b = Probe("Probe");

            object[] rets = Util.CallMethod("Probe", "Run", b);

            Assert.Equal(new object[] { true, 1.0 }, rets);
            Assert.True(b.needUpate);
        }

        [Fact]
        public void CallMethodGivesNullWhereModuleOrFunctionIsMissing()
        {
            LuaManager lua = StartedLua();
            lua.DoString("Half = { Of = function(x) return x / 2 end }");

            Assert.Null(Util.CallMethod("Nowhere", "Of", 4));
            Assert.Null(Util.CallMethod("Half", "Nothing", 4));
            Assert.Equal(new object[] { 2.0 }, Util.CallMethod("Half", "Of", 4));
        }

        [Fact]
        public void BinderErrorsAreLuaErrors()
        {
            LuaManager lua = StartedLua();
            object[] rets = lua.DoString(@"
return function(b)
    local ok, err = pcall(function() b.needUpate = 'yes' end)
    return ok, err, (pcall(function() b.noSuchField = 1 end))
end");
            LuaUpdateBehaviour b = Probe("Unused");

            object[] res = ((LuaFunction)rets[0]).Call(b);

            Assert.Equal(false, res[0]);
            Assert.Contains("boolean expected", (string)res[1]);
            Assert.Equal(false, res[2]);
            Assert.False(b.needUpate);
            Assert.ThrowsAny<System.Exception>(() => lua.DoString("error('broken')"));
        }
    }
}
