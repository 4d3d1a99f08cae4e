using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// Popups, dialogs, the world message list and labels as the game's own UIPopManager,
    /// UIAssistedText, CustomDialogUI, UIGlobalMsgGrid and L run them.
    /// </summary>
    public class UiTests
    {
        static UIAssistedText Ticker(GameObject pops, string name)
        {
            UIAssistedText ticker = pops.AddComponent<UIAssistedText>();
            ticker.rootDialog = new GameObject(name);
            ticker.rootDialog.transform.parent = pops.transform;
            ticker.txtMsg = new GameObject(name + "Text").AddComponent<UILabel>();
            ticker.startPos = new GameObject(name + "Start").transform;
            return ticker;
        }

        [Fact]
        public void HornInTheTickerClosesTheOtherPopups()
        {
            GameObject pops = new GameObject("PopUI");
            pops.AddComponent<UIPopManager>();
            UIAssistedText other = Ticker(pops, "Other");
            UIAssistedText ticker = Ticker(pops, "Ticker");
            other.setVisible(true);
            ticker.setVisible(false);
            Engine.Tick(0.02f);

            ticker.addPlayerText("hello all");

            Assert.True(ticker.IsVisible);
            Assert.False(other.IsVisible);
            Assert.Equal("hello all", ticker.txtMsg.text);
        }

        static MsgGlobal Message(UIGlobalMsgGrid grid, string text, float time)
        {
            MsgGlobal msg = new GameObject(text).AddComponent<MsgGlobal>();
            msg.transform.parent = grid.transform;
            msg.txtMessage = new GameObject(text + "Text").AddComponent<UILabel>();
            msg.txtMessage.transform.localScale = new Vector3(20f, 20f, 1f);
            msg.txtMessage.text = text;
            msg.initTime = time;
            return msg;
        }

        [Fact]
        public void WorldMessagesStackNewestFirstByTheirTextHeight()
        {
            UIGlobalMsgGrid grid = new GameObject("Grid").AddComponent<UIGlobalMsgGrid>();
            grid.sorted = true;
            MsgGlobal oldest = Message(grid, "one line", 1f);
            MsgGlobal newest = Message(grid, "two\nlines", 3f);
            MsgGlobal middle = Message(grid, "another line", 2f);

            grid.reposition();

            Assert.Equal(0f, newest.transform.localPosition.y);
            Assert.Equal(-(2 * 20f + middle.padding), middle.transform.localPosition.y);
            Assert.Equal(-(2 * 20f + 20f + 2 * middle.padding), oldest.transform.localPosition.y);
        }
    
        [Fact]
        public void DialogCentresItsChoicesAndAnswersTheOneClicked()
        {
            CustomDialogUI dialog = new GameObject("Dialog").AddComponent<CustomDialogUI>();
            dialog.m_Title = new GameObject("Title").AddComponent<UILabel>();
            dialog.m_Message = new GameObject("Message").AddComponent<UILabel>();
            dialog.rootUI = new GameObject("Root");
            dialog.rootButtons = new GameObject("Buttons").AddComponent<UICenterGrid>();
            dialog.rootButtons.cellWidth = 200f;
            DialogButton prefab = new GameObject("Button").AddComponent<DialogButton>();
            prefab.txtResult = prefab.gameObject.AddComponent<UILabel>();
            dialog.prefabBtn = prefab;
            string answer = null;

            dialog.InitComplex(r => answer = r, "Challenge", "Attack now?", new string[] { "Yes", "No", "Later" });

            Transform buttons = dialog.rootButtons.transform;
            Assert.Equal(3, buttons.childCount);
            Assert.Equal(new float[] { -200f, 0f, 200f }, new float[] { buttons.GetChild(0).localPosition.x, buttons.GetChild(1).localPosition.x, buttons.GetChild(2).localPosition.x });
            buttons.GetChild(2).gameObject.SendMessage("OnClick");
            Assert.Equal("Later", answer);
            Assert.False(dialog.rootUI.activeSelf);
        }
    
        [Fact]
        public void LanguageSwitchRetextsTheLabels()
        {
            UILabelEx label = new GameObject("Label").AddComponent<UILabelEx>();
            label.localizationId = "DC_OK";
            try
            {
                COCLocalization.L.SetLanguage("TR", true);
                Assert.Equal("確定", label.text);

                COCLocalization.L.SetLanguage("EN", true);
                Assert.Equal("OK", label.text);
            }
            finally
            {
                COCLocalization.L.SetLanguage("EN", true);
                Object.Destroy(label.gameObject);
            }
        }

        [Fact]
        public void ClosedHeroWindowWaitsAndItsBagPrefabWakesOnlyInTheCopy()
        {
            CocGameManager manager = new GameObject("CocGameManager").AddComponent<CocGameManager>();
            Engine.FillBlankParts(manager);
            try
            {
                Assert.False(manager.heroUI.gameObject.activeSelf);
                Assert.Null(UIHerosAndBags.sInstance);

                UIHerosAndBags bag = Object.Instantiate(manager.heroUI.bagPrefab) as UIHerosAndBags;

                Assert.Same(bag, UIHerosAndBags.sInstance);
                Assert.Null(bag.rootHeroUI);
                Object.DestroyImmediate(bag.gameObject);
            }
            finally { Object.DestroyImmediate(manager.gameObject); }
        }

        // The shrine's info is titled by its table name's row (Shrine); its buy-hero button opens the shop's hero cards on their
        // heroes' names and intros (IN_ and INTRO_ with the shop row's id, HERO_Athena).
        [Fact]
        public void ShrinesInfoAndHeroCardsReadTheirTexts()
        {
            try
            {
                VillageTests.Parse(Conf.BaseConf<Conf.HeroConfManager>.Instance, "cnf_client_heros-cnf_client_hero_restriction"); // it hires its mercenary
                ItemDataManager.Instance.OnLoginItemDataReceived(new System.Collections.Hashtable());
                VillageBuildingTests.Selected<Shrine>(WOEObjectID.BID_Shrine, new BuildingData());
                VillageTests.Parse(Conf.BaseConf<Conf.NewShopConfManager>.Instance, "cnf_item_new_consumables");
                ShopItemDatabase.InitShopItemDatabase();
                CocGameManager.instance.ShopUI = Object.Instantiate(Resources.Load<GameObject>("2dtest/ShopUI"));
                new GameObject("RecAchArrowRoot").AddComponent<RecAchArrowRoot>();

                VillageBuildingTests.Operate("BOInfo").SendMessage("OnClick");
                Assert.Equal("Hero Shrine (Level 1)", CocGameManager.instance.buildingInfoUI.m_Title.text);
                VillageBuildingTests.Operate("BOBuyHero").SendMessage("OnClick");
                ShopItemCard_Other athena = CocGameManager.instance.ShopUI.GetComponentsInChildren<ShopItemCard_Other>()[1];
                Assert.Equal("Hero: Athena", athena.m_ItemName.text);
                Assert.Equal("Ranged hero, throw a deadly spear with shockwave across the whole map", athena.m_Intro.text);
            }
            finally { new VillageBuildingTests().Dispose(); }
        }
    }
}
