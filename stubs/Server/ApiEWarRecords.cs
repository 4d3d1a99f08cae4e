// Stand-in for the game's servers, part of the HTTP API (Api): the empire war's past wars (unionwar.getHistory), the flags a
// guild took from the guilds it beat (unionwar.getBadgeList, unionwar.sendBadgeReward), a war's statistics
// (unionwar.getWarRecord) and its result in the free days after it (unionwar.getWarSettlement), from the wars kept with the guilds;
// a soldier taken out of the player's castle for the war (unionwar.removeSoldier); a war attack's replay (unionbattle.saveBattleMap,
// setting.getBattleReplay, and battle.getBattleLog through WarReplay).
using System.Collections.Generic;
using System.Text.Json.Nodes;

namespace Server
{
    public sealed partial class Api
    {
        /// <summary>The answer to one of these unionwar.* apis, from and into the kept guilds; null for another api.</summary>
        JsonObject EWarRecords(JsonObject p, JsonObject req, string api)
        {
            JsonObject ans = Ok();
            switch (api)
            {
                case "unionwar.getHistory":
                    // a guild's wars that are over, the newest first, with its wins and streaks
                    JsonObject union = Unions[Str(req["union_id"])] as JsonObject;
                    List<JsonObject> wars = PastWars(union);
                    JsonArray history = new JsonArray();
                    for (int i = wars.Count - 1; i >= 0; i--)
                    {
                        history.Add(WarResult(union, wars[i], i + 1));
                    }
                    ans["my_union"] = union == null ? null : WarRecordOf(union);
                    ans["history"] = history;
                    return ans;
                case "unionwar.getBadgeList":
                    // the flags of the guilds it beat, one a won war; the player's own guild's can be taken once by each member (1, taken 0)
                    JsonObject flagged = Unions[Str(req["union_id"])] as JsonObject;
                    bool own = flagged != null && flagged == KeptUnion(p);
                    JsonArray flags = new JsonArray();
                    List<JsonObject> fought = PastWars(flagged);
                    for (int i = 0; i < fought.Count; i++)
                    {
                        JsonObject result = WarResult(flagged, fought[i], i + 1);
                        if (Int(result["is_win"]) > 0)
                        {
                            flags.Add(new JsonObject
                            {
                                ["index"] = i + 1, ["flag"] = Int(result["opp_union"]?["flag"]), ["union_id"] = Str(result["opp_union"]?["union_id"]), ["name"] = Str(result["opp_union"]?["name"]),
                                ["can_reward"] = !own ? -1 : BadgeTaken(flagged, i + 1, Str(p["uid"])) ? 0 : 1, ["gold"] = 100, ["rewards"] = new JsonArray(),
                            });
                        }
                    }
                    ans["bagde_list"] = flags;
                    ans["first_reward"] = new JsonArray();
                    return ans;
                case "unionwar.sendBadgeReward":
                    // a flag's reward taken: its 100 gold, once a member (code 1 for a flag taken or not won)
                    JsonObject mine = KeptUnion(p);
                    int index = Int(req["index"]);
                    List<JsonObject> past = PastWars(mine);
                    if (index < 1 || index > past.Count || Int(WarResult(mine, past[index - 1], index)["is_win"]) <= 0 || BadgeTaken(mine, index, Str(p["uid"])))
                    {
                        ans["code"] = 1;
                        return ans;
                    }
                    JsonObject taken = mine["badges_taken"] as JsonObject ?? new JsonObject();
                    mine["badges_taken"] = taken;
                    JsonArray takers = taken[index.ToString()] as JsonArray ?? new JsonArray();
                    taken[index.ToString()] = takers;
                    takers.Add(Str(p["uid"]));
                    SaveUnions();
                    p["role"]["gold"] = Int(p["role"]["gold"]) + 100;
                    ans["index"] = index;
                    ans["gold"] = Int(p["role"]["gold"]);
                    return ans;
                case "unionwar.getWarSettlement":
                    // the free days after the war's settlement: the war's result and the player's rewards from it
                    JsonObject settled = KeptUnion(p);
                    JsonObject settledWar = WarNow(settled);
                    if (settledWar == null)
                    {
                        ans["code"] = 1;
                        return ans;
                    }
                    ans["result_summary"] = WarResult(settled, settledWar, PastWars(settled).Count + 1);
                    ans["all_reward"] = WarReward(settled, Str(p["uid"]));
                    return ans;
                case "unionwar.removeSoldier":
                    // one soldier a fellow sent taken out of the player's own castle for the war (code 1 for one it does not hold)
                    JsonArray castle = p["ewar_castle"] as JsonArray ?? new JsonArray();
                    JsonNode removed = req["soldier_data"];
                    JsonNode held = null;
                    foreach (JsonNode a in castle)
                    {
                        if (Int(a["avatar_id"]) == Int(removed?["avatar_id"]) && Int(a["level"]) == Int(removed?["level"]))
                        {
                            held = a;
                        }
                    }
                    if (held == null)
                    {
                        ans["code"] = 1;
                        return ans;
                    }
                    held["num"] = Int(held["num"]) - 1;
                    ans["uid"] = Str(p["uid"]);
                    ans["castle_soldiers"] = castle.DeepClone(); // the one taken out with its count left (0: the client drops it)
                    if (Int(held["num"]) <= 0)
                    {
                        castle.Remove(held);
                    }
                    return ans;
                case "unionbattle.saveBattleMap":
                    // the war attack has begun: the defender's war layout, stores and heroes as the attacker found them, for its replay
                    foreach (JsonNode a in WarAttacks(KeptUnion(p), Str(p["uid"]), null))
                    {
                        JsonObject defender = mPlayers.ByUid(Str(a["target"]));
                        if (Str(a["battle_id"]) == Str(p["war_battle"]) && defender != null)
                        {
                            a["replay"] = new JsonObject
                            {
                                ["map"] = new JsonObject { ["map"] = WarMap(defender)["map"].DeepClone() }, ["gold"] = Int(req["gold"]), ["food"] = Int(req["food"]),
                                ["banner_id"] = req["banner_id"] != null ? Int(req["banner_id"]) : -1, ["hero_list"] = defender["role"]["hero_list"]?.DeepClone(),
                                ["hero_list_attack"] = p["role"]["hero_list"]?.DeepClone(), ["blessing_defence"] = BattleRoleVar(defender)["opponent_bless"].DeepClone(),
                            };
                            a["defender_nickname"] = Str(defender["nickname"]);
                            SaveUnions();
                        }
                    }
                    return ans;
                case "setting.getBattleReplay":
                    // a war attack's replay: its battle and the defender's name (battle.getBattleLog then gives the battle itself)
                    JsonNode replayed = WarAttack(Str(req["battle_id"]));
                    if (replayed?["log"] == null)
                    {
                        ans["code"] = 1;
                        return ans;
                    }
                    ans["battle_result"] = new JsonObject { ["battle_id"] = Str(replayed["battle_id"]), ["nickname"] = Str(replayed["defender_nickname"]) ?? "" };
                    return ans;
                case "unionwar.getWarRecord":
                    // a war's statistics: the player's guild's war of that index in its history, or its war going on (-1)
                    JsonObject recorded = KeptUnion(p);
                    List<JsonObject> done = PastWars(recorded);
                    int which = Int(req["index"]);
                    JsonObject war = which >= 1 && which <= done.Count ? done[which - 1] : WarNow(recorded);
                    if (war == null)
                    {
                        ans["code"] = 1;
                        return ans;
                    }
                    return WarRecord(recorded, war, which);
            }
            return null;
        }

