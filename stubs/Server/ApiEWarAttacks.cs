// Stand-in for the game's servers, part of the HTTP API (Api): the empire war's attacks (unionbattle.*) on the opponent guild's
// block houses, each fought on the defender's war layout (map.getUnionWarMap) and kept with the attacker's guild (its stars, and
// its time: the war it counts in).
using System.Collections.Generic;
using System.Text.Json.Nodes;

namespace Server
{
    public sealed partial class Api
    {
        /// <summary>The answer to a unionbattle.* api, from and into the player's state and its guild's.</summary>
        JsonObject EWarBattle(JsonObject p, JsonObject req, string api)
        {
            JsonObject ans = Ok();
            JsonObject union = KeptUnion(p);
            string uid = (string)p["uid"];
            switch (api)
            {
                case "unionbattle.challenge":
                    // an attack on a member of the opponent guild, in the war's battle, with an attack left, on a house the player has
                    // not attacked (code 1 else): the defender's war layout and role, the player's war rewards so far; the attack counts
                    string target = Str(req["challenge_uid"]);
                    JsonObject defender = mPlayers.ByUid(target);
                    if (defender == null || WarState(union) != "battle" || MemberIndex(WarOpponent(union), target) == 0
                        || WarAttacks(union, uid, null).Count >= 2 || WarAttacks(union, uid, target).Count > 0)
                    {
                        ans["code"] = 1;
                        return ans;
                    }
                    ans = RoleWithWarMap(defender);
                    ans["battle_id"] = uid + "-" + target + "-" + Now;
                    ans["my_reward"] = WarReward(union, uid);
                    p["war_battle"] = Str(ans["battle_id"]);
                    JsonArray attacks = union["war_attacks"] as JsonArray ?? new JsonArray();
                    union["war_attacks"] = attacks;
                    attacks.Add(new JsonObject
                    {
                        ["uid"] = uid, ["nickname"] = (string)p["nickname"], ["index"] = MemberIndex(union, uid), ["target"] = target, ["star"] = 0, ["rate"] = 0, ["battle_id"] = Str(ans["battle_id"]), ["time"] = Now,
                    });
                    SaveUnions();
                    return ans;
                case "unionbattle.cmdCalls":
                case "unionbattle.beAttackedShield":
                    // the attack's stars and destruction so far (beAttackedShield's star, score: 1000 with the town center, plus the percent)
                    JsonObject shield = req["beAttackedShield"] as JsonObject ?? req;
                    foreach (JsonNode a in WarAttacks(union, uid, null))
                    {
                        if (Str(a["battle_id"]) == Str(p["war_battle"]) && shield["star"] != null)
                        {
                            a["star"] = System.Math.Max(Int(a["star"]), Int(shield["star"]));
                            a["rate"] = System.Math.Max(Int(a["rate"]), Int(shield["score"]) % 1000);
                            SaveUnions();
                        }
                        if (Str(a["battle_id"]) == Str(p["war_battle"]) && req["saveBattleLog"] is JsonObject log)
                        {
                            a["log"] = log.DeepClone(); // the attack's record, for its replay (ApiEWarRecords)
                            SaveUnions();
                        }
                    }
                    return ans;
                case "unionbattle.endBattle":
                    p.Remove("war_battle");
                    return ans;
            }
            return null;
        }

        /// <summary>The war's phase for a signed-up guild, as unionwar.getUnionWarData's calendar gives it.</summary>
        static string WarState(JsonObject union)
        {
            int signed = Int(union?["war_signup"]);
            int since = Now - signed - 60;
            return signed == 0 || since < 0 || since >= 5 * WarPhase ? "signup" : since < WarPhase ? "ready" : since < 2 * WarPhase ? "battle"
                : since < 3 * WarPhase ? "settlement" : since < 4 * WarPhase ? "free" : "statistics";
        }

