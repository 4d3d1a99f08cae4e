// Stand-in for the game's servers, part of the HTTP API (Api): single player (its energy, each challenge's best stars and
// its loot kept); the VIP's sweep of a won challenge is ApiDungeonAndChallenges's.
using System;
using System.Text.Json.Nodes;

namespace Server
{
    public sealed partial class Api
    {
        const int MaxEnergy = 10;
        const int EnergyRecoverSeconds = 1800;

        /// <summary>The player's single-player state: energy (one back each EnergyRecoverSeconds up to MaxEnergy) and stars by challenge id.</summary>
        static JsonObject SinglePlay(JsonObject p)
        {
            JsonObject s = p["single_play"] as JsonObject;
            if (s == null || s["energy_num"] == null)
            {
                s = new JsonObject { ["energy_num"] = NewEnergy, ["last_recover_time"] = Now, ["level_data"] = new JsonArray() };
                p["single_play"] = s;
            }
            int back = Math.Min(MaxEnergy - Int(s["energy_num"]), (Now - Int(s["last_recover_time"])) / EnergyRecoverSeconds);
            if (back > 0)
            {
                s["energy_num"] = Int(s["energy_num"]) + back;
                s["last_recover_time"] = Int(s["last_recover_time"]) + back * EnergyRecoverSeconds;
            }
            if (Int(s["energy_num"]) >= MaxEnergy)
            {
                s["last_recover_time"] = Now;
            }
            return s;
        }

        /// <summary>The bag's cells (a new player's 40, kept), which a challenge's loot needs one of.</summary>
        static int BagCapacity(JsonObject p)
        {
            if (p["bag_capacity"] == null)
            {
                p["bag_capacity"] = NewBagCapacity;
            }
            return Int(p["bag_capacity"]);
        }

        JsonObject SingleAnswer(JsonObject p, JsonObject req, string api)
        {
            JsonObject s = SinglePlay(p);
            JsonObject ans = Ok();
            switch (api)
            {
                case "api.setSingleLevelData":
                    // a challenge fought: its stars kept when better, its loot into the stores, one energy used
                    if (Int(s["energy_num"]) <= 0)
                    {
                        return new JsonObject { ["code"] = 1 };
                    }
                    s["energy_num"] = Int(s["energy_num"]) - 1;
                    JsonArray levels = (JsonArray)s["level_data"];
                    JsonObject level = null;
                    foreach (JsonNode n in levels)
                    {
                        if (Str(n["id"]) == Str(req["id"]))
                        {
                            level = (JsonObject)n;
                        }
                    }
                    if (level == null)
                    {
                        levels.Add(level = new JsonObject { ["id"] = Str(req["id"]), ["star"] = 0 });
                    }
                    level["star"] = Math.Max(Int(level["star"]), Math.Min(3, Int(req["star"])));
                    JsonObject role = (JsonObject)p["role"];
                    role["gold"] = Int(role["gold"]) + Math.Max(0, Int(req["gold"]));
                    role["oil"] = Int(role["oil"]) + Math.Max(0, Int(req["oil"]));
                    ans["gold"] = Int(role["gold"]);
                    ans["oil"] = Int(role["oil"]);
                    ans["items"] = new JsonArray();
                    return ans;
            }
            ans["energy_num"] = Int(s["energy_num"]);
            ans["last_recover_time"] = Int(s["last_recover_time"]);
            ans["recover_time"] = EnergyRecoverSeconds;
            ans["max_energy"] = MaxEnergy;
            ans["level_data"] = s["level_data"].DeepClone();
            ans["challenge_data"] = s["challenge_data"]?.DeepClone() ?? new JsonArray();
            return ans;
        }
    }
}
