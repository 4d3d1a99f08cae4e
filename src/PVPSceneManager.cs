/*
 * Runs a battle scene in which both sides field units. After creation every unit on both sides is
 * set to idle, and StartBattle switches them all to seek. Presses, star counts and damage percent
 * are ignored.
 */
using System.Collections.Generic;
using Conf;

public class PVPSceneManager : HighLimitSceneManger
{
    public override void OnPress(UnityEngine.GameObject obj, UnityEngine.Vector3 hitPos)
    {
    }

	/// <summary>
	/// Calls the base first, then sets idle on whatever units mDictArmy and mDictEnemyArmy hold at
	/// that point.
	/// </summary>
	public override void OnCreate(List<ObjectData> initData)
	{
        base.OnCreate(initData);
        foreach (KeyValuePair<int, WOEObject> pair in mDictArmy)
        {
            MessageRouter.instance.SendSetStateMessage(WOEStateID.STATE_Idle, pair.Value.uID, pair.Value.uID, 0.0f);
        }
        foreach (KeyValuePair<int, WOEObject> pair in mDictEnemyArmy)
        {
            MessageRouter.instance.SendSetStateMessage(WOEStateID.STATE_Idle, pair.Value.uID, pair.Value.uID, 0.0f);
        }
    }

    protected override void UpdateStarCount(int star)
    {
    }

    protected override void UpdateDamagePercent(int percent)
    {
    }

    public override void StartBattle()
    {
        foreach (KeyValuePair<int, WOEObject> pair in mDictArmy)
		{
			MessageRouter.instance.SendSetStateMessage(WOEStateID.STATE_Seek, pair.Value.uID, pair.Value.uID, 0.0f);
		}
        foreach (KeyValuePair<int, WOEObject> pair in mDictEnemyArmy)
        {
            MessageRouter.instance.SendSetStateMessage(WOEStateID.STATE_Seek, pair.Value.uID, pair.Value.uID, 0.0f);
        }
    }
}