        /// <summary>A war attack of any guild's wars, going on or past, by its battle id; null for none.</summary>
        JsonNode WarAttack(string battleId)
        {
            foreach (var u in Unions)
            {
                foreach (JsonObject war in PastWars((JsonObject)u.Value))
                {
                    foreach (JsonNode a in (JsonArray)war["attacks"])
                    {
                        if (Str(a["battle_id"]) == battleId)
                        {
                            return a;
                        }
                    }
                }
                foreach (JsonNode a in WarAttacks((JsonObject)u.Value, null, null))
                {
                    if (Str(a["battle_id"]) == battleId)
                    {
                        return a;
                    }
                }
            }
            return null;
        }

        /// <summary>A war attack's replay as battle.getBattleLog gives a battle: the defender's village as the attacker found it, and its record; null for none.</summary>
        JsonObject WarReplay(string battleId)
        {
            JsonNode attack = WarAttack(battleId);
            if (!(attack?["replay"] is JsonObject replay) || attack["log"] == null)
            {
                return null;
            }
            JsonObject ans = (JsonObject)replay.DeepClone();
            ans["log"] = attack["log"].DeepClone();
            return ans;
        }

        /// <summary>The end of a war signed up for then: its preparation a minute later, then its five phases (WarState).</summary>
        static int WarEnd(int signed)
        {
            return signed + 60 + 5 * WarPhase;
        }

