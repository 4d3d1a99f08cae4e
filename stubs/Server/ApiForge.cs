// Stand-in for the game's servers, part of the HTTP API (Api): the smithy's forge (an item of the player's kept bag
// enhanced, paid with a like item and iron).
using System;
using System.Text.Json.Nodes;

namespace Server
{
    public sealed partial class Api
    {
        /// <summary>The iron swords a new player has beside the starter items (the --forge-kit setting).</summary>
        public static int ForgeSwords;

        /// <summary>A new player's bag: the starter items and the forge kit's swords.</summary>
        public static JsonArray NewPlayerItems()
        {
            JsonArray items = StarterItems();
            for (int i = 0; i < ForgeSwords; i++)
            {
                items.Add(new JsonObject { ["item_guid"] = "sword-" + (i + 2), ["item_code"] = "iron_sword", ["stack"] = 1, ["place"] = 0, ["position"] = 3 + i, ["level"] = 0 });
            }
            return items;
        }

        /// <summary>
        /// item.enhanceItem170901: the item item_guid one level up at the cost of cnf_client_items' quality row of the next
        /// level: a like item of level 0 (used up) and its iron; it succeeds at the row's enhance_rate (of 10000). Answers result,
        /// use_items, items and res. Code 1 for an item not in the bag, at its top level, or a cost not met.
        /// </summary>
        JsonObject Forge(JsonObject p, JsonObject req, string api)
        {
            JsonArray items = p["items"] as JsonArray ?? new JsonArray();
            JsonObject role = (JsonObject)p["role"];
            JsonObject item = Find(items, req["item_guid"]);
            JsonObject material = null;
            JsonNode row = null;
            foreach (JsonNode n in items)
            {
                material = material == null && n != item && Str(n["item_code"]) == Str(item?["item_code"]) && Int(n["level"]) == 0 ? (JsonObject)n : material;
            }
            JsonNode config = JsonNode.Parse(System.IO.File.ReadAllText(System.IO.Path.Combine(AppContext.BaseDirectory, "Config", "cnf_client_items.json")));
            foreach (JsonNode r in Row("cnf_client_items.json", "cnf_item_equipments", "item_code", item?["item_code"]) == null ? new JsonArray() : (JsonArray)config["cnf_item_qualities"])
            {
                row = Int(r["level"]) == Int(item["level"]) + 1 && Int(r["level"]) <= Int(r["max_level"]) ? r : row;
            }
            if (row == null || material == null || Int(role["iron"]) < Int(row["enhance_required_res_num"]))
            {
                return new JsonObject { ["code"] = 1 };
            }
            role["iron"] = Int(role["iron"]) - Int(row["enhance_required_res_num"]);
            items.Remove(material);
            material["stack"] = 0;
            int result = Random.Shared.Next(10000) < Int(row["enhance_rate"]) ? 1 : 0;
            item["level"] = Int(item["level"]) + result;
            JsonObject ans = Ok();
            ans["result"] = result;
            ans["use_items"] = new JsonArray(material);
            ans["items"] = new JsonArray(item.DeepClone());
            ans["res"] = Res(role);
            return ans;
        }
    }
}
