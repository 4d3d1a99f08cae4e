// Stand-in for the game's servers, part of the HTTP API (Api): the guild castle's speed-up item (cnf_gameplay's
// empire_acc_code) ends the castle's wait before its next request for troops.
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
            string code = Str(Find(p["items"] as JsonArray ?? new JsonArray(), req["item_guid"])?["item_code"]);
            if (castle == null || code == null || code != GameplayData("empire_acc_code"))
            {
                return new JsonObject { ["code"] = 1 };
            }
            castle["last_request_time"] = 0;
            return UseItem(p, req);
        }
    }
}
