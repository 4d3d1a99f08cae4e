// Stand-in for the game's servers, part of the HTTP API (Api): news, mail (message.*) and the leaderboards (lb.*),
// from the players' kept state.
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
                    ans["data"] = p["messages"] is JsonArray mails ? mails.DeepClone() : new JsonArray();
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
                    for (int i = kept.Count - 1; i >= 0; i--)
                    {
                        if (ids.Contains(Str(kept[i]["msg_guid"])))
                        {
                            kept.RemoveAt(i);
                            ans["return"] = 1;
                        }
                    }
                    ans["gem"] = Int(p["role"]["gem"]);
                    ans["items"] = new JsonArray();
                    break;
                case "message.sendUnionMessage":
                    // a guild's invitation, into the mail of the player asked
                    JsonObject to = mPlayers.ByUid(Str(req["receive_id"]));
                    JsonObject union = p["union"] as JsonObject;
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
                    ans["return"] = 1;
                    break;
                case "lb.getTop":
                case "lb.getTopWorld":
                    ans["players"] = Ranked(Int(req["number"]), o => true);
                    break;
                case "lb.getTopCaesar":
                    // the guilds' leaders (role grade 1, Caesar)
                    ans["players"] = Ranked(Int(req["number"]), o => o["union"] is JsonObject u && Int(u["role_grade"]) == 1);
                    break;
            }
            return ans;
        }

        readonly int mStart = Now;

        /// <summary>The players (as many as asked, all for 0) by achievement points, highest first, with their guild.</summary>
        JsonArray Ranked(int number, System.Func<JsonObject, bool> which)
        {
            List<JsonObject> all = mPlayers.All.FindAll(o => which(o));
            all.Sort((a, b) => Int(b["role"]["achieve_point"]).CompareTo(Int(a["role"]["achieve_point"])));
            JsonArray ranked = new JsonArray();
            for (int i = 0; i < all.Count && (number <= 0 || i < number); i++)
            {
                JsonObject o = all[i];
                JsonObject u = o["union"] as JsonObject;
                ranked.Add(new JsonObject
                {
                    ["uid"] = (string)o["uid"], ["nickname"] = (string)o["nickname"], ["union_id"] = u == null ? string.Empty : Str(u["union_id"]),
                    ["name"] = u == null ? string.Empty : Str(u["name"]), ["flag"] = u == null ? 0 : Int(u["flag"]),
                    ["achieve_point"] = Int(o["role"]["achieve_point"]), ["exp"] = Int(o["role"]["exp"]), ["rank"] = i + 1,
                    ["avatar"] = Int(o["role"]["avatar"]), ["avatar_frame"] = Int(o["role"]["avatar_frame"]), ["server_id"] = Int(o["server_id"]), ["upward_level"] = 0,
                });
            }
            return ranked;
        }
    }
}
