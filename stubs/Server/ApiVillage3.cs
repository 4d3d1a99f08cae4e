// Stand-in for the game's servers, part of the HTTP API (Api): a speed-up item (cnf_client_items' accessory of the Fast
// category) used on a building under construction takes its time off the building's upgrade.
using System;
using System.IO;
using System.Text.Json.Nodes;

namespace Server
{
    public sealed partial class Api
    {
        /// <summary>
        /// build.accConstruction: the item (item_guid) is taken from its stack as UseItem does, and the building build_id's
        /// update_end_time comes its item's time sooner (not before now); answers the item and the building as build_list.
        /// Code 1 for an item the player hasn't or a building not upgrading.
        /// </summary>
        JsonObject AccConstruction(JsonObject p, JsonObject req)
        {
            JsonObject building = (p["buildings"] as JsonObject)?[Str(req["build_id"])] as JsonObject;
            string code = null;
            foreach (JsonNode n in p["items"] as JsonArray ?? new JsonArray())
            {
                code = Str(n["item_guid"]) == Str(req["item_guid"]) ? Str(n["item_code"]) : code;
            }
            if (building == null || Int(building["update_end_time"]) <= Now || code == null)
            {
                return new JsonObject { ["code"] = 1 };
            }
            int time = 0;
            JsonNode items = JsonNode.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Config", "cnf_client_items.json")));
            foreach (JsonNode r in items["cnf_item_accessories"] as JsonArray ?? new JsonArray())
            {
                time = Str(r["item_code"]) == code ? Int(r["time"]) : time;
            }
            JsonObject ans = UseItem(p, req);
            building["update_end_time"] = Math.Max(Now, Int(building["update_end_time"]) - time);
            ans["build_list"] = new JsonArray(building.DeepClone());
            return ans;
        }
    }
}
