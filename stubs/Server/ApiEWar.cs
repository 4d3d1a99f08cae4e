// Stand-in for the game's servers, part of the HTTP API (Api): the defence-layout editor's map slots (map.*), the world
// wonder (wonder.*) and the empire war (unionwar.*), kept in the player's state.
using System.Text.Json.Nodes;

namespace Server
{
    public sealed partial class Api
    {
        /// <summary>The answer to a map.*, wonder.* or unionwar.* api, from and into the player's state; null for another api.</summary>
        JsonObject EWar(JsonObject p, JsonObject req, string api)
        {
            JsonObject ans = Ok();
            JsonObject slots = p["map_slots"] as JsonObject ?? new JsonObject();
            p["map_slots"] = slots;
            switch (api)
            {
                case "map.getHomeMapSettingSlot":
                    // a home map slot's layout: each building's build_type, build_id, position (hero_id for a rally point)
                    ans["mapSetting"] = slots[Int(req["slot"]).ToString()]?.DeepClone() ?? new JsonArray();
                    return ans;
                case "map.saveHomeMapSettingSlot":
                    slots[Int(req["slot"]).ToString()] = req["mapSetting"]?.DeepClone() ?? new JsonArray();
                    return ans;
            }
            return null;
        }
    }
}
