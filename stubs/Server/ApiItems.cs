// Stand-in for the game's servers, part of the HTTP API (Api): the shop (resources for gems, shields), the player's bag,
// VIP and forge; and the pay platform's order URL with a billing stand-in, where no payment is ever made.
using System;
using System.Collections.Specialized;
using System.IO;
using System.Text.Json.Nodes;

namespace Server
{
    public sealed partial class Api
    {
        /// <summary>
        /// An order the client's pay platform makes at order_url (transaction_id, uid, package_id, amounts): kept in the
        /// player's orders as unpaid, as the billing stand-in takes no payment; answers the billing result, which the client
        /// shows. No gems are added.
        /// </summary>
        public string Order(NameValueCollection form)
        {
            lock (mPlayers.Lock)
            {
                JsonObject p = mPlayers.ByUid(form["uid"]);
                if (p == null)
                {
                    return "unknown player";
                }
                JsonArray orders = p["orders"] as JsonArray ?? new JsonArray();
                orders.Add(new JsonObject
                {
                    ["transaction_id"] = form["transaction_id"],
                    ["package_id"] = form["package_id"],
                    ["paid_amount"] = form["paid_amount"],
                    ["status"] = "unpaid",
                });
                p["orders"] = orders;
                mPlayers.Save(p);
                return "unpaid: no payment was made";
            }
        }

        /// <summary>
        /// Resources bought with gems (type gold, oil or iron; num): the gems of cnf_client_formulas' Res row (num / amount,
        /// rounded up, below its mass) taken, the resource added; answers res, the player's gems and resources. Code 1 when
        /// the gems are short.
        /// </summary>
        JsonObject ExchangeRes(JsonObject p, JsonObject req)
        {
            string type = Str(req["type"]);
            int num = Int(req["num"]);
            JsonObject row = null;
            string table = Path.Combine(AppContext.BaseDirectory, "Config", "cnf_client_formulas-cnf_towncenter_formulas.json");
            foreach (JsonNode r in (JsonArray)JsonNode.Parse(File.ReadAllText(table))["cnf_client_formulas"])
            {
                if (Str(r["category"]) == "Res")
                {
                    row = (JsonObject)r;
                }
            }
            JsonObject role = (JsonObject)p["role"];
            int gem = (int)Math.Ceiling(num / (double)Int(row["amount"]));
            if (num <= 0 || num >= Int(row["mass"]) || (type != "gold" && type != "oil" && type != "iron") || Int(role["gem"]) < gem)
            {
                return new JsonObject { ["code"] = 1 };
            }
            role["gem"] = Int(role["gem"]) - gem;
            role[type] = Int(role[type]) + num;
            JsonObject ans = Ok();
            ans["res"] = Res(role);
            return ans;
        }

        /// <summary>
        /// The shields the client bought (shop codes in a save's item_list): each one's gems (cnf_client_shopitems' sOut)
        /// taken and its buy time kept in the player's shops, as the login's getShops hands them back; one still cooling down
        /// (cnf_client_itemlimiteds' coolDownTime) or not paid for in full is not sold again.
        /// </summary>
        static void BuyShields(JsonObject p, JsonArray codes)
        {
            JsonObject role = (JsonObject)p["role"];
            JsonArray shops = p["shops"] as JsonArray ?? new JsonArray();
            foreach (JsonNode code in codes)
            {
                JsonObject row = Row("cnf_client_shopitems.json", "m_Id", code);
                JsonObject limit = Row("cnf_client_itemlimiteds.json", "objectID", code);
                JsonNode kept = null;
                foreach (JsonNode s in shops)
                {
                    kept = Int(s["shop_code"]) == Int(code) ? s : kept;
                }
                if (row == null || Int(role["gem"]) < Int(row["sOut"]) || kept != null && Now - Int(kept["last_buy_time"]) <= Int(limit?["coolDownTime"]))
                {
                    continue;
                }
                role["gem"] = Int(role["gem"]) - Int(row["sOut"]);
                shops.Remove(kept);
                shops.Add(new JsonObject { ["shop_code"] = Int(code), ["last_buy_time"] = Now });
            }
            p["shops"] = shops;
        }

