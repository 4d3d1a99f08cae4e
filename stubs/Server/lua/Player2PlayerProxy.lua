-- Stand-in for the game's hot-update Lua module Player2PlayerProxy (the server's scripts, not in the tree).
Player2PlayerProxy = {}
function Player2PlayerProxy.Init() print("Player2PlayerProxy.Init") end
function Player2PlayerProxy.OpenFightPanel(data) print("Player2PlayerProxy.OpenFightPanel") end
