// Stand-in for the game's servers: a new player's state and starting village, as the client's build mode and tutorial expect them.
using System;
using System.Text.Json.Nodes;

namespace Server
{
    public static class Village
    {
        const int MapWidth = 44;

        /// <summary>
        /// Resources to begin with, the tutorial not yet done (tutorial 0), and the village the
        /// tutorial starts from: town center, gold mine, farm, gold storage, barn, barracks,
        /// camp and a builder's hut, level 1,
        /// and the empire castle in ruins (level 0). The tutorial itself has the player build the
        /// archer tower, a second builder's hut and the shrine.
        /// Its name is the default one the client asks to change: "g_" and the uid in 8 digits.
        /// </summary>
        public static JsonObject NewPlayer(string uid, string deviceId, int serverId)
        {
            int now = (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds();
            JsonObject role = new JsonObject
            {
                ["gold"] = 750,
                ["oil"] = 750,
                ["iron"] = 0,
                ["gem"] = 500,
                ["exp"] = 0,
                ["achieve_point"] = 0,
                ["w_achieve_point"] = 0,
                ["w_honor"] = 0,
                ["w_level"] = 0,
                ["honor_town"] = 0,
                ["vault_capacity"] = 0,
                ["shield_end_time"] = 0,
                ["group_id"] = 0,
                ["vip"] = 0,
                ["town"] = 1,
                ["castle"] = 0,
                ["tutorial"] = 0,
                ["solider_levels"] = "1;1;1;1;1;1;1;1;1;1;1",
                ["magic_levels"] = new JsonArray(),
                ["obstacle_update_ts"] = now.ToString(),
                ["hero_list"] = new JsonArray(),
                ["castle_soldiers"] = new JsonArray(),
                ["hero_extra_hp"] = 0,
            };

            JsonObject buildings = new JsonObject();
            int id = 1;
            Add(buildings, ref id, 0, 20, 20, null);
            Add(buildings, ref id, 2, 14, 20, new JsonObject { ["last_clear_time"] = now, ["plundered_num"] = 0 });
            Add(buildings, ref id, 3, 27, 20, new JsonObject { ["last_clear_time"] = now, ["plundered_num"] = 0 });
            Add(buildings, ref id, 4, 14, 26, null);
            Add(buildings, ref id, 5, 27, 26, null);
            Add(buildings, ref id, 6, 20, 13, new JsonObject { ["train_list"] = new JsonArray(), ["is_buffered"] = false, ["train_start_time"] = 0 });
            Add(buildings, ref id, 7, 19, 27, new JsonObject { ["military_list"] = new JsonArray() });
            Add(buildings, ref id, 13, 30, 13, new JsonObject { ["level"] = 0, ["solider_list"] = new JsonArray(), ["total_vol"] = 0, ["last_request_time"] = 0, ["is_complete"] = 0 });
            Add(buildings, ref id, 1, 8, 8, new JsonObject { ["upgrade_building_id"] = 0 });

            return new JsonObject
            {
                ["uid"] = uid,
                ["device_id"] = deviceId,
                ["server_id"] = serverId,
                ["nickname"] = "g_" + uid.PadLeft(8, '0'),
                ["token"] = 0,
                ["role"] = role,
                ["buildings"] = buildings,
                ["next_build_id"] = id,
                ["items"] = Api.NewPlayerItems(),
            };
        }

        static void Add(JsonObject buildings, ref int id, int type, int x, int y, JsonObject extra)
        {
            JsonObject b = new JsonObject
            {
                ["build_id"] = id,
                ["build_type"] = type,
                ["position"] = y * MapWidth + x,
                ["level"] = 1,
                ["status"] = 0,
                ["update_end_time"] = 0,
            };
            if (extra != null)
            {
                foreach (var kv in extra)
                {
                    b[kv.Key] = kv.Value.DeepClone();
                }
            }
            buildings[id.ToString()] = b;
            id++;
        }
    }
}
