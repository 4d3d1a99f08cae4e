using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Reflection;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The game's server events as NSSnsProxy makes them: what a request sends, and what the game
    /// takes from the answer.
    /// </summary>
    public class EventsTests
    {
        /// <summary>Puts the server's answer into the event, as the network library does, and decodes it.</summary>
        static void Answer(NSSnsEvent evt, Hashtable recv)
        {
            object data = typeof(NSSnsEvent).GetField("snsData", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(evt);
            data.GetType().GetField(NSSnsDefs.F_recvData).SetValue(data, recv);
            evt.decode();
        }

        [Fact]
        public void ServerTimeRequestAndItsAnswer()
        {
            GetServerTSEvent evt = new GetServerTSEvent();
            evt.setData();
            evt.encode();
            Assert.Equal("api.getServerTS", evt.LuaSendData["api_name"]);

            Answer(evt, new Hashtable { { "code", 0 }, { "server_ts", 1800000123.0 } });
            evt.getData();

            Assert.Equal(1800000123.0, evt.server_time);
        }
    
        [Fact]
        public void RoleVariablesAnswerFillsThePlayer()
        {
            PlayerData player = PlayerManager.instance.Player;
            player.GUID = "role-1";
            GetRoleVatEvent evt = new GetRoleVatEvent();
            evt.setData(true);
            evt.encode();
            Assert.Equal("api.getRoleVar", evt.LuaSendData["api_name"]);
            Assert.Equal("role-1", evt.LuaSendData["uid"]);
            string[] keys = ((string)evt.LuaSendData["var_name"]).Split(',');
            Assert.Contains("oil", keys);
            Assert.Contains("w_honor", keys);
            Assert.Contains("solider_levels", keys);

            Answer(evt, new Hashtable
            {
                { "code", 0 }, { "uid", "role-1" }, { "nickname", "Rex" }, { "server_id", "3" },
                { "gold", 1200 }, { "oil", 800 }, { "iron", 30 }, { "gem", 55 }, { "exp", 400 },
                { "solider_levels", "2;3" }, { "town", 4 },
            });
            evt.getData();

            Assert.Equal("Rex", player.GetNickName());
            Assert.Equal(3, player.SERVER_ID);
            Assert.Equal(new[] { 1200, 800, 30, 55 }, new[] { player.GetGold(), player.GetFood(), player.GetIron(), player.GetGem() });
            Assert.Equal(new[] { 2, 3, 1 }, new[] { player.GetSoldierLevel((WOEObjectID)202), player.GetSoldierLevel((WOEObjectID)203), player.GetSoldierLevel((WOEObjectID)212) });
            Assert.Equal(4, player.GetTownCenterLevel());
        }
    
        /// <summary>Gives a config table manager its table from Assets/Config as the server sends it, compressed.</summary>
        internal static void LoadTable(Conf.AConf conf, string key)
        {
            DirectoryInfo dir = new DirectoryInfo(AppContext.BaseDirectory);
            while (!Directory.Exists(Path.Combine(dir.FullName, "Assets", "Config")))
                dir = dir.Parent;
            byte[] json = File.ReadAllBytes(Path.Combine(dir.FullName, "Assets", "Config", key + ".json"));
            MemoryStream packed = new MemoryStream();
            using (ZLibStream z = new ZLibStream(packed, CompressionLevel.Optimal, true))
                z.Write(json, 0, json.Length);
            conf.GetType().GetMethod("Init", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(conf, null);
            conf.GetType().GetMethod("ParseServerConf", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(conf, new object[] { packed.ToArray() });
        }

        [Fact]
        public void LoginTasksRunInOrderToTheEndOnTheirAnswers()
        {
            LoadTable(Conf.BaseConf<Conf.GameSettingsConfManager>.Instance, "cnf_client_game_settings");
            LoadTable(Conf.BaseConf<Conf.GameplayConfManager>.Instance, "cnf_gameplay");
            List<string> finished = new List<string>();
            bool allDone = false;
            LoginTaskManager tasks = LoginTaskManager.Instance;
            tasks.Init(() => allDone = true, t => finished.Add(t.GetType().Name));
            TaskNewLoginCmdCalls cmdCalls = new TaskNewLoginCmdCalls(10);
            tasks.AddTask(new TaskLoadSimulators(5));
            tasks.AddTask(cmdCalls);
            tasks.AddTask(new TaskLoadMusicSfx());

            // the test answers: nothing goes out to a server
            NSSnsProxy sns = NSSnsProxy.Instance;
            sns.enabled = false;
            try
            {
                tasks.RunTasks();
                for (int i = 0; i < 10; i++)
                    Engine.Tick(0.05f);

                // the login calls wait for their answer
                Assert.Equal(new[] { "TaskLoadSimulators" }, finished);
                Assert.False(allDone);

                NewLoginCmdCallsEvent answer = new NewLoginCmdCallsEvent();
                Answer(answer, new Hashtable
                {
                    { "code", 0 },
                    { "getRoleVar", new Hashtable { { "code", 0 }, { "uid", "login-1" }, { "nickname", "Ada" }, { "server_id", "2" }, { "gold", 700 } } },
                });
                cmdCalls.snsReceived(answer);
                for (int i = 0; i < 10; i++)
                    Engine.Tick(0.05f);

                Assert.Equal(new[] { "TaskLoadSimulators", "TaskNewLoginCmdCalls", "TaskLoadMusicSfx" }, finished);
                Assert.True(allDone);
                Assert.Equal("Ada", PlayerManager.instance.Player.GetNickName());
                Assert.Equal(700, PlayerManager.instance.Player.GetGold());
                Assert.Equal(1f, tasks.percent);
            }
            finally
            {
                tasks.Clear();
                sns.clearQueue();
                sns.enabled = true;
            }
        }
    }
}
