// Stand-in for the game's servers, part of the HTTP API (Api): the shop's items bought with gems (shop.buyItem), such as
// the provoke horn, which chat.sendHorn (ApiSocial) then takes.
using System;
using System.Text.Json.Nodes;

namespace Server
{
    public sealed partial class Api
    {
        /// <summary>
        /// shop.buyItem: the Gift row of cnf_client_shopitems whose m_Id is shop_code, paid in gems; its item (item_code) goes
        /// into the bag, onto a stack of that item where there is one; answers the item as it is now and the gems left. Code 1
        /// when the gems are short or there is no such row.
        /// </summary>
        JsonObject BuyItem(JsonObject p, JsonObject req)
        {
            JsonObject role = (JsonObject)p["role"];
            JsonObject row = Row("cnf_client_shopitems.json", "m_Id", req["shop_code"]);
            if (row == null || Str(row["category"]) != "Gift" || Int(role["gem"]) < Int(row["price"]))
            {
                return new JsonObject { ["code"] = 1 };
            }
            role["gem"] = Int(role["gem"]) - Int(row["price"]);
            JsonArray bag = p["items"] as JsonArray ?? new JsonArray();
            JsonObject item = null;
            foreach (JsonNode i in bag)
            {
                item = Str(i["item_code"]) == Str(row["item_code"]) ? (JsonObject)i : item;
            }
            if (item == null)
            {
                item = new JsonObject { ["item_guid"] = Guid.NewGuid().ToString("N"), ["item_code"] = Str(row["item_code"]), ["stack"] = 0 };
                bag.Add(item);
            }
            item["stack"] = Int(item["stack"]) + 1;
            p["items"] = bag;
            JsonObject ans = Ok();
            ans["items"] = new JsonArray(item.DeepClone());
            ans["gem"] = Int(role["gem"]);
            return ans;
        }
    }
}
