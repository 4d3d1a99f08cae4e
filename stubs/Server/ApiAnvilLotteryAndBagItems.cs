// Stand-in for the game's servers, part of the HTTP API (Api): the smithy's anvil cooldown ended for gems; the lottery
// machine's silver and gold coins and their gifts; the bag's energy drink and gift box.
using System;
using System.Text.Json.Nodes;

namespace Server
{
    public sealed partial class Api
    {
        /// <summary>The energy drinks and the gift boxes a new player's bag holds (the --energy-drinks and --gift-boxes settings).</summary>
        public static int EnergyDrinks, GiftBoxes;

        /// <summary>The silver and the gold coins a new player's bag holds (the --lottery-coins setting).</summary>
        public static int LotteryCoins;

        /// <summary>The silver coins' gifts and the gold coins' (as the bronze coins': uid, res, item_code, level, stack).</summary>
        static readonly JsonArray sSilverGifts = new JsonArray(
            new JsonObject { ["uid"] = 11, ["res"] = 1, ["item_code"] = "", ["level"] = 0, ["stack"] = 2000 },
            new JsonObject { ["uid"] = 12, ["res"] = 4, ["item_code"] = "", ["level"] = 0, ["stack"] = 20 });
        static readonly JsonArray sGoldGifts = new JsonArray(
            new JsonObject { ["uid"] = 21, ["res"] = 0, ["item_code"] = "iron_sword", ["level"] = 0, ["stack"] = 1 },
            new JsonObject { ["uid"] = 22, ["res"] = 4, ["item_code"] = "", ["level"] = 0, ["stack"] = 100 });

        /// <summary>A new player's silver and gold coins, in the bag's first free cells (after the starter items and the forge kit).</summary>
        static void AddLotteryCoins(JsonArray items)
        {
            if (LotteryCoins > 0)
            {
                items.Add(new JsonObject { ["item_guid"] = "coin-2", ["item_code"] = "2040002", ["stack"] = LotteryCoins, ["place"] = 0, ["position"] = FreeCell(items), ["level"] = 0 });
                items.Add(new JsonObject { ["item_guid"] = "coin-3", ["item_code"] = "2040003", ["stack"] = LotteryCoins, ["place"] = 0, ["position"] = FreeCell(items), ["level"] = 0 });
            }
        }

        /// <summary>A new player's energy drinks and gift boxes, in the bag's first free cells.</summary>
        static void AddEnergyDrinks(JsonArray items)
        {
            if (EnergyDrinks > 0)
            {
                items.Add(new JsonObject { ["item_guid"] = "drink-1", ["item_code"] = "energy_drink", ["stack"] = EnergyDrinks, ["place"] = 0, ["position"] = FreeCell(items), ["level"] = 0 });
            }
            if (GiftBoxes > 0)
            {
                items.Add(new JsonObject { ["item_guid"] = "gift-1", ["item_code"] = "gift_box", ["stack"] = GiftBoxes, ["place"] = 0, ["position"] = FreeCell(items), ["level"] = 0 });
            }
        }

        /// <summary>
        /// item.useGift: one of the gift box item_guid (a cnf_item_gifts row) opened: one of its target_items at random into the
        /// bag (its first free cell); answers the box as left (item) and the item given (items). Code 1 for a box not in the bag.
        /// </summary>
        JsonObject UseGift(JsonObject p, JsonObject req)
        {
            JsonArray items = p["items"] as JsonArray ?? new JsonArray();
            JsonObject box = Find(items, req["item_guid"]);
            JsonNode row = Row("cnf_client_items.json", "cnf_item_gifts", "item_code", box?["item_code"]);
            if (row == null || Int(box["stack"]) <= 0)
            {
                return new JsonObject { ["code"] = 1 };
            }
            box["stack"] = Int(box["stack"]) - 1;
            JsonObject ans = Ok();
            ans["item"] = box.DeepClone();
            if (Int(box["stack"]) <= 0)
            {
                items.Remove(box);
            }
            JsonArray targets = (JsonArray)JsonNode.Parse(Str(row["target_items"]));
            JsonObject gift = new JsonObject { ["item_guid"] = Guid.NewGuid().ToString("N"), ["item_code"] = Str(targets[Random.Shared.Next(targets.Count)]["item_code"]), ["stack"] = 1, ["place"] = 0, ["position"] = FreeCell(items), ["level"] = 0 };
            items.Add(gift);
            ans["items"] = new JsonArray(gift.DeepClone());
            return ans;
        }

        /// <summary>
        /// item.useItem of type 6 (energy): the energy item (item_guid, a cnf_item_energies row) taken as UseItem does, its
        /// energy added to the kept single-player energy; answers the item and effect's energy_num (the energy now). Code 1 for
        /// an item not in the bag or not an energy item.
        /// </summary>
        JsonObject UseEnergy(JsonObject p, JsonObject req)
        {
            JsonObject kept = Find(p["items"] as JsonArray ?? new JsonArray(), req["item_guid"]);
            JsonNode row = Row("cnf_client_items.json", "cnf_item_energies", "item_code", kept?["item_code"]);
            if (row == null)
            {
                return new JsonObject { ["code"] = 1 };
            }
            JsonObject ans = UseItem(p, req);
            JsonObject single = SinglePlay(p);
            single["energy_num"] = Int(single["energy_num"]) + Int(JsonNode.Parse(Str(row["effects"]))[0]["val"]);
            ans["effect"] = new JsonObject { ["energy_num"] = Int(single["energy_num"]) };
            return ans;
        }

        /// <summary>
        /// item.clearDecomposeCD: the anvil's countdown (the kept next_decompose_ts) ends now for the use_gem the client counts
        /// from what is left of it; answers the gems left. Code 1 where the countdown is over or the gems don't reach.
        /// </summary>
        JsonObject ClearDecomposeCD(JsonObject p, JsonObject req)
        {
            JsonObject role = (JsonObject)p["role"];
            long now = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
            int gem = Int(req["use_gem"]);
            if (Int(p["next_decompose_ts"]) <= now || gem > Int(role["gem"]))
            {
                return new JsonObject { ["code"] = 1 };
            }
            role["gem"] = Int(role["gem"]) - gem;
            p["next_decompose_ts"] = now;
            JsonObject ans = Ok();
            ans["gem"] = Int(role["gem"]);
            return ans;
        }
    }
}
