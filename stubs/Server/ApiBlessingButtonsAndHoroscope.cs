// Stand-in for the game's servers, part of the HTTP API (Api): the blessing window's other buttons, from and into the player's
// kept blessing (Blessing): a god summoned for gems, the altar's low blessings sold (or one chosen) and its high ones picked up into the bag,
// and the VIP blessing, which a player's paid VIP level must allow (cnf_blessing_vip's enable_vip_bless); the horoscope bag's
// setting (the best quality its compound makes), its blessings equipped, taken off, moved and compounded one onto another.
using System;
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;

namespace Server
{
    public sealed partial class Api
    {
        /// <summary>The lowest quality of a blessing: the altar's blessings of it are low (sold by sellLowItems), the others high.</summary>
        const int LowBlessingQuality = 1;

        /// <summary>The answer to one of these Blessing.* apis; null for another api.</summary>
        JsonObject BlessingButtonsAndHoroscope(JsonObject p, JsonObject req, string api)
        {
            if (api != "Blessing.buyAdvancedBless" && api != "Blessing.sellLowItems" && api != "Blessing.saveAllHighToBag" && api != "Blessing.vipBless"
                && api != "Blessing.getMaxQuality" && api != "Blessing.setMaxQuality" && api != "Blessing.sellItems"
                && api != "Blessing.vipComposeItem" && api != "Blessing.equipItem" && api != "Blessing.unequipItem" && api != "Blessing.moveBagItems"
                && api != "Blessing.composeItem")
            {
                return null;
            }
            if (!(p["blessing"] is JsonObject))
            {
                Blessing(p, req, "Blessing.getBag"); // the player's blessing kept from now on
            }
            JsonObject kept = (JsonObject)p["blessing"];
            JsonObject role = (JsonObject)p["role"];
            JsonObject tables = BlessingTables();
            JsonArray gods = (JsonArray)tables["cnf_blessing_price"];
            JsonArray altar = (JsonArray)kept["lottery_bag"];
            JsonObject ans = Ok();
            switch (api)
            {
                case "Blessing.buyAdvancedBless":
                    // the first god not open summoned for one blessing, for its sale2 gems (code 1 with none to summon or the gems short)
                    JsonNode summoned = gods.Skip(1).FirstOrDefault(g => Int(g["sale_type2"]) >= 0);
                    if (summoned == null || kept["summoned"] != null || Int(role["gem"]) < Int(summoned["sale2"]))
                    {
                        ans["code"] = 1;
                        return ans;
                    }
                    role["gem"] = Int(role["gem"]) - Int(summoned["sale2"]);
                    kept["summoned"] = Int(summoned["rank"]);
                    ans["gem"] = Int(role["gem"]);
                    ans["open_blessing"] = OpenGods(gods, kept);
                    return ans;
                case "Blessing.sellLowItems":
                    // the altar's low blessings sold, each for its cnf_blessing sale in gold
                    JsonArray sold = new JsonArray();
                    foreach (JsonNode item in altar.Where(i => Int(i["quality"]) <= LowBlessingQuality).ToList())
                    {
                        role["gold"] = Int(role["gold"]) + Int(BlessingRow(tables, Str(item["item_code"]))?["sale"]);
                        altar.Remove(item);
                        sold.Add(item);
                    }
                    ans["gold"] = Int(role["gold"]);
                    ans["items"] = sold;
                    return ans;
                case "Blessing.saveAllHighToBag":
                    // the altar's high blessings picked up into the bag, as many as it has places for
                    JsonArray bag = (JsonArray)kept["player_bag"];
                    JsonArray picked = new JsonArray();
                    foreach (JsonNode item in altar.Where(i => Int(i["quality"]) > LowBlessingQuality).Take(BlessingBagSize - bag.Count).ToList())
                    {
                        altar.Remove(item);
                        item["place"] = 1;
                        item["position"] = bag.Count;
                        bag.Add(item);
                        picked.Add(item.DeepClone());
                    }
                    ans["items"] = picked;
                    return ans;
                case "Blessing.vipBless":
                    // the altar's free places blessed at once at the best open god, while the gold and the blessings left last; only
                    // for a VIP level whose row allows it (code 1 else)
                    JsonNode vip = ((JsonArray)tables["cnf_blessing_vip"]).FirstOrDefault(v => Int(v["VIP_LV"]) == PaidVipLevel(p));
                    JsonNode god = gods.Where((g, i) => Str(OpenGods(gods, kept)[i]) == "1").LastOrDefault();
                    if (vip == null || Int(vip["enable_vip_bless"]) <= 0 || god == null)
                    {
                        ans["code"] = 1;
                        return ans;
                    }
                    JsonArray rows = (JsonArray)tables["cnf_blessing"];
                    JsonArray blessed = new JsonArray();
                    while (altar.Count < BlessingBagSize && Int(kept["vip_times"]) > 0 && Int(role["gold"]) >= Int(god["sale"]))
                    {
                        JsonNode row = rows[altar.Count % rows.Count];
                        JsonObject item = new JsonObject
                        {
                            ["item_guid"] = Guid.NewGuid().ToString("N"), ["item_code"] = Str(row["ID"]), ["place"] = 0, ["position"] = altar.Count,
                            ["level"] = 1, ["quality"] = Int(row["quality"]), ["exp"] = 0, ["target_id"] = string.Empty,
                        };
                        role["gold"] = Int(role["gold"]) - Int(god["sale"]);
                        kept["vip_times"] = Int(kept["vip_times"]) - 1;
                        altar.Add(item);
                        blessed.Add(item.DeepClone());
                    }
                    ans["code"] = blessed.Count == 0 ? -30005 : 0;
                    ans["gold"] = Int(role["gold"]);
                    ans["open_blessing"] = OpenGods(gods, kept);
                    ans["items"] = blessed;
                    return ans;
                case "Blessing.sellItems":
                    // the altar's blessings of those guids sold, each for its cnf_blessing sale in gold (-30004 for one not on it)
                    JsonArray guids = req["items"] as JsonArray ?? new JsonArray();
                    if (guids.Count == 0 || guids.Any(g => !altar.Any(i => Str(i["item_guid"]) == Str(g))))
                    {
                        return new JsonObject { ["code"] = -30004 };
                    }
                    JsonArray sales = new JsonArray();
                    foreach (JsonNode g in guids)
                    {
                        JsonNode item = altar.First(i => Str(i["item_guid"]) == Str(g));
                        role["gold"] = Int(role["gold"]) + Int(BlessingRow(tables, Str(item["item_code"]))?["sale"]);
                        altar.Remove(item);
                        sales.Add(item);
                    }
                    ans["gold"] = Int(role["gold"]);
                    ans["items"] = sales;
                    return ans;
                case "Blessing.vipComposeItem":
                    // the bag's compound: its blessings up to the quality set, each kind into its first, which takes the others'
                    // experience (kept); the bag and the last blessing compounded
                    JsonArray held = (JsonArray)kept["player_bag"];
                    int best = kept["max_quality"] == null ? 1 : Int(kept["max_quality"]);
                    JsonNode compounded = null;
                    foreach (var kind in held.Where(i => Int(i["quality"]) <= best).GroupBy(i => Str(i["item_code"])).ToList())
                    {
                        JsonNode first = kind.First();
                        foreach (JsonNode eaten in kind.Skip(1).ToList())
                        {
                            first["exp"] = Int(first["exp"]) + Int(eaten["exp"]);
                            held.Remove(eaten);
                            compounded = first;
                        }
                    }
                    for (int i = 0; i < held.Count; i++)
                    {
                        held[i]["position"] = i;
                    }
                    ans["player_bag"] = held.DeepClone();
                    ans["item"] = compounded?.DeepClone();
                    return ans;
                case "Blessing.equipItem":
                    // a bag's blessing onto a place (position) of a hero's, troop's or building's (place 2, 3, 4; target_id), kept; the one
                    // there before back into the bag where the equipped one was (-30004 for a blessing not in the bag)
                    JsonArray bagged = (JsonArray)kept["player_bag"];
                    JsonArray worn = kept["equipped"] as JsonArray ?? new JsonArray();
                    kept["equipped"] = worn;
                    JsonNode put = bagged.FirstOrDefault(i => Str(i["item_guid"]) == Str(req["target_item_guid"]));
                    if (put == null)
                    {
                        return new JsonObject { ["code"] = -30004 };
                    }
                    bagged.Remove(put);
                    JsonArray off = new JsonArray();
                    foreach (JsonNode was in worn.Where(i => Int(i["place"]) == Int(req["place"]) && Str(i["target_id"]) == Str(req["target_id"]) && Int(i["position"]) == Int(req["position"])).ToList())
                    {
                        worn.Remove(was);
                        was["place"] = 1;
                        was["position"] = Int(put["position"]);
                        was["target_id"] = string.Empty;
                        bagged.Add(was);
                        off.Add(was.DeepClone());
                    }
                    put["place"] = Int(req["place"]);
                    put["position"] = Int(req["position"]);
                    put["target_id"] = Str(req["target_id"]);
                    worn.Add(put);
                    ans["equip_item"] = put.DeepClone();
                    ans["be_unequip_item"] = off;
                    return ans;
                case "Blessing.unequipItem":
                    // an equipped blessing back into the bag's free place bag_position, kept (-30004 for one not equipped or the place taken)
                    JsonArray bagTo = (JsonArray)kept["player_bag"];
                    JsonArray wornFrom = kept["equipped"] as JsonArray ?? new JsonArray();
                    JsonNode taken = wornFrom.FirstOrDefault(i => Str(i["item_guid"]) == Str(req["target_item_guid"]));
                    if (taken == null || bagTo.Any(i => Int(i["position"]) == Int(req["bag_position"])))
                    {
                        return new JsonObject { ["code"] = -30004 };
                    }
                    wornFrom.Remove(taken);
                    taken["place"] = 1;
                    taken["position"] = Int(req["bag_position"]);
                    taken["target_id"] = string.Empty;
                    bagTo.Add(taken);
                    ans["be_unequip_item"] = new JsonArray(taken.DeepClone());
                    return ans;
                case "Blessing.moveBagItems":
                    // the bag's blessings (items: item_guid, position) each to its new free place, kept (-30004 for one not in the bag or a place taken)
                    JsonArray inBag = (JsonArray)kept["player_bag"];
                    JsonArray moves = req["items"] as JsonArray ?? new JsonArray();
                    if (moves.Any(m => !inBag.Any(i => Str(i["item_guid"]) == Str(m["item_guid"]))
                        || inBag.Any(i => Int(i["position"]) == Int(m["position"]) && Str(i["item_guid"]) != Str(m["item_guid"]))))
                    {
                        return new JsonObject { ["code"] = -30004 };
                    }
                    foreach (JsonNode m in moves)
                    {
                        inBag.First(i => Str(i["item_guid"]) == Str(m["item_guid"]))["position"] = Int(m["position"]);
                    }
                    return ans;
                case "Blessing.composeItem":
                    // one bag's blessing onto another (item_guid, the one dropped on; target_item_guid): the one of the better quality (the
                    // target at the same) takes the other's experience (its cnf_blessing_exp LV_EAT of its level, and its own) and its place, kept
                    JsonArray pool = (JsonArray)kept["player_bag"];
                    JsonNode used = pool.FirstOrDefault(i => Str(i["item_guid"]) == Str(req["item_guid"]));
                    JsonNode target = pool.FirstOrDefault(i => Str(i["item_guid"]) == Str(req["target_item_guid"]));
                    if (used == null || target == null || used == target)
                    {
                        return new JsonObject { ["code"] = -30004 };
                    }
                    JsonNode eater = Int(target["quality"]) >= Int(used["quality"]) ? target : used;
                    JsonNode eatenOne = eater == target ? used : target;
                    JsonNode expRow = ((JsonArray)tables["cnf_blessing_exp"]).FirstOrDefault(r => Int(r["quality"]) == Int(eatenOne["quality"]));
                    eater["exp"] = Int(eater["exp"]) + Int(expRow?["LV_EAT_" + Int(eatenOne["level"])]) + Int(eatenOne["exp"]);
                    eater["position"] = Int(used["position"]);
                    pool.Remove(eatenOne);
                    ans["item"] = eater.DeepClone();
                    return ans;
                case "Blessing.getMaxQuality":
                    // the horoscope bag's setting: the best quality its compound makes (white, 1, to begin with)
                    ans["max_quality"] = kept["max_quality"] == null ? 1 : Int(kept["max_quality"]);
                    return ans;
                case "Blessing.setMaxQuality":
                    kept["max_quality"] = Int(req["max_quality"]);
                    return ans;
            }
            return null;
        }

        /// <summary>The gods open, "1" each: the first, and one summoned for a blessing.</summary>
        static JsonArray OpenGods(JsonArray gods, JsonObject kept)
        {
            return new JsonArray(gods.Select((g, i) => (JsonNode)(i == 0 || Int(g["rank"]) == Int(kept["summoned"]) ? "1" : "0")).ToArray());
        }

        static JsonNode BlessingRow(JsonObject tables, string id)
        {
            return ((JsonArray)tables["cnf_blessing"]).FirstOrDefault(r => Str(r["ID"]) == id);
        }

        /// <summary>The player's VIP level: the highest of cnf_client_vips whose cost what it paid (vip's cost) reaches; 0 unpaid.</summary>
        static int PaidVipLevel(JsonObject p)
        {
            int paid = Int(p["vip"]?["cost"]);
            JsonArray levels = (JsonArray)JsonNode.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Config", "cnf_client_vips.json")));
            return levels.Where(v => paid > 0 && Int(v["cost"]) <= paid).Select(v => Int(v["level"])).DefaultIfEmpty(0).Max();
        }
    }
}
