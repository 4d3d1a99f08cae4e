// Stand-in for the game's servers, part of the HTTP API (Api): the smithy's anvil cooldown ended for gems.
using System;
using System.Text.Json.Nodes;

namespace Server
{
    public sealed partial class Api
    {
        /// <summary>
        /// item.clearDecomposeCD: the anvil's countdown (the kept next_decompose_ts) ends now for the use_gem the client counts
        /// from what is left of it; answers the gems left. Code 1 where the countdown is over or the gems don't reach.
        /// </summary>
        JsonObject ClearDecomposeCD(JsonObject p, JsonObject req)
        {
            JsonObject role = (JsonObject)p["role"];
            long now = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
            int gem = Int(req["use_gem"]);
            if (Int(p["next_decompose_ts"]) <= now || gem > Int(role["gem"]))
            {
                return new JsonObject { ["code"] = 1 };
            }
            role["gem"] = Int(role["gem"]) - gem;
            p["next_decompose_ts"] = now;
            JsonObject ans = Ok();
            ans["gem"] = Int(role["gem"]);
            return ans;
        }
    }
}
