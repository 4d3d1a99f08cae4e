// Stand-in for the game's servers, part of the HTTP API (Api): a done tutorial mission's reward picked (mission.pickNewMission),
// from the player's kept missions (tutorial_data) and cnf_client_tutorials' rows (its complete value and gem rewards).
using System;
using System.IO;
using System.Text.Json.Nodes;

namespace Server
{
    public sealed partial class Api
    {
        /// <summary>The mission (mission_id) picked once its progress reaches its row's complete value: kept picked, its gems
        /// (IconDiamond rewards) into the player's; code 1 for a mission not done or picked already.</summary>
        JsonObject PickMission(JsonObject p, JsonObject req)
        {
            string id = Str(req["mission_id"]);
            JsonObject row = null;
            JsonObject tables = (JsonObject)JsonNode.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Config", "cnf_client_tutorials-cnf_client_tutorial_intros.json")));
            foreach (JsonNode r in (JsonArray)tables["cnf_client_tutorials"])
            {
                row = Str(r["id"]) == id ? (JsonObject)r : row;
            }
            JsonObject mission = null;
            foreach (JsonNode m in p["tutorial_data"] as JsonArray ?? new JsonArray())
            {
                mission = Str(m["id"]) == id ? (JsonObject)m : mission;
            }
            if (row == null || mission == null || Int(mission["is_picked"]) != 0 || Int(mission["progress"]) < Int(row["complete_val"]))
            {
                JsonObject no = new JsonObject { ["code"] = 1 };
                no["mission"] = mission?.DeepClone();
                return no;
            }
            mission["is_picked"] = 1;
            JsonObject role = (JsonObject)p["role"];
            for (int i = 1; i <= 3; i++)
            {
                if (Str(row["reward_icon_" + i]) == "IconDiamond")
                {
                    role["gem"] = Int(role["gem"]) + Int(row["reward_num_" + i]);
                }
            }
            JsonObject ans = Ok();
            ans["mission"] = mission.DeepClone();
            ans["res"] = Res(role);
            ans["items"] = new JsonArray();
            return ans;
        }
    }
}
