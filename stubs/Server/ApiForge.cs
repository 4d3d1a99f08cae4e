// Stand-in for the game's servers, part of the HTTP API (Api): the smithy's forge (an item of the player's kept bag
// enhanced, paid with a like item and iron; equipment decomposed into the items its row names; a plan compounded; an artifact
// fed with the artifacts its row asks for).
using System;
using System.Collections.Generic;
using System.Text.Json.Nodes;

namespace Server
{
    public sealed partial class Api
    {
        /// <summary>The iron swords a new player has beside the starter items, a sword plan and two amulets (the --forge-kit setting).</summary>
        public static int ForgeSwords;

        /// <summary>A new player's bag: the starter items and the forge kit's swords.</summary>
        public static JsonArray NewPlayerItems()
        {
            JsonArray items = StarterItems();
            if (ForgeSwords > 0)
            {
                items.Add(new JsonObject { ["item_guid"] = "plan-1", ["item_code"] = "sword_plan", ["stack"] = 1, ["place"] = 0, ["position"] = 3 + ForgeSwords, ["level"] = 0 });
                items.Add(new JsonObject { ["item_guid"] = "amulet-1", ["item_code"] = "merc_amulet", ["stack"] = 1, ["place"] = 0, ["position"] = 4 + ForgeSwords, ["level"] = 0, ["exp"] = 0 });
                items.Add(new JsonObject { ["item_guid"] = "amulet-2", ["item_code"] = "worn_amulet", ["stack"] = 1, ["place"] = 0, ["position"] = 5 + ForgeSwords, ["level"] = 0, ["exp"] = 0 });
            }
            for (int i = 0; i < ForgeSwords; i++)
            {
                items.Add(new JsonObject { ["item_guid"] = "sword-" + (i + 2), ["item_code"] = "iron_sword", ["stack"] = 1, ["place"] = 0, ["position"] = 3 + i, ["level"] = 0 });
            }
            AddLotteryCoins(items);
            AddEnergyDrinks(items);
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
            if (api == "item.decomposeItems140909")
            {
                return Decompose(p, items, req);
            }
            if (api == "item.compoundItemV2")
            {
                return Compound(p, items, req);
            }
            if (api == "item.enhanceArtifact")
            {
                return Sacrifice(p, items, req);
            }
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

        /// <summary>
        /// item.decomposeItems140909: each equipment of item_guids out of the bag, its item_decompositions (cnf_client_items,
        /// times its level + 1) into the bag, stacked on an item of that code; the next decompose a minute ahead per item.
        /// Answers use_items, items, item_codes, res and next_decompose_ts. Code 1 for a guid that is no equipment of the bag.
        /// </summary>
        JsonObject Decompose(JsonObject p, JsonArray items, JsonObject req)
        {
            JsonArray used = new JsonArray(), gained = new JsonArray(), codes = new JsonArray();
            foreach (JsonNode guid in req["item_guids"] as JsonArray ?? new JsonArray())
            {
                JsonObject item = Find(items, guid);
                JsonNode row = Row("cnf_client_items.json", "cnf_item_equipments", "item_code", item?["item_code"]);
                if (row == null)
                {
                    return new JsonObject { ["code"] = 1 };
                }
                items.Remove(item);
                item["stack"] = 0;
                used.Add(item);
                foreach (JsonNode part in JsonNode.Parse(Str(row["item_decompositions"]) is string d && d.Length > 0 ? d : "[]").AsArray())
                {
                    int num = Int(part["number"]) * (Int(item["level"]) + 1);
                    JsonObject stack = null;
                    foreach (JsonNode n in items)
                    {
                        stack = Str(n["item_code"]) == Str(part["item_code"]) ? (JsonObject)n : stack;
                    }
                    if (stack == null)
                    {
                        stack = new JsonObject { ["item_guid"] = Guid.NewGuid().ToString("N"), ["item_code"] = Str(part["item_code"]), ["stack"] = 0, ["place"] = 0, ["position"] = FreeCell(items), ["level"] = 0 };
                        items.Add(stack);
                    }
                    stack["stack"] = Int(stack["stack"]) + num;
                    gained.Add(stack.DeepClone());
                    codes.Add(new JsonObject { ["item_code"] = Str(part["item_code"]), ["num"] = num });
                }
            }
            p["next_decompose_ts"] = DateTimeOffset.UtcNow.ToUnixTimeSeconds() + 60 * used.Count;
            JsonObject ans = Ok();
            ans["use_items"] = used;
            ans["items"] = gained;
            ans["item_codes"] = codes;
            ans["res"] = Res((JsonObject)p["role"]);
            ans["next_decompose_ts"] = Int(p["next_decompose_ts"]);
            return ans;
        }

        /// <summary>
        /// item.compoundItemV2: the plan item_guid (a cnf_item_compounds row) and the items its require_items name (by code, the
        /// number asked) used up, its target_item_code into the bag. Answers items, use_items and res. Code -1001 (the client's
        /// ServerErrorCode.ITEM_NOT_ENOUGH) for no such plan in the bag or an item short.
        /// </summary>
        JsonObject Compound(JsonObject p, JsonArray items, JsonObject req)
        {
            JsonObject plan = Find(items, req["item_guid"]);
            JsonNode row = Row("cnf_client_items.json", "cnf_item_compounds", "item_code", plan?["item_code"]);
            JsonArray needs = row == null ? null : JsonNode.Parse(Str(row["require_items"]) is string r && r.Length > 0 ? r : "[]").AsArray();
            foreach (JsonNode need in needs ?? new JsonArray())
            {
                int have = 0;
                foreach (JsonNode n in items)
                {
                    have += Str(n["item_code"]) == Str(need["item_code"]) ? Int(n["stack"]) : 0;
                }
                needs = have < Int(need["number"]) ? null : needs;
            }
            if (needs == null)
            {
                return new JsonObject { ["code"] = -1001 };
            }
            JsonArray used = new JsonArray();
            plan["stack"] = 0;
            foreach (JsonNode need in needs)
            {
                int left = Int(need["number"]);
                foreach (JsonNode n in items)
                {
                    int take = Str(n["item_code"]) == Str(need["item_code"]) ? Math.Min(left, Int(n["stack"])) : 0;
                    if (take > 0)
                    {
                        left -= take;
                        n["stack"] = Int(n["stack"]) - take;
                        used.Add(n.DeepClone());
                    }
                }
            }
            used.Add(plan.DeepClone());
            for (int i = items.Count - 1; i >= 0; i--)
            {
                if (Int(items[i]["stack"]) <= 0)
                {
                    items.RemoveAt(i);
                }
            }
            JsonObject made = new JsonObject { ["item_guid"] = Guid.NewGuid().ToString("N"), ["item_code"] = Str(row["target_item_code"]), ["stack"] = 1, ["place"] = 0, ["position"] = FreeCell(items), ["level"] = 0 };
            items.Add(made);
            JsonObject ans = Ok();
            ans["items"] = new JsonArray(made.DeepClone());
            ans["use_items"] = used;
            ans["res"] = Res((JsonObject)p["role"]);
            return ans;
        }

        /// <summary>
        /// item.enhanceArtifact: the artifacts item_guids (each a code the artifact target_guid's upgrade_required_items names, of
        /// level 0) used up; their add_exp (cnf_item_artifact_levels) to the target, which goes a level up for each upgrade_exp
        /// of its level it fills, to the top level its rows have. Answers use_items, items and res. Code 1 for an item not in the
        /// bag or one the target does not take.
        /// </summary>
        JsonObject Sacrifice(JsonObject p, JsonArray items, JsonObject req)
        {
            JsonObject target = Find(items, req["target_guid"]);
            JsonNode row = Row("cnf_client_items.json", "cnf_item_equipments", "item_code", target?["item_code"]);
            JsonArray levels = (JsonArray)JsonNode.Parse(System.IO.File.ReadAllText(System.IO.Path.Combine(AppContext.BaseDirectory, "Config", "cnf_client_items.json")))["cnf_item_artifact_levels"];
            List<JsonObject> fed = new List<JsonObject>();
            foreach (JsonNode guid in req["item_guids"] as JsonArray ?? new JsonArray())
            {
                JsonObject item = Find(items, guid);
                if (row == null || item == null || item == target || fed.Contains(item) || Int(item["level"]) != 0 || !Str(row["upgrade_required_items"]).Contains("\"" + Str(item["item_code"]) + "\""))
                {
                    return new JsonObject { ["code"] = 1 };
                }
                fed.Add(item);
            }
            JsonArray used = new JsonArray();
            foreach (JsonObject item in fed)
            {
                foreach (JsonNode l in levels)
                {
                    target["exp"] = Int(target["exp"]) + (Str(l["item_code"]) == Str(item["item_code"]) && Int(l["level"]) == 0 ? Int(l["add_exp"]) : 0);
                }
                items.Remove(item);
                item["stack"] = 0;
                used.Add(item);
            }
            for (bool up = true; up;)
            {
                JsonNode now = null, next = null;
                foreach (JsonNode l in levels)
                {
                    now = Str(l["item_code"]) == Str(target["item_code"]) && Int(l["level"]) == Int(target["level"]) ? l : now;
                    next = Str(l["item_code"]) == Str(target["item_code"]) && Int(l["level"]) == Int(target["level"]) + 1 ? l : next;
                }
                up = now != null && next != null && Int(target["exp"]) >= Int(now["upgrade_exp"]);
                if (up)
                {
                    target["exp"] = Int(target["exp"]) - Int(now["upgrade_exp"]);
                    target["level"] = Int(target["level"]) + 1;
                }
            }
            JsonObject ans = Ok();
            ans["use_items"] = used;
            ans["items"] = new JsonArray(target.DeepClone());
            ans["res"] = Res((JsonObject)p["role"]);
            return ans;
        }
    }
}
