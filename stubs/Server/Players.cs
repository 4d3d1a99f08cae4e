// Stand-in for the game's servers: each player's state, kept in memory and in one JSON file a player under the data folder.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace Server
{
    /// <summary>
    /// A player is a JsonObject: uid, device_id, server_id, nickname, the session token, role
    /// (resources and progress), buildings (by build_id), next_build_id, items, and whatever else
    /// the client stored (trainingQueue, tutorial_data...). A device gets one player a server.
    /// </summary>
    public sealed class Players
    {
        readonly string mDir;
        readonly Dictionary<string, JsonObject> mByUid = new Dictionary<string, JsonObject>();
        readonly Dictionary<(string, int), string> mUidByDevice = new Dictionary<(string, int), string>();
        int mNextUid = 10001;

        public Players(string dir)
        {
            mDir = dir;
            Directory.CreateDirectory(dir);
            // in the uid's order (a file a uid), which the lists of players keep
            foreach (string file in Directory.GetFiles(dir, "*.json").OrderBy(f => f.Length).ThenBy(f => f, StringComparer.Ordinal))
            {
                JsonObject p = JsonNode.Parse(File.ReadAllText(file)) as JsonObject;
                if (p == null)
                {
                    continue;
                }
                string uid = (string)p["uid"];
                mByUid[uid] = p;
                mUidByDevice[((string)p["device_id"], Api.Int(p["server_id"]))] = uid;
                mNextUid = Math.Max(mNextUid, int.Parse(uid) + 1);
            }
            if (!mByUid.ContainsKey(NeighbourUid))
            {
                // the other player whose village a search finds: the starting village, its tutorial done, trophies won (the top of the ranking)
                JsonObject n = Village.NewPlayer(NeighbourUid, "neighbour", 1);
                n["role"]["tutorial"] = -2;
                n["role"]["achieve_point"] = 120;
                mByUid[NeighbourUid] = n;
                mUidByDevice[("neighbour", 1)] = NeighbourUid;
                Save(n);
            }
        }

        /// <summary>The uid of the other player the server holds from the start (below the first device's).</summary>
        public const string NeighbourUid = "10000";

        public object Lock { get { return mByUid; } }

        /// <summary>The data folder.</summary>
        public string Dir { get { return mDir; } }

        /// <summary>The device's player on the server, made with the starting village when the device is new there.</summary>
        public JsonObject ByDevice(string deviceId, int serverId)
        {
            string uid;
            if (mUidByDevice.TryGetValue((deviceId, serverId), out uid))
            {
                return mByUid[uid];
            }
            uid = (mNextUid++).ToString();
            JsonObject p = Village.NewPlayer(uid, deviceId, serverId);
            mByUid[uid] = p;
            mUidByDevice[(deviceId, serverId)] = uid;
            Save(p);
            return p;
        }

        /// <summary>The device goes to the player uid (the account moved to it); the player the device had on its server keeps none.</summary>
        public void MoveDevice(string deviceId, string uid)
        {
            JsonObject p = ByUid(uid);
            if (p == null || string.IsNullOrEmpty(deviceId))
            {
                return;
            }
            string had;
            int server = Api.Int(p["server_id"]);
            if (mUidByDevice.TryGetValue((deviceId, server), out had) && had != uid)
            {
                mByUid[had]["device_id"] = string.Empty;
                Save(mByUid[had]);
            }
            mUidByDevice.Remove(((string)p["device_id"], server));
            p["device_id"] = deviceId;
            mUidByDevice[(deviceId, server)] = uid;
            Save(p);
        }

        public JsonObject ByUid(string uid)
        {
            JsonObject p;
            return uid != null && mByUid.TryGetValue(uid, out p) ? p : null;
        }

        /// <summary>Every player.</summary>
        public List<JsonObject> All { get { return new List<JsonObject>(mByUid.Values); } }

        /// <summary>The uid of a player not in skip and not under a shield at now, or null.</summary>
        public string AnyOther(ICollection<string> skip, int now)
        {
            foreach (KeyValuePair<string, JsonObject> kv in mByUid)
            {
                if (!skip.Contains(kv.Key) && Api.Int(kv.Value["role"]["shield_end_time"]) <= now)
                {
                    return kv.Key;
                }
            }
            return null;
        }

        /// <summary>A new session token for the player.</summary>
        public int NewToken(JsonObject p)
        {
            int t = RandomNumberGenerator.GetInt32(1, int.MaxValue);
            p["token"] = t;
            Save(p);
            return t;
        }

        public void Save(JsonObject p)
        {
            string file = Path.Combine(mDir, (string)p["uid"] + ".json");
            File.WriteAllText(file + ".tmp", p.ToJsonString(new JsonSerializerOptions { WriteIndented = true }));
            File.Move(file + ".tmp", file, true);
        }
    }
}
