// Stand-in for the game's servers: the HTTP front on 127.0.0.1 (gateway, version, announcement, agreement, API, config tables) and the socket server.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json.Nodes;
using System.Threading.Tasks;

namespace Server
{
    /// <summary>
    /// Paths under http://127.0.0.1:port/:
    ///   POST gateway        the gateway's JSON: code 0, languages, and snsUrl, socketIp, socketPort,
    ///                       gameConfigUrl, versionCheckUrl, announceUrl, agreementUrl pointing here;
    ///                       LuaEnable 0 (1 where --lua-cmd gives the server's Lua a command), InReview 0,
    ///                       HasAgreement 0 (1 with --agreement)
    ///   GET  version.xml    the newest client version (the --version setting), its download address
    ///                       (download, here) and the upgrade history "old-new" the client reads
    ///   GET  announce.xml   one notice (for site 0, or every site with --notice)
    ///   POST agreement      {"code":0}: no terms to accept; with --agreement, code 1 and the terms' address until the device posts agree=yes
    ///   GET  agreement.xml  the terms, one notice
    ///   POST sns            the HTTP API, in MemorySns's format (SnsWire, Api)
    ///   POST email          the e-mail account (a form): code and the e-mail's player's uid (Api.Email)
    ///   POST order          the pay platform's order (a form): kept unpaid, answered by the billing stand-in (Api.Order)
    ///   GET  config?key=K   K = keys: the list of tables {ver, key, url, md5}; else the table K;
    ///                       both zlib-compressed JSON, the tables from the Config folder
    /// </summary>
    public sealed class GameServer : IDisposable
    {
        public const string DefaultVersion = "1.0.0";

        readonly HttpListener mHttp = new HttpListener();
        readonly ChatServer mChat;
        readonly Players mPlayers;
        readonly Api mApi;
        readonly string mVersion;
        readonly string mConfigDir;

        public int Port { get; private set; }
        public int SocketPort { get; private set; }
        public string BaseUrl { get { return "http://127.0.0.1:" + Port + "/"; } }
        public string GatewayUrl { get { return BaseUrl + "gateway"; } }

        /// <summary>The --agreement setting: a device is asked to accept the terms (agreement.xml) until it has.</summary>
        public static bool AskAgreement;

        /// <summary>The --notice setting: the announcement's notice is for every site (site_id_i -1), else for site 0.</summary>
        public static bool NoticeAllSites;

        readonly string mAgreedFile;

        public GameServer(int port, int socketPort, string dataDir, string version)
        {
            mAgreedFile = Path.Combine(dataDir, "agreed.txt");
            Port = port;
            SocketPort = socketPort;
            mVersion = version;
            mConfigDir = Path.Combine(AppContext.BaseDirectory, "Config");
            mPlayers = new Players(dataDir);
            mApi = new Api(mPlayers, version);
            mChat = new ChatServer(socketPort, mPlayers);
            mApi.Global = mChat.Global;
            mApi.Invite = mChat.Invite;
            mApi.ArmyRequest = mChat.ArmyRequest;
            mApi.Donated = mChat.Donated;
            mApi.GuildNotify = mChat.GuildNotify;
            mChat.UnionRedPacket = mApi.OpenUnionRedPacket;
            mHttp.Prefixes.Add(BaseUrl);
        }

        /// <summary>
        /// The agreement address: code 0 where no terms are asked (--agreement off) or the device has accepted them, kept in
        /// agreed.txt when it posts agree=yes; else code 1 with the terms' address and md5.
        /// </summary>
        JsonObject Agreement(System.Collections.Specialized.NameValueCollection form)
        {
            string device = form["device_id"] ?? string.Empty;
            lock (mAgreedFile)
            {
                List<string> agreed = File.Exists(mAgreedFile) ? File.ReadAllLines(mAgreedFile).ToList() : new List<string>();
                if (AskAgreement && form["agree"] == "yes" && !agreed.Contains(device))
                {
                    File.AppendAllLines(mAgreedFile, new[] { device });
                    agreed.Add(device);
                }
                bool ask = AskAgreement && !agreed.Contains(device);
                Console.WriteLine("agreement " + (ask ? 1 : 0));
                return ask ? new JsonObject { ["code"] = 1, ["url"] = BaseUrl + "agreement.xml", ["md5"] = "1" } : new JsonObject { ["code"] = 0 };
            }
        }

        public void Start()
        {
            mHttp.Start();
            mChat.Start();
            Task.Run(Loop);
        }

        public void Dispose()
        {
            mChat.Dispose();
            mHttp.Close();
        }

        async Task Loop()
        {
            while (true)
            {
                HttpListenerContext ctx;
                try
                {
                    ctx = await mHttp.GetContextAsync();
                }
                catch (Exception)
                {
                    return;
                }
                _ = Task.Run(() => Serve(ctx));
            }
        }

