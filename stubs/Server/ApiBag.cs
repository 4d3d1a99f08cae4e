// Stand-in for the game's servers, part of the HTTP API (Api): the bag (items used, moved, equipped, deleted; bag room
// bought with gems) and the lottery machine its coins spin.
using System;
using System.Linq;
using System.Text.Json.Nodes;

namespace Server
{
    public sealed partial class Api
    {
        /// <summary>The bag room of a new player (the --bag-capacity setting).</summary>
        public static int NewBagCapacity = 40;

        /// <summary>A new player's bag: three experience potions, an iron sword and a bronze coin (cnf_client_items).</summary>
        public static JsonArray StarterItems()
        {
            return new JsonArray(
                new JsonObject { ["item_guid"] = "potion-1", ["item_code"] = "exp_potion", ["stack"] = 3, ["place"] = 0, ["position"] = 0, ["level"] = 0 },
                new JsonObject { ["item_guid"] = "sword-1", ["item_code"] = "iron_sword", ["stack"] = 1, ["place"] = 0, ["position"] = 1, ["level"] = 0 },
                new JsonObject { ["item_guid"] = "coin-1", ["item_code"] = "2040001", ["stack"] = 1, ["place"] = 0, ["position"] = 2, ["level"] = 0 });
        }

        /// <summary>
        /// The bag's requests: item.useItem (a hero's potion: its exp to the hero, answers item and effect), item.moveItems
        /// and item.moveEquipItem (each item's place and position as sent, and the hero it goes to), item.deleteItem (by guid) and item.dropItems
        /// (num of a code), item.buyBag (5 cells more for gems as the client counts them: 10, or 10 a 5 cells above 40;
        /// answers gem and capacity). Code 1 for an item not in the bag or gems short.
        /// </summary>
        JsonObject Bag(JsonObject p, JsonObject req, string api)
        {
            JsonArray items = p["items"] as JsonArray ?? new JsonArray();
            p["items"] = items;
            JsonObject role = (JsonObject)p["role"];
            JsonObject ans = Ok();
            switch (api)
            {
                case "item.useItem":
                    if (Int(req["type"]) == 6)
                    {
                        return UseEnergy(p, req);
                    }
                    JsonObject kept = Find(items, req["item_guid"]);
                    JsonObject hero = FindHero(role["hero_list"] as JsonArray ?? new JsonArray(), req["target_id"]);
                    JsonObject row = (JsonObject)Row("cnf_client_items.json", "cnf_item_consumables", "item_code", kept?["item_code"]);
                    JsonNode cure = Row("cnf_client_items.json", "cnf_item_alchemies", "item_code", kept?["item_code"]);
                    if (row == null && cure == null || hero == null || Int(req["type"]) != 1)
                    {
                        return new JsonObject { ["code"] = 1 };
                    }
                    ans = UseItem(p, req);
                    if (cure != null)
                    {
                        // the hero recovery item: the wounded hero's recovery ends its recoverTime sooner
                        hero["recover_start_time"] = Int(hero["recover_start_time"]) - Int(cure["recoverTime"]);
                    }
                    else
                    {
                        hero["exp"] = Int(hero["exp"]) + Int(JsonNode.Parse(Str(row["effects"]))[0]["val"]);
                        LevelUp(hero);
                    }
                    ans["effect"] = new JsonObject { ["hero_id"] = Int(hero["hero_id"]), ["level"] = Int(hero["level"]), ["need_exp"] = 0, ["left_exp"] = Int(hero["exp"]) };
                    return ans;
                case "item.moveItems":
                case "item.moveEquipItem":
                    foreach (JsonNode sent in req["items"] as JsonArray ?? new JsonArray())
                    {
                        JsonObject item = Find(items, sent["item_guid"]);
                        if (item != null)
                        {
                            item["place"] = Int(sent["place"]);
                            item["position"] = Int(sent["position"]);
                            if (req["target_id"] != null)
                            {
                                item["target_id"] = Int(req["target_id"]); // the hero that wears it (place 1): its equipment_list in the role
                            }
                        }
                    }
                    return ans;
                case "item.deleteItem":
                    items.Remove(Find(items, req["item_guid"]));
                    return ans;
                case "item.dropItems":
                    for (int i = items.Count - 1, n = Int(req["num"]); i >= 0 && n > 0; i--)
                    {
                        if (Str(items[i]["item_code"]) == Str(req["item_code"]))
                        {
                            int take = Math.Min(n, Int(items[i]["stack"]));
                            n -= take;
                            items[i]["stack"] = Int(items[i]["stack"]) - take;
                            if (Int(items[i]["stack"]) <= 0)
                            {
                                items.RemoveAt(i);
                            }
                        }
                    }
                    ans["items"] = items.DeepClone();
                    return ans;
                default:
                    int capacity = BagCapacity(p);
                    int gem = (capacity - 40) / 5 > 0 ? (capacity - 40) / 5 * 10 : 10;
                    if (Int(role["gem"]) < gem)
                    {
                        return new JsonObject { ["code"] = 1 };
                    }
                    role["gem"] = Int(role["gem"]) - gem;
                    p["bag_capacity"] = capacity + 5;
                    ans["gem"] = Int(role["gem"]);
                    ans["capacity"] = capacity + 5;
                    return ans;
            }
        }

