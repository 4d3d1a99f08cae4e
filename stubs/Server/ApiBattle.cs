// Stand-in for the game's servers, part of the HTTP API (Api): the battle against another player's village, its result
// kept in both players' state, the battle logs, revenge and replay.
using System.Text.Json.Nodes;

namespace Server
{
    public sealed partial class Api
    {
        /// <summary>The opponent's role and village (map) for a battle, with the blessing equips it has placed (none kept: empty lists).</summary>
        JsonObject BattleRoleVar(JsonObject op)
        {
            if (op == null)
            {
                return Ok();
            }
            JsonObject ans = RoleVar(op);
            ans["map"] = AllBuildData(op);
            ans["opponent_bless"] = op["bless"] is JsonObject bless ? bless.DeepClone() : new JsonObject { ["equip"] = new JsonArray(), ["army"] = new JsonArray(), ["build"] = new JsonArray() };
            return ans;
        }
    }
}
