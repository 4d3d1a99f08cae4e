// Stand-in for the game's servers, part of the HTTP API (Api): news, mail (message.*), the battle logs, horns (chat.*) and the
// leaderboards (lb.*, the guilds' union.getTopUnions), from the players' kept state.
using System;
using System.Collections.Generic;
using System.Text.Json.Nodes;

namespace Server
{
    public sealed partial class Api
    {
        /// <summary>The server's one notice, which the announcement file and the system news give.</summary>
        internal const string NoticeTitle = "Local server";
        internal const string NoticeText = "This game talks to a local stand-in server.";

        JsonObject Social(JsonObject p, JsonObject req, string api)
        {
            JsonObject ans = Ok();
            ans["ret"] = true;
            switch (api)
            {
                case "message.getSystemNews":
                    ans["data"] = new JsonArray(new JsonObject { ["id"] = "1", ["title"] = NoticeTitle, ["content"] = NoticeText, ["msg_type"] = 0, ["sent_ts"] = mStart, ["display_weight"] = 0 });
                    break;
                case "message.getUserMessages":
                    if (p["messages"] == null)
                    {
                        // a new player's first mail: the server's welcome, with 100 gold
                        p["messages"] = new JsonArray(new JsonObject
                        {
                            ["msg_guid"] = (string)p["uid"] + "-welcome", ["msg_type"] = 1, ["sent_ts"] = Now, ["content"] = "Welcome! Here is some gold to start with.",
                            ["attach"] = new JsonArray(new JsonObject { ["id"] = 401, ["num"] = 100 }),
                        });
                    }
                    ans["data"] = p["messages"].DeepClone();
                    break;
                case "message.readMessages":
                    // a read mail is taken from the player's messages
                    JsonArray kept = p["messages"] as JsonArray ?? new JsonArray();
                    HashSet<string> ids = new HashSet<string>();
                    foreach (JsonNode n in req["ids"] as JsonArray ?? new JsonArray())
                    {
                        ids.Add(Str(n));
                    }
                    ans["return"] = 0;
                    ans["items"] = new JsonArray();
                    for (int i = kept.Count - 1; i >= 0; i--)
                    {
                        if (ids.Contains(Str(kept[i]["msg_guid"])))
                        {
                            // its gifts (gems 400, gold 401, food 402, iron 403) go into the player's stores
                            foreach (JsonNode a in kept[i]["attach"] as JsonArray ?? new JsonArray())
                            {
                                string res = Int(a["id"]) == 400 ? "gem" : Int(a["id"]) == 401 ? "gold" : Int(a["id"]) == 402 ? "oil" : "iron";
                                p["role"][res] = Int(p["role"][res]) + Int(a["num"]);
                            }
                            JsonArray bag = p["items"] as JsonArray ?? new JsonArray();
                            p["items"] = bag;
                            foreach (JsonNode item in kept[i]["items"] as JsonArray ?? new JsonArray())
                            {
                                bag.Add(item.DeepClone());
                                ((JsonArray)ans["items"]).Add(item.DeepClone());
                            }
                            kept.RemoveAt(i);
                            ans["return"] = 1;
                        }
                    }
                    ans["gem"] = Int(p["role"]["gem"]);
                    break;
                case "message.sendUnionMessage":
                    // a guild's invitation, into the mail of the player asked
                    JsonObject to = mPlayers.ByUid(Str(req["receive_id"]));
                    JsonObject union = GuildOf(p);
                    if (to == null || union == null)
                    {
                        ans["return"] = string.Empty;
                        break;
                    }
                    JsonArray box = to["messages"] as JsonArray ?? new JsonArray();
                    to["messages"] = box;
                    box.Add(new JsonObject
                    {
                        ["msg_guid"] = (string)p["uid"] + "-" + Now + "-" + box.Count, ["msg_type"] = 2, ["sent_ts"] = Now,
                        ["send_id"] = (string)p["uid"], ["send_name"] = (string)p["nickname"], ["exp"] = Int(p["role"]["exp"]),
                        ["union_id"] = Str(union["union_id"]), ["name"] = Str(union["name"]), ["flag"] = Int(union["flag"]),
                    });
                    mPlayers.Save(to);
                    if (Invite != null)
                    {
                        Invite((string)to["uid"], Str(union["union_id"]), Str(union["name"]), Int(union["flag"]), (string)p["uid"], (string)p["nickname"]);
                    }
                    ans["return"] = 1;
                    break;
                // the battles against the player, kept in its battle_logs (each as battle.getBattleResult gives it) where a
                // battle's end puts them: the new ones since the last look, their ids, and the logs of the ids asked
                case "battle.getFastBattleLog":
                    JsonArray fast = new JsonArray();
                    foreach (JsonNode n in p["battle_logs"] as JsonArray ?? new JsonArray())
                    {
                        if (Int(n["battle_time"]) > Int(p["battle_logs_seen"]))
                        {
                            fast.Add(new JsonObject { ["nickname"] = Str(n["nickname"]), ["exp"] = Int(n["exp"]), ["achieve_point"] = Int(n["achieve_point"]), ["timestamp"] = Int(n["battle_time"]), ["is_world_battle"] = Int(n["is_world_battle"]) });
                        }
                    }
                    p["battle_logs_seen"] = Now;
                    ans["data"] = fast;
                    break;
                case "battle.getBattleIds":
                    JsonArray battles = new JsonArray();
                    foreach (JsonNode n in p["battle_logs"] as JsonArray ?? new JsonArray())
                    {
                        battles.Add(new JsonObject { ["id"] = Str(n["battle_id"]) });
                    }
                    ans["ids"] = battles;
                    break;
                case "battle.getBattleResult":
                    HashSet<string> asked = new HashSet<string>();
                    foreach (JsonNode n in req["battle_ids"] as JsonArray ?? new JsonArray())
                    {
                        asked.Add(Str(n));
                    }
                    JsonObject logs = new JsonObject();
                    foreach (JsonNode n in p["battle_logs"] as JsonArray ?? new JsonArray())
                    {
                        if (asked.Contains(Str(n["battle_id"])))
                        {
                            logs[Str(n["battle_id"])] = n.DeepClone();
                        }
                    }
                    ans["data"] = logs;
                    break;
                case "lb.getTop":
                case "lb.getTopWorld":
                    ans["players"] = Ranked(Int(req["number"]), o => true);
                    break;
                case "chat.sendHorn":
                    return Horn(p, req);
                case "chat.getFreeBugle":
                    ans["free_bugle"] = FreeHorns(p);
                    ans["free_recruit"] = 0;
                    ans["free_ask"] = 0;
                    break;
                case "union.getTopUnions":
                    ans["unions"] = TopUnions(Int(req["start"]), Int(req["number"]));
                    break;
                case "union.getTopUnionsAwardsDetail":
                    // the gems the top three guilds' members win a season, five a rank (caesar, praetor, goddess, elder, knight)
                    ans["awards"] = new JsonArray(500, 300, 200, 100, 50, 300, 200, 100, 50, 30, 100, 50, 30, 20, 10);
                    ans["total"] = 3;
                    break;
                case "lb.getTopCaesar":
                    // the guilds' leaders (role grade 4, Caesar)
                    ans["players"] = Ranked(Int(req["number"]), o => GuildOf(o) is JsonObject u && Int(u["role_grade"]) == 4);
                    break;
            }
            return ans;
        }

