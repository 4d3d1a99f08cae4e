// Stand-in for the game's servers, part of the HTTP API (Api): the defence-layout editor's map slots (map.*), the world
// wonder (wonder.*) and the empire war (unionwar.*), kept in the player's state.
using System.Text.Json.Nodes;

namespace Server
{
    public sealed partial class Api
    {
        const int WarPhase = 180;

        /// <summary>The answer to a map.*, wonder.* or unionwar.* api, from and into the player's state; null for another api.</summary>
        JsonObject EWar(JsonObject p, JsonObject req, string api)
        {
            JsonObject ans = Ok();
            JsonObject slots = p["map_slots"] as JsonObject ?? new JsonObject();
            p["map_slots"] = slots;
            switch (api)
            {
                case "map.getHomeMapSettingSlot":
                    // a home map slot's layout: each building's build_type, build_id, position (hero_id for a rally point)
                    ans["mapSetting"] = slots[Int(req["slot"]).ToString()]?.DeepClone() ?? new JsonArray();
                    return ans;
                case "map.saveHomeMapSettingSlot":
                    slots[Int(req["slot"]).ToString()] = req["mapSetting"]?.DeepClone() ?? new JsonArray();
                    return ans;
                case "map.getUnionWarMapSetting":
                    // the empire war's defence layout, as the home slots
                    ans["mapSetting"] = slots["ewar"]?.DeepClone() ?? new JsonArray();
                    return ans;
                case "map.getUnionWarMap":
                    // a player's war layout, as the attack on it is fought (unionbattle.challenge)
                    return WarMap(mPlayers.ByUid(Str(req["uid"])) ?? p);
                case "map.saveUnionWarMapSetting":
                case "map.saveAndApplyUnionWarMapSetting":
                    slots["ewar"] = req["mapSetting"]?.DeepClone() ?? new JsonArray();
                    return ans;
                case "unionwar.getUnionWarData":
                    // the guild's war calendar, in seconds from now: the sign-up until a minute after the guild signed up, then the
                    // war's preparation, battle, settlement, free days (its result) and statistics, a few minutes each, and the next war's
                    // sign-up (a guild not signed up sees the calendar of another's war going on); the guild and its opponent
                    JsonObject union = KeptUnion(p);
                    int signed = union == null ? 0 : Int(union["war_signup"]);
                    if (signed > 0 && Now >= WarEnd(signed))
                    {
                        signed = 0; // that war is over: the next one's sign-up
                    }
                    JsonObject going = signed == 0 ? WarGoingOn(union) : null;
                    int ready = signed > 0 ? signed + 60 : going != null ? Int(going["war_signup"]) + 60 : Now + 3600;
                    ans["calendar"] = new JsonArray(new JsonObject { ["time"] = System.Math.Min(-60, ready - 60 - Now), ["state"] = "signup" }, new JsonObject { ["time"] = ready - Now, ["state"] = "ready" },
                        new JsonObject { ["time"] = ready + WarPhase - Now, ["state"] = "battle" }, new JsonObject { ["time"] = ready + 2 * WarPhase - Now, ["state"] = "settlement" },
                        new JsonObject { ["time"] = ready + 3 * WarPhase - Now, ["state"] = "free" }, new JsonObject { ["time"] = ready + 4 * WarPhase - Now, ["state"] = "statistics" },
                        new JsonObject { ["time"] = ready + 5 * WarPhase - Now, ["state"] = "signup" });
                    ans["is_sign_up"] = signed > 0 ? 1 : 0;
                    ans["my_union"] = union == null ? null : WarUnion(union);
                    JsonObject opponent = signed > 0 ? WarOpponent(union) : null;
                    ans["opp_union"] = opponent == null ? null : WarUnion(opponent);
                    return ans;
                case "unionwar.getMembers":
                    // a guild's members in the war, each a block house on the map: two attacks each, three stars to take; the stars
                    // the other guild's attacks took (unionbattle.*), and whether the player may still attack it
                    JsonObject warring = Unions[Str(req["union_id"])] as JsonObject;
                    JsonObject my = KeptUnion(p);
                    JsonArray joined = new JsonArray();
                    foreach (JsonNode uid in warring?["members"] as JsonArray ?? new JsonArray())
                    {
                        joined.Add(WarMember(p, warring, (string)uid));
                    }
                    ans["join_members"] = joined;
                    // the war's score as the player's guild (all) and its opponent (opp) stand
                    JsonObject opp = WarOpponent(my);
                    ans["state_data"] = new JsonObject
                    {
                        ["all_total_attacks"] = 2 * WarSize(my), ["all_use_attacks"] = WarAttacks(my, null, null).Count, ["all_win_star"] = WarStars(my), ["all_total_star"] = 3 * WarSize(opp),
                        ["opp_total_attacks"] = 2 * WarSize(opp), ["opp_use_attacks"] = WarAttacks(opp, null, null, my).Count, ["opp_win_star"] = WarStars(opp, my), ["opp_total_star"] = 3 * WarSize(my),
                        ["my_left_attacks"] = 2 - WarAttacks(my, (string)p["uid"], null).Count, ["my_reward"] = WarReward(my, (string)p["uid"]),
                    };
                    return ans;
                case "unionwar.getMapData":
                    // a member's war layout to view (as the attack on it is fought), its block house and the player's attacks left
                    JsonObject viewed = mPlayers.ByUid(Str(req["uid"]));
                    JsonObject own = KeptUnion(p);
                    if (viewed == null || viewed["union"] == null)
                    {
                        ans["code"] = 1;
                        return ans;
                    }
                    ans = RoleWithWarMap(viewed);
                    ans["member_data"] = WarMember(p, Unions[Str(viewed["union"]["union_id"])] as JsonObject, Str(req["uid"]));
                    ans["my_left_attacks"] = 2 - WarAttacks(own, (string)p["uid"], null).Count;
                    return ans;
                case "unionwar.signUp":
                    // a patriarch or praetor signs the guild up (code 1 for another member, or a player with no guild); while another
                    // guild's war is on, for the next war
                    JsonObject mine = KeptUnion(p);
                    if (mine == null || Int(p["union"]["role_grade"]) < 3)
                    {
                        ans["code"] = 1;
                        return ans;
                    }
                    KeepPastWar(mine);
                    JsonObject on = WarGoingOn(mine);
                    mine["war_signup"] = on == null ? Now : WarEnd(Int(on["war_signup"]));
                    mine.Remove("war_opponent");
                    SaveUnions();
                    return ans;
                case "unionwar.sendSoldier":
                    // a soldier sent to a fellow member's castle for the war (its 20 housing places): kept with the receiver, out of the sender's camp
                    JsonObject receiver = mPlayers.ByUid(Str(req["receive_id"]));
                    if (receiver == null || p["union"] == null || receiver["union"] == null || Str(receiver["union"]["union_id"]) != Str(p["union"]["union_id"]))
                    {
                        ans["code"] = 1;
                        return ans;
                    }
                    JsonArray castle = receiver["ewar_castle"] as JsonArray ?? new JsonArray();
                    receiver["ewar_castle"] = castle;
                    JsonNode sent = req["soldier_data"];
                    JsonNode same = null;
                    foreach (JsonNode a in castle)
                    {
                        if (Int(a["avatar_id"]) == Int(sent["avatar_id"]) && Int(a["level"]) == Int(sent["level"]))
                        {
                            same = a;
                        }
                    }
                    if (same == null)
                    {
                        castle.Add(new JsonObject { ["avatar_id"] = Int(sent["avatar_id"]), ["level"] = Int(sent["level"]), ["num"] = Int(sent["num"]) });
                    }
                    else
                    {
                        same["num"] = Int(same["num"]) + Int(sent["num"]);
                    }
                    LeaveCamp(p, Int(sent["avatar_id"]));
                    mPlayers.Save(receiver);
                    ans["uid"] = Str(req["receive_id"]);
                    ans["castle_soldiers"] = castle.DeepClone();
                    return ans;
                case "wonder.getPlayerStatus":
                    // a player's wonder (its own, or a guild fellow's it visits): its currency and its buildings, each player
                    // holding one wonder of cnf_client_wonders' first row until it changes them
                    JsonObject owner = mPlayers.ByUid(Str(req["uid"])) ?? p;
                    JsonObject wonder = WonderOf(owner);
                    mPlayers.Save(owner);
                    ans["currency"] = wonder["currency"].DeepClone();
                    ans["map"] = wonder["map"].DeepClone();
                    return ans;
                case "wonder.saveWonderBuilding":
                    // the buildings of the player's own wonder that it moved or placed, by build_id
                    foreach (JsonNode b in req["map"] as JsonArray ?? new JsonArray())
                    {
                        JsonNode kept = WonderBuilding(p, Int(b["build_id"]));
                        if (kept != null)
                        {
                            kept["position"] = Int(b["position"]);
                        }
                    }
                    return ans;
                case "wonder.enhanceItem":
                    // a wonder building enhanced: 10 silver for 10 experience; code 1 when the silver is short
                    JsonObject currency = (JsonObject)WonderOf(p)["currency"];
                    JsonNode building = WonderBuilding(p, Int(req["build_id"]));
                    if (building == null || Int(currency["wonder_sliver"]) < 10)
                    {
                        ans["code"] = 1;
                        return ans;
                    }
                    currency["wonder_sliver"] = Int(currency["wonder_sliver"]) - 10;
                    building["exp"] = Int(building["exp"]) + 10;
                    ans["currency"] = new JsonObject { ["wonder_gold"] = Int(currency["wonder_gold"]), ["wonder_sliver"] = Int(currency["wonder_sliver"]) };
                    ans["build_data"] = building.DeepClone();
                    return ans;
            }
            return null;
        }