        /// <summary>Another guild's war going on (past its sign-up, before its end), as a guild not signed up sees the calendar.</summary>
        JsonObject WarGoingOn(JsonObject union)
        {
            foreach (var u in Unions)
            {
                if (u.Value != union && WarState((JsonObject)u.Value) != "signup")
                {
                    return (JsonObject)u.Value;
                }
            }
            return null;
        }

        /// <summary>A guild's wars that are over, the oldest first: those kept when it signed up again, and the last one once its settlement ended.</summary>
        List<JsonObject> PastWars(JsonObject union)
        {
            List<JsonObject> wars = new List<JsonObject>();
            foreach (JsonNode w in union?["war_history"] as JsonArray ?? new JsonArray())
            {
                wars.Add((JsonObject)w);
            }
            int signed = Int(union?["war_signup"]);
            if (signed > 0 && Now >= WarEnd(signed))
            {
                wars.Add(WarNow(union));
            }
            return wars;
        }

        /// <summary>The guild's last war since its sign-up as its history keeps it: its end, its and its opponent's members and attacks; null before a sign-up.</summary>
        JsonObject WarNow(JsonObject union)
        {
            int signed = Int(union?["war_signup"]);
            JsonObject opp = WarOpponent(union);
            return signed == 0 ? null : new JsonObject
            {
                ["time"] = signed + 60 + 2 * WarPhase, ["members"] = union["members"]?.DeepClone(), ["attacks"] = new JsonArray(WarAttacks(union, null, null).ConvertAll(a => a.DeepClone()).ToArray()),
                ["opp_union_id"] = Str(opp?["union_id"]), ["opp_members"] = opp?["members"]?.DeepClone() ?? new JsonArray(), ["opp_attacks"] = new JsonArray(WarAttacks(opp, null, null, union).ConvertAll(a => a.DeepClone()).ToArray()),
            };
        }

        /// <summary>Keeps the guild's war that is over in its history before it signs up again (unionwar.signUp).</summary>
        void KeepPastWar(JsonObject union)
        {
            int signed = Int(union["war_signup"]);
            if (signed > 0 && Now >= WarEnd(signed))
            {
                JsonArray kept = union["war_history"] as JsonArray ?? new JsonArray();
                union["war_history"] = kept;
                kept.Add(WarNow(union));
            }
        }

        /// <summary>A past war's summary as the history card shows it: the stars of both guilds, their sizes and destruction (of a house on average), won (1), drawn (0) or lost (-1) on the stars, then on the destruction.</summary>
        JsonObject WarResult(JsonObject union, JsonObject war, int index)
        {
            int my = WarStars(new JsonObject { ["war_attacks"] = war["attacks"].DeepClone() });
            int opp = WarStars(new JsonObject { ["war_attacks"] = war["opp_attacks"].DeepClone() });
            int won = my != opp ? System.Math.Sign(my - opp) : System.Math.Sign(WarDestruction((JsonArray)war["attacks"]) - WarDestruction((JsonArray)war["opp_attacks"]));
            JsonObject oppUnion = Unions[Str(war["opp_union_id"]) ?? ""] as JsonObject;
            return new JsonObject
            {
                ["index"] = index, ["time"] = Int(war["time"]), ["all_win_star"] = my, ["opp_win_star"] = opp,
                ["join_member_num"] = (war["members"] as JsonArray)?.Count ?? 0, ["opp_member_num"] = (war["opp_members"] as JsonArray)?.Count ?? 0,
                ["my_union"] = WarUnion(union), ["opp_union"] = oppUnion == null ? null : WarUnion(oppUnion), ["is_win"] = won,
                ["all_win_rate"] = (WarDestruction((JsonArray)war["attacks"]) / System.Math.Max(1, (war["opp_members"] as JsonArray)?.Count ?? 0)).ToString(),
                ["opp_win_rate"] = (WarDestruction((JsonArray)war["opp_attacks"]) / System.Math.Max(1, (war["members"] as JsonArray)?.Count ?? 0)).ToString(), ["have_record"] = 1,
            };
        }

