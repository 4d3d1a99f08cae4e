using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Threading;
using protocol.c2s;
using protocol.s2c;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The runtime-loaded network libraries, loaded from ServerConfig's TextAssets: MemorySns called
    /// by the names in NSSnsDefs as NSSnsProxy calls them, MemoryChat through the game's NSChatProxy
    /// and RefHelper; against the server stand-in (stubs/Server) on free ports of 127.0.0.1.
    /// </summary>
    public class NetTests : IDisposable
    {
        /// <summary>
        /// Unity's Mono runtime finds an assembly loaded from bytes by its name afterwards, which
        /// NSSnsProxy and RefHelper rely on (Type.GetType with the assembly's full name).
        /// </summary>
        [ModuleInitializer]
        internal static void FindLoadedAssembliesByName()
        {
            AppDomain.CurrentDomain.AssemblyResolve += (s, e) =>
            {
                foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
                {
                    if (a.FullName == e.Name)
                    {
                        return a;
                    }
                }
                return null;
            };
        }

        readonly Server.GameServer mServer;
        readonly string mData;

        public NetTests()
        {
            mData = Path.Combine(Path.GetTempPath(), "net-tests-" + Guid.NewGuid().ToString("N"));
            mServer = new Server.GameServer(FreePort(), FreePort(), mData, Server.GameServer.DefaultVersion);
            mServer.Start();
        }

        public void Dispose()
        {
            mServer.Dispose();
            Directory.Delete(mData, true);
        }

        static int FreePort()
        {
            TcpListener l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            return port;
        }

        static bool Wait(Action frame, Func<bool> done)
        {
            Stopwatch sw = Stopwatch.StartNew();
            while (sw.Elapsed.TotalSeconds < 5)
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
            Assert.Equal(7, CountBuildings(village.Recv));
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
                Assert.Equal(6, CountBuildings(village.Recv));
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

        [Fact]
        public void UnansweredRequestIsRetriedThenEndsInANetworkError()
        {
            TcpListener silent = new TcpListener(IPAddress.Loopback, 0);
            silent.Start();
            try
            {
                object mgr = NewManager("http://127.0.0.1:" + ((IPEndPoint)silent.LocalEndpoint).Port + "/sns", 0.2f, 2);
                Probe evt = new Probe("api.postHeartBeat", false);
                Run(mgr, evt);

                Assert.Equal(new[] { "encode", "OnSent", "OnRetry1", "OnRetry2", "decode", "OnReceived" }, evt.calls);
                Assert.Equal(5002, evt.CodeErr);
                Assert.Empty(evt.Recv);
            }
            finally
            {
                silent.Stop();
            }
        }

        [Fact]
        public void ConfigTableComesCompressedAsTheGameDecompressesIt()
        {
            object mgr = NewManager(mServer.BaseUrl + "sns", 5f, 3);
            byte[] keys = new WebClientLike().Get(mServer.BaseUrl + "config?key=keys&v=1&site_id=255&server_id=1");
            ArrayList lst = Call(mgr, NSSnsDefs.M_jsonDecode, Call(mgr, NSSnsDefs.M_decompressBytes, keys)) as ArrayList;
            Hashtable settings = null;
            foreach (Hashtable k in lst)
            {
                if ((string)k["key"] == "cnf_client_game_settings")
                {
                    settings = k;
                }
            }
            byte[] table = new WebClientLike().Get((string)settings["url"]);
            Assert.Equal((string)settings["md5"], Convert.ToHexString(System.Security.Cryptography.MD5.HashData(table)).ToLowerInvariant());
            ArrayList rows = Call(mgr, NSSnsDefs.M_jsonDecode, Call(mgr, NSSnsDefs.M_decompressBytes, table)) as ArrayList;
            Assert.Contains(rows.Cast<Hashtable>(), r => (string)r["key"] == "HasCheckGoldFood");
        }

        class WebClientLike
        {
            public byte[] Get(string url)
            {
                using (System.Net.Http.HttpClient c = new System.Net.Http.HttpClient())
                {
                    return c.GetByteArrayAsync(url).Result;
                }
            }
        }
        #endregion

        #region MemoryChat
        static object ChatCall(object obj, string cls, string method, params object[] args)
        {
            return RefHelper.Instance.getMethodInfo(cls, method).Invoke(obj, args);
        }

        [Fact]
        public void SocketLoginAndAuditListGetTheirAnswersOnUpdate()
        {
            object mgr = NewManager(mServer.BaseUrl + "sns", 5f, 3);
            Probe login = Login("device-2");
            Run(mgr, login);

            NSChatProxy.Instance.addRecvType(typeof(Scmd10004));
            NSChatProxy.Instance.addRecvType(typeof(Scmd20000));
            object sock = RefHelper.Instance.createObject(RefDefs.Cls_NSSocket);
            List<object> got = new List<object>();
            int connectedOn = -1;
            RefDefs.DlgConnected connected = s =>
            {
                connectedOn = Thread.CurrentThread.ManagedThreadId;
                Ccmd10000 hello = new Ccmd10000();
                hello.b_acc_id = (string)login.Recv["uid"];
                ChatCall(s, RefDefs.Cls_NSSocket, RefDefs.M_sendMessage, hello);
                Ccmd20000 audit = new Ccmd20000();
                audit.addMessage(new Ccmd20001());
                audit.addMessage(new Ccmd20009());
                ChatCall(s, RefDefs.Cls_NSSocket, RefDefs.M_sendMessage, audit);
                return true;
            };
            RefDefs.chatReceivedArguments received = (a, s) => { got.Add(a); return true; };
            RefDefs.chatException failed = (e, where, s) => got.Add(e);
            ChatCall(sock, RefDefs.Cls_NSSocket, RefDefs.M_addListener, this, connected, received, failed, false);
            ChatCall(sock, RefDefs.Cls_NSSocket, RefDefs.M_connect, "127.0.0.1", mServer.SocketPort);
            try
            {
                Assert.True(Wait(() => ChatCall(sock, RefDefs.Cls_NSSocket, RefDefs.M_update), () => got.Count >= 2));

                Assert.Equal(Thread.CurrentThread.ManagedThreadId, connectedOn);
                Scmd10004 ok = Assert.IsType<Scmd10004>(got[0]);
                Assert.Equal(10004, ok.protocol);
                Assert.Equal(0, ok.code);
                Scmd20000 res = Assert.IsType<Scmd20000>(got[1]);
                Assert.Equal(750, res.a_currentGold);
                Assert.Equal(750, res.b_currentFood);
            }
            finally
            {
                ChatCall(sock, RefDefs.Cls_NSSocket, RefDefs.M_close);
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
