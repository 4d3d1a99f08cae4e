// Stand-in for the game's servers, part of the HTTP API (Api): the guild castle's speed-up item (cnf_gameplay's
// empire_acc_code) ends the castle's wait before its next request for troops.
using System;
using System.IO;
using System.Text.Json.Nodes;

namespace Server
{
    public sealed partial class Api
    {
        /// <summary>
        /// build.accSupport: the item (item_guid, of the empire_acc_code) is taken from its stack as UseItem does, and the
        /// castle build_id's last_request_time is cleared, so it may ask again at once; answers the item. Code 1 for another
        /// item, one the player hasn't, or no such building.
        /// </summary>
        JsonObject AccSupport(JsonObject p, JsonObject req)
        {
            JsonObject castle = (p["buildings"] as JsonObject)?[Str(req["build_id"])] as JsonObject;
            string code = null;
            foreach (JsonNode n in p["items"] as JsonArray ?? new JsonArray())
            {
                code = Str(n["item_guid"]) == Str(req["item_guid"]) ? Str(n["item_code"]) : code;
            }
            string empireAcc = null;
            foreach (JsonNode r in (JsonArray)JsonNode.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Config", "cnf_gameplay.json"))))
            {
                empireAcc = Str(r["key"]) == "empire_acc_code" ? Str(r["data"]) : empireAcc;
            }
            if (castle == null || code == null || code != empireAcc)
            {
                return new JsonObject { ["code"] = 1 };
            }
            castle["last_request_time"] = 0;
            return UseItem(p, req);
        }
    }
}
