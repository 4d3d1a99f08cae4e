using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using SgJson;

/// <summary>
/// Gets the role variables of the player, or of the opponent, into PlayerManager's Player or Opponent.
/// </summary>
public class GetRoleVatEvent : NSSnsEvent
{
    private string api_name = "api.getRoleVar";

    private const string ExtraKeys = "union,status,solider_levels,obstacle_update_ts,town,tutorial,hero_list,star,castle_soldiers";

    private bool mIsPlayer = true;

    public GetRoleVatEvent()
    {
    }

    public override void encode()
    {
        base.encode();
    }

    public override void decode()
    {
        base.decode();
    }

    public void setData(bool isPlayer)
    {
        mIsPlayer = isPlayer;
        addJsonData("api_name", api_name);
        SetGetRoleVarData(SendData, isPlayer);
    }

    public void getData()
    {
        PlayerData therole = mIsPlayer ? PlayerManager.instance.Player : PlayerManager.instance.Opponent;
        SetRoleVarData(therole, RecvData, mIsPlayer);
    }

    public static Hashtable NewGetRoleVarData(bool isPlayer)
    {
        Hashtable data = new Hashtable();
        SetGetRoleVarData(data, isPlayer);
        return data;
    }

    public static void SetGetRoleVarData(Hashtable rcHs, bool isPlayer)
    {
        PlayerData therole = isPlayer ? PlayerManager.instance.Player : PlayerManager.instance.Opponent;
        SetJsonData(rcHs, "uid", therole.GUID);
        SetJsonData(rcHs, "var_name", ExtraKeys + "," + RoleVarData.RoleOrNpcKeys);
    }

    /// <summary>
    /// Copies a getRoleVar answer into the role. The player's own heroes replace those it holds and
    /// reach the item manager; an opponent's heroes are read afresh.
    /// </summary>
    public static void SetRoleVarData(PlayerData therole, Hashtable rcData, bool isPlayer)
    {
        RoleVarData dt = null;
        dt = JsonDataReflector.Instance.getCustomObjectFromJsonData<RoleVarData>(rcData);

        if (!isPlayer)
            therole.heroDict.Clear();

        if (!string.IsNullOrEmpty(dt.Server_ID))
            therole.SERVER_ID = System.Convert.ToInt32(dt.Server_ID);
        therole.GUID = dt.GUID;
        therole.InitNickName(dt.NickName);
        therole.InitGem(dt.Gem);
        therole.InitGold(dt.Gold);
        therole.InitFood(dt.Food);
        therole.InitIron(dt.Iron);
        therole.InitExp(dt.Exp);
        therole.InitAcheivePoint(dt.AcheivePoint);
        therole.InitWAcheivePoint(dt.w_AcheivePoint);
        therole.InitShieldTime(dt.shield_end_time);
        therole.InitVaultCapacity(dt.VaultCapacity);
        therole.InitWarPoints(dt.WarPoints);
        therole.InitArchLevel(dt.ArchLevel);
        therole.InitWLevel(dt.WLevel);
        therole.groupId = dt.group_id;
        therole.InitHeroExtraHp(dt.HeroExtraHp);
        therole.vip = dt.vip;

        if (rcData.Contains("union"))
        {
            Hashtable guildData = rcData["union"] as Hashtable;
            if (guildData != null)
            {
                GuildManager.instance.SetGuildInfo(therole, guildData);
            }
            else
            {
                GuildManager.instance.ClearGuildInfo(therole);
            }
        }

        if (rcData.Contains("obstacle_update_ts"))
        {
            if (!string.IsNullOrEmpty(rcData["obstacle_update_ts"].ToString()))
                therole.InitNatureTime(System.Convert.ToDouble(rcData["obstacle_update_ts"]));
        }

        if (rcData.Contains("solider_levels"))
        {
            string strLevels = (string)rcData["solider_levels"];
            string[] levels = strLevels.Split(';');
            for (int i = 202; i <= 212; i++)
            {
                int level = 1;

                if ((i - 202) < levels.Length)
                {
                    level = int.Parse(levels[i - 202]);
                }

                if (level < 1)
                    level = 1;
                therole.InitSoldierLevel((WOEObjectID)i, level);
            }
        }
        therole.InitMagicLevels(dt.magic_levels);

        if (rcData.Contains("town"))
            therole.InitTownCenterLevel(System.Convert.ToInt32(rcData["town"]));

        if (rcData.Contains("tutorial"))
        {
            therole.InitTutorial(System.Convert.ToInt32(rcData["tutorial"]));
        }

        if (rcData.Contains("star"))
        {
            therole.EmpireChallengeStars = System.Convert.ToInt32(rcData["star"]);
        }

        if (rcData.Contains("hero_list"))
        {
            ArrayList heroList = rcData["hero_list"] as ArrayList;
            if (heroList != null)
                GetOpponentOrNpcRoleVarEvent.SetHeroData(therole, heroList, isPlayer);
        }

        if (rcData.Contains("castle_soldiers"))
        {
            therole.reinforcements.SetMilitaryList(rcData["castle_soldiers"]);
        }
    }

