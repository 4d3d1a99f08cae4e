// Stand-in for the game's servers, part of the HTTP API (Api): revenge on a battle log's attacker (battle.revenge), the
// defender's village as the battle found it (battle.saveBattleMap) and a kept battle's replay (battle.getBattleLog).
using System.Text.Json.Nodes;

namespace Server
{
    public sealed partial class Api
    {
        JsonObject RevengeAndReplay(JsonObject p, JsonObject req, string api)
        {
            JsonObject ans = Ok();
            switch (api)
            {
                case "battle.revenge":
                    // a battle against the attacker of one of the player's battle logs; refused while the attacker is shielded
                    JsonObject target = mPlayers.ByUid(Str(req["appoint_uid"]));
                    ans["ret"] = target != null && Int(target["role"]["shield_end_time"]) <= Now;
                    if (!(bool)ans["ret"])
                    {
                        ans["data"] = new JsonObject { ["status"] = target == null ? "none" : "onshield" };
                        return ans;
                    }
                    JsonObject data = new JsonObject
                    {
                        ["battle_id"] = (string)p["uid"] + "-" + (string)target["uid"] + "-" + Now,
                        ["attack"] = Stars(0, 10, 20, 30), ["beattack"] = Stars(-30, -20, -10, 0), ["attack_honor"] = Stars(0, 1, 2, 3),
                    };
                    MedalAward(p, data);
                    ans["data"] = data;
                    p["battle_opponent"] = (string)target["uid"];
                    foreach (JsonNode n in p["battle_logs"] as JsonArray ?? new JsonArray())
                    {
                        if (Str(n["battle_id"]) == Str(req["battle_id"]))
                        {
                            n["is_revenged"] = true;
                        }
                    }
                    break;
                case "battle.saveBattleMap":
                    // the battle has begun: the defender's village, stores and heroes as the attacker found them, for the replay
                    JsonObject defender = mPlayers.ByUid(Str(p["battle_opponent"]));
                    if (defender != null)
                    {
                        JsonArray map = new JsonArray();
                        foreach (var b in (JsonObject)defender["buildings"])
                        {
                            map.Add(b.Value.DeepClone());
                        }
                        p["battle_map"] = new JsonObject
                        {
                            ["map"] = new JsonObject { ["map"] = map }, ["gold"] = Int(req["gold"]), ["food"] = Int(req["food"]),
                            ["banner_id"] = req["banner_id"] != null ? Int(req["banner_id"]) : -1, ["hero_list"] = defender["role"]["hero_list"]?.DeepClone(),
                            ["hero_list_attack"] = p["role"]["hero_list"]?.DeepClone(), ["blessing_defence"] = BattleRoleVar(defender)["opponent_bless"].DeepClone(),
                        };
                    }
                    break;
                case "battle.getBattleLog":
                    // a battle against the player, with its village as it was and the attacker's record
                    foreach (JsonNode n in p["battle_logs"] as JsonArray ?? new JsonArray())
                    {
                        if (Str(n["battle_id"]) == Str(req["battle_id"]) && n["replay"] is JsonObject replay)
                        {
                            ans = (JsonObject)replay.DeepClone();
                            ans["code"] = 0;
                            ans["log"] = n["log"]?.DeepClone();
                            return ans;
                        }
                    }
                    ans = WarReplay(Str(req["battle_id"])) ?? ans; // else an empire war attack's (ApiEWarRecords)
                    ans["code"] = ans["log"] == null ? 1 : 0;
                    break;
            }
            return ans;
        }
    }
}
