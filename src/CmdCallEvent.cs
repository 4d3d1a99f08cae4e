/*
 * Builds one batched "api.cmdsCall" request from the player's pending local changes and reads its
 * reply. setData always adds the base keys, then walks each area (deleted buildings, saved map,
 * shield, items, player stats, heroes, reinforcements, training queue, tutorial missions). For
 * each area it adds data only when a dirty flag or list says something changed, and clears that
 * marker right after, so a second call picks up only newer changes. setDataDurTutorial is a
 * smaller variant that carries just the tutorial value. getData handles the reply: it can trigger
 * a reset, confirm shield purchases, and accept the server's gem count.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SgJson;
using Conf;

public class CmdCallEvent : NSSnsEvent
{
    /// <summary>
    /// Sent as the "api_name" key by both setData and setDataDurTutorial.
    /// </summary>
    private string                      api_name = "api.cmdsCall";
    
    public CmdCallEvent() { 

    }

    public override void encode() {
        base.encode();
    }


    public override void decode() {
        base.decode();
    }
    
    /// <summary>
    /// Returns true only if some section past the base keys added data; the base keys are added in
    /// every case.
    /// </summary>
    public bool setData()
    {
        bool ishaveData = false;
        //+ para_base
        addJsonData("api_name", api_name);
        addJsonData("client", "1");
        addJsonData("uid", PlayerManager.instance.Player.GUID);
        // Server time is truncated to an int for the "ct" key.
        addJsonData("ct", (int)DalteRen.instance.GetServerTime());
        //- para_base

        //+ para_building
        if (PlayerManager.instance.Player.deleteBuildingList.Count > 0) {
            for (int i = 0; i < PlayerManager.instance.Player.deleteBuildingList.Count; i++)
            {
                addJsonDataArray("build_ids", PlayerManager.instance.Player.deleteBuildingList[i]);
            }
            PlayerManager.instance.Player.deleteBuildingList.Clear();
            ishaveData = true;
        }
        // A non-null table sets ishaveData even when its "map" array is empty; each element of
        // that array becomes one "build_list" entry.
        var dataTable=WOEDataManager.instance.SaveToString(false, true);
        if (dataTable!=null)
        {
            var arr = dataTable["map"] as ArrayList;
            for (int i = 0; i < arr.Count; i++)
            {
                addJsonDataArray("build_list", arr[i]);
            }
            ishaveData = true;
        }
        
        //- para_building

        //+ para_shield
        if (PlayerManager.instance.Player.NeedUpdateShieldEndTime) {
            // Shield data pairs the shield time with the uid, and the flag is lowered so it is
            // sent once.
            addJsonData("timestamp", PlayerManager.instance.Player.GetShieldTime());
            addJsonData("uid", PlayerManager.instance.Player.GUID);
            PlayerManager.instance.Player.NeedUpdateShieldEndTime = false;
            ishaveData = true;
        }
        //- para_shield

        //+ para_item
        for (int i = 0; i < PlayerManager.instance.items.Count; ++i) {
            WOEItemConf item = PlayerManager.instance.items[i]; 
            // Only items with isDirty above zero are sent, and only as their int object id;
            // setting the field to -1 (not 0) marks the item as handled.
            if (item.isDirty>0) {
                addJsonDataArray("item_list", (int)item.objectID);
                item.isDirty = -1;
                ishaveData = true;
            }
        }
        //- para_item

        //+ para_player
        PlayerData playerD = PlayerManager.instance.Player; 
        if (playerD.NeedUpdateNickName) {
            addJsonData("role_name", playerD.roleName);
            addJsonData("nickname", playerD.GetNickName());
            playerD.NeedUpdateNickName = false;
            ishaveData = true;
        }
        // Sends the gem change, not the total. When the change is 0, no "gem" key is added and the
        // flag is still cleared, so nothing counts as data. SetCheckGem runs only after a nonzero
        // change has been sent.
        if (playerD.NeedUpdateGem) {
            if (playerD.GetAddGem() != 0)
            {
                addJsonData("gem", playerD.GetAddGem());
                playerD.SetCheckGem();
                ishaveData = true;
            } 
            playerD.NeedUpdateGem = false;
        }
        if (playerD.NeedUpdateFood) {
            addJsonData("oil", playerD.GetFood());
            playerD.NeedUpdateFood = false;
            ishaveData = true;
        }
        if (playerD.NeedUpdateGold) {
            addJsonData("gold", playerD.GetGold());
            playerD.NeedUpdateGold=false;
            ishaveData = true;
        }
        if (playerD.NeedUpdateIron) {
            addJsonData("iron", playerD.GetIron());
            playerD.NeedUpdateIron=false;
            ishaveData = true;
        }
        if (playerD.NeedUpdateExp) {
            addJsonData("exp", playerD.GetExp());
            playerD.NeedUpdateExp=false;
            ishaveData = true;
        }
        if (playerD.NeedUpdateAcheivePoint) {
            addJsonData("achieve_point", playerD.GetAcheivePoint());
            playerD.NeedUpdateAcheivePoint = false;
            ishaveData = true;
        }
        if (playerD.NeedUpdateCastleStatus) {
            addJsonData("castle", playerD.GetCastleStatus());
            playerD.NeedUpdateCastleStatus=false;
            ishaveData = true;
        }
        if (playerD.NeedUpdateSoldierLevel) {
            // Joins the levels of SoliderTypeCount soldier types, whose ids start at 202, with ';'
            // and no trailing separator. With a count of 3 this gives "L202;L203;L204". The key is
            // spelled "solider_levels" and magic levels go in the same block.
            string soldier_levels = string.Empty;  
            for (int i = 0; i < PlayerData.SoliderTypeCount; ++i) {
                if (i==PlayerData.SoliderTypeCount-1) {
                    soldier_levels += playerD.GetSoldierLevel((WOEObjectID)(202+i)).ToString(); 
                } else 
                    soldier_levels += playerD.GetSoldierLevel((WOEObjectID)(202+i)).ToString() + ";"; 
            }
            addJsonData("solider_levels", soldier_levels);
            var ml_arr = JsonDataReflector.Instance.getArrayFromGenericObject(playerD.MagicLevels);
            addJsonData("magic_levels",ml_arr);
            playerD.NeedUpdateSoldierLevel = false;
            ishaveData = true;
        }
        if (playerD.NeedUpdateNatureUpdateTime) {
            addJsonData("obstacle_update_ts", playerD.GetNatureTime().ToString());
            playerD.NeedUpdateNatureUpdateTime = false;
            ishaveData = true;
        }
        if (playerD.NeedUpdateTownCenterLevel) {
            addJsonData("town", playerD.GetTownCenterLevel().ToString());
            playerD.NeedUpdateTownCenterLevel = false;
            ishaveData = true;
        }
        if (playerD.NeedUpdateTutorial) {
            addJsonData("tutorial", playerD.GetTutorial().ToString());
            playerD.NeedUpdateTutorial = false;
            ishaveData = true;
        }
        // Each dirty hero becomes its own table with numeric fields cast to int. The
        // "recover_start_time" key carries recoverEndTime. The list is added only if at least one
        // hero was dirty.
        ArrayList hero_list = new ArrayList();
        foreach (var hero in playerD.heroDict.Values)
        {
            if (hero.IsDirty)
            {
                Hashtable hero_hash = new Hashtable();
                hero_hash["hero_id"] = hero.objectID;
                hero_hash["level"] = (int)hero.level;
                hero_hash["slot_index"] = hero.slotIndex;
                hero_hash["hp"] = (int)hero.hp;
                hero_hash["exp"] = (int)hero.exp;
                hero_hash["recover_start_time"] = (int)hero.recoverEndTime;
                hero_hash["position"] = hero.defencePos;
                hero_list.Add(hero_hash);
                hero.IsDirty = false;
            }
        }
        if (hero_list.Count != 0)
        {
            addJsonData("hero_list", hero_list);
            ishaveData = true;
        }
        if (playerD.NeedUpdateVaultCapacity) {
            addJsonData("vault_capacity", playerD.GetVaultCapacity());
            playerD.NeedUpdateVaultCapacity=false;
            ishaveData = true;
        }
        if (playerD.NeedUpdateArchLevel) {
            addJsonData("honor_town", playerD.GetArchLevel());
            playerD.NeedUpdateArchLevel=false;
            ishaveData = true;
        }

        // The flag is lowered before militaryList is serialized into "castle_soldiers".
        if (playerD.reinforcements.IsDirty) {
			playerD.reinforcements.IsDirty=false;
            var arr = JsonDataReflector.Instance.getArrayFromGenericObject(playerD.reinforcements.militaryList);
            addJsonData("castle_soldiers", arr);
            ishaveData = true;
        }
        if (playerD.NeedUpdateHeroExtraHp) {
            addJsonData("hero_extra_hp", playerD.GetHeroExtraHp());
            playerD.NeedUpdateHeroExtraHp = false;
            ishaveData = true;
        }
        //- para_player

        if (ishaveData)
        {
            // Add Instruction Data
            addJsonData("instructions", Gof.Singleton<Sns.InstructionManager>.Instance.Instructions);
            Gof.Singleton<Sns.InstructionManager>.Instance.Clear();
        }

		// Any non-null upload table from the training manager is sent as "trainingQueue".
		CocData.IntegratedTrainingData training_data = IntegratedTrainingManager.Instance.Data;
		if(training_data != null)		{
			Hashtable hasht = training_data.UploadServerHastable;
			if(hasht != null)
			{
				string keyString = "trainingQueue";
				addJsonData(keyString, hasht);
				ishaveData = true;
			}
		}

        // Tutorial missions are uploaded only when the config field HasNewTutorial is above zero.
        int need_upload_new_tutorial = BaseConf<GameplayConfManager>.Instance.GetConfField("HasNewTutorial");
        if (need_upload_new_tutorial>0)
        {
            var mgr = Gof.Singleton<WoeTut.WoeTutorialManager>.Instance;
            var tut_data = mgr.Data;
            if (tut_data != null)
            {
                // Each mission's IsDirty is reset, but uploadMissions itself is not emptied here,
                // so its entries are sent again on each call while the list holds them.
                List<WoeTut.WoeMissionData> upload_list = tut_data.uploadMissions;
                if (upload_list.Count > 0)
                {
                    for (int i = 0; i < upload_list.Count; ++i)
                    {
                        upload_list[i].IsDirty = false;
                    }
                    var arr = JsonDataReflector.Instance.getArrayFromGenericObject<List<WoeTut.WoeMissionData>>(upload_list);
                    addJsonData("tutorial_data", arr);
                    ishaveData = true;
                }
            }
        }
        return ishaveData;
    }

    /// <summary>
    /// Adds only api_name and the raw tutorial value (no uid or ct), and adds nothing while
    /// NeedUpdateTutorial is false.
    /// </summary>
    public bool setDataDurTutorial()
    {
		PlayerData p_d = PlayerManager.instance.Player;
		if (p_d.NeedUpdateTutorial) {
            addJsonData("api_name", api_name);
			addJsonData("tutorial", PlayerManager.instance.Player.GetTutorial());
			p_d.NeedUpdateTutorial = false;
			return true;
		}
		return false; 
    }


    /// <summary>
    /// Returns true only when the processing mask is active and the server's gem count passes the
    /// check below.
    /// </summary>
    public bool getData() {
        bool ret = false;

        // A reply code of -1 triggers MessageNeedReset(-10000, -10000) and stops before any other
        // handling.
        if (Convert.ToInt32(RecvData["code"]) == -1) {
            DalteRen.instance.MessageNeedReset(-10000, -10000);
            return false;
        }

        if (RecvData["item"] != null) {
            ArrayList a = RecvData["item"] as ArrayList;
            for (int i = 0; i < a.Count; ++i) {
                WOEObjectID useId = (WOEObjectID)Convert.ToInt32(a[i]);
                // Each of the four shield item ids in the reply shows a success tip, loads the gem
                // count from the reply and hides the processing mask if it is showing.
                if (useId == WOEObjectID.IID_SHIELD_4Hours
                    || useId == WOEObjectID.IID_SHIELD_DAY 
                    || useId == WOEObjectID.IID_SHIELD_2DAY
                    || useId == WOEObjectID.IID_SHIELD_WEEK 
                    ) {
                    DalteRen.instance.popupTips.PushTip(LangMappingKeys.IRT_CHK_SUCCESS, Color.green);
                    PlayerManager.instance.Player.InitGem(Convert.ToInt32(RecvData["gem"]));
                    if (ProcessingMask.IsActive) ProcessingMask.Hide();
                }
            }
        }
        // update success no need to upload to server.
        if (PlayerManager.instance.Player.WaitUpdateShieldEndTimeUI) {
            PlayerManager.instance.Player.WaitUpdateShieldEndTimeUI = false; 
        }

        if (ProcessingMask.IsActive) {
            if (RecvData["gem"] != null) {
                int recvGem = Convert.ToInt32(RecvData["gem"]); 
                // If the local check value is 120, a reply of 150 is loaded and returns true,
                // while a reply of 100 calls MessageNeedReset(3001, 3001) instead.
                if (recvGem>=PlayerManager.instance.Player.GetCheckGem()) {
                    PlayerManager.instance.Player.InitGem(Convert.ToInt32(RecvData["gem"]));
                    ret = true; 
                } else {
                    DalteRen.instance.MessageNeedReset(3001, 3001);
                }
            }
        }

        UpdateCompatUtility.UpdateCompatBundleVersion();

        return ret;
    }

    /// <summary>
    /// Dirty entries in achievements go to "mission_list" and those in recAchievements go to
    /// "newer_mission_list", each as id, "compelete_lv" and value. "cur_index" is added only if a
    /// recAchievements entry was sent.
    /// </summary>
    private bool AddMissionFields()
    {
        bool retVal = false;

        foreach (WOEAchievementData data in PlayerManager.instance.achievements.Values)
        {
            if (data.isDirty)
            {
                Hashtable mission = new Hashtable();
                mission["id"] = data.Id;
                mission["compelete_lv"] = data.CompletedStep;
                mission["value"] = data.CurrentValue;
                addJsonDataArray("mission_list", mission);
                data.isDirty = false;
                retVal = true;
            }
        }

        bool need_up = false;
        foreach (WOEAchievementData data in PlayerManager.instance.recAchievements.Values)
        {
            if (data.isDirty)
            {
                Hashtable mission = new Hashtable();
                mission["id"] = data.Id;
                mission["compelete_lv"] = data.CompletedStep;
                mission["value"] = data.CurrentValue;
                addJsonDataArray("newer_mission_list", mission);
                data.isDirty = false;
                retVal = true;
                need_up = true;
            }
        }
        if (need_up)
        {
            addJsonData("cur_index", PlayerManager.instance.curRecAchieveIndex);
        }

        return retVal;
    }
}
