// Stand-in for the game's servers, part of the HTTP API (Api): rewards: the achievements and guide missions (kept as the
// login's getAchievements and getMissions give them back, a claimed step's gems added).
using System;
using System.IO;
using System.Text.Json.Nodes;

namespace Server
{
    public sealed partial class Api
    {
        /// <summary>
        /// api.updateMission: each achievement of mission_list and guide mission of newer_mission_list kept with its value and
        /// steps done (compelete_lv); a step done since the last save gives its gems (the row's rewardGem for an achievement, the
        /// guide row's rewardGem for a guide mission); answers the player's resources (res).
        /// </summary>
        JsonObject UpdateMission(JsonObject p, JsonObject req)
        {
            JsonObject role = (JsonObject)p["role"];
            JsonArray rows = JsonNode.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Config", "cnf_client_achievements-cnf_client_tutorial_templates.json")))["cnf_client_achievements"] as JsonArray;
            JsonObject kept = p["achievements"] as JsonObject ?? new JsonObject { ["code"] = 0, ["ret"] = true, ["data"] = new JsonArray() };
            JsonObject newer = p["missions"] as JsonObject ?? new JsonObject { ["code"] = 0, ["ret"] = true, ["data"] = new JsonObject { ["mission"] = new JsonArray(), ["cur_index"] = 0 } };
            Keep(role, rows, (JsonArray)kept["data"], req["mission_list"]);
            Keep(role, rows, (JsonArray)newer["data"]["mission"], req["newer_mission_list"]);
            if (req["cur_index"] != null)
            {
                newer["data"]["cur_index"] = Int(req["cur_index"]);
            }
            p["achievements"] = kept;
            p["missions"] = newer;
            JsonObject ans = Ok();
            ans["res"] = new JsonObject { ["gem"] = Int(role["gem"]), ["gold"] = Int(role["gold"]), ["oil"] = Int(role["oil"]), ["iron"] = Int(role["iron"]) };
            return ans;
        }

        /// <summary>Keeps each sent mission in list (id, value, compelete_lv); the gems of the steps it has done since are added to the role.</summary>
        static void Keep(JsonObject role, JsonArray rows, JsonArray list, JsonNode sent)
        {
            if (!(sent is JsonArray missions))
            {
                return;
            }
            foreach (JsonNode m in missions)
            {
                JsonObject old = null;
                foreach (JsonNode k in list)
                {
                    if (Int(k["id"]) == Int(m["id"]))
                    {
                        old = (JsonObject)k;
                    }
                }
                int from = old == null ? 0 : Int(old["compelete_lv"]);
                JsonNode row = null;
                foreach (JsonNode r in rows)
                {
                    if (Int(r["id"]) == Int(m["id"]))
                    {
                        row = r;
                    }
                }
                for (int step = from; row != null && step < Int(m["compelete_lv"]); step++)
                {
                    JsonNode gems = row["rewardGem"] is JsonValue v && v.TryGetValue(out string s) ? JsonNode.Parse(s) : row["rewardGem"];
                    role["gem"] = Int(role["gem"]) + (gems is JsonArray a ? (step < a.Count ? Int(a[step]) : 0) : Int(gems));
                }
                list.Remove(old);
                list.Add(new JsonObject { ["id"] = Int(m["id"]), ["value"] = Int(m["value"]), ["compelete_lv"] = Int(m["compelete_lv"]) });
            }
        }

        /// <summary>
        /// invite.getInviteInfo: the player's own invitation code (I and its uid), the code it was invited with, and the players
        /// it invited. invite.inputInviteCode: another player's code is kept as the one it was invited with (the inviter's
        /// invite_list gains it); code 1 for an unknown code, its own, or a second code.
        /// </summary>
        JsonObject InvitationCode(JsonObject p, JsonObject req, string api)
        {
            if (api == "invite.inputInviteCode")
            {
                string code = Str(req["invite_code"]) ?? string.Empty;
                JsonObject inviter = code.StartsWith("I") ? mPlayers.ByUid(code.Substring(1)) : null;
                if (inviter == null || inviter == p || p["beinvited_code"] != null)
                {
                    return new JsonObject { ["code"] = 1 };
                }
                p["beinvited_code"] = code;
                JsonArray invited = inviter["invite_list"] as JsonArray ?? new JsonArray();
                invited.Add(new JsonObject { ["uid"] = (string)p["uid"], ["nickname"] = Str(p["nickname"]), ["exp"] = Int(p["role"]["exp"]), ["stage"] = 0, ["award_exp"] = 0 });
                inviter["invite_list"] = invited;
                mPlayers.Save(inviter);
                return Ok();
            }
            JsonObject ans = Ok();
            ans["invite_code"] = "I" + (string)p["uid"];
            ans["beinvited_code"] = Str(p["beinvited_code"]) ?? string.Empty;
            ans["invite_list"] = p["invite_list"] is JsonArray list ? list.DeepClone() : new JsonArray();
            return ans;
        }

        /// <summary>
        /// The daily login gift: event.getLoginReward answers the days taken (day) and whether today's is still there (interval
        /// 1, else -1: taken today, UTC); event.receiveLoginRewardV2 takes it: the next day's row of DailyAssets (the client's
        /// gift table; after the last day, day 1 again) into the role's gold, oil and gems, kept with the day it was taken.
        /// Code 1 for a gift already taken today.
        /// </summary>
        JsonObject LoginReward(JsonObject p, string api)
        {
            JsonObject kept = p["login_reward"] as JsonObject ?? new JsonObject { ["day"] = 0, ["taken"] = -1 };
            bool open = Int(kept["taken"]) != Now / 86400;
            if (api == "event.getLoginReward")
            {
                return new JsonObject { ["code"] = 0, ["day"] = Int(kept["day"]), ["time"] = Now, ["interval"] = open ? 1 : -1, ["achieve"] = -1 };
            }
            if (!open)
            {
                return new JsonObject { ["code"] = 1 };
            }
            JsonArray days = (JsonArray)JsonNode.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Config", "DailyAssets.asset")))["dailyCfgs"];
            JsonNode gift = days[Int(kept["day"]) % days.Count];
            JsonObject role = (JsonObject)p["role"];
            foreach (string res in new[] { "gold", "oil", "gem" })
            {
                role[res] = Int(role[res]) + Int(gift[res]);
            }
            kept["day"] = Int(gift["day"]);
            kept["taken"] = Now / 86400;
            p["login_reward"] = kept;
            return new JsonObject { ["code"] = 0, ["gold"] = Int(role["gold"]), ["oil"] = Int(role["oil"]), ["gem"] = Int(role["gem"]), ["items"] = new JsonArray() };
        }
    }
}
