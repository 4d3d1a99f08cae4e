// Stand-in for the game's servers, part of the HTTP API (Api): a guild's red packet (its founder's gift, the --union-red-packet
// setting) and its grabs by the guild's members.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;

namespace Server
{
    public sealed partial class Api
    {
        /// <summary>The gems of the red packet a guild's founder leaves for the guild when founding it (--union-red-packet); 0: none.</summary>
        public static int UnionRedPacketGems;

        /// <summary>How many members may grab a guild's red packet, each an equal share of its gems.</summary>
        const int UnionRedPacketGrabs = 5;

        /// <summary>The founder's red packet kept in the new guild (its red_packet), where the setting gives one.</summary>
        void NewUnionRedPacket(JsonObject u, JsonObject founder)
        {
            if (UnionRedPacketGems <= 0)
            {
                return;
            }
            u["red_packet"] = new JsonObject
            {
                ["redpack_id"] = "union-" + Str(u["union_id"]), ["union_id"] = Str(u["union_id"]), ["owner_uid"] = (string)founder["uid"],
                ["owner_nickname"] = (string)founder["nickname"], ["max_gem"] = UnionRedPacketGems, ["max_num"] = UnionRedPacketGrabs,
                ["current_num"] = 0, ["send_ts"] = Now, ["desc"] = "A gift for the guild", ["history"] = new JsonArray(),
            };
        }

        /// <summary>The guild's red packet that members may still grab, as the socket passes it to the guild's chats: id, owner uid and name, grabs, desc; null for none.</summary>
        public (string id, string uid, string name, int current, int max, string desc)? OpenUnionRedPacket(string unionId)
        {
            lock (mPlayers.Lock)
            {
                JsonObject pack = (Unions[unionId ?? string.Empty] as JsonObject)?["red_packet"] as JsonObject;
                if (pack == null || Int(pack["current_num"]) >= Int(pack["max_num"]))
                {
                    return null;
                }
                return (Str(pack["redpack_id"]), Str(pack["owner_uid"]), Str(pack["owner_nickname"]), Int(pack["current_num"]), Int(pack["max_num"]), Str(pack["desc"]));
            }
        }

        /// <summary>
        /// redpack.getUnionPackState: the guild's packet redpack_id and its grabs (history), with code 0 where the player may grab it,
        /// -12 where the player has, -11 where all grabs are taken, -10 for a player of another guild, -13 for no such packet.
        /// redpack.getUnionPack: the same, and where the code is 0 the player's share (the packet's gems / its grabs) goes to its gems (kept).
        /// </summary>
        JsonObject UnionRedPack(JsonObject p, JsonObject req, string api)
        {
            string id = Str(req["redpack_id"]) ?? string.Empty;
            JsonObject pack = Unions.Select(kv => kv.Value?["red_packet"] as JsonObject).FirstOrDefault(r => r != null && Str(r["redpack_id"]) == id);
            JsonArray history = pack?["history"] as JsonArray;
            int code = pack == null ? -13 : p["union"] == null || Str(p["union"]["union_id"]) != Str(pack["union_id"]) ? -10
                : history.Any(h => Str(h["uid"]) == (string)p["uid"]) ? -12 : Int(pack["current_num"]) >= Int(pack["max_num"]) ? -11 : 0;
            JsonObject role = (JsonObject)p["role"];
            if (code == 0 && api == "redpack.getUnionPack")
            {
                int share = Int(pack["max_gem"]) / Int(pack["max_num"]);
                role["gem"] = Int(role["gem"]) + share;
                history.Add(new JsonObject { ["uid"] = (string)p["uid"], ["nickname"] = (string)p["nickname"], ["num"] = share });
                pack["current_num"] = Int(pack["current_num"]) + 1;
                SaveUnions();
                mPlayers.Save(p);
            }
            JsonObject ans = Ok();
            ans["code"] = code;
            ans["gem"] = Int(role["gem"]);
            if (pack != null)
            {
                JsonObject shown = (JsonObject)pack.DeepClone();
                shown.Remove("history");
                ans["redpack"] = shown;
                ans["history"] = history.DeepClone();
            }
            return ans;
        }
    }
}
