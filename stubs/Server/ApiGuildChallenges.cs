// Stand-in for the game's servers, part of the HTTP API (Api): the guild's challenges (each member's challenges a day, the
// guild's gem donations that add one each, the stars won), kept with the player's "union" and the kept guild; the players
// a guild may invite; the founder's edit; the guild's level, each level up paid in stars that gems buy.
using System;
using System.Text.Json.Nodes;

namespace Server
{
    public sealed partial class Api
    {
        const int ChallengesADay = 0;
        static readonly int[] ChallengeDonatePrices = { 20, 40, 60 };

        /// <summary>The answer to the guild's challenges (union.getUserChallenge, union.updateEmpireChallenge, union.buyChallenge,
        /// vip.raidUnion), union.getRandomPlayers, union.updateUnionData and the guild's level (its stars bought, its level up); null for another api.</summary>
        JsonObject GuildChallenges(JsonObject p, JsonObject req, string api)
        {
            if (api == "union.getRandomPlayers")
            {
                return Invitable(p, Int(req["number"]));
            }
            if (api == "union.getStarPrice" || api == "union.buyStar" || api == "union.levelupV2")
            {
                return GuildLevel(p, req, api);
            }
            if (api == "union.updateUnionData")
            {
                // a patriarch's or praetor's edit: the guild's slogan, join restriction and flag
                JsonObject edited = KeptUnion(p);
                if (edited == null || Int(p["union"]["role_grade"]) < 3)
                {
                    return Ret(false);
                }
                edited["slogan"] = Str(req["slogan"]) ?? string.Empty;
                edited["restriction"] = Int(req["restriction"]);
                edited["flag"] = Int(req["flag"]);
                SaveUnions();
                return Ret(true);
            }
            if (api != "union.getUserChallenge" && api != "union.updateEmpireChallenge" && api != "union.buyChallenge" && api != "vip.raidUnion")
            {
                return null;
            }
            JsonObject u = KeptUnion(p);
            if (u == null)
            {
                return new JsonObject { ["code"] = -1, ["usr_cnt"] = 0, ["donate_cnt"] = 0 };
            }
            JsonObject mine = (JsonObject)p["union"];
            int today = Now / 86400;
            if (Int(mine["challenge_day"]) != today)
            {
                mine["challenge_day"] = today;
                mine["challenge_count"] = 0;
            }
            if (Int(u["challenge_day"]) != today)
            {
                u["challenge_day"] = today;
                u["challenge_donations"] = 0;
            }
            JsonObject role = (JsonObject)p["role"];
            int donations = Int(u["challenge_donations"]);
            bool left = Int(mine["challenge_count"]) < ChallengesADay + donations;
            int code = 0;
            switch (api)
            {
                case "union.getUserChallenge":
                    code = left ? 0 : -2;
                    break;
                case "union.updateEmpireChallenge":
                    // a challenge fought: one of the day's used, its stars and loot kept
                    if (!left)
                    {
                        code = -2;
                        break;
                    }
                    mine["challenge_count"] = Int(mine["challenge_count"]) + 1;
                    mine["challenge_stars"] = Int(mine["challenge_stars"]) + Math.Clamp(Int(req["star"]), 0, 3);
                    role["gold"] = Int(role["gold"]) + Math.Max(0, Int(req["gold"]));
                    role["oil"] = Int(role["oil"]) + Math.Max(0, Int(req["oil"]));
                    role["gem"] = Int(role["gem"]) + Math.Clamp(Int(req["gem"]), 0, 10);
                    break;
                case "union.buyChallenge":
                    // a member's gems buy one more challenge a day for every member, three donations a day
                    if (donations >= ChallengeDonatePrices.Length)
                    {
                        code = -6;
                    }
                    else if (Int(role["gem"]) < ChallengeDonatePrices[donations])
                    {
                        code = -2;
                    }
                    else
                    {
                        role["gem"] = Int(role["gem"]) - ChallengeDonatePrices[donations];
                        u["challenge_donations"] = donations + 1;
                        // the guild's chats are told of the donation (op 20), which the members online count
                        GuildNotify?.Invoke(Str(u["union_id"]), 20, (string)p["uid"], (string)p["nickname"], (string)p["uid"], (string)p["nickname"]);
                    }
                    break;
                case "vip.raidUnion":
                    // a sweep wins the challenge's three stars at once, one of the VIP's sweeps used
                    JsonObject sweeps = null;
                    foreach (JsonNode n in (p["vip"]?["privileges"] as JsonArray) ?? new JsonArray())
                    {
                        sweeps = Int(n["type"]) == 2 && Int(n["number"]) > 0 ? (JsonObject)n : sweeps;
                    }
                    if (sweeps == null)
                    {
                        return new JsonObject { ["code"] = -7 };
                    }
                    if (!left)
                    {
                        return new JsonObject { ["code"] = -2 };
                    }
                    sweeps["number"] = Int(sweeps["number"]) - 1;
                    mine["challenge_count"] = Int(mine["challenge_count"]) + 1;
                    mine["challenge_stars"] = Int(mine["challenge_stars"]) + 3;
                    JsonObject raid = Ok();
                    raid["items"] = new JsonArray();
                    raid["privilege"] = sweeps.DeepClone();
                    raid["usr_cnt"] = Int(mine["challenge_count"]);
                    raid["donate_cnt"] = Int(u["challenge_donations"]);
                    raid["star"] = Int(mine["challenge_stars"]);
                    raid["raid_star"] = 3;
                    SaveUnions();
                    return raid;
            }
            SaveUnions();
            JsonObject ans = new JsonObject { ["code"] = code };
            ans["usr_cnt"] = Int(mine["challenge_count"]);
            ans["donate_cnt"] = Int(u["challenge_donations"]);
            ans["star"] = Int(mine["challenge_stars"]);
            ans["gold"] = Int(role["gold"]);
            ans["oil"] = Int(role["oil"]);
            ans["gem"] = Int(role["gem"]);
            ans["items"] = new JsonArray();
            return ans;
        }