        /// <summary>A guild with its wins and losses, its win streak now and its best.</summary>
        JsonObject WarRecordOf(JsonObject union)
        {
            JsonObject record = WarUnion(union);
            int win = 0, lost = 0, streak = 0, best = 0;
            List<JsonObject> wars = PastWars(union);
            for (int i = 0; i < wars.Count; i++)
            {
                int result = Int(WarResult(union, wars[i], i + 1)["is_win"]);
                win += result > 0 ? 1 : 0;
                lost += result < 0 ? 1 : 0;
                streak = result > 0 ? streak + 1 : 0;
                best = System.Math.Max(best, streak);
            }
            record["win"] = win;
            record["lost"] = lost;
            record["win_streak"] = streak;
            record["best_win_streak"] = best;
            return record;
        }

        /// <summary>A guild's destruction in a war: the best of its attacks on each defender, added up.</summary>
        static int WarDestruction(JsonArray attacks)
        {
            Dictionary<string, int> best = new Dictionary<string, int>();
            foreach (JsonNode a in attacks)
            {
                best[Str(a["target"])] = System.Math.Max(best.GetValueOrDefault(Str(a["target"])), Int(a["rate"]));
            }
            int rate = 0;
            foreach (int r in best.Values)
            {
                rate += r;
            }
            return rate;
        }

