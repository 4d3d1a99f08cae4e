/*
 * Static helpers shared by UI and data code. They add a system chat entry and either request
 * exchange items or unlock the UI. They also drop guild and guild-fight list entries whose id is
 * zero. Finally, they map server function codes to SwitchType values, either one at a time or as a
 * list; the list form calls the single form for each code and stops at the first failure.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public static class CtrlManager
{
    public static void QueryChatElementData()
    {
        // A new, empty ChatElementData is appended to the system channel.
        ChatElementData elemDate = new ChatElementData();
        ChatSystem.Instance.GetSystemChannel().AddChatElemData(elemDate);
    }

    public static void QueryExchangeItem()
    {
        // Exchange items are requested from the account manager only while the exchange table is
        // empty; once rows exist the UI is unlocked right away.
        if (TableManager.GetInstance().ExchangeTableList.Count == 0)
        {
            AccountManager.Instance.RequestExchangeItem();
        }
        else
        {
            CtrlManager.UnLockUI();
        }
    }

    public static void LockUI()
    {
    }

    public static void UnLockUI()
    {
    }

    public static void RefreshGuildDataCount()
    {
        if (GuildDataManager.GetInstance().G2C_GuildListUpDate != null)
        {
            // Only the first guild entry with guildUid 0 is removed; the break leaves the foreach
            // at once, because going on enumerating a list after changing it would throw.
            foreach (SCGuildListInfo info in GuildDataManager.GetInstance().G2C_GuildListUpDate.guildListinfo)
            {
                if (info.guildUid == 0uL)
                {
                    GuildDataManager.GetInstance().G2C_GuildListUpDate.guildListinfo.Remove(info);
                    break;
                }
            }
        }

        if (GuildFightManager.GetInstance().G2C_GuildFightListUpDate != null)
        {
            // Every fight entry with uid 0 is collected first and removed after the loop, so the
            // list is never changed during enumeration. With uids [5, 0, 0], both zero entries are
            // removed.
            List<SCGuildFightInfo> toDel = new List<SCGuildFightInfo>();
            foreach (SCGuildFightInfo info2 in GuildFightManager.GetInstance().G2C_GuildFightListUpDate.infos)
            {
                if (info2.uid == 0uL)
                {
                    toDel.Add(info2);
                }
            }
            foreach (var item in toDel)
            {
                GuildFightManager.GetInstance().G2C_GuildFightListUpDate.infos.Remove(item);
            }
        }
    }

    /// <summary>
    /// Maps a list of codes in order. Null or empty input gives an empty list and true. For [0, 12]
    /// the result is [SwitchWowLink, SwitchGuildFight] and true; for [0, 9] it returns false, with
    /// oOut holding only SwitchWowLink.
    /// </summary>
    public static bool ChangeToSwitchData(out List<SwitchType> oOut, List<int> functionType)
    {
        oOut = new List<SwitchType>();
        if (functionType != null && functionType.Count > 0)
        {
            for (int i = 0; i < functionType.Count; i++)
            {
                SwitchType oOne = new SwitchType();
                // The out argument overwrites the value set on the line above.
                if (!CtrlManager.ChangeToSwitchData(out oOne, functionType[i]))
                {
                    return false;
                }
                oOut.Add(oOne);
            }
        }
        return true;
    }

    /// <summary>
    /// Maps one code to a SwitchType. The codes fall in groups: 0–12 with 9 absent, 101–102,
    /// 201–202, 301–302, 401–409 and 501. Any other code returns false, with oOut left at the
    /// default value.
    /// </summary>
    public static bool ChangeToSwitchData(out SwitchType oOut, int functionType)
    {
        oOut = default(SwitchType);
        switch (functionType)
        {
            case 0:
                oOut = SwitchType.SwitchWowLink;
                break;
            case 1:
                oOut = SwitchType.SwitchSystemDrink;
                break;
            case 2:
                oOut = SwitchType.SwitchLoginLuckyPack;
                break;
            case 3:
                oOut = SwitchType.SwitchGuildPVP;
                break;
            case 4:
                oOut = SwitchType.SwitchActivityMonster;
                break;
            case 5:
                oOut = SwitchType.SwitchChallengeMonsterTime;
                break;
            case 6:
                oOut = SwitchType.SwitchPromotePropInuse;
                break;
            case 7:
                oOut = SwitchType.SwitchOLMonsterDrop;
                break;
            case 8:
                oOut = SwitchType.SwitchOLMonsterKillCount;
                break;
            case 10:
                oOut = SwitchType.SwitchChageAu;
                break;
            case 11:
                oOut = SwitchType.SwitchVocationSkill;
                break;
            case 12:
                oOut = SwitchType.SwitchGuildFight;
                break;
            case 101:
                oOut = SwitchType.SwitchFunctionGmeOne;
                break;
            case 102:
                oOut = SwitchType.SwitchFunctionGmeTwo;
                break;
            case 201:
                oOut = SwitchType.SwitchReputation;
                break;
            case 202:
                oOut = SwitchType.SwitchLuck;
                break;
            case 301:
                oOut = SwitchType.SwitchWowPVE;
                break;
            case 302:
                oOut = SwitchType.SwitchFlushTimesGuildPVP;
                break;
            case 401:
                oOut = SwitchType.SwitchFunctionRouletteOne;
                break;
            case 402:
                oOut = SwitchType.SwitchFunctionRouletteTwo;
                break;
            case 403:
                oOut = SwitchType.SwitchFunctionRouletteThree;
                break;
            case 404:
                oOut = SwitchType.SwitchFunctionRouletteFour;
                break;
            case 405:
                oOut = SwitchType.SwitchFunctionRouletteFive;
                break;
            case 406:
                oOut = SwitchType.SwitchFunctionRouletteSix;
                break;
            case 407:
                oOut = SwitchType.SwitchFunctionRouletteSeven;
                break;
            case 408:
                oOut = SwitchType.SwitchFunctionRouletteEight;
                break;
            case 409:
                oOut = SwitchType.SwitchFunctionRouletteNine;
                break;
            case 501:
                oOut = SwitchType.SwitchFunctionRouletteGold;
                break;
            default:
                return false;
        }
        // The mapped value must be a defined SwitchType member; if it is not, an error naming the
        // value is logged and false is returned.
        if (Enum.IsDefined(typeof(SwitchType), oOut))
        {
            return true;
        }
        TDDebug.LogError("配表数量不不对应" + oOut);
        return false;
    }
}