        void Serve(HttpListenerContext ctx)
        {
            HttpListenerRequest req = ctx.Request;
            HttpListenerResponse resp = ctx.Response;
            try
            {
                byte[] body;
                using (MemoryStream ms = new MemoryStream())
                {
                    req.InputStream.CopyTo(ms);
                    body = ms.ToArray();
                }
                switch (req.Url.AbsolutePath.Trim('/'))
                {
                    case "gateway":
                        Reply(resp, "application/json", Encoding.UTF8.GetBytes(Gateway().ToJsonString()));
                        break;
                    case "version.xml":
                        Reply(resp, "text/xml", Encoding.UTF8.GetBytes("<version_data><version>" + mVersion + "</version><apkurl>" + BaseUrl + "download</apkurl><history>" + mVersion + "-" + mVersion + "</history></version_data>"));
                        break;
                    case "announce.xml":
                        Reply(resp, "text/xml", Encoding.UTF8.GetBytes(
                            "<announce><notices><site_id_i>" + (NoticeAllSites ? -1 : 0) + "</site_id_i><isnew_i>0</isnew_i><id_i>1</id_i>"
                            + "<title_s>" + Api.NoticeTitle + "</title_s><text_s>" + Api.NoticeText + "</text_s><date_s></date_s></notices></announce>"));
                        break;
                    case "agreement":
                        Reply(resp, "application/json", Encoding.UTF8.GetBytes(Agreement(System.Web.HttpUtility.ParseQueryString(Encoding.UTF8.GetString(body))).ToJsonString()));
                        break;
                    case "agreement.xml":
                        Reply(resp, "text/xml", Encoding.UTF8.GetBytes("<agreement><notices><site_id_i>-1</site_id_i><isnew_i>1</isnew_i><id_i>1</id_i>"
                            + "<title_s>Terms of use</title_s><text_s>Play fair and keep your account to yourself.</text_s><date_s></date_s></notices></agreement>"));
                        break;
                    case "sns":
                        Sns(req, resp, body);
                        break;
                    case "email":
                        Reply(resp, "application/json", Encoding.UTF8.GetBytes(mApi.Email(System.Web.HttpUtility.ParseQueryString(Encoding.UTF8.GetString(body))).ToJsonString()));
                        break;
                    case "order":
                        string paid = mApi.Order(System.Web.HttpUtility.ParseQueryString(Encoding.UTF8.GetString(body)));
                        Console.WriteLine("order " + paid);
                        Reply(resp, "text/plain", Encoding.UTF8.GetBytes(paid));
                        break;
                    case string lua when lua.StartsWith("lua/"):
                        byte[] script = LuaFile(lua.Substring(4));
                        if (script == null)
                        {
                            resp.StatusCode = 404;
                            resp.Close();
                        }
                        else
                        {
                            Reply(resp, "text/plain", script);
                        }
                        break;
                    case "stats":
                        // the client's statistics (StatisticsLog): one line each, the fields of its query
                        Console.WriteLine("stats " + System.Web.HttpUtility.UrlDecode(req.Url.Query.TrimStart('?')));
                        Reply(resp, "text/plain", Encoding.UTF8.GetBytes("ok"));
                        break;
                    case "config":
                        byte[] table = Config(req.QueryString["key"]);
                        if (table == null)
                        {
                            resp.StatusCode = 404;
                            resp.Close();
                        }
                        else
                        {
                            Reply(resp, "application/octet-stream", table);
                        }
                        break;
                    default:
                        resp.StatusCode = 404;
                        resp.Close();
                        break;
                }
            }
            catch (Exception e)
            {
                Console.Error.WriteLine(req.Url + ": " + e);
                try
                {
                    resp.StatusCode = 500;
                    resp.Close();
                }
                catch (Exception)
                {
                }
            }
        }

        static void Reply(HttpListenerResponse resp, string type, byte[] bts)
        {
            resp.StatusCode = 200;
            resp.ContentType = type;
            resp.ContentLength64 = bts.Length;
            resp.OutputStream.Write(bts, 0, bts.Length);
            resp.Close();
        }

        /// <summary>The Lua scripts (stubs/Server/lua, beside the program): one by name, or files.txt, a line "NAME|MD5" each; null for none.</summary>
        static byte[] LuaFile(string name)
        {
            string dir = Path.Combine(AppContext.BaseDirectory, "lua");
            if (name != "files.txt")
            {
                string file = Path.Combine(dir, Path.GetFileName(name));
                return File.Exists(file) ? File.ReadAllBytes(file) : null;
            }
            StringBuilder list = new StringBuilder();
            foreach (string file in Directory.GetFiles(dir, "*.lua"))
                list.Append("lua/" + Path.GetFileName(file) + "|" + Convert.ToHexString(System.Security.Cryptography.MD5.HashData(File.ReadAllBytes(file))).ToLowerInvariant() + "\n");
            return Encoding.UTF8.GetBytes(list.ToString());
        }

