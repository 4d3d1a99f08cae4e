// Stand-in for the game's servers, part of the HTTP API (Api): the guilds (union.*), kept in one file beside the players',
// each with its name, slogan, flag, join restriction, level and members (uids; each member's role_grade in its player's "union").
using System;
using System.IO;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace Server
{
    public sealed partial class Api
    {
        const int UnionMaxMembers = 50;
        const int Patriarch = 4, Member = 1;

        JsonObject mUnions;

        /// <summary>The guilds by union_id, read from the data folder's unions/unions.json once.</summary>
        JsonObject Unions
        {
            get
            {
                if (mUnions == null)
                {
                    string file = UnionsFile;
                    mUnions = File.Exists(file) ? (JsonObject)JsonNode.Parse(File.ReadAllText(file)) : new JsonObject();
                }
                return mUnions;
            }
        }

        string UnionsFile { get { return Path.Combine(mPlayers.Dir, "unions", "unions.json"); } }

        void SaveUnions()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(UnionsFile));
            File.WriteAllText(UnionsFile, Unions.ToJsonString(new JsonSerializerOptions { WriteIndented = true }));
        }

        /// <summary>The answer to a union.* api, from and into the kept guilds; null for another api.</summary>
        JsonObject Guild(JsonObject p, JsonObject req, string api)
        {
            switch (api)
            {
                case "union.beforeCreate":
                    JsonObject status = Ok();
                    status["allow"] = p["union"] == null ? 1 : 0;
                    status["next_time"] = 0;
                    return status;
                case "union.createUnion":
                    return CreateUnion(p, req);
                case "union.getRandomUnions":
                case "union.getTopUnions":
                case "union.getUnionsWithName":
                    return UnionList(api == "union.getUnionsWithName" ? Str(req["name"]) ?? string.Empty : null, Int(req["number"]));
                case "union.unionOp":
                    return UnionOp(p, req);
                case "union.updateMemberResponsibility":
                    // a patriarch or praetor sets a fellow member's duty
                    JsonObject member = mPlayers.ByUid(Str(req["member_uid"]));
                    bool may = member != null && member["union"] != null && p["union"] != null && Int(p["union"]["role_grade"]) >= 3
                        && Str(member["union"]["union_id"]) == Str(p["union"]["union_id"]);
                    if (may)
                    {
                        member["union"]["role_grade"] = Int(req["rsp_val"]);
                        mPlayers.Save(member);
                    }
                    return Ret(may);
            }
            return null;
        }

        static JsonObject Ret(bool ret)
        {
            JsonObject ans = Ok();
            ans["ret"] = ret;
            return ans;
        }

        /// <summary>A new guild with the player as its patriarch; ret false for a player in a guild or a name taken.</summary>
        JsonObject CreateUnion(JsonObject p, JsonObject req)
        {
            string name = Str(req["name"]) ?? string.Empty;
            bool taken = false;
            foreach (var kv in Unions)
            {
                taken |= string.Equals(Str(kv.Value["name"]), name, StringComparison.OrdinalIgnoreCase);
            }
            if (taken || name.Length == 0 || p["union"] != null)
            {
                return Ret(false);
            }
            int id = 1;
            while (Unions[id.ToString()] != null)
            {
                id++;
            }
            Unions[id.ToString()] = new JsonObject
            {
                ["union_id"] = id.ToString(), ["name"] = name, ["slogan"] = Str(req["slogan"]) ?? string.Empty, ["flag"] = Int(req["flag"]),
                ["restriction"] = Int(req["restriction"]), ["level"] = 1, ["star"] = 0, ["members"] = new JsonArray(),
            };
            NewUnionRedPacket((JsonObject)Unions[id.ToString()], p);
            Enter(p, id.ToString(), Patriarch);
            JsonObject ans = UnionOf(p);
            ans["code"] = 0;
            ans["ret"] = true;
            return ans;
        }

        /// <summary>The player in the guild with a duty: the newest member first in the guild's list.</summary>
        void Enter(JsonObject p, string unionId, int grade)
        {
            ((JsonArray)Unions[unionId]["members"]).Insert(0, (string)p["uid"]);
            JsonObject u = (JsonObject)Unions[unionId];
            p["union"] = new JsonObject { ["union_id"] = unionId, ["role_grade"] = grade, ["name"] = Str(u["name"]), ["flag"] = Int(u["flag"]), ["level"] = Int(u["level"]), ["max_num"] = UnionMaxMembers };
            SaveUnions();
        }

        /// <summary>The guild the player is in, as the server keeps it: null for none.</summary>
        JsonObject KeptUnion(JsonObject p)
        {
            return p["union"] == null ? null : Unions[Str(p["union"]["union_id"])] as JsonObject;
        }

        /// <summary>The player's guild as the client keeps it (api.getRoleVar's union): null for none.</summary>
        JsonObject UnionOf(JsonObject p)
        {
            JsonObject u = KeptUnion(p);
            if (u == null)
            {
                return null;
            }
            return new JsonObject
            {
                ["union_id"] = Str(u["union_id"]), ["name"] = Str(u["name"]), ["role_grade"] = Int(p["union"]["role_grade"]),
                ["flag"] = Int(u["flag"]), ["restriction"] = Int(u["restriction"]), ["level"] = Int(u["level"]),
            };
        }

        /// <summary>The guild's reputation: its members' trophies.</summary>
        int Repute(JsonObject u)
        {
            int repute = 0;
            foreach (JsonNode uid in (JsonArray)u["members"])
            {
                JsonObject m = mPlayers.ByUid(Str(uid));
                repute += m == null ? 0 : Int(m["role"]["achieve_point"]);
            }
            return repute;
        }

        /// <summary>Up to number guilds, by reputation (a name search: those whose name holds it).</summary>
        JsonObject UnionList(string name, int number)
        {
            var found = new System.Collections.Generic.List<JsonObject>();
            foreach (var kv in Unions)
            {
                if (name == null || Str(kv.Value["name"]).IndexOf(name, StringComparison.OrdinalIgnoreCase) >= 0)
                {
                    found.Add((JsonObject)kv.Value);
                }
            }
            found.Sort((a, b) => Repute(b).CompareTo(Repute(a)));
            JsonArray unions = new JsonArray();
            for (int i = 0; i < found.Count && (number <= 0 || i < number); i++)
            {
                JsonObject u = found[i];
                unions.Add(new JsonObject
                {
                    ["union_id"] = Str(u["union_id"]), ["name"] = Str(u["name"]), ["repute"] = Repute(u), ["cur_num"] = ((JsonArray)u["members"]).Count,
                    ["max_num"] = UnionMaxMembers, ["flag"] = Int(u["flag"]), ["level"] = Int(u["level"]), ["restriction"] = Int(u["restriction"]),
                    ["rank"] = i + 1, ["old_rank"] = i + 1,
                });
            }
            JsonObject ans = Ret(true);
            ans["unions"] = unions;
            return ans;
        }

        /// <summary>cmd add (join: ret false with union_check when the player has a guild or it is full), getMembers, kick, quit.</summary>
        JsonObject UnionOp(JsonObject p, JsonObject req)
        {
            string cmd = Str(req["cmd"]);
            JsonObject u = Unions[Str(req["union_id"]) ?? string.Empty] as JsonObject;
            if (cmd == "add")
            {
                if (u == null || p["union"] != null || ((JsonArray)u["members"]).Count >= UnionMaxMembers)
                {
                    JsonObject no = Ret(false);
                    no["union_check"] = new JsonObject { ["allow"] = 1, ["remain_count"] = 1, ["join_count"] = 0, ["next_time"] = 0 };
                    return no;
                }
                Enter(p, Str(u["union_id"]), Member);
                // the guild's chats are told of the new member (op 10, joined)
                GuildNotify?.Invoke(Str(u["union_id"]), 10, (string)p["uid"], (string)p["nickname"], (string)p["uid"], (string)p["nickname"]);
                JsonObject ans = UnionOf(p);
                ans["code"] = 0;
                ans["ret"] = true;
                return ans;
            }
            if (cmd == "getMembers")
            {
                return u == null ? Ret(false) : Members(u);
            }
            JsonObject mine = KeptUnion(p);
            if (mine == null)
            {
                return Ret(false);
            }
            JsonObject leaving = cmd == "quit" ? p : cmd == "kick" && Int(p["union"]["role_grade"]) >= 3 ? mPlayers.ByUid(Str(req["kick_uid"])) : null;
            if (leaving == null || leaving["union"] == null || Str(leaving["union"]["union_id"]) != Str(mine["union_id"]))
            {
                return Ret(false);
            }
            Leave(leaving, mine);
            return Ret(true);
        }

        /// <summary>The player out of the guild: a patriarch's duty goes to the longest member, an empty guild is gone.</summary>
        void Leave(JsonObject p, JsonObject u)
        {
            JsonArray members = (JsonArray)u["members"];
            for (int i = members.Count - 1; i >= 0; i--)
            {
                if (Str(members[i]) == (string)p["uid"])
                {
                    members.RemoveAt(i);
                }
            }
            if (Int(p["union"]["role_grade"]) == Patriarch && members.Count > 0)
            {
                JsonObject heir = mPlayers.ByUid(Str(members[members.Count - 1]));
                heir["union"]["role_grade"] = Patriarch;
                mPlayers.Save(heir);
            }
            if (members.Count == 0)
            {
                Unions.Remove(Str(u["union_id"]));
            }
            p.Remove("union");
            mPlayers.Save(p);
            SaveUnions();
        }

        /// <summary>The guild's details and its members as the guild window lists them.</summary>
        JsonObject Members(JsonObject u)
        {
            JsonArray members = new JsonArray();
            foreach (JsonNode uid in (JsonArray)u["members"])
            {
                JsonObject m = mPlayers.ByUid(Str(uid));
                if (m == null)
                {
                    continue;
                }
                JsonObject role = (JsonObject)m["role"];
                members.Add(new JsonObject
                {
                    ["uid"] = (string)m["uid"], ["nickname"] = (string)m["nickname"], ["exp"] = Int(role["exp"]), ["achieve_point"] = Int(role["achieve_point"]),
                    ["role_grade"] = Int(m["union"]["role_grade"]), ["send_solider_num"] = Int(m["union"]["send_solider_num"]), ["star"] = 0,
                    ["activity_level"] = 0, ["last_offline_before"] = 0, ["union_achieve_point"] = 0, ["upward_level"] = 0,
                    ["avatar"] = 0, ["avatar_frame"] = 0, ["avatar_title"] = 0,
                });
            }
            JsonObject ans = Ret(true);
            ans["members"] = members;
            ans["union_id"] = Str(u["union_id"]);
            ans["max_num"] = UnionMaxMembers;
            ans["slogan"] = Str(u["slogan"]);
            ans["restriction"] = Int(u["restriction"]);
            ans["repute"] = Repute(u);
            ans["level"] = Int(u["level"]);
            ans["levelup"] = LevelUpStars(Int(u["level"]));
            ans["star"] = Int(u["star"]);
            ans["levelupV2"] = new JsonObject { ["type"] = "star", ["res_type"] = 0, ["number"] = LevelUpStars(Int(u["level"])) };
            return ans;
        }
    }
}
