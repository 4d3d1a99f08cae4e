/*
 * Base for scene managers that attach a state machine component to each object by its ID, track
 * one selected object and total up troops from the scene's buildings. Select and UnSelect notify
 * the object by Unity message and then call the subclass's UpdateBuildingOperate. GetMilitary and
 * GetMilitaryForBattle walk the inherited mDictOther collection and sum military camp and alchemy
 * factory contents per unit ID, while the shrine adds its own units. HasArmy and HasHero answer
 * quick yes-or-no checks over the same camps and the shrine.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Conf;
using Algorithm;

/// <summary>
/// OwnerHome scene background
/// </summary>
public abstract class LowLimitSceneManager : SceneManager
{
    /// <summary>
    /// Called after each selection change made by Select or UnSelect, by which time mSelected
    /// already holds the new value.
    /// </summary>
    public abstract void UpdateBuildingOperate();

    /// <summary>
    /// The checks run in order and the first match wins. Worker and farmer get the NPC machine.
    /// Soldiers from AID_Footman up to but excluding AID_Footman + SoliderTypeCount, and heroes
    /// strictly between HID_Begin and HID_End, get the build-mode army machine. Gold mines and
    /// farms get the resource machine. Every other ID, including unit IDs outside those ranges,
    /// falls back to the building machine.
    /// </summary>
    protected override void AttachStateMachine(WOEObject obj)
    {
        if (obj.objectID == WOEObjectID.AID_Worker || obj.objectID == WOEObjectID.AID_Farmer)
        {
            WOEStateMachine stateMachine = obj.gameObject.AddComponent<NPCStateMachine>();
            obj.SetStateMachine(stateMachine);
        }
        else if ((obj.objectID >= WOEObjectID.AID_Footman && obj.objectID < WOEObjectID.AID_Footman + PlayerData.SoliderTypeCount) || (obj.objectID > WOEObjectID.HID_Begin && obj.objectID < WOEObjectID.HID_End))
        {		//增加英雄
            WOEStateMachine stateMaachine = obj.gameObject.AddComponent<ArmyStateMachine_BuildMode>();
            obj.SetStateMachine(stateMaachine);
        }
        else if (obj.objectID == WOEObjectID.BID_GoldMine || obj.objectID == WOEObjectID.BID_Farm)
        {
            WOEStateMachine stateMachine1 = obj.gameObject.AddComponent<ResourceStateMachine>();
            obj.SetStateMachine(stateMachine1);
        }
        else
        {
            WOEStateMachine stateMachine1 = obj.gameObject.AddComponent<BuildingStateMachine>();
            obj.SetStateMachine(stateMachine1);
        }
    }

    /// <summary>
    /// Passing null sets mSelected to null and returns at once, without sending UnSelect to the old
    /// object or calling UpdateBuildingOperate.
    /// </summary>
    protected void Select(GameObject obj)
    {
        mSelected = obj;
        if (mSelected == null)
        {
            return;
        }
 
        // DontRequireReceiver lets an object without a Select handler be selected without Unity
        // logging an error.
        mSelected.SendMessage("Select", SendMessageOptions.DontRequireReceiver);
        UpdateBuildingOperate();
        if (DalteRen.instance.isEditMode)
        {
            // GetComponent returns null when the selected object has no WOEBuilding, and the edit
            // panel receives that null.
            DalteRen.instance.EditMode.panelEdit.SetBuildInfo(mSelected.GetComponent<WOEBuilding>());
        }
    }

    protected void UnSelect()
    {
        if (mSelected == null)
        {
            return;
        }
       
        // The message has to go out while mSelected still points at the object.
        // UpdateBuildingOperate comes last so it sees that nothing is selected.
        mSelected.SendMessage("UnSelect", SendMessageOptions.DontRequireReceiver);
		mSelected = null;
		UpdateBuildingOperate();
	}


    /// <summary>
    /// Returns a new dictionary from unit ID to total count. Counts for the same ID from different
    /// camps and factories are added together, so two camps holding 5 and 3 of one unit give 8.
    /// Shrines write into the same dictionary through GetAvailableArmy, and all other objects are
    /// ignored.
    /// </summary>
    public Dictionary<WOEObjectID, CryptoIntVar> GetMilitary()
    {	//取得可使用部队数量
        Dictionary<WOEObjectID, CryptoIntVar> armys = new Dictionary<WOEObjectID, CryptoIntVar>();
        foreach (KeyValuePair<int, WOEObject> pair in mDictOther)
        {
            if (pair.Value.objectID == WOEObjectID.BID_MilitaryCamp)
            {
                List<ArmyData> units = (pair.Value as MilitaryCamp).militaryList;
                for (int i = 0; i < units.Count; ++i)
                {
                    ArmyData unit = units[i];
                    WOEObjectID objID = (WOEObjectID)unit.avatar_id;
                    if (armys.ContainsKey(objID))
                    {
                        armys[objID] = armys[objID] + unit.num;
                    }
                    else
                    {
                        armys.Add(objID, unit.num);
                    }
                }
            }
            else if (pair.Value.objectID == WOEObjectID.BID_Shrine)
            {
                (pair.Value as Shrine).GetAvailableArmy(armys);
            }
			else if (pair.Value.objectID == WOEObjectID.BID_AlchemyFactory)
			{
				List<ArmyData> units = (pair.Value as AlchemyFactory).AlchemyList;
				foreach (ArmyData unit in units)
				{
					WOEObjectID objID = (WOEObjectID)unit.avatar_id;
					if (armys.ContainsKey(objID))
					{
                        armys[objID] = armys[objID] + unit.num;
                    }
					else
					{
						armys.Add(objID, unit.num);
					}
				}
			}
        }
        return armys;
    }

    /// <summary>
    /// 获得可上阵士兵列表
    /// </summary>
    /// <param name="avbArmies"></param>
    /// <returns></returns>
    public Dictionary<WOEObjectID, CryptoIntVar> GetMilitaryForBattle(List<WOEObjectID> avbArmies)
    {
        // A null or empty filter means no restriction, so the full GetMilitary result is returned.
        if (avbArmies == null || avbArmies.Count <= 0)
        {
            return GetMilitary();
        }
        Dictionary<WOEObjectID, CryptoIntVar> armys = new Dictionary<WOEObjectID, CryptoIntVar>();
        foreach (KeyValuePair<int, WOEObject> pair in mDictOther)
        {
            if (pair.Value.objectID == WOEObjectID.BID_MilitaryCamp)
            {   //训练营可上阵兵
                List<ArmyData> units = (pair.Value as MilitaryCamp).militaryList;
                for (int i = 0; i < units.Count; ++i)
                {
                    ArmyData unit = units[i];
                    WOEObjectID objID = (WOEObjectID)unit.avatar_id;
                    // IndexOf searches the filter list linearly, once per unit; units that are not
                    // listed are skipped before they are counted.
                    if (avbArmies.IndexOf(objID) == -1)
                    {
                        continue;
                    }

                    if (armys.ContainsKey(objID))
                    {
                        armys[objID] = armys[objID] + unit.num;
                    }
                    else
                    {
                        armys.Add(objID, unit.num);
                    }
                }
            }
            else if (pair.Value.objectID == WOEObjectID.BID_Shrine)
            {
                (pair.Value as Shrine).GetAvailableArmyForBattle(armys, avbArmies);
            }
            else if (pair.Value.objectID == WOEObjectID.BID_AlchemyFactory)
            {
                List<ArmyData> units = (pair.Value as AlchemyFactory).AlchemyList;
                foreach (ArmyData unit in units)
                {
                    WOEObjectID objID = (WOEObjectID)unit.avatar_id;
                    if (avbArmies.IndexOf(objID) == -1)
                    {
                        continue;
                    }
                    if (armys.ContainsKey(objID))
                    {
                        armys[objID] = armys[objID] + unit.num;
                    }
                    else
                    {
                        armys.Add(objID, unit.num);
                    }
                }
            }
        }
        return armys;
    }
   

    /// <summary>
    /// One available shrine hero is enough. Otherwise only military camps are checked, and a camp
    /// counts as soon as its list has any entry, whatever the num values in it.
    /// </summary>
    public bool HasArmy
    {
        get
        {
            if (HasHero)
            {
                return true;
            }
            foreach (KeyValuePair<int, WOEObject> pair in mDictOther)
            {
                if (pair.Value.objectID == WOEObjectID.BID_MilitaryCamp)
                {
                    if ((pair.Value as MilitaryCamp).militaryList.Count > 0)
                    {
                        return true;
                    }
                }
            }
            return false;
        }
    }

    public bool HasHero
    {
        get
        {
            // With no shrine in the scene there can be no hero.
            if (null == shrine)
            {
                return false;
            }
            List<WOEObjectID> heros = shrine.AvailableHeros;
            if (heros.Count > 0)
            {
                return true;
            }
            return false;
        }
    }
}
