using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // The new chat's messages of its own and the e-mail login: the village scene as VillageTests sets it up.
    public class NewChatAndEmailLoginTests : IDisposable
    {
        public void Dispose()
        {
            if (SocketMessageCenter.instance != null) SocketMessageCenter.instance.clearSocket();
            new VillageTests().Dispose();
        }

        // The new chat (NewChat 1): a guild's invitation on the socket (Scmd30010, type 101) goes by its handler's name to the list;
        // the message clicked offers, to a player in no guild whose castle stands, the guild's page and the join.
        [Fact]
        public void GuildInvitationInTheNewChatOffersTheGuildAndTheJoin()
        {
            BuildSceneManager village = VillageTests.NewVillage(WOEObjectID.BID_TownCenter);
            typeof(Conf.LangConfManager).GetMethod("LoadBuiltInStringsFromStream", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Conf.BaseConf<Conf.LangConfManager>.Instance, null);
            VillageTests.ParseText(Conf.BaseConf<Conf.GameSettingsConfManager>.Instance, "[{\"key\": \"NewChat\", \"val\": \"1\"}]");
            VillageTests.sRecordEventsOn = true; // the settings come back after the test
            var prefabs = (Dictionary<WOEObjectID, WOEObject>)typeof(SceneManager).GetField("mDictPrefabs", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            prefabs[WOEObjectID.BID_EmpireCastle] = Resources.Load<WOEObject>("Buildings/BID_EmpireCastle");
            ArmyTests.Place<EmpireCastle>(village, new GuildCastleData { isComplete = true }, WOEObjectID.BID_EmpireCastle, 10, 10);
            PlayerManager.instance.Player.GUID = "me";
            PlayerManager.instance.Player.GuildInfo.HasGuild = false;
            StartAndAccountsTests.PopupAvatars();
            NewChatManagerV2 chat = new GameObject("NewChatManagerV2").AddComponent<NewChatManagerV2>();
            chat.msgGrid = new GameObject("msgGrid");
            chat.pfbChat = Resources.Load<GameObject>("2dtest/NewChatMessage");
            chat.VisitSelect = UnityEngine.Object.Instantiate(Resources.Load<GameObject>("2dtest/PopNewChatSelect")).GetComponent<PopNewChatSelect>();
            Engine.FillBlankParts(chat);
            SocketMessageCenter center = new GameObject("SocketMessageCenter").AddComponent<SocketMessageCenter>();

            center.chatReceivedArguments(new protocol.s2c.Scmd30010 { protocol = 30010, a_type = 101, b_message = "{\"id\": \"m-1\", \"type\": 101, \"send_ts\": 1, "
                + "\"player_info\": {\"uid\": \"p-2\", \"nickname\": \"Alice\"}, \"union_info\": {\"union_id\": \"U1\", \"union_flag\": 2, \"union_name\": \"Knights\"}, "
                + "\"message_body\": {\"bugle_remain\": 0, \"message\": \"Alice invites you to Knights.\"}}" }, null);
            chat.messageList[0].OnClick();
            NewChatSelect[] choices = chat.VisitSelect.PrefabRoot.GetComponentsInChildren<NewChatSelect>();

            Assert.Equal("Alice invites you to Knights.", chat.messageList[0].lblMessage.text);
            Assert.Equal(new[] { PopNewChatSelect.SelectType.VisitGuild, PopNewChatSelect.SelectType.Join }, Array.ConvertAll(choices, c => c.CurrType));
        }

        // The login screen's e-mail window (EmailDebugLogin) over a new village, the settings loaded with the e-mail binding on;
        // tip is the popup tips' object, whose label shows the tips.
        static EmailDebugLogin EmailLoginWindow(out GameObject tip)
        {
            VillageTests.NewVillage();
            VillageTests.ParseText(Conf.BaseConf<Conf.GameSettingsConfManager>.Instance, "[{\"key\": \"bindingEMail\", \"val\": \"1\"}]");
            VillageTests.sRecordEventsOn = true; // the settings come back after the test
            tip = new GameObject("PopupTips", typeof(UILabel), typeof(TweenColor));
            DalteRen.instance.popupTips = tip.AddComponent<PopupTips>();
            DalteRen.instance.popupTips.m_MaxTipCount = 3;
            EmailDebugLogin window = UnityEngine.Object.Instantiate(Resources.Load<GameObject>("Login/PopEmail")).GetComponent<EmailDebugLogin>();
            Engine.Tick(0.02f);
            return window;
        }

        // The login screen's e-mail window (EmailDebugLogin), the settings loaded with the e-mail binding on: its OK with the password
        // left empty is refused with its tip, posts nothing, and the OK takes a press again.
        [Fact]
        public void EmailLoginWithAnEmptyPasswordIsRefusedWithItsTip()
        {
            EmailDebugLogin window = EmailLoginWindow(out GameObject tip);
            window.txtEmail.text = "bob@example.com";
            window.txtPassword.text = string.Empty;

            window.btnEmail.SendMessage("OnClick");

            Assert.Contains(COCLocalization.L.ITEM_EmailOrPasswordIsEmpty, tip.GetComponent<UILabel>().text);
            Assert.True(window.btnEmail.enabled);
            Assert.True(window.gameObject.activeSelf);
        }

        // The e-mail window's OK with a mobile number mistyped, a letter after its eleven digits: neither an e-mail nor a number,
        // it is refused with its tip and posts nothing, and the OK takes a press again.
        [Fact]
        public void EmailLoginWithAMistypedNumberIsRefusedWithItsTip()
        {
            EmailDebugLogin window = EmailLoginWindow(out GameObject tip);
            window.txtEmail.text = "13800138000x";
            window.txtPassword.text = "secret";

            window.btnEmail.SendMessage("OnClick");

            Assert.Contains(COCLocalization.L.ITEM_InvalidEmail, tip.GetComponent<UILabel>().text);
            Assert.True(window.btnEmail.enabled);
        }
    }
}
