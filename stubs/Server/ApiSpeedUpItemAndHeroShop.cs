// Stand-in for the game's servers, part of the HTTP API (Api): a speed-up item (cnf_client_items' accessory of the Fast
// category) used on a building under construction takes its time off the building's upgrade; a hero bought in the shop.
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
            string code = Str(Find(p["items"] as JsonArray ?? new JsonArray(), req["item_guid"])?["item_code"]);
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
    
        /// <summary>The ids cnf_client_shopitems' Hero rows name (WOEObjectID's: the rows' HERO_ ids, their heroes' HID_ ids).</summary>
        enum HeroID { HID_Centurion = 601, HID_Athena = 602, HID_Mercenary = 604, HERO_Athena = 1600, HERO_Centurion = 1601 }

        /// <summary>
        /// shop.buyHero: the Hero row of cnf_client_shopitems whose m_Id is shop_code, paid in gems; its hero (m_HeroID) joins
        /// the role's hero_list at level 1, in no shrine slot, with its hit points (cnf_client_heros); answers the resources left
        /// (res) and the hero. Code -7 for a hero the player has, 1 for gems short or no such row.
        /// </summary>
        JsonObject BuyHero(JsonObject p, JsonObject req)
        {
            JsonObject role = (JsonObject)p["role"];
            JsonObject row = null;
            foreach (JsonNode r in (JsonArray)JsonNode.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Config", "cnf_client_shopitems.json"))))
            {
                row = Str(r["category"]) == "Hero" && Enum.TryParse(Str(r["m_Id"]), out HeroID id) && (int)id == Int(req["shop_code"]) ? (JsonObject)r : row;
            }
            if (row == null || !Enum.TryParse(Str(row["m_HeroID"]), out HeroID hero) || Int(role["gem"]) < Int(row["price"]))
            {
                return new JsonObject { ["code"] = 1 };
            }
            JsonArray heroes = role["hero_list"] as JsonArray ?? new JsonArray();
            foreach (JsonNode h in heroes)
            {
                if (Int(h["hero_id"]) == (int)hero)
                {
                    return new JsonObject { ["code"] = -7 };
                }
            }
            int hp = 0;
            foreach (JsonNode r in JsonNode.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Config", "cnf_client_heros-cnf_client_hero_restriction.json")))["cnf_client_heros"] as JsonArray)
            {
                hp = Str(r["id"]) == hero.ToString() && Int(r["level"]) == 1 ? Int(r["hitPoints"]) : hp;
            }
            role["gem"] = Int(role["gem"]) - Int(row["price"]);
            JsonObject bought = new JsonObject { ["hero_id"] = (int)hero, ["level"] = 1, ["slot_index"] = 0, ["hp"] = hp, ["exp"] = 0, ["recover_start_time"] = 0, ["position"] = -1, ["extra_slot"] = 0 };
            heroes.Add(bought);
            role["hero_list"] = heroes;
            JsonObject ans = Ok();
            ans["res"] = Res(role);
            ans["hero"] = bought.DeepClone();
            return ans;
        }

        /// <summary>
        /// A hero whose exp reaches its level's upgradeExp (cnf_client_heros) rises a level while there is a row for the next,
        /// keeping the exp left over, with the next level's hit points.
        /// </summary>
        static void LevelUp(JsonObject hero)
        {
            JsonArray rows = JsonNode.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Config", "cnf_client_heros-cnf_client_hero_restriction.json")))["cnf_client_heros"] as JsonArray;
            string id = Enum.GetName(typeof(HeroID), Int(hero["hero_id"]));
            for (bool up = true; up; )
            {
                JsonNode now = null, next = null;
                foreach (JsonNode r in rows)
                {
                    now = Str(r["id"]) == id && Int(r["level"]) == Int(hero["level"]) ? r : now;
                    next = Str(r["id"]) == id && Int(r["level"]) == Int(hero["level"]) + 1 ? r : next;
                }
                up = now != null && next != null && Int(hero["exp"]) >= Int(now["upgradeExp"]);
                if (up)
                {
                    hero["exp"] = Int(hero["exp"]) - Int(now["upgradeExp"]);
                    hero["level"] = Int(next["level"]);
                    hero["hp"] = Int(next["hitPoints"]);
                }
            }
        }
    }
}
