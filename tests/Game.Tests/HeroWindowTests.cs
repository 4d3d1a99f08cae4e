using System;
using System.Collections;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class HeroWindowTests : IDisposable
    {
        public void Dispose()
        {
            new VillageTests().Dispose();
        }

        /// <summary>ArmyTests' village with the heroes', their skills' and the items' rows, the strings and an empty bag.</summary>
        static BuildSceneManager HeroVillage()
        {
            BuildSceneManager village = ArmyTests.NewArmyVillage();
            VillageTests.Parse(Conf.BaseConf<Conf.HeroConfManager>.Instance, "cnf_client_heros-cnf_client_hero_restriction");
            VillageTests.Parse(Conf.BaseConf<Conf.HeroSkillConfManager>.Instance, "cnf_client_hero_skills-cnf_client_hero_skill_vals");
            VillageTests.Parse(Conf.BaseConf<Conf.ItemConfManager>.Instance, "cnf_client_items");
            typeof(Conf.LangConfManager).GetMethod("LoadBuiltInStringsFromStream", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Conf.BaseConf<Conf.LangConfManager>.Instance, null);
            ItemDataManager.Instance.OnLoginItemDataReceived(new Hashtable());
            return village;
        }

        // The mercenary wounded in a battle (216 of its 300 hit points, its recovery's end as the battle's save keeps it in
        // the role's hero_list): the shrine counts its recovery at its row's rate; the hero window's icon opens the gem
        // prompt's recovery, whose gem button pays for it and heals the hero at once (the hero data the save sends).
        [Fact]
        public void WoundedHerosIconRecoversItForGems()
        {
            BuildSceneManager village = HeroVillage();
            VillageTests.Parse(Conf.BaseConf<Conf.FormulaConfManager>.Instance, "cnf_client_formulas-cnf_towncenter_formulas");
            PlayerManager.instance.Player.vip = new VipData { privileges = new System.Collections.Generic.List<PrivilegeData>() };
            PlayerManager.instance.Player.InitGem(500);
            PlayerManager.instance.Player.InitTownCenterLevel(1); // the shrine's first slot open, the mercenary in it
            HeroData hero = new HeroData { objectID = (int)WOEObjectID.HID_Mercenary, level = 1, hp = 216, slotIndex = 1, defencePos = -1 };
            hero.recoverEndTime = (int)DalteRen.instance.GetServerTime() + 1400;
            PlayerManager.instance.Player.heroDict[WOEObjectID.HID_Mercenary] = hero;
            ItemDataManager.Instance.AddHero(hero);
            Shrine shrine = ArmyTests.Place<Shrine>(village, new BuildingData(), WOEObjectID.BID_Shrine, 10, 10);
            HeroState state = shrine.heroStateDict[WOEObjectID.HID_Mercenary];
            Assert.False(state.isHealth);
            Assert.InRange(state.ratio, 0.70f, 0.73f);
            HeroUI window = UnityEngine.Object.Instantiate(Resources.Load<GameObject>("2dtest/HeroUI")).GetComponent<HeroUI>();
            window.Init(shrine);

            window.GetComponentInChildren<HeroIcon>().SendMessage("Press");
            GemPromptBox prompt = CocGameManager.instance.gemPrompUI;
            Assert.True(prompt.recoverHeroHPRoot.activeSelf);
            Assert.Equal("8", prompt.recoverGemNum.text);
            typeof(GemPromptBox).GetMethod("RecoverHP", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(prompt, null);

            Assert.Equal(492, PlayerManager.instance.Player.GetGem());
            Assert.True(shrine.heroStateDict[WOEObjectID.HID_Mercenary].isHealth);
            Assert.Equal(300, (int)hero.hp);
            Assert.True(hero.IsDirty);
        }

        // A player of the paid VIP level 13 (set here, as the billing would; its privilege HeroAnthony), whose role the
        // server sends with Anthony in its hero_list: the hero window's third hero button shows his page (his 3D hero from the
        // player's village scene's prefabs, his name, level 1, 0 of 150 experience) and his skill button his skill page (his
        // row's skill, the summons).
        [Fact]
        public void ThirdHeroButtonShowsAnthonysPageForThePaidLevel()
        {
            BuildSceneManager village = HeroVillage();
            var prefabs = (System.Collections.Generic.Dictionary<WOEObjectID, WOEObject>)typeof(SceneManager).GetField("mDictPrefabs", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            string[] held = Player.Scenes.All.Find(s => s.Key == "2dtest").Value.First(r => r.name == "SceneManager").prefabs["Prefabs.prefabs"];
            Assert.Contains("Avatar/HID_Anthony", held);
            prefabs[WOEObjectID.HID_Anthony] = Resources.Load<WOEObject>("Avatar/HID_Anthony");
            Shrine shrine = ArmyTests.Place<Shrine>(village, new BuildingData(), WOEObjectID.BID_Shrine, 10, 10);
            Assert.False(PlayerManager.instance.Player.heroDict.ContainsKey(WOEObjectID.HID_Anthony));
            PlayerManager.instance.Player.vip = new VipData { extra = new VipExtra { level = 13 },
                privileges = new System.Collections.Generic.List<PrivilegeData> { new PrivilegeData { type = VipAssets.PrivilegeType.HeroAnthony, number = 1 } } };
            GetOpponentOrNpcRoleVarEvent.SetHeroData(PlayerManager.instance.Player, new ArrayList { new Hashtable { ["hero_id"] = 603, ["level"] = 1, ["exp"] = 0 } }, true);
            HeroUI window = UnityEngine.Object.Instantiate(Resources.Load<GameObject>("2dtest/HeroUI")).GetComponent<HeroUI>();
            window.Init(shrine);

            window.SendMessage("OnHero3Click");
            Assert.Equal("Mark Antony", window.titleLbl.text);
            Assert.Equal("1", window.levelLbl.text);
            Assert.Equal("0", window.expCurLbl.text);
            Assert.Equal("150", window.expNeedLbl.text);
            window.SendMessage("OnClickSkill");
            Assert.True(window.skillUI.gameObject.activeSelf);
            Assert.Equal("Skill-SupportCall", window.skillUI.skillIcon.spriteName);
        }

        // Level a hero: the mercenary in the shrine's slot at its whole 300 hit points, an experience potion used on it from
        // the hero window's page (item.useItem), whose answer raises it to level 2: it stands at its level-2 row's whole 360,
        // not wounded at 300.
        [Fact]
        public void PotionLevelledHeroKeepsItsWholeHitPoints()
        {
            BuildSceneManager village = HeroVillage();
            DalsaVan.VirtualSceneSimulator.Instance.SetToExit(); // not in the home map's editor, where an EWar test may have left it
            PlayerManager.instance.Player.vip = new VipData { privileges = new System.Collections.Generic.List<PrivilegeData>() };
            PlayerManager.instance.Player.InitTownCenterLevel(1); // the shrine's first slot open, the mercenary in it
            HeroData hero = new HeroData { objectID = (int)WOEObjectID.HID_Mercenary, level = 1, hp = 300, slotIndex = 1, defencePos = -1 };
            PlayerManager.instance.Player.heroDict[WOEObjectID.HID_Mercenary] = hero;
            ItemDataManager.Instance.AddHero(hero);
            Shrine shrine = ArmyTests.Place<Shrine>(village, new BuildingData(), WOEObjectID.BID_Shrine, 10, 10);
            HeroUI window = UnityEngine.Object.Instantiate(Resources.Load<GameObject>("2dtest/HeroUI")).GetComponent<HeroUI>();
            var prefabs = (System.Collections.Generic.Dictionary<WOEObjectID, WOEObject>)typeof(SceneManager).GetField("mDictPrefabs", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            prefabs[WOEObjectID.HID_Mercenary] = WOEUtility.GetArmyPrefab(WOEObjectID.HID_Mercenary, 1).GetComponent<WOEObject>(); // the page's 3D hero
            window.Init(shrine);
            window.GoToSub(WOEObjectID.HID_Mercenary);

            InvUseItemEvent used = new InvUseItemEvent();
            used.setTargetAndGuid(InvUseItemEvent.ToWhat.Hero, (int)WOEObjectID.HID_Mercenary, "potion-1");
            Hashtable effect = new Hashtable { { "hero_id", 604 }, { "level", 2 }, { "need_exp", 0 }, { "left_exp", 0 } };
            ItemDataManager.Instance.snsReceived(SocialTests.Answered(used, new Hashtable { { "code", 0 }, { "effect", effect }, { "item", new Hashtable { { "item_guid", "potion-1" }, { "item_code", "exp_potion" }, { "stack", 0 } } } }));

            Assert.Equal(2, (int)hero.level);
            Assert.Equal(360, (int)hero.hp);
        }
    }
}
