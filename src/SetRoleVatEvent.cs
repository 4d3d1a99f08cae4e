/*
 * Collects the role fields that changed since the last upload and writes them into a request
 * table. SetSetRoleVat does the work on any Hashtable; setData targets the event's SendData, and
 * NewSetRoleVat builds a separate table. Each field has its own NeedUpdate or IsDirty flag, which
 * is cleared as soon as the value is written, so each change goes out once. The static sReceived
 * flag lets other code see whether a reply arrived since the last encode.
 */
using UnityEngine;
using System.Collections;
using System;
using SgJson;

public class SetRoleVatEvent : NSSnsEvent
{
    private string api_name = "api.setRoleVar";

    public SetRoleVatEvent()
    {
    }

    /// <summary>
    /// Shared by every instance: false after any encode, true after any decode.
    /// </summary>
    public static bool sReceived = false;

    public override void encode()
    {
        base.encode();
        sReceived = false;
    }

    public override void decode()
    {
        base.decode();
        sReceived = true;
    }

    public bool setData(bool isPlayer)
    {
        bool bRet = false;
        bRet = SetSetRoleVat(SendData, isPlayer);
        return bRet;
    }

    public void getData()
    {
    }

    public static Hashtable NewSetRoleVat(bool isPlayer)
    {
        Hashtable data = new Hashtable();
        // The boolean result is dropped; an unchanged role still yields a table holding the uid,
        // or an empty table when the GUID is "-1".
        SetSetRoleVat(data, isPlayer);
        return data;
    }

    public static bool SetSetRoleVat(Hashtable rcHs, bool isPlayer)
    {
        PlayerData tmpPlayer = null;
        if (isPlayer)
        {
            tmpPlayer = PlayerManager.instance.Player;
        }
        else
        {
            tmpPlayer = PlayerManager.instance.Opponent;
        }

        // A GUID of "-1" stops the call before anything is written, and the method returns false.
        if (tmpPlayer.GUID == "-1")
            return false;

        rcHs.Add("uid", tmpPlayer.GUID);

        if (tmpPlayer.NeedUpdateNickName)
        {
            rcHs.Add("role_name", tmpPlayer.roleName);
            rcHs.Add("nickname", tmpPlayer.GetNickName());
            tmpPlayer.NeedUpdateNickName = false;
        }

        if (tmpPlayer.NeedUpdateFood)
        {
            rcHs.Add("oil", tmpPlayer.GetFood());
            tmpPlayer.NeedUpdateFood = false;
        }

        if (tmpPlayer.NeedUpdateGold)
        {
            rcHs.Add("gold", tmpPlayer.GetGold());
            tmpPlayer.NeedUpdateGold = false;
        }

        if (tmpPlayer.NeedUpdateIron)
        {
            rcHs.Add("iron", tmpPlayer.GetIron());
            tmpPlayer.NeedUpdateIron = false;
        }

        if (tmpPlayer.NeedUpdateExp)
        {
            rcHs.Add("exp", tmpPlayer.GetExp());
            tmpPlayer.NeedUpdateExp = false;
        }

        if (tmpPlayer.NeedUpdateAcheivePoint)
        {
            rcHs.Add("achieve_point", tmpPlayer.GetAcheivePoint());
            tmpPlayer.NeedUpdateAcheivePoint = false;
        }

        if (tmpPlayer.NeedUpdateCastleStatus)
        {
            rcHs.Add("castle", tmpPlayer.GetCastleStatus());
            tmpPlayer.NeedUpdateCastleStatus = false;
        }

        // Soldier levels and magic levels share one flag and are sent together.
        if (tmpPlayer.NeedUpdateSoldierLevel)
        {
            string levelstr = string.Empty;
            // Levels of SoliderTypeCount consecutive IDs starting at SOLDIER_WORKER, joined by
            // semicolons with none after the last; with three types at levels 2, 1 and 4 the
            // string is "2;1;4".
            for (int i = 0; i < PlayerData.SoliderTypeCount; i++)
            {
                if (i == PlayerData.SoliderTypeCount - 1)
                {
                    levelstr += tmpPlayer.GetSoldierLevel(WOEObjectID.SOLDIER_WORKER + i);
                }
                else
                {
                    levelstr = levelstr + tmpPlayer.GetSoldierLevel(WOEObjectID.SOLDIER_WORKER + i) + ";";
                }
            }
            rcHs.Add("solider_levels", levelstr);
            
            // Magic levels are converted to an ArrayList by JsonDataReflector rather than joined
            // into a string.
            ArrayList magics = JsonDataReflector.Instance.getArrayFromGenericObject(tmpPlayer.MagicLevels);
            rcHs.Add("magic_levels", magics);

            tmpPlayer.NeedUpdateSoldierLevel = false;
        }

        if (tmpPlayer.NeedUpdateNatureUpdateTime)
        {
            rcHs.Add("obstacle_update_ts", tmpPlayer.GetNatureTime().ToString());
            tmpPlayer.NeedUpdateNatureUpdateTime = false;
        }

        if (tmpPlayer.NeedUpdateTownCenterLevel)
        {
            rcHs.Add("town", tmpPlayer.GetTownCenterLevel().ToString());
            tmpPlayer.NeedUpdateTownCenterLevel = false;
        }

        if (tmpPlayer.NeedUpdateTutorial)
        {
            rcHs.Add("tutorial", tmpPlayer.GetTutorial().ToString());
            tmpPlayer.NeedUpdateTutorial = false;
        }
        // Only dirty heroes go into hero_list, and the key is omitted when none changed.
        ArrayList hero_list = new ArrayList();
        foreach (HeroData hd in tmpPlayer.heroDict.Values)
        {

            if (hd.IsDirty == false)
                continue;
            Hashtable ht = new Hashtable();

            ht["hero_id"] = hd.objectID;
            ht["level"] = (int)hd.level;
            ht["slot_index"] = hd.slotIndex;
            ht["hp"] = (int)hd.hp;
            ht["exp"] = (int)hd.exp;
            // The recover_start_time key carries recoverEndTime, truncated to int like level, hp
            // and exp.
            ht["recover_start_time"] = (int)hd.recoverEndTime;
            ht["position"] = hd.defencePos;

            hero_list.Add(ht);
            hd.IsDirty = false;
        }
        if (hero_list.Count != 0)
            rcHs.Add("hero_list", hero_list);

        if (tmpPlayer.NeedUpdateVaultCapacity)
        {
            rcHs.Add("vault_capacity", tmpPlayer.GetVaultCapacity());
            tmpPlayer.NeedUpdateVaultCapacity = false;
        }

        if (tmpPlayer.NeedUpdateArchLevel)
        {
            rcHs.Add("honor_town", tmpPlayer.GetArchLevel());
            tmpPlayer.NeedUpdateArchLevel = false;
        }

		if (tmpPlayer.reinforcements.IsDirty)
        {
            tmpPlayer.reinforcements.IsDirty = false;
            ArrayList reinforcementsList = JsonDataReflector.Instance.getArrayFromGenericObject(tmpPlayer.reinforcements.militaryList);
            rcHs.Add("castle_soldiers", reinforcementsList);
        }

        if (tmpPlayer.NeedUpdateHeroExtraHp)
        {
            rcHs.Add("hero_extra_hp", tmpPlayer.GetHeroExtraHp());
            tmpPlayer.NeedUpdateHeroExtraHp = false;
        }
        // Since uid was added earlier, a table that started empty always reaches true here.
        if (rcHs.Count <= 0)
            return false;
       
        return true;
    }
}
