// Stand-in for the game's servers, part of the HTTP API (Api): the hero dungeon's challenges (single.getSingleMapData, the
// challenge's map; single.setChallengeLevelData, its stars kept in the player's challenge_data, its loot, one energy used)
// and a world battle's world points; energy bought for gems (api.buyEnergy); the VIP's sweeps of a won challenge
// (vip.raidSingle, vip.raidSingleChallenge) and the PvP challenge (challenge.*), from the VIP privileges and level the player
// holds (none here unpaid).
using System;
using System.IO;
using System.Text.Json.Nodes;

namespace Server
{
    public sealed partial class Api
    {
        const int MapSide = 44;
        const int EnergyPrice = 10;
        const int SweepPrivilege = 1; // VipAssets.PrivilegeType.Dungeons
        const int ChallengePrivilege = 4; // VipAssets.PrivilegeType.ChallengeCount

        /// <summary>A new player's single-player energy (--energy; MaxEnergy by default).</summary>
        public static int NewEnergy = MaxEnergy;

        /// <summary>A world battle's end (is_world_battle): the world points its stars win (the search's attack_honor, 0 to 3) kept as the attacker's w_achieve_point.</summary>
        static void WorldPoints(JsonObject p, JsonObject battle)
        {
            if (battle != null && Int(battle["is_world_battle"]) == 1)
            {
                p["role"]["w_achieve_point"] = Int(p["role"]["w_achieve_point"]) + Math.Clamp(Int(battle["star"]), 0, 3);
            }
        }