        /// <summary>Up to number players in no guild but the asking one, whom a guild may invite.</summary>
        JsonObject Invitable(JsonObject p, int number)
        {
            JsonArray players = new JsonArray();
            foreach (JsonObject o in mPlayers.All)
            {
                if (o["union"] == null && (string)o["uid"] != (string)p["uid"] && (number <= 0 || players.Count < number))
                {
                    players.Add(new JsonObject { ["uid"] = (string)o["uid"], ["nickname"] = (string)o["nickname"], ["exp"] = Int(o["role"]["exp"]), ["achieve_point"] = Int(o["role"]["achieve_point"]) });
                }
            }
            JsonObject ans = Ret(true);
            ans["user_infos"] = players;
            return ans;
        }

        const int GemsAStar = 2;

        /// <summary>The stars the guild's next level up takes: ten a level.</summary>
        static int LevelUpStars(int level)
        {
            return 10 * level;
        }

        /// <summary>union.getStarPrice (gems for number stars), union.buyStar (number stars into the guild for the player's gems) and
        /// union.levelupV2 (a patriarch's or praetor's: the guild's stars pay its next level); code 1 when gems or stars are short.</summary>
        JsonObject GuildLevel(JsonObject p, JsonObject req, string api)
        {
            JsonObject u = KeptUnion(p);
            JsonObject role = (JsonObject)p["role"];
            if (u == null)
            {
                return new JsonObject { ["code"] = -1 };
            }
            int number = Math.Max(0, Int(req["number"]));
            JsonObject ans = Ok();
            if (api == "union.getStarPrice")
            {
                ans["number"] = number * GemsAStar;
                ans["res_type"] = 2;
                return ans;
            }
            if (api == "union.buyStar")
            {
                if (Int(role["gem"]) < number * GemsAStar)
                {
                    return new JsonObject { ["code"] = 1 };
                }
                role["gem"] = Int(role["gem"]) - number * GemsAStar;
                u["star"] = Int(u["star"]) + number;
            }
            else
            {
                int need = LevelUpStars(Int(u["level"]));
                if (Int(p["union"]["role_grade"]) < 3 || Int(u["star"]) < need)
                {
                    return new JsonObject { ["code"] = 1 };
                }
                u["star"] = Int(u["star"]) - need;
                u["level"] = Int(u["level"]) + 1;
            }
            SaveUnions();
            ans["star"] = Int(u["star"]);
            ans["res"] = Res(role);
            return ans;
        }
    }
}
