// Stand-in for the game's servers, part of the HTTP API (Api): the map editor's upload of the default level.
using System.IO;
using System.Text.Json.Nodes;

namespace Server
{
    public sealed partial class Api
    {
        /// <summary>setting.uploadMapData: the edited map's buildings become the default level, kept in default-map.json beside the players.</summary>
        JsonObject UploadMapData(JsonObject req)
        {
            File.WriteAllText(Path.Combine(mPlayers.Dir, "default-map.json"), (req["map"] ?? new JsonArray()).ToJsonString());
            return Ok();
        }
    }
}