        /// <summary>The row of a config table whose key names the id (a WOEObjectID by name or number), or null.</summary>
        static JsonObject Row(string file, string key, JsonNode id)
        {
            foreach (JsonNode r in (JsonArray)JsonNode.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Config", file))))
            {
                string v = Str(r[key]);
                if (v == Str(id) || Enum.TryParse(v, out WOEObjectID named) && (int)named == Int(id))
                {
                    return (JsonObject)r;
                }
            }
            return null;
        }

        /// <summary>The item ids the server's tables name (WOEObjectID's shield and shop items).</summary>
        enum WOEObjectID { IID_SHIELD_4Hours = 2000, IID_SHIELD_DAY = 2001, IID_SHIELD_2DAY = 2002, IID_SHIELD_WEEK = 2003, ITEM_HORN3 = 1403 }

        /// <summary>
        /// The player's VIP data as the client reads it (the role's vip and vip.getVip): cost (what was paid, which no
        /// payment here raises), privileges, extra and challenge_times.
        /// </summary>
        static JsonNode Vip(JsonObject p)
        {
            return p["vip"] is JsonObject vip ? vip.DeepClone() : new JsonObject { ["cost"] = 0, ["privileges"] = new JsonArray(), ["extra"] = new JsonObject { ["level"] = 0, ["expire_time"] = 0 }, ["challenge_times"] = 0 };
        }

        /// <summary>
        /// The VIP shop (newshop.getVipItem; newshop.refreshVipItem, paid in gems; Newshop.buyVipItem): the goods are
        /// cnf_client_shopitems' VipItem rows, one of each for sale until the shop refreshes (a day, or for 10 gems more a
        /// refresh); a bought one goes into the bag (items) and its gems are taken. Code 1 when the gems are short or it is
        /// sold out.
        /// </summary>
        JsonObject VipShop(JsonObject p, JsonObject req, string api)
        {
            JsonObject role = (JsonObject)p["role"];
            JsonObject shop = p["vip_shop"] as JsonObject;
            int price = 10 * (1 + Int(shop?["refresh_count"]));
            bool refresh = api == "newshop.refreshVipItem";
            if (refresh && Int(role["gem"]) < price)
            {
                return new JsonObject { ["code"] = 1 };
            }
            if (shop == null || refresh || Int(shop["next_refresh_time"]) <= Now)
            {
                JsonArray goods = new JsonArray();
                foreach (JsonNode r in (JsonArray)JsonNode.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Config", "cnf_client_shopitems.json"))))
                {
                    if (Str(r["category"]) == "VipItem")
                    {
                        goods.Add(new JsonObject { ["shop_code"] = Str(r["item_code"]), ["title"] = "IN_" + Str(r["m_Id"]), ["desc"] = "INTRO_" + Str(r["m_Id"]), ["price"] = Int(r["price"]), ["price_type"] = 2, ["category"] = "Consumer", ["available_stack"] = 1, ["icon"] = "" });
                    }
                }
                role["gem"] = Int(role["gem"]) - (refresh ? price : 0);
                shop = new JsonObject { ["items"] = goods, ["next_refresh_time"] = Now + 86400, ["refresh_count"] = refresh ? Int(shop?["refresh_count"]) + 1 : 0 };
                p["vip_shop"] = shop;
            }
            JsonObject ans = Ok();
            if (api == "Newshop.buyVipItem")
            {
                JsonObject good = null;
                foreach (JsonNode g in (JsonArray)shop["items"])
                {
                    good = Str(g["shop_code"]) == Str(req["shop_code"]) && Int(g["available_stack"]) > 0 ? (JsonObject)g : good;
                }
                if (good == null || Int(role["gem"]) < Int(good["price"]))
                {
                    return new JsonObject { ["code"] = 1 };
                }
                role["gem"] = Int(role["gem"]) - Int(good["price"]);
                good["available_stack"] = 0;
                JsonObject item = new JsonObject { ["item_guid"] = Guid.NewGuid().ToString("N"), ["item_code"] = Str(good["shop_code"]), ["stack"] = 1 };
                JsonArray bag = p["items"] as JsonArray ?? new JsonArray();
                bag.Add(item);
                p["items"] = bag;
                foreach (var kv in Res(role))
                {
                    ans[kv.Key] = kv.Value.DeepClone();
                }
                ans["items"] = new JsonArray(item.DeepClone());
                return ans;
            }
            ans["items"] = new JsonArray(new JsonObject { ["vip_shop_index"] = 1, ["next_refresh_time"] = Int(shop["next_refresh_time"]), ["item_list"] = shop["items"].DeepClone() });
            ans["refresh_status"] = new JsonObject { ["refresh_count"] = Int(shop["refresh_count"]), ["refresh_price"] = new JsonObject { ["gem"] = 10 * (1 + Int(shop["refresh_count"])) }, ["nextRefreshTime"] = Int(shop["next_refresh_time"]) };
            ans["res"] = Res(role);
            return ans;
        }

        static JsonObject Res(JsonObject role)
        {
            return new JsonObject { ["gem"] = Int(role["gem"]), ["gold"] = Int(role["gold"]), ["oil"] = Int(role["oil"]), ["iron"] = Int(role["iron"]) };
        }
    }
}
