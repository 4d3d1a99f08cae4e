/*
 * Handles a visit to a friend's base. On creation it fills storages with the opponent's gold, food
 * and iron and switches the Lua proxy to friend mode, resetting the camera on the war map. Taps
 * select and unselect buildings. The operation menu offers only building info and empire view, and
 * nothing on the war map.
 */
using UnityEngine;
using System.Collections.Generic;

public class FriendSceneManager : LowLimitSceneManager
{

    //离开当前场景
    public override void Exit()
    {
        //关闭选择了的建筑
        base.Exit();
        UnSelect();

    }

    //为逻辑层创建场景
    public override void OnCreate(List<ObjectData> initData)
    {
        base.OnCreate(initData);

        //显示金币资源
		AssignResourceToStorages(Resource.RESOURCE_Gold, mOpponentData.GetGold(), true);
        AssignResourceToStorages(Resource.RESOURCE_Food, mOpponentData.GetFood(), true);
        AssignResourceToStorages(Resource.RESOURCE_Iron, mOpponentData.GetIron(), true);
		IxleRia.WoeLuaProxy.Instance.EnterFriendMode();
		if (DalsaVan.VirtualSceneSimulator.Instance.InEWarMap)
		{
			WOECamera.instance.Reset(2f);
		}

    }
    //处理单击建筑事件
    public override void OnPress(GameObject obj, Vector3 hitPos)
    {
        if (mSelected == null)
        {
            //点击建筑群
            if (obj.layer != LayerMask.NameToLayer("Ground"))
            {
                Select(obj);
            }
        }
        else
        {
            //选中地形
            if (obj.layer == LayerMask.NameToLayer("Ground"))
            {
                UnSelect();
            }
            else
            {
                //选中了相同的建筑
                if (mSelected == obj)
                {
                    UnSelect();
                }
                else
                {
                    UnSelect();
                    Select(obj);
                }
            }
        }
    }
    public override void UpdateBuildingOperate()
    {
        // Bit flags of the operations offered; zero shows no operations.
        int op = 0;
        WOEBuilding building = null;
        if (null != mSelected)
        {
            building = mSelected.GetComponent<WOEBuilding>();
            if (null != building)
            {
                // Info is offered only for buildings with level above zero that are not the rally
                // point.
                if (building.level > 0 && building.objectID != WOEObjectID.BID_RallyPoint)
                {
                    op |= BuildingOperate.Type.OPERATE_Info;
                }
                if (building.objectID == WOEObjectID.BID_EmpireCastle && PlayerManager.instance.Opponent.GuildInfo.HasGuild)
                {
                    op |= BuildingOperate.Type.OPERATE_ViewEmpire;
                }
            }
        }
		if (DalsaVan.VirtualSceneSimulator.Instance.InEWarMap) 
		{
			// On the war map every operation is removed, but OnSelect still receives the building.
			op = 0;
		}
        CocGameManager.instance.commomUI.OnSelect(op, building);
    }






}