        /// <summary>A guild's attacks in its war (or in the war of the guild given, its opponent: those on that guild's members), of one attacker and on one defender where they are given.</summary>
        static List<JsonNode> WarAttacks(JsonObject union, string uid, string target, JsonObject war = null)
        {
            List<JsonNode> found = new List<JsonNode>();
            int signed = Int((war ?? union)?["war_signup"]);
            foreach (JsonNode a in union?["war_attacks"] as JsonArray ?? new JsonArray())
            {
                if ((uid == null || Str(a["uid"]) == uid) && (target == null || Str(a["target"]) == target) && (war == null || war == union || MemberIndex(war, Str(a["target"])) > 0) && (signed == 0 || Int(a["time"]) >= signed && Int(a["time"]) < WarEnd(signed)))
                {
                    found.Add(a);
                }
            }
            return found;
        }

        /// <summary>A guild's stars in its war (or in the war of the guild given): the most each defender lost to it.</summary>
        static int WarStars(JsonObject union, JsonObject war = null)
        {
            Dictionary<string, int> best = new Dictionary<string, int>();
            foreach (JsonNode a in WarAttacks(union, null, null, war))
            {
                best[Str(a["target"])] = System.Math.Max(best.GetValueOrDefault(Str(a["target"])), Int(a["star"]));
            }
            int stars = 0;
            foreach (int s in best.Values)
            {
                stars += s;
            }
            return stars;
        }

        /// <summary>A member's place in its guild's members from 1, as its block house is numbered; 0 for another player.</summary>
        static int MemberIndex(JsonObject union, string uid)
        {
            int index = 0;
            foreach (JsonNode m in union?["members"] as JsonArray ?? new JsonArray())
            {
                index++;
                if (Str(m) == uid)
                {
                    return index;
                }
            }
            return 0;
        }

        static int WarSize(JsonObject union)
        {
            return (union?["members"] as JsonArray)?.Count ?? 0;
        }

        /// <summary>A member's war rewards: a house's win_reward (100 gold) for each won attack.</summary>
        static JsonObject WarReward(JsonObject union, string uid)
        {
            int won = WarAttacks(union, uid, null).FindAll(a => Int(a["star"]) > 0).Count;
            return new JsonObject { ["gold"] = 100 * won, ["oil"] = 0, ["iron"] = 0 };
        }

        /// <summary>A player's role (api.getRoleVar) with its war layout (WarMap) over it, as an attack on it is fought.</summary>
        JsonObject RoleWithWarMap(JsonObject op)
        {
            JsonObject ans = RoleVar(op);
            foreach (var kv in WarMap(op))
            {
                ans[kv.Key] = kv.Value?.DeepClone();
            }
            return ans;
        }

        /// <summary>
        /// A player's war layout: the buildings of its village, each at the place its war map (map.saveUnionWarMapSetting) gives
        /// it, the others where the village has them. With its name, experience, the soldiers sent to its castle for the war,
        /// its heroes and blessings.
        /// </summary>
        JsonObject WarMap(JsonObject op)
        {
            JsonArray layout = op["map_slots"]?["ewar"] as JsonArray;
            JsonArray map = new JsonArray();
            foreach (var b in (JsonObject)op["buildings"])
            {
                JsonNode placed = null;
                foreach (JsonNode e in layout ?? new JsonArray())
                {
                    placed = Int(e["build_id"]) == Int(b.Value["build_id"]) ? e : placed;
                }
                JsonNode building = b.Value.DeepClone();
                building["position"] = placed == null ? Int(building["position"]) : Int(placed["position"]);
                map.Add(building);
            }
            return new JsonObject
            {
                ["code"] = 0, ["nickname"] = (string)op["nickname"], ["exp"] = Int(op["role"]["exp"]), ["achieve_point"] = Int(op["role"]["achieve_point"]), ["map"] = map,
                ["castle_soldiers"] = op["ewar_castle"]?.DeepClone() ?? new JsonArray(), ["hero_list"] = op["role"]["hero_list"]?.DeepClone() ?? new JsonArray(),
                ["bless"] = BattleRoleVar(op)["opponent_bless"].DeepClone(),
            };
        }
    }
}
