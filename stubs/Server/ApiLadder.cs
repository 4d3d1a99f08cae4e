// Stand-in for the game's servers, part of the HTTP API (Api): the ladder (league) — its levels, the player's level by its
// trophies, the promotion the client shows once, and the level's board.
using System;
using System.Collections.Generic;
using System.Text.Json.Nodes;

namespace Server
{
    public sealed partial class Api
    {
        /// <summary>The trophies (achieve_point) that join the league (its level 1).</summary>
        const int LadderStart = 10;

        /// <summary>
        /// The ladder's levels (upward_configs): level 0 holds the players not in the league; each level from its h_entry
        /// trophies up to its h_max, with its bonus for a won attack; its icon a sprite of the ladder page's atlas.
        /// </summary>
        static JsonObject UpwardConfig()
        {
            JsonArray levels = new JsonArray();
            int[] entry = { 0, LadderStart, 100, 300 };
            for (int i = 0; i < entry.Length; i++)
            {
                levels.Add(new JsonObject
                {
                    ["level"] = i, ["ladder_level"] = i, ["h_entry"] = entry[i], ["h_min"] = entry[i], ["h_max"] = i + 1 < entry.Length ? entry[i + 1] - 1 : 0,
                    ["bouns_att_gold"] = 100 * i, ["bouns_att_food"] = 100 * i, ["promotion_bonus"] = 0, ["sub_level"] = 0,
                    ["icon_pic"] = "Ladder" + i, ["icon_bg"] = string.Empty, ["icon_lv"] = string.Empty,
                });
            }
            return new JsonObject { ["code"] = 0, ["upward_configs"] = levels };
        }

        /// <summary>The player's ladder level by its trophies (0: not in the league), kept as its ladder, and the best it reached.</summary>
        static int LadderLevel(JsonObject p)
        {
            int level = 0;
            foreach (JsonNode l in (JsonArray)UpwardConfig()["upward_configs"])
            {
                if (Int(l["level"]) > 0 && Int(p["role"]["achieve_point"]) >= Int(l["h_entry"]))
                {
                    level = Int(l["level"]);
                }
            }
            p["ladder"] = level;
            p["ladder_best"] = Math.Max(level, Int(p["ladder_best"]));
            return level;
        }

        /// <summary>
        /// upward.getUpwardConfig: the levels. upward.getUpwardState: the level and the one the player was last told of
        /// (a change is told once). upward.getUpwardData: the league's state (-2 not in it), the player's levels, the end of
        /// the league's week, the trophies that join it and the board of the player's level.
        /// </summary>
        JsonObject Ladder(JsonObject p, string api)
        {
            if (api == "upward.getUpwardConfig")
            {
                return UpwardConfig();
            }
            int level = LadderLevel(p);
            JsonObject ans = Ok();
            ans["upward_level"] = level;
            ans["last_upward_level"] = p["ladder_told"] == null ? level : Int(p["ladder_told"]);
            if (api == "upward.getUpwardState")
            {
                ans["is_reward"] = 0;
                p["ladder_told"] = level;
                return ans;
            }
            ans["state"] = level == 0 ? -2 : 0;
            ans["best_upward_level"] = Int(p["ladder_best"]);
            DateTimeOffset today = DateTimeOffset.UtcNow.Date;
            ans["next_time"] = (int)today.AddDays(7 - ((int)today.DayOfWeek + 6) % 7).ToUnixTimeSeconds();
            ans["start_h"] = LadderStart;
            List<JsonObject> all = mPlayers.All.FindAll(o => level > 0 && LadderLevel(o) == level);
            all.Sort((a, b) => Int(b["role"]["achieve_point"]).CompareTo(Int(a["role"]["achieve_point"])));
            JsonArray board = new JsonArray();
            for (int i = 0; i < all.Count; i++)
            {
                JsonObject o = all[i];
                JsonObject u = GuildOf(o);
                board.Add(new JsonObject
                {
                    ["rank"] = i + 1, ["s_rank"] = -1, ["achieve_point"] = Int(o["role"]["achieve_point"]), ["exp"] = Int(o["role"]["exp"]),
                    ["flag"] = u == null ? 0 : Int(u["flag"]), ["server_id"] = Int(o["server_id"]), ["atk_win"] = 0, ["def_win"] = 0,
                    ["avatar"] = Int(o["role"]["avatar"]), ["avatar_frame"] = Int(o["role"]["avatar_frame"]), ["uid"] = (string)o["uid"],
                    ["nickname"] = (string)o["nickname"], ["union_id"] = u == null ? string.Empty : Str(u["union_id"]), ["name"] = u == null ? string.Empty : Str(u["name"]),
                });
            }
            ans["leaderboard_players"] = board;
            return ans;
        }
    }
}