    /// <summary>
    /// A guild as the server sends it inside a role.
    /// </summary>
    public class ServerGuildData
    {
        public string union_id = string.Empty;
        public string name = string.Empty;
        public int role_grade;
        public int flag;
        public int restriction;
        public int level;
    }

    /// <summary>
    /// The role variables every role has, the opponent's as well as the player's.
    /// </summary>
    public class RoleVarBaseData
    {
        [ServerName("uid")]
        public string GUID = string.Empty;
        [ServerName("nickname")]
        public string NickName = string.Empty;
        [ServerName("server_id")]
        public string Server_ID = string.Empty;
        [ServerName("gem")]
        public int Gem;
        [ServerName("gold")]
        public int Gold;
        [ServerName("oil")]
        public int Food;
        [ServerName("exp")]
        public int Exp;
        [ServerName("achieve_point")]
        public int AcheivePoint;
        [ServerName("w_achieve_point")]
        public int w_AcheivePoint;
        [ServerName("w_honor")]
        public int WarPoints;
        [ServerName("w_level")]
        public int WLevel;
        [ServerName("honor_town")]
        public int ArchLevel;
        [ServerName("vault_capacity")]
        public int VaultCapacity;
        [ServerName("hero_extra_hp")]
        public int HeroExtraHp;
        public int shield_end_time;
        public int group_id;
        public VipData vip;
        public List<ArmyLevel> magic_levels;
    }

    /// <summary>
    /// The role variables of a role the player owns or fights.
    /// </summary>
    public class RoleVarData : RoleVarBaseData
    {
        [ServerName("iron")]
        public int Iron;

        private static string _roleVarKeys = null;
        public static string RoleOrNpcKeys
        {
            get
            {
                if (_roleVarKeys == null)
                    _roleVarKeys = GetTypeKeys<RoleVarData>("login");
                return _roleVarKeys;
            }
        }

        /// <summary>
        /// The server names of T's public fields joined by commas, as var_name wants them. Fields
        /// marked IgnoreField and the key named by except are left out.
        /// </summary>
        public static string GetTypeKeys<T>(string except)
        {
            List<string> keys = new List<string>();
            FieldInfo[] fields = typeof(T).GetFields(BindingFlags.Public | BindingFlags.Instance);
            foreach (FieldInfo fld in fields)
            {
                if (Attribute.IsDefined(fld, typeof(IgnoreFieldAttribute)))
                    continue;
                string key = fld.Name;
                ServerNameAttribute sn = Attribute.GetCustomAttribute(fld, typeof(ServerNameAttribute)) as ServerNameAttribute;
                if (sn != null)
                    key = sn.DownloadName;
                if (key == except || keys.Contains(key))
                    continue;
                keys.Add(key);
            }
            return string.Join(",", keys.ToArray());
        }
    }
}
