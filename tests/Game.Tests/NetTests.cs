using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using Conf;
using protocol.c2s;
using protocol.s2c;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The HTTP API and the socket through the game's NSSnsProxy, its events, NSChatProxy and
    /// SocketMessageCenter, the runtime-loaded MemorySns and MemoryChat (from ServerConfig's
    /// TextAssets) and the server stand-in (stubs/Server) on free ports of 127.0.0.1; the
    /// library's queue rules and the server's state and checks through the names in NSSnsDefs.
    /// </summary>
    public class NetTests : IClassFixture<NetTests.ServerFixture>, IDisposable
    {
        /// <summary>One server for the class, as the game has one: a login's session holds for the calls after it.</summary>
        public sealed class ServerFixture : IDisposable
        {
            public readonly string Data = Path.Combine(Path.GetTempPath(), "net-tests-" + Guid.NewGuid().ToString("N"));
            public readonly Server.GameServer Server;

            public ServerFixture()
            {
                // the engine runs, as under the player, before the game loads its libraries
                UnityEngine.Engine.Tick(0f);
                Server = new Server.GameServer(FreePort(), FreePort(), Data, global::Server.GameServer.DefaultVersion);
                Server.Start();
            }

            public void Dispose()
            {
                Server.Dispose();
                Directory.Delete(Data, true);
            }
        }

        readonly Server.GameServer mServer;
        readonly string mData;

        /// <summary>The listeners other tests' managers left in the game's one library (one may throw at an answer it
        /// doesn't expect, and the listeners after it hear nothing): out while a test here runs, then handed back.</summary>
        readonly List<List<Delegate>> mLeftListeners = new List<List<Delegate>>();

        public NetTests(ServerFixture fixture)
        {
            mServer = fixture.Server;
            mData = fixture.Data;
            foreach (List<Delegate> listeners in Listeners())
            {
                mLeftListeners.Add(new List<Delegate>(listeners));
                listeners.Clear();
            }
        }

        public void Dispose()
        {
            List<Delegate>[] listeners = Listeners();
            for (int i = 0; i < listeners.Length; i++) listeners[i].InsertRange(0, mLeftListeners[i]);
        }

        static List<Delegate>[] Listeners()
        {
            object sns = SnsType("Sns.NSSnsManager").GetProperty("Instance").GetValue(null);
            return Array.ConvertAll(new[] { "mTopListeners", "mListeners" }, f => (List<Delegate>)sns.GetType().GetField(f, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(sns));
        }

        internal static int FreePort()
        {
            TcpListener l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            return port;
        }

        internal static bool Wait(Action frame, Func<bool> done)
        {
            Stopwatch sw = Stopwatch.StartNew();
            while (sw.Elapsed.TotalSeconds < 20) // a loaded machine answers late; a passing wait ends at the answer
            {
                frame();
                if (done())
                {
                    return true;
                }
                Thread.Sleep(5);
            }
            return false;
        }

        #region MemorySns
        static readonly Assembly sSns = Assembly.Load(AssetsHelper.Instance.SvConfig.snsCf.dynamicAssert.bytes);

        static Type SnsType(string name)
        {
            return Type.GetType(name + "," + sSns.FullName);
        }

        /// <summary>A fresh manager with its settings, as NSSnsProxy sets them.</summary>
        static object NewManager(string url, float timeout, int retries)
        {
            Type cfg = SnsType(NSSnsDefs.Cls_NSSnsConfig);
            cfg.GetField(NSSnsDefs.F_serverUrl).SetValue(null, url);
            cfg.GetField(NSSnsDefs.F_timeouts).SetValue(null, new List<float> { timeout });
            cfg.GetField(NSSnsDefs.F_retryTimes).SetValue(null, retries);
            return Activator.CreateInstance(SnsType(NSSnsDefs.Cls_NSSnsManager), true);
        }

        static object Call(object mgr, string method, params object[] args)
        {
            return mgr.GetType().GetMethod(method).Invoke(mgr, args);
        }

        /// <summary>
        /// Stands for an NSSnsEvent: the library's data object in snsData and the methods the
        /// library calls on an event.
        /// </summary>
        class Probe
        {
            protected object snsData = Activator.CreateInstance(SnsType(NSSnsDefs.Cls_NSSnsData));
            public readonly List<string> calls = new List<string>();

            public Probe(string api, bool login)
            {
                snsData.GetType().GetField(NSSnsDefs.F_isLogin).SetValue(snsData, login);
                Send[NSSnsDefs.API_NAME] = api;
            }

            public Hashtable Send { get { return (Hashtable)snsData.GetType().GetField(NSSnsDefs.F_sendData).GetValue(snsData); } }
            public Hashtable Recv { get { return (Hashtable)snsData.GetType().GetField(NSSnsDefs.F_recvData).GetValue(snsData); } }
            public int CodeErr { get { return (int)snsData.GetType().GetField(NSSnsDefs.F_codeErr).GetValue(snsData); } }

            public void encode() { calls.Add("encode"); }
            public void OnSent() { calls.Add("OnSent"); }
            public void OnRetry(int cnt) { calls.Add("OnRetry" + cnt); }
            public void decode() { calls.Add("decode"); }
            public void OnReceived() { calls.Add("OnReceived"); }
        }

        /// <summary>A device's login, with the version the client sends (DTLoginEvent).</summary>
        static Probe Login(string device)
        {
            Probe login = new Probe("api.loginDevice", true);
            login.Send["device_id"] = device;
            login.Send["version"] = AssetsHelper.Instance.SvConfig.platformCf.bundleVersion;
            return login;
        }

        static void Run(object mgr, params Probe[] evts)
        {
            foreach (Probe p in evts)
            {
                Call(mgr, NSSnsDefs.M_addMessage, p);
            }
            Assert.True(Wait(() => Call(mgr, NSSnsDefs.M_update, 0.02f), () => evts[evts.Length - 1].calls.Contains("OnReceived")));
        }

        [Fact]
        public void QueuedEventsGoInOrderWithTheLoginSessionAndTheirAnswersReachTheListeners()
        {
            object mgr = NewManager(mServer.BaseUrl + "sns", 5f, 3);
            List<string> heard = new List<string>();
            Call(mgr, NSSnsDefs.M_addListener, new Func<object, bool>(e => { heard.Add("all:" + ((Probe)e).Send["api_name"]); return true; }), false);
            Call(mgr, NSSnsDefs.M_addListener, new Func<object, bool>(e => { heard.Add("top:" + ((Probe)e).Send["api_name"]); return ((Probe)e).CodeErr == 0; }), true);

            Probe login = Login("device-1");
            Probe village = new Probe("api.getAllBuildData", false);
            Run(mgr, login, village);

            Assert.Equal(new[] { "encode", "OnSent", "decode", "OnReceived" }, login.calls);
            Assert.Equal(0, Convert.ToInt32(login.Recv["login"]));
            Assert.Equal(Convert.ToInt32(login.Recv["t"]), village.Send["t"]);
            Assert.Equal(0, village.CodeErr);
            Assert.Equal(9, CountBuildings(village.Recv));
            Assert.Equal(new[] { "top:api.loginDevice", "all:api.loginDevice", "top:api.getAllBuildData", "all:api.getAllBuildData" }, heard);

            // a request without the session: the server's error reaches the event, and a top
            // listener that refuses it keeps it from the others
            heard.Clear();
            Probe stray = new Probe("api.getAllBuildData", true);
            Run(mgr, stray);
            Assert.Equal(Server.SnsWire.ErrSession, stray.CodeErr);
            Assert.Equal(new[] { "top:api.getAllBuildData" }, heard);
        }

        [Fact]
        public void WhatTheClientSavesComesBackOnTheNextLoginAfterARestart()
        {
            object mgr = NewManager(mServer.BaseUrl + "sns", 5f, 3);
            Probe login = Login("device-3");
            Probe save = new Probe("api.cmdsCall", false);
            Hashtable townCenter = new Hashtable { { "build_id", 1 }, { "build_type", 0 }, { "position", 900 }, { "level", 2 }, { "status", 0 }, { "update_end_time", 0 } };
            save.Send["build_list"] = new ArrayList { townCenter };
            save.Send["build_ids"] = new ArrayList { 7 };
            save.Send["gem"] = -20;
            save.Send["gold"] = 99;
            Run(mgr, login, save);
            Assert.Equal(480, Convert.ToInt32(save.Recv["gem"]));

            using (Server.GameServer again = new Server.GameServer(FreePort(), FreePort(), mData, Server.GameServer.DefaultVersion))
            {
                again.Start();
                object mgr2 = NewManager(again.BaseUrl + "sns", 5f, 3);
                Probe relogin = Login("device-3");
                Probe role = new Probe("api.loginCmdCalls", false);
                Probe village = new Probe("api.getAllBuildData", false);
                Run(mgr2, relogin, role, village);

                Assert.Equal(login.Recv["uid"], relogin.Recv["uid"]);
                Hashtable roleVar = (Hashtable)role.Recv["getRoleVar"];
                Assert.Equal(99, Convert.ToInt32(roleVar["gold"]));
                Assert.Equal(480, Convert.ToInt32(roleVar["gem"]));
                Assert.Equal(8, CountBuildings(village.Recv));
                Assert.Equal(2, Convert.ToInt32(((Hashtable)village.Recv["1"])["level"]));
            }
        }

        [Fact]
        public void ServerRefusesAnOlderClientAndABodyWhoseMd5OrSessionSignatureIsWrong()
        {
            object mgr = NewManager(mServer.BaseUrl + "sns", 5f, 3);
            Type cfg = SnsType(NSSnsDefs.Cls_NSSnsConfig);
            Probe login = Login("device-4");
            Run(mgr, login);
            cfg.GetField(NSSnsDefs.F_useHash).SetValue(null, true);
            try
            {
                Probe signed = new Probe("api.getAllBuildData", false);
                Run(mgr, signed);
                Assert.Equal(0, signed.CodeErr);
            }
            finally
            {
                cfg.GetField(NSSnsDefs.F_useHash).SetValue(null, false);
            }

            Probe older = Login("device-5");
            older.Send["version"] = "0.9.9";
            Run(mgr, older);
            Assert.Equal(-2, Convert.ToInt32(older.Recv["login"]));
            Assert.False(older.Recv.ContainsKey("uid"));

            byte[] body = System.Text.Encoding.UTF8.GetBytes("{\"api_name\":\"api.getAllBuildData\",\"u\":\"" + login.Recv["uid"] + "\",\"t\":" + login.Recv["t"] + "}");
            Assert.Equal(Server.SnsWire.ErrDataCheck, Post(body, new byte[16], null));
            Assert.Equal(Server.SnsWire.ErrSession, Post(body, System.Security.Cryptography.MD5.HashData(body), "0123"));
            Assert.Equal(0, Post(body, System.Security.Cryptography.MD5.HashData(body), null));
        }

        int Post(byte[] body, byte[] md5, string hash)
        {
            using (System.Net.Http.HttpClient c = new System.Net.Http.HttpClient())
            using (System.Net.Http.ByteArrayContent content = new System.Net.Http.ByteArrayContent(body))
            {
                content.Headers.ContentMD5 = md5;
                System.Net.Http.HttpRequestMessage req = new System.Net.Http.HttpRequestMessage(System.Net.Http.HttpMethod.Post, mServer.BaseUrl + "sns") { Content = content };
                if (hash != null)
                {
                    req.Headers.Add("X-Sns-Hash", hash);
                }
                string answer = c.SendAsync(req).Result.Content.ReadAsStringAsync().Result;
                return System.Text.Json.JsonDocument.Parse(answer).RootElement.GetProperty("err").GetInt32();
            }
        }

        static int CountBuildings(Hashtable reply)
        {
            int n = 0;
            foreach (DictionaryEntry e in reply)
            {
                Hashtable b = e.Value as Hashtable;
                if (b != null && b.ContainsKey("build_id"))
                {
                    n++;
                }
            }
            return n;
        }

        #endregion

        #region NSSnsProxy
        /// <summary>The game's proxy, started (its Start ran) and pointed at url.</summary>
        static NSSnsProxy Proxy(string url, float timeout, int retries)
        {
            // as DalteRen sets it before any event is sent
            NSSnsEvent.sDlgIsTargetNull = WOEUtility.IsDelegateTargetIsNull;
            NSSnsProxy proxy = NSSnsProxy.Instance;
            UnityEngine.Engine.Tick(0.02f);
            proxy.setSnsConfig("serverUrl", url);
            proxy.setSnsConfig("timeouts", new List<float> { timeout });
            proxy.setSnsConfig("retryTimes", retries);
            return proxy;
        }

        static bool Frames(Func<bool> done)
        {
            return Wait(() => UnityEngine.Engine.Tick(0.02f), done);
        }

        [Fact]
        public void EventSentThroughNSSnsProxyGetsItsAnswerAndReachesTheListeners()
        {
            NSSnsProxy proxy = Proxy(mServer.BaseUrl + "sns", 5f, 3);
            List<object> heard = new List<object>();
            NSSnsProxy.SnsReceived listener = e => { heard.Add(e); return true; };
            proxy.addListener(listener);
            try
            {
                WoePet.GetUserPetsEvent evt = new WoePet.GetUserPetsEvent();
                evt.SetData("10001");
                NSSnsEvent answered = null;
                evt.SetSnsDlg(e => answered = e);
                proxy.addToSendQueue(evt);

                Assert.True(Frames(() => heard.Contains(evt)));
                Assert.Same(evt, answered);
                // its api_name is a private const, which encode sends
                Assert.Equal("api.getuserpets", evt.LuaSendData["api_name"]);
                Assert.Equal(ServerErrorCode.OK, evt.code);
                Assert.Equal("10001", evt.Data.uid);
            }
            finally
            {
                proxy.removeListener(listener);
            }
        }

        /// <summary>Answers every request on a free port with the given body, or holds it unanswered.</summary>
        sealed class TestListener : IDisposable
        {
            readonly HttpListener mHttp = new HttpListener();
            public readonly string Url;

            public TestListener(string body)
            {
                Url = "http://127.0.0.1:" + FreePort() + "/sns";
                mHttp.Prefixes.Add(Url + "/");
                mHttp.Start();
                System.Threading.Tasks.Task.Run(async () =>
                {
                    while (mHttp.IsListening)
                    {
                        HttpListenerContext ctx;
                        try { ctx = await mHttp.GetContextAsync(); } catch (Exception) { return; }
                        if (body == null) continue;
                        byte[] bts = System.Text.Encoding.UTF8.GetBytes(body);
                        ctx.Response.OutputStream.Write(bts, 0, bts.Length);
                        ctx.Response.Close();
                    }
                });
            }

            public void Dispose() { mHttp.Close(); }
        }

        [Fact]
        public void ServerErrorAndTimeoutReachTheEventAsItsCallersReadThem()
        {
            List<int> retries = new List<int>();
            NSSnsEvent.sOnRetryTrigger = cnt => retries.Add(cnt);
            try
            {
                using (TestListener failing = new TestListener("{\"err\":9007,\"msg\":\"busy\",\"data\":{}}"))
                {
                    NSSnsProxy proxy = Proxy(failing.Url, 5f, 3);
                    DTLoginEvent login = new DTLoginEvent();
                    List<object> heard = new List<object>();
                    NSSnsProxy.SnsReceived listener = e => { heard.Add(e); return true; };
                    proxy.addListener(listener);
                    proxy.addToSendQueue(login);
                    Assert.True(Frames(() => heard.Contains(login)));
                    proxy.removeListener(listener);

                    Assert.Equal(9007, login.CodeErr);
                    Assert.Equal(DTLoginEvent.DT_RET.SERVER_ERROR, login.getData());
                    Assert.Equal(new[] { 0 }, retries);
                }

                retries.Clear();
                using (TestListener silent = new TestListener(null))
                {
                    NSSnsProxy proxy = Proxy(silent.Url, 0.2f, 1);
                    WoePet.GetUserPetsEvent evt = new WoePet.GetUserPetsEvent();
                    NSSnsEvent answered = null;
                    evt.SetSnsDlg(e => answered = e);
                    proxy.addToSendQueue(evt);
                    Assert.True(Frames(() => answered != null));

                    Assert.Equal(5002, evt.CodeErr);
                    Assert.Equal(new[] { 1, 0 }, retries);
                }
            }
            finally
            {
                NSSnsEvent.sOnRetryTrigger = null;
                Proxy(mServer.BaseUrl + "sns", 5f, 3);
            }
        }
        #endregion

        #region Start chain
        /// <summary>
        /// The start chain's calls: the gateway's answer into ServerConfig, the server list, the
        /// device login and the session check, through the game's own code and events.
        /// </summary>
        DTLoginEvent LoginThroughTheGame(string device)
        {
            using (System.Net.Http.HttpClient c = new System.Net.Http.HttpClient())
            {
                System.Net.Http.FormUrlEncodedContent form = new System.Net.Http.FormUrlEncodedContent(new Dictionary<string, string> { { "plat", "android" }, { "device_id", device } });
                string text = c.PostAsync(mServer.GatewayUrl, form).Result.Content.ReadAsStringAsync().Result;
                VersionCheckEx.ReplaceServerConfig(SgJson.RuntimeJSON.jsonDecode(text) as Hashtable);
            }
            NSSnsProxy proxy = Proxy(AssetsHelper.Instance.SvConfig.snsCf.snsUrl, 5f, 3);
            List<object> heard = new List<object>();
            NSSnsProxy.SnsReceived listener = e => { heard.Add(e); return true; };
            proxy.addListener(listener);
            try
            {
                PlayerManager.instance.Player.DT_ID = device;
                GetVirtualServersEvent servers = new GetVirtualServersEvent();
                servers.setData();
                Send(proxy, servers, heard);
                servers.getData();
                Assert.Equal(servers.lastPlay, servers.dataList[0].serverID);

                DTLoginEvent login = new DTLoginEvent();
                login.setData(device, ServerConfig.IntSiteID, servers.lastPlay);
                Send(proxy, login, heard);
                // what getData takes from the answer (its clock goes to DalteRen, which is not here)
                Assert.Equal(0, Convert.ToInt32(login.Data["login"]));
                PlayerManager.instance.Player.GUID = (string)login.Data["uid"];

                GetServerUTEvent ut = new GetServerUTEvent();
                ut.setData(GameAuthentication.GetValidateValue(Convert.ToString(login.Data["u"]), Convert.ToInt32(login.Data["t"])));
                Send(proxy, ut, heard);
                Assert.True(ut.getData());
                return login;
            }
            finally
            {
                proxy.removeListener(listener);
            }
        }

        static void Send(NSSnsProxy proxy, NSSnsEvent evt, List<object> heard)
        {
            proxy.addToSendQueue(evt);
            Assert.True(Frames(() => heard.Contains(evt)), "no answer to " + evt.GetType().Name);
            Assert.Equal(0, evt.CodeErr);
        }

        /// <summary>The config tables' index, then each table, downloaded as the login tasks do.</summary>
        static void LoadConfs(params AConf[] confs)
        {
            bool done = false;
            BaseConf<ConfKeysManager>.Instance.LoadAssets(NSSnsProxy.Instance, () => done = true);
            Assert.True(Frames(() => done), "no config index");
            foreach (AConf conf in confs)
            {
                done = false;
                conf.LoadAssets(NSSnsProxy.Instance, () => done = true);
                Assert.True(Frames(() => done), "no table for " + conf.GetType().Name);
            }
        }

        [Fact]
        public void GatewayLoginConfigRoleAndVillageComeFromTheServerThroughTheGamesEvents()
        {
            DTLoginEvent login = LoginThroughTheGame("device-7");
            Assert.Equal(login.Data["u"], PlayerManager.instance.Player.GUID);

            LoadConfs(BaseConf<GameSettingsConfManager>.Instance);
            Assert.True(BaseConf<GameSettingsConfManager>.Instance.HasCheckGoldFood);

            NSSnsProxy proxy = NSSnsProxy.Instance;
            List<object> heard = new List<object>();
            NSSnsProxy.SnsReceived listener = e => { heard.Add(e); return true; };
            proxy.addListener(listener);
            try
            {
                NewLoginCmdCallsEvent calls = new NewLoginCmdCallsEvent();
                calls.SetCmdCallsData();
                Send(proxy, calls, heard);
                GetRoleVatEvent.SetRoleVarData(PlayerManager.instance.Player, calls.GetRoleVar, true);
                Assert.Equal(750, PlayerManager.instance.Player.GetGold());
                Assert.Equal(500, PlayerManager.instance.Player.GetGem());
                Assert.Equal(0, PlayerManager.instance.Player.GetTutorial());

                GetAllBuildDataEvent village = new GetAllBuildDataEvent();
                village.setData(true);
                Send(proxy, village, heard);
                village.getData();
                Assert.Equal(9, CountBuildings(village.build_data));
            }
            finally
            {
                proxy.removeListener(listener);
            }
        }

        #endregion

        #region MemoryChat
        [Fact]
        public void CcmdSentThroughSocketMessageCenterGetsItsScmdToItsHandler()
        {
            DTLoginEvent login = LoginThroughTheGame("device-8");
            LoadConfs(BaseConf<GameplayConfManager>.Instance);

            SocketMessageCenter center = new UnityEngine.GameObject("SocketMessageCenter").AddComponent<SocketMessageCenter>();
            NSChatProxy.Instance.setChatConfig(RefDefs.F_GAME_SERVER, AssetsHelper.Instance.SvConfig.socketCf.socketIp);
            NSChatProxy.Instance.setChatConfig(RefDefs.F_GAME_PORT, AssetsHelper.Instance.SvConfig.socketCf.socketPort);
            FieldInfo loggedIn = typeof(SocketMessageCenter).GetField("isLogin", BindingFlags.Instance | BindingFlags.NonPublic);
            FieldInfo mayAudit = typeof(SocketMessageCenter).GetField("canSendCheckCmdList", BindingFlags.Instance | BindingFlags.NonPublic);
            try
            {
                // Ccmd10000 on connecting, answered by Scmd10004, whose handler logs the socket in
                center.CreateRequestSocket(PlayerManager.instance.Player.GUID, "player");
                Assert.True(Frames(() => (bool)loggedIn.GetValue(center)));

                // an audit list waits for its Scmd20000 before the next may go
                center.SendBuildingDeal(new Ccmd20001());
                Assert.False((bool)mayAudit.GetValue(center));
                Assert.True(Frames(() => (bool)mayAudit.GetValue(center)));
            }
            finally
            {
                center.clearSocket();
                UnityEngine.Object.DestroyImmediate(center.gameObject);
            }
        }

        [Fact]
        public void MaskedValuesComeBackAndAreNotStoredPlain()
        {
            NSChatProxy chat = NSChatProxy.Instance;
            uint[] keys = chat.encryptKeys("gold4321");
            string data = chat.encryptVar(keys, "123456");
            Assert.NotEqual("123456", data);
            Assert.Equal("123456", chat.decryptVar(keys, data));
            Assert.NotEqual(data, chat.encryptVar(chat.encryptKeys("food4321"), "123456"));
            chat.setInt32("gem", -7);
            Assert.Equal(-7, chat.getInt32("gem"));
            Assert.Equal(0, chat.getInt32("never set"));
        }
        #endregion
    }
}