        static bool BadgeTaken(JsonObject union, int index, string uid)
        {
            foreach (JsonNode taker in union?["badges_taken"]?[index.ToString()] as JsonArray ?? new JsonArray())
            {
                if (Str(taker) == uid)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// A war's statistics: its summary, each guild's attacks counted (won, lost, left, by stars), the attacks one by one (war_events,
        /// the player's guild's first), each member's attacks (my_union, opp_union) and the attacks on it (my_union_def, opp_union_def).
        /// </summary>
        JsonObject WarRecord(JsonObject union, JsonObject war, int index)
        {
            JsonObject ans = Ok();
            JsonObject oppUnion = Unions[Str(war["opp_union_id"]) ?? ""] as JsonObject;
            ans["result_summary"] = WarResult(union, war, index);
            JsonArray attacks = (JsonArray)war["attacks"], oppAttacks = (JsonArray)war["opp_attacks"];
            ans["count"] = new JsonObject { ["my_union"] = TeamOverview(attacks, war["members"] as JsonArray), ["opp_union"] = TeamOverview(oppAttacks, war["opp_members"] as JsonArray) };
            JsonArray events = new JsonArray();
            foreach (JsonNode a in attacks)
            {
                events.Add(WarEvent(a, union, oppUnion, 1));
            }
            foreach (JsonNode a in oppAttacks)
            {
                events.Add(WarEvent(a, union, oppUnion, 0));
            }
            ans["war_events"] = events;
            ans["my_union"] = TeamAttacks(attacks, war["members"] as JsonArray, union, oppUnion);
            ans["opp_union"] = TeamAttacks(oppAttacks, war["opp_members"] as JsonArray, oppUnion, union);
            ans["my_union_def"] = TeamDefences(oppAttacks, war["members"] as JsonArray, union, oppUnion);
            ans["opp_union_def"] = TeamDefences(attacks, war["opp_members"] as JsonArray, oppUnion, union);
            return ans;
        }

        static JsonObject TeamOverview(JsonArray attacks, JsonArray members)
        {
            int won = 0, stars = 0, rate = 0;
            int[] byStars = new int[4];
            foreach (JsonNode a in attacks)
            {
                won += Int(a["star"]) > 0 ? 1 : 0;
                stars += Int(a["star"]);
                rate += Int(a["rate"]);
                byStars[System.Math.Clamp(Int(a["star"]), 0, 3)]++;
            }
            return new JsonObject
            {
                ["all_use_attacks"] = attacks.Count, ["win_attacks"] = won, ["lost_attacks"] = attacks.Count - won, ["left_attacks"] = 2 * (members?.Count ?? 0) - attacks.Count,
                ["star3"] = byStars[3], ["star2"] = byStars[2], ["star1"] = byStars[1],
                ["star_p_battle"] = attacks.Count == 0 ? "0" : (stars / (double)attacks.Count).ToString("0.#", System.Globalization.CultureInfo.InvariantCulture),
                ["avg_rate"] = attacks.Count == 0 ? "0" : (rate / attacks.Count).ToString(),
            };
        }

        /// <summary>A war's player as the statistics name it: its place in its guild, name, guild.</summary>
        JsonObject BattlePlayer(string uid, JsonObject union)
        {
            JsonObject m = mPlayers.ByUid(uid);
            return new JsonObject
            {
                ["index"] = MemberIndex(union, uid), ["uid"] = uid, ["nickname"] = Str(m?["nickname"]) ?? "", ["level"] = 1, ["flag"] = Int(union?["flag"]),
                ["union_id"] = Str(union?["union_id"]) ?? "", ["name"] = Str(union?["name"]) ?? "", ["role_grade"] = 0,
            };
        }

        /// <summary>One attack of the war as its log card shows it, from the player's guild's side (buddy) against the other (opp).</summary>
        JsonObject WarEvent(JsonNode a, JsonObject union, JsonObject oppUnion, int isAttack)
        {
            JsonObject attackers = isAttack == 1 ? union : oppUnion, defenders = isAttack == 1 ? oppUnion : union;
            JsonObject attacker = BattlePlayer(Str(a["uid"]), attackers), defender = BattlePlayer(Str(a["target"]), defenders);
            return new JsonObject
            {
                ["buddy"] = isAttack == 1 ? attacker : defender, ["opp"] = isAttack == 1 ? defender : attacker, ["battle_id"] = Str(a["battle_id"]) ?? "",
                ["time"] = 0, ["star"] = Int(a["star"]), ["star_mult"] = 0, ["rate"] = Int(a["rate"]).ToString(), ["is_atk"] = isAttack, ["is_replay_available"] = a["log"] != null ? 1 : 0,
            };
        }

        /// <summary>Each member's attacks in the war, on whom and what they took.</summary>
        JsonArray TeamAttacks(JsonArray attacks, JsonArray members, JsonObject union, JsonObject oppUnion)
        {
            JsonArray team = new JsonArray();
            foreach (JsonNode uid in members ?? new JsonArray())
            {
                JsonArray opps = new JsonArray();
                int stars = 0;
                foreach (JsonNode a in attacks)
                {
                    if (Str(a["uid"]) == Str(uid))
                    {
                        opps.Add(new JsonObject { ["opp"] = BattlePlayer(Str(a["target"]), oppUnion), ["star"] = Int(a["star"]), ["star_mult"] = 0, ["rate"] = Int(a["rate"]), ["is_best_star"] = 1 });
                        stars += Int(a["star"]);
                    }
                }
                team.Add(new JsonObject { ["buddy"] = BattlePlayer(Str(uid), union), ["opps"] = opps, ["get_star"] = stars });
            }
            return team;
        }

        /// <summary>Each member's defences in the war: the best attack on it and how many it held off.</summary>
        JsonArray TeamDefences(JsonArray attacks, JsonArray members, JsonObject union, JsonObject oppUnion)
        {
            JsonArray team = new JsonArray();
            foreach (JsonNode uid in members ?? new JsonArray())
            {
                JsonNode best = null;
                int all = 0, held = 0;
                foreach (JsonNode a in attacks)
                {
                    if (Str(a["target"]) == Str(uid))
                    {
                        all++;
                        held += Int(a["star"]) == 0 ? 1 : 0;
                        best = best == null || Int(a["star"]) * 1000 + Int(a["rate"]) > Int(best["star"]) * 1000 + Int(best["rate"]) ? a : best;
                    }
                }
                team.Add(new JsonObject
                {
                    ["buddy"] = BattlePlayer(Str(uid), union), ["opp"] = best == null ? null : BattlePlayer(Str(best["uid"]), oppUnion), ["star"] = Int(best?["star"]), ["star_mult"] = 0,
                    ["rate"] = Int(best?["rate"]), ["succeed_def"] = held, ["all_def"] = all,
                });
            }
            return team;
        }
    }
}
