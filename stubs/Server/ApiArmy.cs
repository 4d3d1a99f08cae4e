// Stand-in for the game's servers, part of the HTTP API (Api): the army's speed-ups, paid in gems (a production
// speed-up of a building or of the training queue) or with an item of the player's bag.
using System;
using System.IO;
using System.Text.Json.Nodes;

namespace Server
{
    public sealed partial class Api
    {
        /// <summary>
        /// A production speed-up of type (cnf_client_productive's row of that type: its time, and its gem cost for the
        /// building's level) for the building b_uid, or for the training queue (acc_id 0): kept in acc_buildings, which the
        /// login hands back; answers the speed-up as item and the gems left. Code 1 when the gems are short or the type has no row.
        /// </summary>
        JsonObject Accelerate(JsonObject p, JsonObject req, int toGuid)
        {
            int type = Int(req["type"]);
            JsonObject row = null;
            string table = Path.Combine(AppContext.BaseDirectory, "Config", "cnf_client_productive.json");
            if (File.Exists(table) && JsonNode.Parse(File.ReadAllText(table)) is JsonArray rows)
            {
                foreach (JsonNode r in rows)
                {
                    if (r is JsonObject o && (Str(o["type"]) == type.ToString() || Str(o["type"]) == Enum.GetName(typeof(ProType), type)))
                    {
                        row = o;
                    }
                }
            }
            JsonObject cost = null;
            if (row != null && row["costs"] is JsonArray costs)
            {
                foreach (JsonNode c in costs)
                {
                    if (cost == null && (Int(c["building_lv"]) == 0 || Int(c["building_lv"]) == Int(req["building_lv"])))
                    {
                        cost = (JsonObject)c;
                    }
                }
            }
            JsonObject role = (JsonObject)p["role"];
            if (cost == null || Int(role["gem"]) < Int(cost["num"]))
            {
                return new JsonObject { ["code"] = 1 };
            }
            role["gem"] = Int(role["gem"]) - Int(cost["num"]);
            JsonArray kept = p["acc_buildings"] as JsonArray ?? new JsonArray();
            JsonObject item = null;
            foreach (JsonNode n in kept)
            {
                if (Int(n["acc_id"]) == toGuid)
                {
                    item = (JsonObject)n;
                }
            }
            if (item == null || Int(item["end_time"]) < Now)
            {
                kept.Remove(item);
                item = new JsonObject { ["acc_id"] = toGuid, ["start_time"] = Now, ["end_time"] = Now, ["type"] = type };
                kept.Add(item);
            }
            item["end_time"] = Int(item["end_time"]) + Int(row["time"]);
            p["acc_buildings"] = kept;
            JsonObject ans = Ok();
            ans["item"] = item.DeepClone();
            ans["gem"] = Int(role["gem"]);
            return ans;
        }

        /// <summary>
        /// The training card used on the barracks build_id (build.accTraining): its queue goes into the military camp at once (kept),
        /// each kind added to the camp's count of it, as the client's finish-now puts it there (BuildSceneManager.DoFinishNow_Train).
        /// </summary>
        static void FinishTraining(JsonObject p, string buildId)
        {
            JsonArray camp = null;
            foreach (var b in (JsonObject)p["buildings"])
            {
                camp ??= b.Value?["military_list"] as JsonArray;
            }
            if (camp == null || !(p["buildings"][buildId] is JsonObject barracks))
            {
                return;
            }
            foreach (JsonNode t in barracks["train_list"] as JsonArray ?? new JsonArray())
            {
                JsonNode same = null;
                foreach (JsonNode a in camp)
                {
                    same = Int(a["avatar_id"]) == Int(t["avatar_id"]) ? a : same;
                }
                if (same == null)
                {
                    camp.Add(same = new JsonObject { ["avatar_id"] = Int(t["avatar_id"]), ["level"] = 0, ["num"] = 0 });
                }
                same["num"] = Int(same["num"]) + Int(t["num"]);
            }
            barracks["train_list"] = new JsonArray();
        }

        /// <summary>The production speed-up types as cnf_client_productive names them (ProType).</summary>
        enum ProType { None, Normal, Duplation, Quatary, Octuple }

        /// <summary>
        /// An item of the player's bag (item_guid) used on a building (build_id): one taken from its stack; answers the item
        /// as it is now (stack 0: gone). Code 1 for an item the player hasn't.
        /// </summary>
        JsonObject UseItem(JsonObject p, JsonObject req)
        {
            JsonArray items = p["items"] as JsonArray ?? new JsonArray();
            foreach (JsonNode n in items)
            {
                if (n is JsonObject item && Str(item["item_guid"]) == Str(req["item_guid"]) && Int(item["stack"]) > 0)
                {
                    item["stack"] = Int(item["stack"]) - 1;
                    JsonObject ans = Ok();
                    ans["item"] = item.DeepClone();
                    if (Int(item["stack"]) <= 0)
                    {
                        items.Remove(item);
                    }
                    return ans;
                }
            }
            return new JsonObject { ["code"] = 1 };
        }
    }
}
