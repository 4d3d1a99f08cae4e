// Stand-in for the game's servers, part of the HTTP API (Api): the player's feedback reports, kept with the player.
using System.Text.Json.Nodes;

namespace Server
{
    public sealed partial class Api
    {
        /// <summary>
        /// report.send keeps a report (its type and text, not yet dealt with); report.getReports answers the player's
        /// reports, oldest first, with the fields the feedback window reads.
        /// </summary>
        JsonObject Reports(JsonObject p, JsonObject req, string api)
        {
            JsonArray reports = p["reports"] as JsonArray ?? new JsonArray();
            p["reports"] = reports;
            JsonObject ans = Ok();
            if (api == "report.send")
            {
                reports.Add(new JsonObject { ["id"] = (reports.Count + 1).ToString(), ["type"] = Int(req["type"]), ["reason"] = Str(req["reason"]) ?? string.Empty, ["deal_result"] = string.Empty, ["send_ts"] = Now });
                return ans;
            }
            ans["ret"] = true;
            ans["reports"] = reports.DeepClone();
            return ans;
        }
    }
}