        readonly int mStart = Now;

        /// <summary>The player's guild (union_id, name, flag, level, role_grade), null for none.</summary>
        JsonObject GuildOf(JsonObject o)
        {
            return UnionOf(o);
        }

        /// <summary>Passes a message of the world's (uid, name, guild, type, colour, text) to every player on the socket.</summary>
        public Action<string, string, string, short, short, string> Global;

        /// <summary>Tells the player invited (uid) of a guild's invitation (guild id, name and flag, inviter's uid and name) on the socket.</summary>
        public Action<string, string, string, int, string, string> Invite;

        /// <summary>
        /// A horn (chat.sendHorn of a type: a horn item of the player's, item_guid, or else the day's free horn) goes to every
        /// player; answers the item as it is now or the free horns left. Code 1 without such an item or free horn.
        /// </summary>
        JsonObject Horn(JsonObject p, JsonObject req)
        {
            JsonObject ans = req["item_guid"] != null ? UseItem(p, req) : Ok();
            if (req["item_guid"] == null)
            {
                int left = FreeHorns(p);
                ans["code"] = left > 0 ? 0 : 1;
                p["free_bugle"] = ans["free_bugle"] = Math.Max(0, left - 1);
            }
            if (Int(ans["code"]) == 0 && Global != null)
            {
                Global((string)p["uid"], (string)p["nickname"], GuildOf(p) is JsonObject u ? Str(u["union_id"]) : string.Empty, (short)Int(req["type"]), 0, Str(req["message"]));
            }
            return ans;
        }