        /// <summary>A signed-up guild's opponent in the war: another guild, one signed up for the same war (their wars overlap) first; kept with the war once it began (till the next sign-up).</summary>
        JsonObject WarOpponent(JsonObject union)
        {
            if (Unions[Str(union?["war_opponent"]) ?? ""] is JsonObject kept)
            {
                return kept;
            }
            JsonObject opponent = null;
            System.Func<JsonNode, bool> sameWar = u => System.Math.Abs(Int(u["war_signup"]) - Int(union["war_signup"])) < WarEnd(0);
            foreach (var u in Unions)
            {
                if (union != null && Str(u.Value["union_id"]) != Str(union["union_id"]) && (opponent == null || sameWar(u.Value) && !sameWar(opponent)))
                {
                    opponent = (JsonObject)u.Value;
                }
            }
            if (opponent != null && WarState(union) != "signup")
            {
                union["war_opponent"] = Str(opponent["union_id"]);
                SaveUnions();
            }
            return opponent;
        }

        /// <summary>
        /// A guild's member in the war as its block house shows it: its attacks left, the stars and destruction the best attack
        /// of the other guild took from it, and whether the player may still attack it.
        /// </summary>
        JsonObject WarMember(JsonObject p, JsonObject warring, string uid)
        {
            JsonObject my = KeptUnion(p);
            JsonObject m = mPlayers.ByUid(uid);
            JsonNode best = null;
            foreach (JsonNode a in WarAttacks(warring == my ? WarOpponent(my) : my, null, uid, my))
            {
                best = best == null || Int(a["star"]) * 1000 + Int(a["rate"]) > Int(best["star"]) * 1000 + Int(best["rate"]) ? a : best;
            }
            return new JsonObject
            {
                ["uid"] = uid, ["nickname"] = (string)m["nickname"], ["index"] = MemberIndex(warring, uid), ["level"] = 1, ["town"] = 0,
                ["left_attacks"] = 2 - WarAttacks(warring, uid, null, my).Count, ["total_vol"] = 20, ["castle_soldiers"] = m["ewar_castle"]?.DeepClone() ?? new JsonArray(),
                ["can_attack"] = WarAttacks(my, (string)p["uid"], null).Count < 2 && WarAttacks(my, (string)p["uid"], uid).Count == 0 ? 1 : 0,
                ["win_reward"] = new JsonObject { ["gold"] = 100 }, ["lost_star"] = Int(best?["star"]), ["attack_rate"] = Int(best?["rate"]),
                ["best_be_atk_index"] = Int(best?["index"]), ["best_be_atk_name"] = Str(best?["nickname"]) ?? "", ["best_be_atk_battle_id"] = Str(best?["battle_id"]) ?? "",
            };
        }

        static JsonObject WarUnion(JsonObject union)
        {
            return new JsonObject { ["union_id"] = Str(union["union_id"]), ["name"] = Str(union["name"]), ["flag"] = Int(union["flag"]), ["win"] = 0, ["lost"] = 0 };
        }

        /// <summary>A player's wonder: its currency and its buildings, one wonder of cnf_client_wonders' first row to begin with.</summary>
        static JsonObject WonderOf(JsonObject p)
        {
            if (!(p["wonder"] is JsonObject wonder))
            {
                p["wonder"] = wonder = new JsonObject
                {
                    ["currency"] = new JsonObject { ["wonder_gold"] = 0, ["wonder_sliver"] = 100 },
                    ["map"] = new JsonArray(new JsonObject { ["build_type"] = 5555, ["build_id"] = 5555, ["level"] = 0, ["position"] = 0, ["wonder_id"] = 1, ["exp"] = 0, ["percent"] = 0 }),
                };
            }
            return wonder;
        }

        static JsonNode WonderBuilding(JsonObject p, int buildId)
        {
            foreach (JsonNode b in (JsonArray)WonderOf(p)["map"])
            {
                if (Int(b["build_id"]) == buildId)
                {
                    return b;
                }
            }
            return null;
        }
    }
}