        /// <summary>
        /// The PvP challenge of a ranked player (challenge.challenge): the challenges the paid VIP level allows a day
        /// (cnf_client_vips' ChallengeCount by the VIP's cost; -7 when they are used or none: unpaid), each for its gems
        /// (cnf_challenge_gems by the challenges taken; -4 when too few), against a player found and unshielded (-3 else):
        /// the battle's points, the gems and the challenges taken kept. Its battle's result (challenge.cmdCalls), village
        /// (challenge.saveBattleMap) and end (challenge.endBattle) are kept as the player's challenge_logs.
        /// </summary>
        JsonObject Challenge(JsonObject p, JsonObject req, string api)
        {
            JsonObject vip = Vip(p) as JsonObject;
            JsonObject ans = Ok();
            switch (api)
            {
                case "challenge.challenge":
                    int allowed = 0;
                    foreach (JsonNode r in (JsonArray)JsonNode.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Config", "cnf_client_vips.json"))))
                    {
                        allowed = Str(r["type"]) == "ChallengeCount" && Int(vip["cost"]) > 0 && Int(r["cost"]) <= Int(vip["cost"]) ? Math.Max(allowed, Int(r["number"])) : allowed;
                    }
                    int taken = Int(vip["challenge_times"]);
                    if (taken >= allowed)
                    {
                        return new JsonObject { ["code"] = -7 };
                    }
                    int gem = 0;
                    foreach (JsonNode r in (JsonArray)JsonNode.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Config", "cnf_challenge_tax-cnf_challenge_gems.json")))["cnf_challenge_gems"])
                    {
                        gem = Int(r["times"]) == taken + 1 ? Int(r["gem"]) : gem;
                    }
                    JsonObject role = (JsonObject)p["role"];
                    if (Int(role["gem"]) < gem)
                    {
                        return new JsonObject { ["code"] = -4 };
                    }
                    JsonObject opponent = mPlayers.ByUid(Str(req["challenge_uid"]));
                    if (opponent == null || opponent == p || Int(opponent["role"]["shield_end_time"]) > Now)
                    {
                        return new JsonObject { ["code"] = -3 };
                    }
                    role["gem"] = Int(role["gem"]) - gem;
                    vip["challenge_times"] = taken + 1;
                    p["vip"] = vip;
                    p["battle_opponent"] = (string)opponent["uid"];
                    JsonObject data = new JsonObject
                    {
                        ["opponent_id"] = (string)opponent["uid"], ["battle_id"] = (string)p["uid"] + "-" + (string)opponent["uid"] + "-" + Now,
                        ["attack"] = new JsonArray(0, 10, 20, 30), ["beattack"] = new JsonArray(-30, -20, -10, 0), ["attack_honor"] = new JsonArray(0, 1, 2, 3),
                        ["extra_awards"] = new JsonObject(),
                    };
                    MedalAward(p, (JsonObject)data["extra_awards"]);
                    ans["data"] = data;
                    ans["res"] = Res(role);
                    ans["privilege"] = new JsonObject { ["type"] = ChallengePrivilege, ["number"] = allowed - taken - 1 };
                    ans["challenge_times"] = taken + 1;
                    break;
                case "challenge.cmdCalls":
                case "challenge.saveBattleMap":
                    JsonObject battle = p["challenge_battle"] as JsonObject ?? new JsonObject { ["uid"] = Str(p["battle_opponent"]) };
                    foreach (string key in new[] { "star", "score", "result", "replay", "map" })
                    {
                        if (req[key] != null)
                        {
                            battle[key] = req[key].DeepClone();
                        }
                    }
                    p["challenge_battle"] = battle;
                    break;
                case "challenge.endBattle":
                    if (p["challenge_battle"] is JsonObject ended)
                    {
                        JsonArray logs = p["challenge_logs"] as JsonArray ?? new JsonArray();
                        p.Remove("challenge_battle");
                        ended["battle_time"] = Now;
                        logs.Add(ended);
                        p["challenge_logs"] = logs;
                    }
                    break;
            }
            return ans;
        }

        JsonObject DungeonEnergyAndSweeps(JsonObject p, JsonObject req, string api)
        {
            JsonObject s = SinglePlay(p);
            JsonObject ans = Ok();
            switch (api)
            {
                case "vip.raidSingle":
                case "vip.raidSingleChallenge":
                    // a sweep: one of the VIP's dungeon sweeps left (-7 with none: only a paid VIP level has them), one energy
                    // (-1 with none, or for a challenge not won: no star kept) for the challenge's loot (no items here)
                    JsonObject dungeons = null;
                    foreach (JsonNode n in (p["vip"] as JsonObject)?["privileges"] as JsonArray ?? new JsonArray())
                    {
                        dungeons = Int(n["type"]) == SweepPrivilege ? (JsonObject)n : dungeons;
                    }
                    if (dungeons == null || Int(dungeons["number"]) <= 0)
                    {
                        return new JsonObject { ["code"] = -7 };
                    }
                    string won = api == "vip.raidSingle" ? Str(req["id"]) : Str(req["challenge_id"]);
                    int star = 0;
                    foreach (JsonNode n in (JsonArray)s[api == "vip.raidSingle" ? "level_data" : "challenge_data"] ?? new JsonArray())
                    {
                        star = Str(n["id"]) == won ? Int(n["star"]) : star;
                    }
                    if (Int(s["energy_num"]) <= 0 || star <= 0)
                    {
                        return new JsonObject { ["code"] = -1 };
                    }
                    dungeons["number"] = Int(dungeons["number"]) - 1;
                    s["energy_num"] = Int(s["energy_num"]) - 1;
                    ans["items"] = new JsonArray();
                    ans["energy"] = Int(s["energy_num"]);
                    ans["privilege"] = dungeons.DeepClone();
                    break;
                case "api.buyEnergy":
                    // the energy filled up for EnergyPrice gems (-2 and the gems the player has, when they are too few)
                    JsonObject buyer = (JsonObject)p["role"];
                    if (Int(buyer["gem"]) < EnergyPrice)
                    {
                        return new JsonObject { ["code"] = -2, ["gem"] = Int(buyer["gem"]) };
                    }
                    buyer["gem"] = Int(buyer["gem"]) - EnergyPrice;
                    s["energy_num"] = MaxEnergy;
                    s["last_recover_time"] = Now;
                    ans["energy_num"] = MaxEnergy;
                    ans["gem"] = Int(buyer["gem"]);
                    break;
                case "single.getSingleMapData":
                    // every hero challenge's map: the hero's rally point and, ten cells east, the castle that sends the waves
                    ans["challenge_name"] = Str(req["challenge_id"]);
                    ans["gold"] = 100;
                    ans["oil"] = 0;
                    ans["iron"] = 0;
                    ans["gem"] = 0;
                    ans["hero_list"] = new JsonArray();
                    ans["map"] = new JsonObject
                    {
                        ["1"] = new JsonObject { ["build_id"] = 1, ["build_type"] = 53, ["position"] = 20 * MapSide + 12, ["level"] = 1, ["status"] = 0, ["update_end_time"] = 0 },
                        ["2"] = new JsonObject { ["build_id"] = 2, ["build_type"] = 51, ["position"] = 20 * MapSide + 20, ["level"] = 1, ["status"] = 1, ["update_end_time"] = 0, ["order"] = 0 },
                    };
                    break;
                case "single.setChallengeLevelData":
                    if (Int(s["energy_num"]) <= 0)
                    {
                        return new JsonObject { ["code"] = 1 };
                    }
                    s["energy_num"] = Int(s["energy_num"]) - 1;
                    if (s["challenge_data"] == null)
                    {
                        s["challenge_data"] = new JsonArray();
                    }
                    JsonObject kept = null;
                    foreach (JsonNode n in (JsonArray)s["challenge_data"])
                    {
                        if (Str(n["id"]) == Str(req["challenge_id"]))
                        {
                            kept = (JsonObject)n;
                        }
                    }
                    if (kept == null)
                    {
                        ((JsonArray)s["challenge_data"]).Add(kept = new JsonObject { ["id"] = Str(req["challenge_id"]), ["star"] = 0 });
                    }
                    kept["star"] = Math.Max(Int(kept["star"]), Math.Min(3, Int(req["star"])));
                    JsonObject role = (JsonObject)p["role"];
                    role["gold"] = Int(role["gold"]) + Math.Max(0, Int(req["gold"]));
                    role["oil"] = Int(role["oil"]) + Math.Max(0, Int(req["oil"]));
                    ans["gold"] = Int(role["gold"]);
                    ans["oil"] = Int(role["oil"]);
                    ans["gem"] = Int(role["gem"]);
                    ans["items"] = new JsonArray();
                    break;
            }
            return ans;
        }
    }
}
