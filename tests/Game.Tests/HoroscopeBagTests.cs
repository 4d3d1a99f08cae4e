using System;
using System.Collections;
using System.Reflection;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // The horoscope bag's blessings dragged (equipped onto the town center's places, moved in the bag, compounded one onto another),
    // the town center's blessing button, and the guild page's activity info beside the war's flags.
    public class HoroscopeBagTests : IDisposable
    {
        public void Dispose()
        {
            BlessingUI.sSceneCameras = null;
            new VillageTests().Dispose();
        }

        static Hashtable Blessing(string guid, int position)
        {
            return new Hashtable { { "item_guid", guid }, { "item_code", "B02" }, { "place", 1 }, { "position", position }, { "level", 1 }, { "quality", 2 }, { "exp", 0 } };
        }

        /// <summary>The town center's horoscope bag, its blessings g-1 and g-2 in its first two places, with the Start scene's tips.</summary>
        static HoroscopeUIRoot TownCentersBag(out UILabel tips)
        {
            BuildSceneManager village = VillageTests.NewVillage(WOEObjectID.BID_TownCenter);
            GameObject tip = new GameObject("PopupTips", typeof(UILabel), typeof(TweenColor));
            DalteRen.instance.popupTips = tip.AddComponent<PopupTips>();
            DalteRen.instance.popupTips.m_MaxTipCount = 3;
            tips = tip.GetComponent<UILabel>();
            typeof(Conf.LangConfManager).GetMethod("LoadBuiltInStringsFromStream", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Conf.BaseConf<Conf.LangConfManager>.Instance, null);
            VillageTests.Parse(Conf.BaseConf<Conf.BleesingConfigManager>.Instance, "cnf_blessing-cnf_blessing_category-cnf_blessing_price-cnf_blessing_vip-cnf_blessing_exp");
            PlayerManager.instance.recAchievements[5] = new WOEAchievementData();
            WOEBuilding center = (WOEBuilding)village.OnCreate(new BuildingData(WOEObjectID.BID_TownCenter, 1, new MapPos(20, 20), WOEStateID.STATE_Idle));
            HoroscopeUIRoot bag = UnityEngine.Object.Instantiate(Resources.Load<HoroscopeUIRoot>("BlessingUI/HoroscopeUIRoot"));
            bag.transform.SetParent(new GameObject("UI", typeof(UIRoot)).transform);
            bag.init(HoroscopeUIRoot.ModelType.Building, center);
            bag.snsReceived(SocialTests.Answered(new GetBlessBagEvent(), new Hashtable { { "code", 0 }, { "player_bag", new ArrayList { Blessing("g-1", 0), Blessing("g-2", 1) } },
                { "equip", new ArrayList() }, { "army", new ArrayList() }, { "build", new ArrayList() }, { "bag_size", 12 } }));
            for (int frame = 0; frame < 5; frame++) Engine.Tick(0.1f); // the bag's blessings laid out
            return bag;
        }

        /// <summary>A finger on the blessing, moved onto the place and let go, as NGUI's UICamera sends it; the bag acts two fixed frames later.</summary>
        static void Drop(HoroscopeUIRoot bag, HoroscopeItem item, Component place)
        {
            UICamera.Notify(item.gameObject, "OnPress", true);
            UICamera.Notify(item.gameObject, "OnDrag", new Vector2(10f, 10f));
            UICamera.Notify(item.gameObject, "OnPress", false);
            UICamera.Notify(place.gameObject, "OnDrop", item.gameObject);
            Engine.Call(bag, "FixedUpdate");
            Engine.Call(bag, "FixedUpdate");
        }

        static HoroscopeItem Item(HoroscopeUIRoot bag, string guid)
        {
            return Array.Find(bag.GetComponentsInChildren<HoroscopeItem>(), i => i.Data.item_guid == guid);
        }

        // A bag's blessing dropped on the town center's first place is equipped there (Blessing.equipItem, the answer puts it in);
        // the other of its kind dropped on the second place is refused with its tip, sending nothing; dropped on a free place of the
        // bag it moves there (Blessing.moveBagItems, its new place sent).
        [Fact]
        public void BlessingDroppedOnTheTownCentersPlaceIsEquipped()
        {
            HoroscopeUIRoot bag = TownCentersBag(out UILabel tips);
            int queued = NSSnsProxy.Instance.QueueCount;
            HoroscopeItem first = Item(bag, "g-1"), second = Item(bag, "g-2");
            Drop(bag, first, bag.Space_1);
            Assert.Equal(queued + 1, NSSnsProxy.Instance.QueueCount);
            Hashtable worn = Blessing("g-1", 0);
            worn["place"] = 4;
            bag.snsReceived(SocialTests.Answered(new SendBlessEquipEvent(), new Hashtable { { "code", 0 }, { "equip_item", worn }, { "be_unequip_item", new ArrayList() } }));
            Assert.Same(first, bag.Space_1.GetEquipmentItem);

            Drop(bag, second, bag.Space_2);
            Assert.Contains("Same type blessing can't be equiped together.", tips.text);
            Assert.Equal(queued + 1, NSSnsProxy.Instance.QueueCount);

            HoroscopeSpace free = bag.SpaceGird.GetComponentsInChildren<HoroscopeSpace>()[4];
            Drop(bag, second, free);
            Assert.Equal(queued + 2, NSSnsProxy.Instance.QueueCount);
            Assert.Equal(4, second.Data.position);
        }

        // One bag's blessing dropped on another asks the compound (the one dropped taking in the other's experience); OK sends it
        // (Blessing.composeItem), and the answer leaves the one in the place dropped on.
        [Fact]
        public void BlessingDroppedOnAnotherIsCompounded()
        {
            HoroscopeUIRoot bag = TownCentersBag(out UILabel tips);
            HoroscopeItem second = Item(bag, "g-2");
            Drop(bag, second, bag.SpaceGird.GetComponentsInChildren<HoroscopeSpace>()[0]);
            PopBlessComposeTip prompt = bag.GetComponentInChildren<PopBlessComposeTip>();
            Assert.Contains("will consume", prompt.LabMsg.text);
            Assert.Contains("for20experience", prompt.LabMsg.text);
            int queued = NSSnsProxy.Instance.QueueCount;
            prompt.onClickOK();
            Assert.Equal(queued + 1, NSSnsProxy.Instance.QueueCount);
            Hashtable kept = Blessing("g-2", 0);
            kept["exp"] = 20;
            bag.snsReceived(SocialTests.Answered(new SendBlessComposeEvent(), new Hashtable { { "code", 0 }, { "item", kept } }));
            Engine.Tick(0.02f); // the one taken in goes

            Assert.Null(Item(bag, "g-1"));
            Assert.Same(second, bag.SpaceGird.GetComponentsInChildren<HoroscopeSpace>()[0].GetEquipmentItem);
            Assert.Equal(20, (int)second.Data.exp);
        }

        // The town center, selected where the blessing is open and the game setting blessing_build_types names it, offers its blessing
        // button, which opens the horoscope bag on it.
        [Fact]
        public void TownCentersBlessingButtonOpensTheBagOnIt()
        {
            BuildSceneManager village = VillageTests.NewVillage(WOEObjectID.BID_TownCenter);
            try
            {
                VillageTests.ParseText(Conf.BaseConf<Conf.GameplayConfManager>.Instance, "[{\"key\": \"blessing_isopen\", \"data\": \"1\"}]");
                VillageTests.ParseText(Conf.BaseConf<Conf.GameSettingsConfManager>.Instance, "[{\"key\": \"blessing_build_types\", \"val\": \"BID_TownCenter\"}]");
                PlayerManager.instance.recAchievements[5] = new WOEAchievementData();
                WOEBuilding center = (WOEBuilding)village.OnCreate(new BuildingData(WOEObjectID.BID_TownCenter, 1, new MapPos(20, 20), WOEStateID.STATE_Idle));
                UnityEngine.Object.Instantiate(Resources.Load<GameObject>("2dtest/ObjectUIPoolManager"));
                CocGameManager game = new GameObject("CocGameManager").AddComponent<CocGameManager>();
                game.enabled = false;
                game.commomUI = UnityEngine.Object.Instantiate(Resources.Load<GameObject>("2dtest/CommomUI")).GetComponent<CommomUI>();
                new GameObject("NewUIManager").AddComponent<NewUIManager>().UIRoot = new GameObject("UI").transform;
                Engine.Tick(0.02f);
                WOECamera.instance.buildSceneManager.OnPress(center.gameObject, Vector3.zero);
                for (int frame = 0; frame < 10; frame++) Engine.Tick(0.1f);

                GameObject button = game.commomUI.m_OperateGrid.transform.Find("BOBlessing").gameObject;
                Assert.True(button.activeSelf);
                button.SendMessage("OnClick");

                Assert.NotNull(NewUIManager.Instance.UIRoot.GetComponentInChildren<HoroscopeUIRoot>());
            }
            finally
            {
                VillageTests.Parse(Conf.BaseConf<Conf.GameplayConfManager>.Instance, "cnf_gameplay");
                VillageTests.Parse(Conf.BaseConf<Conf.GameSettingsConfManager>.Instance, "cnf_client_game_settings");
            }
        }

        // The guild page's activity info button, with the war's flags shown, opens the flags' rewards info.
        [Fact]
        public void ActivityInfoBesideTheFlagsOpensTheirRewardsInfo()
        {
            EmpireAndRankUI page = EWarAndBlessingTests.OwnGuildPage(out _);
            DalteRen.instance.activityInfoUI = new GameObject("ActivityInfoUI").AddComponent<ActivityInfoUI>();
            DalteRen.instance.activityInfoUI.transform.SetParent(new GameObject("UI").transform);
            page.OnActivityEWarFlags();

            page.transform.Find("Details/Info/ActivityInfo").SendMessage("OnClick");

            Assert.NotNull(UnityEngine.Object.FindObjectOfType<EWar.EWarRewardsInfo>());
        }
    }
}
