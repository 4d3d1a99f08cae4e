using LuaFramework;
using Xunit;

namespace Game.Tests
{
    public class PlayerDataTests
    {
        // Lua scripts read the player's guild through the game's GuildInfoDataWrap: an elder of a
        // guild that takes members may invite, a plain member or a closed guild may not, and only
        // a player outside any guild may join one.
        [Fact]
        public void LuaReadsGuildPermissionsThroughTheBinder()
        {
            AppFacade.Instance.StartUp();
            LuaManager lua = AppFacade.Instance.GetManager<LuaManager>(ManagerName.Lua);

            object[] rets = lua.DoString(@"
local function perms(has, job, req)
    local g = GuildInfoData.New()
    g.HasGuild = has
    g.Job = job
    g.RequirementId = req
    return g.HasPermissionOfInvited, g.HasPermissionOfJoin
end
local a, b = perms(true, 2, 3)
local c, d = perms(true, 1, 3)
local e, f = perms(true, 4, 0)
local g, h = perms(false, 0, 0)
return a, b, c, d, e, f, g, h");

            Assert.Equal(new object[] { true, false, false, false, false, false, false, true }, rets);
        }
    }
}
