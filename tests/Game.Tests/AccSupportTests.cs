using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // The guild castle's speed-up item, in the army's village (ArmyTests).
    public class AccSupportTests : IDisposable
    {
        public void Dispose() { new VillageTests().Dispose(); }

        // The castle that has just asked its guild for troops offers the castle call from the bag; its button uses it
        // (build.accSupport), and the server's answer (the item used up) ends the wait: the castle may ask again.
        [Fact]
        public void CastleCallEndsTheRequestWait()
        {
            BuildSceneManager village = ArmyTests.NewArmyVillage();
            DalteRen.instance.SetServerTime(DateTimeOffset.UtcNow.ToUnixTimeSeconds());
            var prefabs = (Dictionary<WOEObjectID, WOEObject>)typeof(SceneManager).GetField("mDictPrefabs", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            prefabs[WOEObjectID.BID_EmpireCastle] = Resources.Load<WOEObject>("Buildings/BID_EmpireCastle");
            EmpireCastle castle = ArmyTests.Place<EmpireCastle>(village, new GuildCastleData { isComplete = true }, WOEObjectID.BID_EmpireCastle, 10, 10);
            castle.lastRequestTime = (int)DalteRen.instance.GetServerTime();
            VillageTests.Parse(Conf.BaseConf<Conf.ItemConfManager>.Instance, "cnf_client_items");
            DalteRen.hasGetCachedConfigs = false;
            ItemDataManager.Instance.SelfData = new BagItemData { capacity = 40 };
            ItemDataManager.Instance.setRecvItem(new Inv.Item { item_guid = "g3", item_code = "empire_acc", stack = 1 });
            CocGameManager.instance.commomUI = UnityEngine.Object.Instantiate(Resources.Load<GameObject>("2dtest/CommomUI")).GetComponent<CommomUI>();
            Engine.Tick(0.02f);
            village.OnPress(castle.gameObject, Vector3.zero);
            for (int frame = 0; frame < 10; frame++) Engine.Tick(0.1f);

            GameObject clear = CocGameManager.instance.commomUI.m_OperateGrid.transform.Find("BOClearArmy").gameObject;
            Assert.True(clear.activeSelf);
            clear.SendMessage("OnClick");
            Hashtable used = new Hashtable { { "code", 0 }, { "item", new Hashtable { { "item_guid", "g3" }, { "item_code", "empire_acc" }, { "stack", 0 } } } };
            clear.GetComponent<BOClearArmy>().OnAccSupportReceived(SocialTests.Answered(new BOClearArmy.UseAccSupportEvent(), used));

            Assert.Equal(0, castle.lastRequestTime);
            Assert.Equal(0, ItemDataManager.Instance.getLeftNumber("empire_acc"));
        }
    }
}
