// Stand-in for the game's servers, part of the HTTP API (Api): the guild's soldiers, a member's request for its empire
// castle (kept in its "union" as "request") and the soldiers a fellow member sends to it (into the castle's castle_soldiers).
using System;
using System.Text.Json.Nodes;

namespace Server
{
    public sealed partial class Api
    {
        /// <summary>Passes a soldier request (guild, uid, name, message id, castle's room taken and in all) to the guild's players on the socket.</summary>
        public Action<string, string, string, string, int, int> ArmyRequest;

        /// <summary>Tells the player (uid) on the socket of a soldier (its avatar id and level) a member (name) sent to its castle.</summary>
        public Action<string, string, string, int> Donated;

        /// <summary>
        /// union.requestSoldier: the player's request for its castle (cur_vol of total_vol taken), kept and passed to the guild;
        /// union.sendSoldierV2: a soldier (soldier_data's avatar_id, level, vol) sent to the member receive_id's open request
        /// message_id, from the sender's kept camp into its castle_soldiers. ret false for a player in no guild, another guild's member or no room left.
        /// </summary>
        JsonObject Soldiers(JsonObject p, JsonObject req, string api)
        {
            JsonObject u = UnionOf(p);
            if (api == "union.requestSoldier")
            {
                if (u == null)
                {
                    return Ret(false);
                }
                JsonObject request = new JsonObject { ["message_id"] = "army-" + (string)p["uid"] + "-" + Now, ["cur"] = Int(req["cur_vol"]), ["max"] = Int(req["total_vol"]) };
                p["union"]["request"] = request;
                ArmyRequest?.Invoke(Str(u["union_id"]), (string)p["uid"], (string)p["nickname"], Str(request["message_id"]), Int(request["cur"]), Int(request["max"]));
                return Ret(true);
            }
            JsonObject to = mPlayers.ByUid(Str(req["receive_id"]));
            JsonObject asked = to?["union"]?["request"] as JsonObject;
            JsonObject soldier = req["soldier_data"] as JsonObject;
            int vol = soldier == null ? 0 : Int(soldier["vol"]);
            if (u == null || asked == null || UnionOf(to) is not JsonObject tu || Str(tu["union_id"]) != Str(u["union_id"])
                || Str(asked["message_id"]) != Str(req["message_id"]) || vol <= 0 || Int(asked["cur"]) + vol > Int(asked["max"]))
            {
                return Ret(false);
            }
            asked["cur"] = Int(asked["cur"]) + vol;
            JsonArray troops = to["role"]["castle_soldiers"] as JsonArray ?? new JsonArray();
            to["role"]["castle_soldiers"] = troops;
            JsonObject same = null;
            foreach (JsonNode t in troops)
            {
                same = Int(t["avatar_id"]) == Int(soldier["avatar_id"]) && Int(t["level"]) == Int(soldier["level"]) ? (JsonObject)t : same;
            }
            if (same == null)
            {
                troops.Add(same = new JsonObject { ["avatar_id"] = Int(soldier["avatar_id"]), ["level"] = Int(soldier["level"]), ["num"] = 0 });
            }
            same["num"] = Int(same["num"]) + 1;
            LeaveCamp(p, Int(soldier["avatar_id"]));
            p["union"]["send_solider_num"] = Int(p["union"]["send_solider_num"]) + 1;
            mPlayers.Save(to);
            ArmyRequest?.Invoke(Str(u["union_id"]), (string)to["uid"], (string)to["nickname"], Str(asked["message_id"]), Int(asked["cur"]), Int(asked["max"]));
            Donated?.Invoke((string)to["uid"], (string)p["nickname"], Str(soldier["avatar_id"]), Int(soldier["level"]));
            JsonObject ans = Ret(true);
            ans["message_id"] = Str(asked["message_id"]);
            return ans;
        }

        /// <summary>A soldier sent (avatar id) leaves the sender's kept camp (a military camp's military_list), as it leaves the client's.</summary>
        static void LeaveCamp(JsonObject p, int avatarId)
        {
            JsonObject sent = null;
            foreach (var kv in (JsonObject)p["buildings"])
            {
                foreach (JsonNode a in kv.Value?["military_list"] as JsonArray ?? new JsonArray())
                {
                    sent = sent == null && Int(a["avatar_id"]) == avatarId && Int(a["num"]) > 0 ? (JsonObject)a : sent;
                }
            }
            if (sent != null)
            {
                sent["num"] = Int(sent["num"]) - 1;
                if (Int(sent["num"]) <= 0)
                {
                    ((JsonArray)sent.Parent).Remove(sent);
                }
            }
        }
    }
}
