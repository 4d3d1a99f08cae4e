// Stand-in for the game's servers, part of the HTTP API (Api): the battle against another player's village, its result
// kept in both players' state, the battle logs, revenge and replay.
using System.Text.Json.Nodes;

namespace Server
{
    public sealed partial class Api
    {
        /// <summary>
        /// A search's extra award of the player's ladder rank (ladder; none ranked here, so no gold or food), and its share
        /// a 0 to 3 star result wins (star_rates, percent).
        /// </summary>
        static void MedalAward(JsonObject p, JsonObject ans)
        {
            ans["ladder"] = Int(p["ladder"]);
            ans["extra_award"] = new JsonObject { ["gold"] = 0, ["oil"] = 0 };
            ans["star_rates"] = new JsonArray(0, 0, 0, 0);
        }

        /// <summary>The opponent's role and village (map) for a battle, with the blessing equips it has placed (none kept: empty lists).</summary>
        JsonObject BattleRoleVar(JsonObject op)
        {
            if (op == null)
            {
                return Ok();
            }
            JsonObject ans = RoleVar(op);
            ans["map"] = AllBuildData(op);
            ans["opponent_bless"] = op["bless"] is JsonObject bless ? bless.DeepClone() : new JsonObject { ["equip"] = new JsonArray(), ["army"] = new JsonArray(), ["build"] = new JsonArray() };
            return ans;
        }

        /// <summary>
        /// A battle's save (battle.cmdCalls, sent during and at the end of it): the defender's role (setRoleVar: its stores less
        /// the loot), and the
        /// result so far (saveBattleResult: loot, soldiers spent; with beAttackedShield's stars and saveBattleLog's record)
        /// kept as the player's battle under way; battle.saveBattleResult alone keeps its result so.
        /// </summary>
        JsonObject SaveBattle(JsonObject p, JsonObject req)
        {
            JsonObject role = req["setRoleVar"] as JsonObject;
            JsonObject defender = role == null ? null : mPlayers.ByUid(Str(role["uid"]));
            if (defender != null && defender != p)
            {
                StoreRole(defender, role);
                mPlayers.Save(defender);
            }
            JsonObject result = req["saveBattleResult"] as JsonObject ?? (req["api_name"] != null && Str(req["api_name"]) == "battle.saveBattleResult" ? req : null);
            if (result != null)
            {
                JsonObject battle = (JsonObject)result.DeepClone();
                battle.Remove("api_name");
                battle["star"] = req["beAttackedShield"] is JsonObject shield ? Int(shield["star"]) : Int(p["battle"]?["star"]);
                if (req["saveBattleLog"] is JsonObject log)
                {
                    battle["log"] = log.DeepClone();
                }
                p["battle"] = battle;
            }
            return Ok();
        }

        /// <summary>
        /// The end of the player's battle (battle.endBattle): the battle put in the defender's battle_logs as
        /// battle.getBattleResult gives it, and the trophies that log gives the defender kept (none below 0).
        /// </summary>
        JsonObject EndBattle(JsonObject p)
        {
            JsonObject battle = p["battle"] as JsonObject;
            JsonObject defender = battle == null ? null : mPlayers.ByUid(Str(battle["defense_uid"]));
            p.Remove("battle");
            WorldPoints(p, battle);
            if (defender == null)
            {
                return Ok();
            }
            JsonArray logs = defender["battle_logs"] as JsonArray ?? new JsonArray();
            defender["battle_logs"] = logs;
            logs.Add(new JsonObject
            {
                ["battle_id"] = Str(battle["battle_id"]), ["battle_time"] = Now, ["achieve_point"] = -Int(battle["achieve_point"]),
                ["is_revenged"] = false, ["attack_uid"] = (string)p["uid"], ["nickname"] = (string)p["nickname"],
                ["attack_achieve_point"] = Int(p["role"]["achieve_point"]), ["exp"] = Int(p["role"]["exp"]),
                ["loot_gold"] = Int(battle["loot_gold"]), ["loot_oil"] = Int(battle["loot_oil"]), ["union_id"] = "-1",
                ["attack_spend"] = battle["attack_spend"]?.DeepClone() ?? new JsonArray(), ["is_world_battle"] = Int(battle["is_world_battle"]),
                ["own_server_id"] = Int(battle["own_server_id"]), ["opp_server_Id"] = Int(battle["opp_server_Id"]),
                ["is_replay_available"] = battle["log"] != null ? 1 : 0, ["collect_star"] = Int(battle["star"]),
                ["log"] = battle["log"]?.DeepClone(), ["replay"] = p["battle_map"]?.DeepClone(),
            });
            p.Remove("battle_map");
            defender["role"]["achieve_point"] = System.Math.Max(0, Int(defender["role"]["achieve_point"]) - Int(battle["achieve_point"]));
            mPlayers.Save(defender);
            return Ok();
        }
    }
}
