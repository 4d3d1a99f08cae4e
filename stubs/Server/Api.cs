// Stand-in for the game's servers: the HTTP API, one answer per api_name, from and into the player's state.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;

namespace Server
{
    /// <summary>
    /// Answers a request object with the data of its answer. err is set for a request that needs
    /// a session and has none (another device logged in with the player since).
    /// </summary>
    public sealed partial class Api
    {
        readonly Players mPlayers;
        readonly string mVersion;

        /// <summary>The least client version the login takes (the --login-version setting); null: the server's version.</summary>
        public static string LoginVersion;

        /// <summary>The platform (site id) of the one server the list offers (the --site-id setting; 0 none).</summary>
        public static int SiteId;

        /// <summary>How many servers the gateway lists (the --servers setting): 1 by default.</summary>
        public static int Servers = 1;
        readonly int mServerId = 1;

        public Api(Players players, string version)
        {
            mPlayers = players;
            mVersion = version;
        }

        /// <summary>Seconds since 1970, the clock the client sets from server_ts.</summary>
        static int Now { get { return (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds(); } }

        public JsonObject Handle(JsonObject req, out int err)
        {
            err = 0;
            string api = Str(req["api_name"]) ?? string.Empty;
            lock (mPlayers.Lock)
            {
                JsonObject p = null;
                if (req["u"] != null)
                {
                    p = mPlayers.ByUid(Str(req["u"]));
                    if (p == null || Int(p["token"]) != Int(req["t"]))
                    {
                        err = SnsWire.ErrSession;
                        return new JsonObject();
                    }
                }
                switch (api)
                {
                    case "api.getVirtualServers":
                        return GetVirtualServers(req);
                    case "api.loginDevice":
                        return LoginDevice(req);
                    case "batch.sendAllMessages":
                        return Batch(req, p, out err);
                    case "api.getuserpets":
                        // any player's pets, as a visit shows them
                        JsonObject owner = mPlayers.ByUid(Str(req["uid"])) ?? p;
                        JsonObject pets = Ok();
                        pets["uid"] = owner == null ? Str(req["uid"]) : (string)owner["uid"];
                        pets["pets"] = owner != null && owner["pets"] is JsonArray own ? own.DeepClone() : new JsonArray();
                        return pets;
                    case "api.getServerTS":
                    case "api.postHeartBeat":
                    case "api.offline":
                        JsonObject ts = Ok();
                        ts["server_ts"] = Now;
                        return ts;
                }
                if (p == null)
                {
                    // the rest reads or writes a player: no answer without a session
                    if (sPlayerApis.Contains(api))
                    {
                        err = SnsWire.ErrSession;
                        return new JsonObject();
                    }
                    return Ok();
                }
                JsonObject ans;
                switch (api)
                {
                    case "api.getServerUT":
                        ans = Ok();
                        ans["ret"] = ValidToken(Str(req["ut"]));
                        break;
                    case "api.loginCmdCalls":
                        ans = LoginCmdCalls(p, req);
                        break;
                    case "api.getRoleVar":
                        // the role of the uid asked for (a visited friend), else the caller's
                        ans = RoleVar(mPlayers.ByUid(Str(req["uid"])) ?? p);
                        break;
                    case "api.getAllBuildData":
                        ans = AllBuildData(req["uid"] != null ? mPlayers.ByUid(Str(req["uid"])) ?? p : p);
                        break;
                    case "api.cmdsCall":
                        ans = CmdsCall(p, req);
                        break;
                    case "shop.getItems":
                        ans = Shops(p);
                        break;
                    case "battle.searchOpponentV2":
                        ans = SearchOpponent(p, req);
                        MedalAward(p, ans);
                        break;
                    case "battle.cmdCalls":
                    case "battle.saveBattleResult":
                        ans = SaveBattle(p, req);
                        break;
                    case "battle.endBattle":
                        ans = EndBattle(p);
                        break;
                    case "battle.revenge":
                    case "battle.saveBattleMap":
                    case "battle.getBattleLog":
                        ans = RevengeAndReplay(p, req, api);
                        break;
                    case "api.getBattleRoleVar":
                        ans = BattleRoleVar(mPlayers.ByUid(Str(req["uid"])));
                        break;
                    // the e-mail login: the device goes to the e-mail's player, whose village its next login opens
                    case "api.emailLogin":
                        mPlayers.MoveDevice(Str(req["device_id"]), Str(req["sns_uid"]));
                        ans = Ok();
                        break;
                    case "api.setRoleVar":
                        StoreRole(p, req);
                        ans = Ok();
                        break;
                    case "api.setBuildDatas":
                    case "api.setAndDeleteBuildDatas":
                    case "api.deleteBuilds":
                        StoreBuildings(p, req);
                        ans = Ok();
                        break;
                    // the army's speed-ups
                    case "api.accBuilding":
                        ans = Accelerate(p, req, Int(req["b_uid"]));
                        break;
                    case "train.accTrainingQueue":
                        ans = Accelerate(p, req, 0);
                        break;
                    case "build.accConstruction":
                        ans = AccConstruction(p, req);
                        break;
                    case "shop.buyHero":
                        ans = BuyHero(p, req);
                        break;
                    // the horn
                    case "shop.buyItem":
                        ans = BuyItem(p, req);
                        break;
                    case "build.accTraining":
                        ans = UseItem(p, req);
                        if (Int(ans["code"]) == 0)
                        {
                            FinishTraining(p, Str(req["build_id"]));
                        }
                        break;
                    // the guild castle's speed-up
                    case "build.accSupport":
                        ans = AccSupport(p, req);
                        break;
                    // news, mail, battle logs, horns and the leaderboards
                    case "message.getSystemNews":
                    case "message.getUserMessages":
                    case "message.readMessages":
                    case "message.sendUnionMessage":
                    case "battle.getFastBattleLog":
                    case "battle.getBattleIds":
                    case "battle.getBattleResult":
                    case "lb.getTop":
                    case "lb.getTopWorld":
                    case "lb.getTopCaesar":
                    case "union.getTopUnions":
                    case "union.getTopUnionsAwardsDetail":
                    case "chat.sendHorn":
                    case "chat.getFreeBugle":
                        ans = Social(p, req, api);
                        break;
                    // the feedback window's reports
                    case "report.getReports":
                    case "report.send":
                        ans = Reports(p, req, api);
                        break;
                    case "api.getSinglePlayData":
                    case "api.getSingleWorldData":
                    case "api.setSingleLevelData":
                        ans = SingleAnswer(p, req, api);
                        break;
                    case "single.getSingleMapData":
                    case "single.setChallengeLevelData":
                    case "api.buyEnergy":
                    case "vip.raidSingle":
                    case "vip.raidSingleChallenge":
                        ans = DungeonEnergyAndSweeps(p, req, api);
                        break;
                    case "challenge.challenge":
                    case "challenge.cmdCalls":
                    case "challenge.saveBattleMap":
                    case "challenge.endBattle":
                        ans = Challenge(p, req, api);
                        break;
                    // rewards
                    case "api.updateMission":
                        ans = UpdateMission(p, req);
                        break;
                    case "invite.getInviteInfo":
                    case "invite.inputInviteCode":
                        ans = InvitationCode(p, req, api);
                        break;
                    case "event.getLoginReward":
                    case "event.receiveLoginRewardV2":
                        ans = LoginReward(p, api);
                        break;
                    case "vip.getIron":
                        ans = DailyIron(p);
                        break;
                    case "vip.raidUnion":
                        ans = GuildChallenges(p, req, api);
                        break;
                    case "mission.pickNewMission":
                        ans = PickMission(p, req);
                        break;
                    case "vip.heroRecovery":
                        ans = HeroRecovery(p, req);
                        break;
                    case "vip.getVip":
                        // the hero window reads the player's VIP privileges
                        ans = Ok();
                        ans["vip"] = Vip(p);
                        break;
                    // the shop, the bag, VIP and the forge
                    case "api.exchangeRes":
                        ans = ExchangeRes(p, req);
                        break;
                    case "newshop.getVipItem":
                    case "newshop.refreshVipItem":
                    case "Newshop.buyVipItem":
                        ans = VipShop(p, req, api);
                        break;
                    // the guild's soldiers
                    case "union.requestSoldier":
                    case "union.sendSoldierV2":
                        ans = Soldiers(p, req, api);
                        break;
                    case "item.useItem":
                    case "item.moveItems":
                    case "item.moveEquipItem":
                    case "item.deleteItem":
                    case "item.dropItems":
                    case "item.buyBag":
                        ans = Bag(p, req, api);
                        break;
                    case "item.enhanceItem170901":
                    case "item.decomposeItems140909":
                    case "item.compoundItemV2":
                    case "item.enhanceArtifact":
                        ans = Forge(p, req, api);
                        break;
                    case "item.clearDecomposeCD":
                        ans = ClearDecomposeCD(p, req);
                        break;
                    case "item.useGift":
                        ans = UseGift(p, req);
                        break;
                    case "lottery.getLotteryItems":
                    case "lottery.useLotteryItem":
                        ans = Lottery(p, req, api);
                        break;
                    // the blessing
                    case string blessing when blessing.StartsWith("Blessing."):
                        ans = BlessingButtonsAndHoroscope(p, req, api) ?? Blessing(p, req, api);
                        break;
                    case "redpack.sendPersonalPack":
                        ans = RedPack(p, req);
                        break;
                    case "redpack.getUnionPackState":
                    case "redpack.getUnionPack":
                        ans = UnionRedPack(p, req, api);
                        break;
                    case "api.getPackageAndNewShopList":
                        // the new shop's sales and the in-app packages: none on sale
                        ans = Ok();
                        ans["item_list"] = new JsonArray();
                        ans["package_list"] = new JsonArray();
                        break;
                    // the avatar, its frame and title, the name
                    case "api.getProfile":
                        ans = Profile(p);
                        break;
                    case "api.getAvatarList":
                    case "api.getAvatarFrameList":
                    case "api.getAvatarTitleList":
                    case "api.setAvatar":
                    case "api.setAvatarFrame":
                    case "api.setAvatarTitle":
                    case "api.changeName":
                        ans = Avatar(p, req, api);
                        break;
                    // the map editor
                    case "setting.uploadMapData":
                        ans = UploadMapData(req);
                        break;
                    case "setting.getBattleReplay":
                        ans = EWarRecords(p, req, api);
                        break;
                    // the ladder
                    case string upward when upward.StartsWith("upward."):
                        ans = Ladder(p, api);
                        break;
                    // the guilds
                    case string union when union.StartsWith("union."):
                        ans = Guild(p, req, api) ?? GuildChallenges(p, req, api) ?? Ok();
                        break;
                    // the layout editor's map slots, the wonder and the empire war
                    case string ewar when ewar.StartsWith("map.") || ewar.StartsWith("wonder.") || ewar.StartsWith("unionwar."):
                        ans = EWar(p, req, api) ?? EWarRecords(p, req, api) ?? Ok();
                        break;
                    case string attack when attack.StartsWith("unionbattle."):
                        ans = EWarBattle(p, req, api) ?? EWarRecords(p, req, api) ?? Ok();
                        break;
                    default:
                        ans = Ok();
                        break;
                }
                mPlayers.Save(p);
                return ans;
            }
        }

        /// <summary>
        /// The session (u, t) of the request is already checked. The token the client's native
        /// authentication plug-in makes from it can't be checked here (its algorithm is not here):
        /// only its form, 64 characters, and not the plug-in's failure value, 64 times 'B'.
        /// </summary>
        static bool ValidToken(string ut)
        {
            return ut != null && ut.Length == 64 && ut != new string('B', 64);
        }

        static readonly HashSet<string> sPlayerApis = new HashSet<string>
        {
            "api.getServerUT", "api.loginCmdCalls", "api.getRoleVar", "api.getAllBuildData", "api.cmdsCall",
            "api.setRoleVar", "api.setBuildDatas", "api.setAndDeleteBuildDatas", "api.deleteBuilds",
            "battle.searchOpponentV2", "api.getBattleRoleVar",
            "api.accBuilding", "train.accTrainingQueue", "build.accConstruction", "build.accSupport", "build.accTraining",
        };

        static JsonObject Ok()
        {
            return new JsonObject { ["code"] = 0 };
        }

        JsonObject GetVirtualServers(JsonObject req)
        {
            JsonObject ans = Ok();
            // the server of the device's player that logged in last (the first for a new device)
            JsonObject last = mPlayers.All.Where(o => Str(o["device_id"]) == Str(req["device_id"])).OrderBy(o => Int(o["login_ts"])).LastOrDefault();
            ans["last_play"] = last == null ? mServerId : Int(last["server_id"]);
            JsonArray servers = new JsonArray();
            // the gateway lists Servers of them (--servers); a player is kept per device and server
            for (int id = mServerId; id < mServerId + Math.Max(1, Servers); id++)
            {
                servers.Add(new JsonObject
                {
                    ["name"] = (id == mServerId ? "Local" : "Local " + id) + "#" + id,
                    ["players"] = 1,
                    ["online"] = 1,
                    ["server_id"] = id,
                    ["wb_town_limit"] = 0,
                    ["has_wonder"] = 1,
                    ["has_artifact"] = 1,
                    ["has_ewar"] = 1,
                    // the fight button of a player's popup (the game setting hasFight, --setting hasFight=1), which the card sets
                    ["has_fight"] = GameServer.Settings.TryGetValue("hasFight", out string fight) ? int.Parse(fight) : 0,
                    // the platform the server serves (--site-id), which its card sets on the client
                    ["site_id"] = SiteId,
                });
            }
            ans["servers"] = servers;
            return ans;
        }

        /// <summary>
        /// The device's player (a new device gets a new one) and a new session; login -2 (version
        /// error) for a client older than the server's version.
        /// </summary>
        JsonObject LoginDevice(JsonObject req)
        {
            string device = Str(req["device_id"]);
            if (string.IsNullOrEmpty(device))
            {
                JsonObject bad = Ok();
                bad["code"] = -1;
                bad["login"] = -3;
                return bad;
            }
            if (Older(Str(req["version"]), LoginVersion ?? mVersion))
            {
                JsonObject old = Ok();
                old["login"] = -2;
                // no session, but the fields the client's login event reads
                old["u"] = string.Empty;
                old["t"] = 0;
                return old;
            }
            JsonObject p = mPlayers.ByDevice(device, req["server_id"] != null ? Int(req["server_id"]) : mServerId);
            p["login_ts"] = Now;
            int t = mPlayers.NewToken(p);
            JsonObject ans = Ok();
            ans["login"] = 0;
            ans["t"] = t;
            ans["u"] = (string)p["uid"];
            ans["uid"] = (string)p["uid"];
            ans["nickname"] = (string)p["nickname"];
            ans["server_ts"] = Now;
            ans["site_id"] = req["site_id"] != null ? Int(req["site_id"]) : 0;
            ans["server_id"] = Int(p["server_id"]);
            return ans;
        }

        /// <summary>True when version a (dotted numbers) is below b; a missing version is below any.</summary>
        static bool Older(string a, string b)
        {
            string[] x = (a ?? string.Empty).Split('.');
            string[] y = b.Split('.');
            for (int i = 0; i < Math.Max(x.Length, y.Length); i++)
            {
                int xi = 0;
                int yi = 0;
                int.TryParse(i < x.Length ? x[i] : "0", out xi);
                int.TryParse(i < y.Length ? y[i] : "0", out yi);
                if (xi != yi)
                {
                    return xi < yi;
                }
            }
            return false;
        }

        /// <summary>The player's role: resources, progress, heroes (each with the items it wears) and castle troops.</summary>
        JsonObject RoleVar(JsonObject p)
        {
            JsonObject role = (JsonObject)p["role"].DeepClone();
            foreach (JsonNode hero in role["hero_list"] as JsonArray ?? new JsonArray())
            {
                hero["equipment_list"] = new JsonArray((p["items"] as JsonArray ?? new JsonArray()).Where(i => Int(i["place"]) == 1 && Int(i["target_id"]) == Int(hero["hero_id"])).Select(i => i.DeepClone()).ToArray());
            }
            role["code"] = 0;
            role["uid"] = (string)p["uid"];
            role["nickname"] = (string)p["nickname"];
            role["server_id"] = Int(p["server_id"]).ToString();
            role["server_ts"] = Now;
            role["vip"] = Vip(p);
            if (p["union"] != null)
            {
                role["union"] = UnionOf(p);
            }
            return role;
        }

        JsonObject LoginCmdCalls(JsonObject p, JsonObject req)
        {
            JsonObject ans = Ok();
            ans["getRoleVar"] = RoleVar(p);
            ans["getItems"] = new JsonObject { ["code"] = 0, ["items"] = p["items"].DeepClone(), ["capacity"] = BagCapacity(p), ["next_decompose_ts"] = Int(p["next_decompose_ts"]) };
            ans["getAchievements"] = Stored(p, "achievements");
            ans["getMissions"] = Stored(p, "missions");
            ans["getShops"] = Shops(p);
            ans["getSinglePlayData"] = SingleAnswer(p, req, "api.getSinglePlayData");
            ans["getAccBuildings"] = new JsonObject { ["code"] = 0, ["items"] = p["acc_buildings"] is JsonArray acc ? acc.DeepClone() : new JsonArray() };
            ans["trainingQueue"] = Stored(p, "trainingQueue");
            ans["getUserChallenge"] = GuildChallenges(p, req, "union.getUserChallenge");
            ans["getUpwardConfig"] = UpwardConfig();
            ans["getEquips"] = new JsonObject { ["code"] = 0, ["equip"] = new JsonArray(), ["army"] = new JsonArray(), ["build"] = new JsonArray() }; // no blessing placed
            ans["getProfile"] = Profile(p);
            if (p["tutorial_data"] != null)
            {
                ans["tutorial_data"] = new JsonObject { ["missions"] = p["tutorial_data"].DeepClone() };
            }
            return ans;
        }

        /// <summary>
        /// Another player to attack, not one the client asked to skip (fliter_ids) nor one under a
        /// shield, with the
        /// trophies a 0 to 3 star result wins or loses; opponent_id -1 when there is none.
        /// </summary>
        JsonObject SearchOpponent(JsonObject p, JsonObject req)
        {
            HashSet<string> skip = new HashSet<string> { (string)p["uid"] };
            if (req["fliter_ids"] is JsonArray ids)
            {
                foreach (JsonNode n in ids)
                {
                    skip.Add(Str(n));
                }
            }
            JsonObject ans = Ok();
            string found = mPlayers.AnyOther(skip, Now);
            ans["opponent_id"] = found ?? "-1";
            if (found == null)
            {
                return ans;
            }
            ans["battle_id"] = (string)p["uid"] + "-" + found + "-" + Now;
            p["battle_opponent"] = found;
            ans["attack"] = Stars(0, 10, 20, 30);
            ans["beattack"] = Stars(-30, -20, -10, 0);
            ans["attack_honor"] = Stars(0, 1, 2, 3);
            ans["search_opponent"] = Int(p["searches"]) + 1;
            p["searches"] = Int(p["searches"]) + 1;
            return ans;
        }

        static JsonObject Stars(params int[] values)
        {
            JsonObject o = new JsonObject();
            for (int i = 0; i < values.Length; i++)
            {
                o["star_" + i] = values[i];
            }
            return o;
        }

        /// <summary>Each limited item's last buy time, as the login's getShops and shop.getItems give it.</summary>
        static JsonObject Shops(JsonObject p)
        {
            return new JsonObject { ["code"] = 0, ["ret"] = true, ["items"] = p["shops"] is JsonArray shops ? shops.DeepClone() : new JsonArray() };
        }

        static JsonObject Stored(JsonObject p, string key)
        {
            JsonObject o = p[key] as JsonObject;
            return o != null ? (JsonObject)o.DeepClone() : Ok();
        }

        /// <summary>Each building an object under its build_id, as ToLocalBuildFormat gathers them.</summary>
        static JsonObject AllBuildData(JsonObject p)
        {
            JsonObject ans = (JsonObject)p["buildings"].DeepClone();
            ans["code"] = 0;
            return ans;
        }

        /// <summary>
        /// The client's periodic save: buildings changed and deleted, resources (gem as a change),
        /// progress, heroes, shield, training queue, tutorial missions. Answers the gem the player
        /// has and the used items it took.
        /// </summary>
        JsonObject CmdsCall(JsonObject p, JsonObject req)
        {
            StoreBuildings(p, req);
            StoreRole(p, req);
            JsonObject role = (JsonObject)p["role"];
            if (req["gem"] != null)
            {
                role["gem"] = Int(role["gem"]) + Int(req["gem"]);
            }
            if (req["trainingQueue"] is JsonObject)
            {
                p["trainingQueue"] = req["trainingQueue"].DeepClone();
            }
            if (req["tutorial_data"] is JsonArray missions)
            {
                // only the missions that changed come: kept by id
                JsonArray kept = p["tutorial_data"] as JsonArray ?? new JsonArray();
                foreach (JsonNode m in missions)
                {
                    string id = Str(m["id"]);
                    for (int i = kept.Count - 1; i >= 0; i--)
                    {
                        if (Str(kept[i]["id"]) == id)
                        {
                            kept.RemoveAt(i);
                        }
                    }
                    kept.Add(m.DeepClone());
                }
                p["tutorial_data"] = kept;
            }
            if (req["timestamp"] != null)
            {
                role["shield_end_time"] = Int(req["timestamp"]);
            }
            string nick = Str(req["nickname"]);
            if (!string.IsNullOrEmpty(nick))
            {
                p["nickname"] = nick;
            }
            if (req["item_list"] is JsonArray bought)
            {
                BuyShields(p, bought);
            }
            JsonObject ans = Ok();
            ans["gem"] = Int(role["gem"]);
            if (req["item_list"] is JsonArray used)
            {
                // the items whose use (a shield) the client reported, taken
                ans["item"] = used.DeepClone();
            }
            return ans;
        }

        static readonly string[] sRoleKeys =
        {
            "gold", "oil", "iron", "exp", "achieve_point", "castle", "solider_levels", "magic_levels",
            "obstacle_update_ts", "town", "tutorial", "hero_list", "vault_capacity", "honor_town",
            "castle_soldiers", "hero_extra_hp", "shield_end_time",
        };

        static void StoreRole(JsonObject p, JsonObject req)
        {
            JsonObject role = (JsonObject)p["role"];
            foreach (string key in sRoleKeys)
            {
                if (key == "hero_list" && req[key] is JsonArray sent && role[key] is JsonArray heroes)
                {
                    // only the heroes that changed come (a wounded one's hp and recovery): kept by hero_id
                    foreach (JsonNode h in sent)
                    {
                        JsonObject kept = FindHero(heroes, h["hero_id"]);
                        if (kept == null)
                        {
                            heroes.Add(h.DeepClone());
                            continue;
                        }
                        foreach (var kv in (JsonObject)h)
                        {
                            kept[kv.Key] = kv.Value?.DeepClone();
                        }
                    }
                }
                else if (req[key] != null)
                {
                    role[key] = req[key].DeepClone();
                }
            }
        }

        static void StoreBuildings(JsonObject p, JsonObject req)
        {
            JsonObject buildings = (JsonObject)p["buildings"];
            if (req["build_list"] is JsonArray list)
            {
                foreach (JsonNode n in list)
                {
                    if (n is JsonObject b && b["build_id"] != null)
                    {
                        int id = Int(b["build_id"]);
                        buildings[id.ToString()] = b.DeepClone();
                        p["next_build_id"] = Math.Max(Int(p["next_build_id"]), id + 1);
                    }
                }
            }
            if (req["build_ids"] is JsonArray ids)
            {
                foreach (JsonNode n in ids)
                {
                    buildings.Remove(Int(n).ToString());
                }
            }
        }

        /// <summary>Each message of a merged request answered in turn; results in the same order.</summary>
        JsonObject Batch(JsonObject req, JsonObject p, out int err)
        {
            err = 0;
            JsonArray results = new JsonArray();
            if (req["messages"] is JsonArray msgs)
            {
                foreach (JsonNode n in msgs)
                {
                    JsonObject m = n as JsonObject;
                    if (m == null)
                    {
                        results.Add(new JsonObject());
                        continue;
                    }
                    if (p != null && m["u"] == null)
                    {
                        m["u"] = (string)p["uid"];
                        m["t"] = Int(p["token"]);
                    }
                    int subErr;
                    results.Add(Handle(m, out subErr));
                }
            }
            JsonObject ans = Ok();
            ans["results"] = results;
            return ans;
        }

        internal static string Str(JsonNode n)
        {
            string s;
            if (n is JsonValue v && v.TryGetValue(out s))
            {
                return s;
            }
            return n == null ? null : n.ToJsonString();
        }

        internal static int Int(JsonNode n)
        {
            int i;
            double d;
            if (n is JsonValue v)
            {
                if (v.TryGetValue(out i))
                {
                    return i;
                }
                if (v.TryGetValue(out d))
                {
                    return (int)d;
                }
            }
            int.TryParse(Str(n), out i);
            return i;
        }
    }
}
