// Stand-in for the game's servers, part of the HTTP API (Api): the smithy's daily VIP iron (vip.getIron), from the player's
// kept VIP (what was paid, which no payment here raises) and iron.
using System;
using System.IO;
using System.Text.Json.Nodes;

namespace Server
{
    public sealed partial class Api
    {
        /// <summary>
        /// vip.getIron: the VIP level that the kept vip's cost reaches (cnf_client_vips' Vip rows) gives the iron of its Iron
        /// row once a day (the day kept as iron_day): it goes into the role's iron. Answers the role's resources (res) and the
        /// GetIron privilege left (0, taken); code 1, with the same fields, for a level without iron or the day's iron taken.
        /// </summary>
        JsonObject DailyIron(JsonObject p)
        {
            JsonObject role = (JsonObject)p["role"];
            int cost = Int(Vip(p)["cost"]), level = 0, iron = 0, today = Now / 86400;
            JsonArray rows = (JsonArray)JsonNode.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Config", "cnf_client_vips.json")));
            foreach (JsonNode r in rows)
            {
                level = Str(r["category"]) == "Vip" && cost >= Int(r["cost"]) ? Math.Max(level, Int(r["level"])) : level;
            }
            foreach (JsonNode r in rows)
            {
                iron = Str(r["category"]) == "Iron" && Int(r["level"]) == level && level > 0 ? Int(r["number"]) : iron;
            }
            bool give = iron > 0 && Int(p["iron_day"]) != today;
            if (give)
            {
                role["iron"] = Int(role["iron"]) + iron;
                p["iron_day"] = today;
            }
            JsonObject ans = give ? Ok() : new JsonObject { ["code"] = 1 };
            ans["res"] = new JsonObject { ["gold"] = Int(role["gold"]), ["oil"] = Int(role["oil"]), ["iron"] = Int(role["iron"]), ["gem"] = Int(role["gem"]) };
            ans["privilege"] = new JsonObject { ["type"] = 5, ["number"] = 0 };
            return ans;
        }
    }
}