        /// <summary>
        /// vip.heroRecovery: the wounded hero (hero_id) recovered now (its recover_start_time), for one of the VIP's Alchemy
        /// privilege (3) left, which only a paid VIP level has, or else the hero recovery item (item_guid, the VIP shop's:
        /// taken as UseItem does, answered as item); answers hero_id and the privilege left. Code -7 with neither, or for a
        /// hero the player lacks.
        /// </summary>
        JsonObject HeroRecovery(JsonObject p, JsonObject req)
        {
            JsonObject hero = FindHero(p["role"]["hero_list"] as JsonArray ?? new JsonArray(), req["hero_id"]), alchemy = null;
            foreach (JsonNode n in (p["vip"] as JsonObject)?["privileges"] as JsonArray ?? new JsonArray())
            {
                alchemy = Int(n["type"]) == 3 ? (JsonObject)n : alchemy;
            }
            JsonObject item = Find(p["items"] as JsonArray ?? new JsonArray(), req["item_guid"]);
            bool free = alchemy != null && Int(alchemy["number"]) > 0;
            if (hero == null || !free && Str(item?["item_code"]) != GameplayData("hero_recovery_code"))
            {
                return new JsonObject { ["code"] = -7 };
            }
            JsonObject ans = free ? Ok() : UseItem(p, req);
            if (free)
            {
                alchemy["number"] = Int(alchemy["number"]) - 1;
            }
            hero["recover_start_time"] = Now;
            ans["hero_id"] = Int(hero["hero_id"]);
            ans["privilege"] = new JsonObject { ["type"] = 3, ["number"] = free ? Int(alchemy["number"]) : 0 };
            return ans;
        }

        /// <summary>The bronze coins' gifts (uid, res: 0 an item, 1 gold, 2 food, 4 gems; item_code, level, stack).</summary>
        static readonly JsonArray sBronzeGifts = new JsonArray(
            new JsonObject { ["uid"] = 1, ["res"] = 1, ["item_code"] = "", ["level"] = 0, ["stack"] = 500 },
            new JsonObject { ["uid"] = 2, ["res"] = 0, ["item_code"] = "exp_potion", ["level"] = 0, ["stack"] = 1 },
            new JsonObject { ["uid"] = 3, ["res"] = 2, ["item_code"] = "", ["level"] = 0, ["stack"] = 500 },
            new JsonObject { ["uid"] = 4, ["res"] = 4, ["item_code"] = "", ["level"] = 0, ["stack"] = 5 });

