// Stand-in for the game's servers, part of the HTTP API (Api): the player's avatar, frame, title and name, kept in the role.
using System;
using System.IO;
using System.Text.Json.Nodes;

namespace Server
{
    public sealed partial class Api
    {
        /// <summary>
        /// The lists of cnf_avatar, cnf_avatar_frame (enabled) and cnf_avatar_title rows the player may take (all, without
        /// end); api.setAvatar / setAvatarFrame / setAvatarTitle keep one of them in the role (-39001 to -39003 for an id not
        /// in its list); api.changeName takes change_name_charge gems (cnf_gameplay, else 1) for a new name, refusing an empty
        /// one, one with a banned word (cnf_ban_strings) or another player's (-39004), and a player short of gems (-39101).
        /// </summary>
        JsonObject Avatar(JsonObject p, JsonObject req, string api)
        {
            JsonObject role = (JsonObject)p["role"];
            JsonNode cnf = JsonNode.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Config", "cnf_avatar-cnf_avatar_frame-cnf_avatar_title.json")));
            JsonObject ans = Ok();
            switch (api)
            {
                case "api.getAvatarList":
                case "api.getAvatarFrameList":
                case "api.getAvatarTitleList":
                    string kind = api == "api.getAvatarList" ? "avatar" : api == "api.getAvatarFrameList" ? "avatar_frame" : "avatar_title";
                    JsonArray list = new JsonArray();
                    foreach (JsonNode r in (JsonArray)cnf["cnf_" + kind])
                    {
                        if (kind != "avatar_frame" || Int(r["enable"]) == 1)
                        {
                            list.Add(new JsonObject { ["id"] = Int(r["id"]), ["expiration"] = -1, ["title"] = TitleText(r) });
                        }
                    }
                    ans[kind + "_list"] = list;
                    return ans;
                case "api.setAvatar":
                case "api.setAvatarFrame":
                case "api.setAvatarTitle":
                    string key = api == "api.setAvatar" ? "avatar" : api == "api.setAvatarFrame" ? "avatar_frame" : "avatar_title";
                    JsonNode row = null;
                    foreach (JsonNode r in (JsonArray)cnf["cnf_" + key])
                    {
                        if (Int(r["id"]) == Int(req[key + "_id"]) && (key != "avatar_frame" || Int(r["enable"]) == 1))
                        {
                            row = r;
                        }
                    }
                    if (row == null)
                    {
                        ans["code"] = key == "avatar" ? -39001 : key == "avatar_frame" ? -39002 : -39003;
                        return ans;
                    }
                    role[key] = Int(row["id"]);
                    ans[key] = Int(row["id"]);
                    if (key == "avatar_title")
                    {
                        role["title"] = TitleText(row);
                        ans["title"] = TitleText(row);
                    }
                    return ans;
            }
            string name = (Str(req["nickname"]) ?? string.Empty).Trim();
            bool taken = name.Length == 0 || mPlayers.All.Exists(o => o != p && Str(o["nickname"]) == name);
            foreach (JsonNode r in (JsonArray)JsonNode.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Config", "cnf_ban_strings.json"))))
            {
                taken |= name.IndexOf(Str(r["ban_string"]), StringComparison.OrdinalIgnoreCase) >= 0;
            }
            int charge = int.Parse(GameplayData("change_name_charge") ?? "1");
            if (taken || Int(role["gem"]) < charge)
            {
                ans["code"] = taken ? -39004 : -39101;
                return ans;
            }
            role["gem"] = Int(role["gem"]) - charge;
            p["nickname"] = name;
            ans["res"] = Res(role);
            return ans;
        }

        /// <summary>The player's avatar, frame and title as the login's getProfile gives them.</summary>
        static JsonObject Profile(JsonObject p)
        {
            JsonObject role = (JsonObject)p["role"];
            JsonObject ans = Ok();
            ans["avatar"] = Int(role["avatar"]);
            ans["avatar_frame"] = Int(role["avatar_frame"]);
            ans["avatar_title"] = Int(role["avatar_title"]);
            ans["title"] = Str(role["title"]) ?? string.Empty;
            return ans;
        }

        /// <summary>A title's text as the client shows it: the row's name in its colour.</summary>
        static string TitleText(JsonNode row)
        {
            return row["title_color"] == null ? string.Empty : "[" + Str(row["title_color"]) + "]" + Str(row["desc"]);
        }
    }
}
