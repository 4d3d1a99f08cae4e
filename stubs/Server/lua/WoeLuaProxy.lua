-- Stand-in for the game's hot-update Lua module WoeLuaProxy (the server's scripts, not in the tree): the functions the
-- client calls on it, doing nothing of their own; what the server's Lua opens comes as a pushed LuaCmd (--lua-cmd).
WoeLuaProxy = {}
function WoeLuaProxy.Init() print("WoeLuaProxy.Init") end
function WoeLuaProxy.GetLuaConf(name) return 0 end
function WoeLuaProxy.EnterWonderShop() print("WoeLuaProxy.EnterWonderShop") end
function WoeLuaProxy.OnSneerClick(data) print("WoeLuaProxy.OnSneerClick") end