        JsonObject Gateway()
        {
            return new JsonObject
            {
                ["code"] = 0,
                ["languages"] = "2|1|0|3|4|5|6|7|8|9",
                ["snsUrl"] = BaseUrl + "sns",
                ["socketIp"] = "127.0.0.1",
                ["socketPort"] = SocketPort,
                ["gameConfigUrl"] = BaseUrl + "config?key=keys",
                ["versionCheckUrl"] = BaseUrl + "version.xml",
                ["announceUrl"] = BaseUrl + "announce.xml",
                ["agreementUrl"] = BaseUrl + "agreement",
                ["LuaEnable"] = ChatServer.LuaCmd == null ? 0 : 1,
                // the client's updater fetches the Lua scripts from here (lua/files.txt lists them)
                ["LuaUpdateMode"] = 1,
                ["LuaWebUrl"] = BaseUrl + "lua/",
                ["InReview"] = 0,
                ["HasLuaInAppStore"] = 0,
                // the login's agreement window (AgreementManager) opens where this is on (--agreement)
                ["HasAgreement"] = AskAgreement ? 1 : 0,
            };
        }

        /// <summary>
        /// One API request: the body checked (MD5, then the session signature), answered by Api,
        /// sent back in the request's own form.
        /// </summary>
        void Sns(HttpListenerRequest req, HttpListenerResponse resp, byte[] body)
        {
            bool zlib = string.Equals(req.Headers["Content-Encoding"], "deflate", StringComparison.OrdinalIgnoreCase);
            string md5 = req.Headers["Content-MD5"];
            int err = 0;
            JsonObject data = null;
            JsonObject msg = SnsWire.ReadRequest(body, zlib);
            if (msg == null)
            {
                resp.StatusCode = 400;
                resp.Close();
                return;
            }
            if (!SnsWire.Md5Matches(body, md5))
            {
                err = SnsWire.ErrDataCheck;
            }
            else if (req.Headers["X-Sns-Hash"] != null && !HashMatches(msg, body, req.Headers["X-Sns-Hash"]))
            {
                err = SnsWire.ErrSession;
            }
            else
            {
                data = mApi.Handle(msg, out err);
            }
            Console.WriteLine(Api.Str(msg["api_name"]) + " " + (err != 0 ? err : Api.Int(data?["code"])));
            byte[] ans = SnsWire.Answer(err, err == 0 ? string.Empty : "error " + err, data, zlib);
            if (zlib)
            {
                resp.AddHeader("Content-Encoding", "deflate");
            }
            if (md5 != null)
            {
                resp.AddHeader("Content-MD5", Convert.ToBase64String(MD5.HashData(ans)));
            }
            Reply(resp, "application/json", ans);
        }

        bool HashMatches(JsonObject msg, byte[] body, string hash)
        {
            lock (mPlayers.Lock)
            {
                JsonObject p = mPlayers.ByUid(Api.Str(msg["u"]));
                return p != null && SnsWire.Sign((string)p["uid"], Api.Int(p["token"]), body) == hash;
            }
        }

        /// <summary>The keys list or a table, compressed; null for an unknown key.</summary>
        byte[] Config(string key)
        {
            if (key == "keys")
            {
                JsonArray keys = new JsonArray();
                foreach (string file in Directory.GetFiles(mConfigDir, "*.json").OrderBy(f => f, StringComparer.Ordinal))
                {
                    string name = Path.GetFileNameWithoutExtension(file);
                    keys.Add(new JsonObject
                    {
                        ["ver"] = 1,
                        ["key"] = name,
                        ["url"] = BaseUrl + "config?key=" + Uri.EscapeDataString(name),
                        ["md5"] = Convert.ToHexString(MD5.HashData(Table(file))).ToLowerInvariant(),
                    });
                }
                return SnsWire.Zip(Encoding.UTF8.GetBytes(keys.ToJsonString()));
            }
            string path = Path.Combine(mConfigDir, key + ".json");
            if (string.IsNullOrEmpty(key) || key.IndexOfAny(new[] { '/', '\\' }) >= 0 || !File.Exists(path))
            {
                return null;
            }
            return Table(path);
        }

        /// <summary>The game settings the --setting options set (key, val), over the table's rows.</summary>
        public static readonly Dictionary<string, string> Settings = new Dictionary<string, string>();

        /// <summary>The gameplay settings the --gameplay options set (key, data), over cnf_gameplay's rows.</summary>
        public static readonly Dictionary<string, string> Gameplay = new Dictionary<string, string>();

        static byte[] Table(string file)
        {
            string name = Path.GetFileNameWithoutExtension(file);
            Dictionary<string, string> set = name == "cnf_client_game_settings" ? Settings : name == "cnf_gameplay" ? Gameplay : null;
            if (set != null && set.Count > 0)
            {
                JsonArray rows = (JsonArray)JsonNode.Parse(File.ReadAllText(file));
                foreach (KeyValuePair<string, string> kv in set)
                {
                    rows.Remove(rows.FirstOrDefault(r => (string)r["key"] == kv.Key));
                    rows.Add(new JsonObject { ["key"] = kv.Key, [set == Settings ? "val" : "data"] = kv.Value });
                }
                return SnsWire.Zip(Encoding.UTF8.GetBytes(rows.ToJsonString()));
            }
            return SnsWire.Zip(File.ReadAllBytes(file));
        }
    }
}
