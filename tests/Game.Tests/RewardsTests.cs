using System;
using System.Collections;
using System.Reflection;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // Achievements, daily gifts, pets, invitations, lottery, blessing and red packets, from where the game offers them.
    public class RewardsTests : IDisposable
    {
        public void Dispose()
        {
            foreach (string mask in new[] { "sGameObject", "sInstance" })
                typeof(ProcessingMask).GetField(mask, BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
            typeof(WOEDataManager).GetField("_instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
            typeof(DailyGiftsUI).GetField("sInstance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
            new VillageTests().Dispose();
        }

        /// <summary>The mask that stands while the game waits on the server.</summary>
        static void Mask()
        {
            GameObject mask = new GameObject("ProcessingMask");
            mask.SetActive(false);
            mask.AddComponent<ProcessingMask>().m_Graphics = new GameObject[0];
            mask.SetActive(true);
        }

        // The achievements button opens the guild and rank window on its achievements: a finished one's claim takes its
        // step, the save's answer brings the gems it gave, and the card shows the next step.
        [Fact]
        public void ClaimedAchievementTakesItsStepAndTheGemsTheServerGave()
        {
            BuildSceneManager village = VillageTests.NewVillage(WOEObjectID.BID_TownCenter);
            typeof(Conf.LangConfManager).GetMethod("LoadBuiltInStringsFromStream", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Conf.BaseConf<Conf.LangConfManager>.Instance, null);
            VillageTests.Parse(Conf.BaseConf<Conf.AchievementConfManager>.Instance, "cnf_client_achievements-cnf_client_tutorial_templates");
            PlayerManager.instance.InitAchievements();
            village.OnCreate(new BuildingData(WOEObjectID.BID_TownCenter, 1, new MapPos(20, 20), WOEStateID.STATE_Idle));
            PlayerManager.instance.achievements[14].CurrentValue = 1; // a footman trained; the guide missions done
            PlayerManager.instance.curRecAchieveIndex = 3;
            typeof(GuildManager).GetField("_instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
            new GameObject("GuildManager").AddComponent<GuildManager>();
            Mask();
            new GameObject("WOEDataManager").AddComponent<WOEDataManager>(); // the save the claim sends
            new GameObject("DeferredCardsCreator").AddComponent<DeferredCardsCreator>();
            GameObject game = new GameObject("CocGameManager");
            game.SetActive(false);
            GameObject window = UnityEngine.Object.Instantiate(Resources.Load<GameObject>("2dtest/EmpireAndRankUI"));
            window.SetActive(false);
            EmpireAndRankUI achievements = game.AddComponent<CocGameManager>().empireAndRankUI = window.GetComponent<EmpireAndRankUI>();
            typeof(CocGameManager).GetField("_instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, game.GetComponent<CocGameManager>());
            GameObject ui = new GameObject("BuildUI");
            ui.SetActive(false);
            BuildUI buildUI = ui.AddComponent<BuildUI>();
            Engine.FillBlankParts(buildUI);
            typeof(BuildUI).GetMethod("OnAchievementClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(buildUI, null);

            Transform card = achievements.m_BattleLogGrid.transform.Find("A1_AchievementCard");
            card.Find("Claim").gameObject.SendMessage("OnClick");
            Assert.Equal(1, PlayerManager.instance.achievements[14].CompletedStep);
            typeof(SnsGameManager).GetMethod("OnMissionDataReceived", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(SnsGameManager.instance,
                new object[] { SocialTests.Answered(new UpdateMissionEvent(), new Hashtable { { "code", 0 }, { "res", new Hashtable { { "gem", 505 }, { "gold", 0 }, { "oil", 0 }, { "iron", 0 } } } }) });

            Assert.Equal(505, PlayerManager.instance.Player.GetGem());
            Assert.Equal("Train 100 footmen.", card.GetComponent<AchievementCardUI>().m_Description.text);
            Assert.Equal("1/100", card.GetComponent<AchievementCardUI>().m_ProgressDesc.text);
        }
        // The login's pets task asks the server for the player's pets (api.getuserpets); its answer finishes the task and
        // the pet manager keeps them for the heroes that take their pets.
        [Fact]
        public void LoginPetsTaskTakesThePlayersPetsFromTheServer()
        {
            WoePet.UserPets got = null;
            WoePet.PetManager.Instance.LoadPetData("10001", pets => got = pets);
            ArrayList pets = new ArrayList { new Hashtable { { "uid", "10001" }, { "pet_code", "wolf" }, { "place", "hero1" } } };
            typeof(WoePet.PetManager).GetMethod("OnUserPetsReceived", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(WoePet.PetManager.Instance,
                new object[] { SocialTests.Answered(new WoePet.GetUserPetsEvent(), new Hashtable { { "code", 0 }, { "uid", "10001" }, { "pets", pets } }) });

            Assert.Equal("wolf", Assert.Single(got.pets).pet_code);
            Assert.Same(got.pets[0], WoePet.PetManager.Instance.GetPetData("10001", "hero1"));
        }
        // With the invitation toggle on, the invitation panel (the name step's) sends nothing for an empty code, and shows
        // the server's refusal of a wrong one as a tip, staying open.
        [Fact]
        public void EmptyInvitationCodeIsNotSentAndAWrongOneIsRefusedWithItsTip()
        {
            new GameObject("DalteRen").AddComponent<DalteRen>();
            GameObject tips = new GameObject("PopupTips", typeof(UILabel), typeof(TweenColor));
            DalteRen.instance.popupTips = tips.AddComponent<PopupTips>();
            DalteRen.instance.popupTips.m_MaxTipCount = 3;
            typeof(Conf.LangConfManager).GetMethod("LoadBuiltInStringsFromStream", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Conf.BaseConf<Conf.LangConfManager>.Instance, null);
            VillageTests.ParseText(Conf.BaseConf<Conf.GameSettingsConfManager>.Instance, "[{\"key\":\"HasInvitation\",\"val\":\"1\"}]");
            VillageTests.sRecordEventsOn = true; // the settings come back after the test
            GameObject ui = UnityEngine.Object.Instantiate(Resources.Load<GameObject>("Start/InvitationCodeUI"));
            ui.SetActive(false);
            InvitationCodeUI panel = ui.GetComponent<InvitationCodeUI>();
            panel.Init();
            InvitationManager.Instance().currentPanel = null;

            ui.SendMessage("OnOKClick");
            Assert.Null(InvitationManager.Instance().currentPanel);
            panel.m_InputBox.GetComponent<UIInput>().text = "I12345";
            ui.SendMessage("OnOKClick");
            Assert.Same(panel, InvitationManager.Instance().currentPanel);
            InvitationManager.Instance().onGetEvent(SocialTests.Answered(new InvitationInputEvent(), new Hashtable { { "code", 1 } }));

            Assert.Contains("Invalid invitation code, please retype.", tips.GetComponent<UILabel>().text);
            Assert.True(ui.activeSelf);
        }
        // The daily gift button's window shows the gift table's days; today's card (the server's answer: no day taken yet)
        // takes its gift, and the server's answer sets the stores.
        [Fact]
        public void DailyGiftCardTakesTodaysGift()
        {
            BuildSceneManager village = VillageTests.NewVillage(WOEObjectID.BID_TownCenter);
            VillageTests.Parse(Conf.BaseConf<Conf.AchievementConfManager>.Instance, "cnf_client_achievements-cnf_client_tutorial_templates");
            PlayerManager.instance.InitAchievements();
            village.OnCreate(new BuildingData(WOEObjectID.BID_TownCenter, 1, new MapPos(20, 20), WOEStateID.STATE_Idle));
            PlayerManager.instance.Player.InitGoldMax(1000);
            typeof(Conf.LangConfManager).GetMethod("LoadBuiltInStringsFromStream", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Conf.BaseConf<Conf.LangConfManager>.Instance, null);
            VillageTests.ParseText(Conf.BaseConf<Conf.GameSettingsConfManager>.Instance, "[]"); // no socket here to report the gift on
            VillageTests.sRecordEventsOn = true;
            ItemDataManager.Instance.SelfData = new BagItemData();
            new GameObject("WOEDataManager").AddComponent<WOEDataManager>();
            Mask();
            GameObject root = new GameObject("UI");
            DailyGiftsUI.Open(root.transform, null);
            DailyGiftsUI gifts = root.GetComponentInChildren<DailyGiftsUI>();
            MethodInfo answer = typeof(DailyGiftsUI).GetMethod("OnSnsDailyDataReceived", BindingFlags.NonPublic | BindingFlags.Instance);
            answer.Invoke(gifts, new object[] { SocialTests.Answered(new DailyLoginRewardEvent(), new Hashtable { { "code", 0 }, { "day", 0 }, { "time", 0 }, { "interval", 1 }, { "achieve", -1 } }) });

            DailyCardUI[] cards = gifts.dailyGiftsGrid.GetComponentsInChildren<DailyCardUI>();
            Assert.Equal(3, cards.Length);
            Assert.True(cards[0].btnAccept.gameObject.activeSelf);
            cards[0].btnAccept.gameObject.SendMessage("OnClick");
            answer.Invoke(gifts, new object[] { SocialTests.Answered(new DailyReceiveRewardEvent(), new Hashtable { { "code", 0 }, { "gold", 600 }, { "oil", 0 }, { "gem", 500 }, { "items", new ArrayList() } }) });

            Assert.Equal(600, PlayerManager.instance.Player.GetGold());
            Assert.False(cards[0].btnAccept.gameObject.activeSelf);
        }
        // The daily gift test component started on the window before any day is answered: it starts, the window blank.
        [Fact]
        public void DailyGiftTestStartsBeforeAnyDayIsAnswered()
        {
            VillageTests.NewVillage(WOEObjectID.BID_TownCenter);
            Mask();
            GameObject root = new GameObject("UI");
            DailyGiftsUI.Open(root.transform, null);
            DailyGiftTest test = new GameObject("DailyGiftTest").AddComponent<DailyGiftTest>();
            test.giftsUI = root.GetComponentInChildren<DailyGiftsUI>();

            typeof(DailyGiftTest).GetMethod("Start", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(test, null);

            Assert.Null(test.giftsUI.AcceptCard);
        }
    }
}
