using System;
using System.Collections;
using System.Reflection;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class Heroes7Tests : IDisposable
    {
        public void Dispose()
        {
            new VillageTests().Dispose();
        }

        // A player of the paid VIP level 13 (set here, as the billing would; its privilege HeroAnthony), whose role the
        // server sends with Anthony in its hero_list: the hero window's third hero button shows his page (his name, level 1,
        // 0 of 150 experience) and his skill button his skill page.
        [Fact]
        public void ThirdHeroButtonShowsAnthonysPageForThePaidLevel()
        {
            BuildSceneManager village = ArmyTests.NewArmyVillage();
            var prefabs = (System.Collections.Generic.Dictionary<WOEObjectID, WOEObject>)typeof(SceneManager).GetField("mDictPrefabs", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            prefabs[WOEObjectID.HID_Anthony] = Resources.Load<WOEObject>("Avatar/HID_Anthony");
            VillageTests.Parse(Conf.BaseConf<Conf.HeroConfManager>.Instance, "cnf_client_heros-cnf_client_hero_restriction");
            VillageTests.Parse(Conf.BaseConf<Conf.HeroSkillConfManager>.Instance, "cnf_client_hero_skills-cnf_client_hero_skill_vals");
            VillageTests.Parse(Conf.BaseConf<Conf.ItemConfManager>.Instance, "cnf_client_items");
            typeof(Conf.LangConfManager).GetMethod("LoadBuiltInStringsFromStream", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Conf.BaseConf<Conf.LangConfManager>.Instance, null);
            ItemDataManager.Instance.OnLoginItemDataReceived(new Hashtable());
            Shrine shrine = ArmyTests.Place<Shrine>(village, new BuildingData(), WOEObjectID.BID_Shrine, 10, 10);
            Assert.False(PlayerManager.instance.Player.heroDict.ContainsKey(WOEObjectID.HID_Anthony));
            PlayerManager.instance.Player.vip = new VipData { extra = new VipExtra { level = 13 },
                privileges = new System.Collections.Generic.List<PrivilegeData> { new PrivilegeData { type = VipAssets.PrivilegeType.HeroAnthony, number = 1 } } };
            GetOpponentOrNpcRoleVarEvent.SetHeroData(PlayerManager.instance.Player, new ArrayList { new Hashtable { ["hero_id"] = 603, ["level"] = 1, ["exp"] = 0 } }, true);
            HeroUI window = UnityEngine.Object.Instantiate(Resources.Load<GameObject>("2dtest/HeroUI")).GetComponent<HeroUI>();
            window.Init(shrine);

            window.SendMessage("OnHero3Click");
            Assert.Equal("Anthony", window.titleLbl.text);
            Assert.Equal("1", window.levelLbl.text);
            Assert.Equal("0", window.expCurLbl.text);
            Assert.Equal("150", window.expNeedLbl.text);
            window.SendMessage("OnClickSkill");
            Assert.True(window.skillUI.gameObject.activeSelf);
        }
    }
}
