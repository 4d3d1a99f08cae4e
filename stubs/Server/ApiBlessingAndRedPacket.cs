// Stand-in for the game's servers, part of the HTTP API (Api): the blessing (its altar's bag of blessings kept per player,
// the gods and prices of cnf_blessing_price, the blessings of cnf_blessing, the day's blessings of cnf_blessing_vip); a personal
// red packet (the red packet items of cnf_item_new_consumables, each worth its param_1 in gems).
using System;
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;

namespace Server
{
    public sealed partial class Api
    {
        const int BlessingBagSize = 12;

        static JsonObject BlessingTables()
        {
            return (JsonObject)JsonNode.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Config", "cnf_blessing-cnf_blessing_category-cnf_blessing_price-cnf_blessing_vip-cnf_blessing_exp.json")));
        }

        /// <summary>
        /// Blessing.getBlessingData: the gods open (the first, and one summoned for a blessing: BlessingButtonsAndHoroscope; "1" each open one), the blessings on the altar (lottery_bag,
        /// its size), gold, gems, the bag's free places and the blessings left (a new player has VIP 0's row's). Blessing.bless (no_id, a
        /// god's rank): pays the god's gold for a blessing of cnf_blessing onto the altar, kept; -30005 where the gold is
        /// short, -30010 with no blessings left, -30002 with the altar full. Blessing.getBag: the player's blessings
        /// in its bag and on its heroes, army and buildings (those equipped: BlessingButtonsAndHoroscope).
        /// </summary>
        JsonObject Blessing(JsonObject p, JsonObject req, string api)
        {
            JsonObject role = (JsonObject)p["role"];
            JsonObject tables = BlessingTables();
            JsonArray gods = (JsonArray)tables["cnf_blessing_price"];
            JsonObject kept = p["blessing"] as JsonObject ?? new JsonObject
            {
                ["lottery_bag"] = new JsonArray(), ["player_bag"] = new JsonArray(),
                ["vip_times"] = Int(((JsonArray)tables["cnf_blessing_vip"]).FirstOrDefault(v => Int(v["VIP_LV"]) == 0)?["time"]),
            };
            p["blessing"] = kept;
            JsonArray altar = (JsonArray)kept["lottery_bag"];
            JsonArray open = OpenGods(gods, kept);
            JsonObject ans = Ok();
            if (api == "Blessing.getBag")
            {
                ans["player_bag"] = kept["player_bag"].DeepClone();
                JsonArray worn = kept["equipped"] as JsonArray ?? new JsonArray();
                ans["equip"] = new JsonArray(worn.Where(i => Int(i["place"]) == 2).Select(i => i.DeepClone()).ToArray());
                ans["army"] = new JsonArray(worn.Where(i => Int(i["place"]) == 3).Select(i => i.DeepClone()).ToArray());
                ans["build"] = new JsonArray(worn.Where(i => Int(i["place"]) == 4).Select(i => i.DeepClone()).ToArray());
                ans["bag_size"] = BlessingBagSize;
                return ans;
            }
            if (api == "Blessing.bless")
            {
                JsonNode god = gods.FirstOrDefault(g => Int(g["rank"]) == Int(req["no_id"]));
                JsonArray rows = (JsonArray)tables["cnf_blessing"];
                if (god == null || rows.Count == 0)
                {
                    return new JsonObject { ["code"] = -30003 };
                }
                int code = Int(role["gold"]) < Int(god["sale"]) ? -30005 : Int(kept["vip_times"]) <= 0 ? -30010 : altar.Count >= BlessingBagSize ? -30002 : 0;
                if (code != 0)
                {
                    return new JsonObject { ["code"] = code };
                }
                role["gold"] = Int(role["gold"]) - Int(god["sale"]);
                kept["vip_times"] = Int(kept["vip_times"]) - 1;
                JsonNode row = rows[altar.Count % rows.Count];
                JsonObject item = new JsonObject
                {
                    ["item_guid"] = Guid.NewGuid().ToString("N"), ["item_code"] = Str(row["ID"]), ["place"] = 0, ["position"] = altar.Count,
                    ["level"] = 1, ["quality"] = Int(row["quality"]), ["exp"] = 0, ["target_id"] = string.Empty,
                };
                altar.Add(item);
                if (Int(god["rank"]) == Int(kept["summoned"]))
                {
                    kept.Remove("summoned"); // a summoned god blesses once
                }
                ans["gold"] = Int(role["gold"]);
                ans["open_blessing"] = OpenGods(gods, kept);
                ans["items"] = new JsonArray(item.DeepClone());
                return ans;
            }
            ans["open_blessing"] = open;
            ans["lottery_bag"] = altar.DeepClone();
            ans["lottery_bag_size"] = BlessingBagSize;
            ans["gem"] = Int(role["gem"]);
            ans["gold"] = Int(role["gold"]);
            ans["bag_free_place"] = BlessingBagSize - ((JsonArray)kept["player_bag"]).Count;
            ans["vip_times"] = Int(kept["vip_times"]);
            return ans;
        }

        /// <summary>
        /// redpack.sendPersonalPack: the red packets of items (guid, num) go from the player's bag to target_uid, whose gems
        /// rise by each packet's worth (its row's param_1) and who keeps it (red_packets: from, desc, gems); answers the bag's
        /// changed items (stack 0: gone). Code 1 for an unknown player or a packet the bag does not hold that many of.
        /// </summary>
        JsonObject RedPack(JsonObject p, JsonObject req)
        {
            JsonArray bag = p["items"] as JsonArray ?? new JsonArray();
            JsonObject target = mPlayers.ByUid(Str(req["target_uid"]));
            JsonArray sent = req["items"] as JsonArray;
            JsonArray rows = (JsonArray)JsonNode.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Config", "cnf_item_new_consumables.json")));
            Func<JsonNode, JsonNode> held = s => bag.FirstOrDefault(i => Str(i["item_guid"]) == Str(s["guid"]));
            if (target == null || target == p || sent == null || sent.Any(s => held(s) == null || Int(s["num"]) <= 0 || Int(held(s)["stack"]) < Int(s["num"])))
            {
                return new JsonObject { ["code"] = 1 };
            }
            JsonArray changed = new JsonArray();
            int gems = 0;
            foreach (JsonNode s in sent)
            {
                JsonNode item = held(s);
                item["stack"] = Int(item["stack"]) - Int(s["num"]);
                gems += Int(s["num"]) * Int(rows.FirstOrDefault(r => Str(r["item_code"]) == Str(item["item_code"]))?["param_1"]);
                changed.Add(item.DeepClone());
                if (Int(item["stack"]) <= 0)
                {
                    bag.Remove(item);
                }
            }
            JsonObject role = (JsonObject)target["role"];
            role["gem"] = Int(role["gem"]) + gems;
            JsonArray kept = target["red_packets"] as JsonArray ?? new JsonArray();
            kept.Add(new JsonObject { ["from"] = Str(p["uid"]), ["desc"] = Str(req["desc"]), ["gems"] = gems });
            target["red_packets"] = kept;
            mPlayers.Save(target);
            JsonObject ans = Ok();
            ans["items"] = changed;
            return ans;
        }
    }
}