        /// <summary>The player's free horns today: one a day.</summary>
        static int FreeHorns(JsonObject p)
        {
            int today = Now / 86400;
            if (Int(p["free_bugle_day"]) != today)
            {
                p["free_bugle_day"] = today;
                p["free_bugle"] = 1;
            }
            return Int(p["free_bugle"]);
        }

        /// <summary>
        /// The guilds (a player's guild: its "union", union_id, name, flag, level, max_num, role_grade) by repute, the
        /// achievement points of their members, highest first; from start, as many as asked (all for 0).
        /// </summary>
        JsonArray TopUnions(int start, int number)
        {
            Dictionary<string, JsonObject> unions = new Dictionary<string, JsonObject>();
            foreach (JsonObject o in mPlayers.All)
            {
                if (!(GuildOf(o) is JsonObject u) || string.IsNullOrEmpty(Str(u["union_id"])))
                {
                    continue;
                }
                JsonObject g;
                if (!unions.TryGetValue(Str(u["union_id"]), out g))
                {
                    unions[Str(u["union_id"])] = g = new JsonObject
                    {
                        ["union_id"] = Str(u["union_id"]), ["name"] = Str(u["name"]), ["flag"] = Int(u["flag"]), ["level"] = Math.Max(1, Int(u["level"])),
                        ["max_num"] = UnionMaxMembers, ["repute"] = 0, ["cur_num"] = 0,
                    };
                }
                g["repute"] = Int(g["repute"]) + Int(o["role"]["achieve_point"]);
                g["cur_num"] = Int(g["cur_num"]) + 1;
            }
            List<JsonObject> all = new List<JsonObject>(unions.Values);
            all.Sort((a, b) => Int(b["repute"]).CompareTo(Int(a["repute"])));
            JsonArray ranked = new JsonArray();
            for (int i = Math.Max(0, start); i < all.Count && (number <= 0 || i < start + number); i++)
            {
                all[i]["rank"] = i + 1;
                ranked.Add(all[i]);
            }
            return ranked;
        }

        /// <summary>The players (as many as asked, all for 0) by achievement points, highest first (ties by uid), with their guild.</summary>
        JsonArray Ranked(int number, System.Func<JsonObject, bool> which)
        {
            List<JsonObject> all = mPlayers.All.FindAll(o => which(o));
            all.Sort((a, b) => (Int(b["role"]["achieve_point"]), Int(a["uid"])).CompareTo((Int(a["role"]["achieve_point"]), Int(b["uid"]))));
            JsonArray ranked = new JsonArray();
            for (int i = 0; i < all.Count && (number <= 0 || i < number); i++)
            {
                JsonObject o = all[i];
                JsonObject u = GuildOf(o);
                ranked.Add(new JsonObject
                {
                    ["uid"] = (string)o["uid"], ["nickname"] = (string)o["nickname"], ["union_id"] = u == null ? string.Empty : Str(u["union_id"]),
                    ["name"] = u == null ? string.Empty : Str(u["name"]), ["flag"] = u == null ? 0 : Int(u["flag"]),
                    ["achieve_point"] = Int(o["role"]["achieve_point"]), ["exp"] = Int(o["role"]["exp"]), ["rank"] = i + 1,
                    ["avatar"] = Int(o["role"]["avatar"]), ["avatar_frame"] = Int(o["role"]["avatar_frame"]), ["server_id"] = Int(o["server_id"]), ["upward_level"] = Int(o["ladder"]),
                });
            }
            return ranked;
        }
    }
}