        /// <summary>
        /// The lottery machine: lottery.getLotteryItems answers its gifts (time, the gifts' version, and next_time, an hour on);
        /// lottery.useLotteryItem takes a coin (item_guid: bronze, silver or gold) and gives one of its gifts at random, into the bag or the stores
        /// (answers drop_item, its uid, use_item, the coin left, and next_time). Code 1 for a coin not in the bag.
        /// </summary>
        JsonObject Lottery(JsonObject p, JsonObject req, string api)
        {
            JsonObject ans = Ok();
            ans["next_time"] = Now + 3600;
            if (api == "lottery.getLotteryItems")
            {
                ans["time"] = 1;
                ans["bronze_gifts"] = sBronzeGifts.DeepClone();
                ans["sliver_gifts"] = sSilverGifts.DeepClone();
                ans["gold_gifts"] = sGoldGifts.DeepClone();
                return ans;
            }
            JsonArray items = p["items"] as JsonArray ?? new JsonArray();
            JsonObject coin = Find(items, req["item_guid"]);
            JsonArray gifts = Str(coin?["item_code"]) == "2040002" ? sSilverGifts : Str(coin?["item_code"]) == "2040003" ? sGoldGifts : sBronzeGifts;
            if (coin == null || gifts == sBronzeGifts && Str(coin["item_code"]) != "2040001" || Int(coin["stack"]) <= 0)
            {
                return new JsonObject { ["code"] = 1 };
            }
            coin["stack"] = Int(coin["stack"]) - 1;
            ans["use_item"] = coin.DeepClone();
            if (Int(coin["stack"]) <= 0)
            {
                items.Remove(coin);
            }
            JsonNode gift = gifts[Random.Shared.Next(gifts.Count)];
            JsonObject role = (JsonObject)p["role"];
            string[] res = { null, "gold", "oil", "iron", "gem" };
            if (Int(gift["res"]) == 0)
            {
                items.Add(new JsonObject { ["item_guid"] = Guid.NewGuid().ToString("N"), ["item_code"] = Str(gift["item_code"]), ["stack"] = Int(gift["stack"]), ["place"] = 0, ["position"] = FreeCell(items), ["level"] = 0 });
            }
            else
            {
                role[res[Int(gift["res"])]] = Int(role[res[Int(gift["res"])]]) + Int(gift["stack"]);
            }
            ans["drop_item"] = Int(gift["uid"]);
            return ans;
        }

        /// <summary>The first bag cell no stored item takes.</summary>
        static int FreeCell(JsonArray items)
        {
            int pos = 0;
            while (items.Any(n => Int(n["place"]) == 0 && Int(n["position"]) == pos))
            {
                pos++;
            }
            return pos;
        }

        /// <summary>The hero of that hero_id in a role's hero_list; null for none.</summary>
        static JsonObject FindHero(JsonArray heroes, JsonNode id)
        {
            return heroes.FirstOrDefault(h => Int(h["hero_id"]) == Int(id)) as JsonObject;
        }

        static JsonObject Find(JsonArray items, JsonNode guid)
        {
            foreach (JsonNode n in items)
            {
                if (Str(n["item_guid"]) == Str(guid))
                {
                    return (JsonObject)n;
                }
            }
            return null;
        }

        /// <summary>The data of cnf_gameplay's row of the key, or null.</summary>
        static string GameplayData(string key)
        {
            string data = null;
            foreach (JsonNode r in (JsonArray)JsonNode.Parse(System.IO.File.ReadAllText(System.IO.Path.Combine(AppContext.BaseDirectory, "Config", "cnf_gameplay.json"))))
            {
                data = Str(r["key"]) == key ? Str(r["data"]) : data;
            }
            return data;
        }

        /// <summary>The row of a table (list) in a config file of several tables whose key names the id, or null.</summary>
        static JsonNode Row(string file, string table, string key, JsonNode id)
        {
            foreach (JsonNode r in (JsonArray)JsonNode.Parse(System.IO.File.ReadAllText(System.IO.Path.Combine(AppContext.BaseDirectory, "Config", file)))[table])
            {
                if (Str(r[key]) == Str(id))
                {
                    return r;
                }
            }
            return null;
        }
    }
}
