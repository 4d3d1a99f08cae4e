/*
 * Requests the role variables of the current opponent, player or NPC, and copies them into
 * PlayerManager's Opponent record. setData sends a comma-separated list of keys. getData hands
 * RecvData to the static SetBattleData, which maps it onto RoleOrNpcVarData, fills the opponent
 * field by field and reads optional sections only when their keys are present. SetHeroData is
 * shared with other callers: for the local player it replaces existing entries and takes equipment
 * from the item manager, while for others it adds the parsed items as they are.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Inv;
using SgJson;

public class GetOpponentOrNpcRoleVarEvent : NSSnsEvent 
{
    string api_name = "api.getBattleRoleVar";

    private Hashtable mBuildDate;

    public GetOpponentOrNpcRoleVarEvent() { }

    public override void encode() { base.encode(); }

    public override void decode() { base.decode(); }

    public void setData()
    {
        // All requested keys are joined by commas, including the login key list from
        // RoleOrNpcKeys.
        string keys = "union,status,solider_levels,obstacle_update_ts,town,tutorial,hero_list,star,w_achieve_point";
        keys += ",map";
        keys += "," + RoleOrNpcVarData.RoleOrNpcKeys;
        keys += ",castle_soldiers";

        addJsonData("api_name", api_name);
        addJsonData("uid", PlayerManager.instance.Opponent.GUID);
        addJsonData("var_name", keys);
    }

    public void getData()
    {
        SetBattleData(RecvData);
    }

    /// <summary>
    /// Read from the map table on first access and cached; it stays null if the reply has no map
    /// table.
    /// </summary>
    public Hashtable BuildData
    {
        get
        {
            if(mBuildDate == null)
                mBuildDate = RecvData["map"] as Hashtable;
            return mBuildDate;
        }
    }

    /// <summary>
    /// Always writes into Opponent and clears its hero dictionary first, so heroes of an earlier
    /// opponent do not remain.
    /// </summary>
    public static void SetBattleData(Hashtable rcData)
    {
        RoleOrNpcVarData dt = null;
        dt = JsonDataReflector.Instance.getCustomObjectFromJsonData<RoleOrNpcVarData>(rcData);

        PlayerData therole = PlayerManager.instance.Opponent;
        therole.heroDict.Clear();

        if (!string.IsNullOrEmpty(dt.Server_ID))
            therole.SERVER_ID = System.Convert.ToInt32(dt.Server_ID);
        therole.GUID = dt.GUID;
        therole.InitNickName(dt.NickName);
        therole.InitGem(dt.Gem);
        therole.InitGold(dt.Gold);
        therole.InitFood(dt.Food);
        therole.InitExp(dt.Exp);
        therole.InitAcheivePoint(dt.AcheivePoint);
        therole.InitWAcheivePoint(dt.w_AcheivePoint);
        therole.InitShieldTime(dt.shield_end_time);
        therole.InitVaultCapacity(dt.VaultCapacity);
        therole.InitWarPoints(dt.WarPoints);
        therole.InitArchLevel(dt.ArchLevel);
        therole.InitWLevel(dt.WLevel);
        therole.groupId = dt.group_id;
        therole.productGold = dt.product_gold;
        therole.productOil = dt.product_oil;
        therole.InitHeroExtraHp(dt.HeroExtraHp);
        therole.vip = dt.vip;
		therole.robRatio = dt.reduce;

        // A union key whose value is not a table clears the guild info, while a missing key leaves
        // it unchanged.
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

        //野外数据单独保存
        if (rcData.Contains("obstacle_update_ts"))
        {
            // An empty value is skipped instead of being converted.
            if (!string.IsNullOrEmpty(rcData["obstacle_update_ts"].ToString()))
                therole.InitNatureTime(System.Convert.ToDouble(rcData["obstacle_update_ts"]));
        }

        //初始化士兵等级
        if (rcData.Contains("solider_levels"))
        {
            string strLevels = (string)rcData["solider_levels"];
            string[] levels = strLevels.Split(';');
            // Covers soldier ids 202 to 212 in order, and any level that is missing or below 1
            // becomes 1. For example, "3;5" gives id 202 level 3, id 203 level 5 and ids 204 to
            // 212 level 1.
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
		therole.InitMagicLevels (dt.magic_levels);
		//初始化大厅等级
        if (rcData.Contains("town"))
            therole.InitTownCenterLevel(System.Convert.ToInt32(rcData["town"]));

        //初始化教程数据
        if (rcData.Contains("tutorial"))
        {
            therole.InitTutorial(System.Convert.ToInt32(rcData["tutorial"]));
        }

        //add for empire challenge requirements
        if (rcData.Contains("star"))
        {
            therole.EmpireChallengeStars = System.Convert.ToInt32(rcData["star"]);
        }

        //add hero data
        if (rcData.Contains("hero_list"))
        {
            ArrayList heroList = rcData["hero_list"] as ArrayList;
            if (heroList != null)
                SetHeroData(therole, heroList, false);
        }

        //add for battle troop support
        if (rcData.Contains("castle_soldiers"))
        {
            therole.reinforcements.SetMilitaryList(rcData["castle_soldiers"]);
        }

        // A groupId above 100 marks an NPC, which is given a guild with a banner id from 0 to 49,
        // since the int form of Random.Range excludes its upper bound.
        if (therole == PlayerManager.instance.Opponent &&
            therole.groupId > 100)          // >100 is a npc
        {
            int bannerID = Random.Range(0, 50);
            therole.GuildInfo.HasGuild = true;
            therole.GuildInfo.BannerId = bannerID;
        }
        
    }

    public static void SetHeroData(PlayerData ptrData, ArrayList jArr, bool isPlayer)
    {
        SetHeroData(ptrData.heroDict, jArr, isPlayer);
    }

    /// <summary>
    /// Entries without a hero_id are skipped. For the local player an existing entry is removed
    /// before Add, so reloading replaces it; for others the dictionary must not already hold the
    /// id, because Add throws on a duplicate key.
    /// </summary>
    public static void SetHeroData(Dictionary<WOEObjectID, HeroData> heroDict, ArrayList jArr, bool isPlayer)
    {
        if (null == jArr)
            return;

        for (int i = 0; i < jArr.Count; ++i)
        {
            Hashtable hero = jArr[i] as Hashtable;

            string tstr = string.Empty;
            if (hero["hero_id"] != null)
                tstr = hero["hero_id"].ToString();
            if (string.IsNullOrEmpty(tstr))
                continue;
            HeroData hteam = new HeroData();
            hteam.objectID = System.Convert.ToInt32(tstr);
            hteam.level = System.Convert.ToInt32(hero["level"]);
            hteam.slotIndex = System.Convert.ToInt32(hero["slot_index"]);
            hteam.hp = System.Convert.ToInt32(hero["hp"]);
            hteam.exp = System.Convert.ToInt32(hero["exp"]);
            hteam.recoverEndTime = System.Convert.ToInt32(hero["recover_start_time"]);
            hteam.defencePos = System.Convert.ToInt32(hero["position"]);
            hteam.extra_slot = System.Convert.ToInt32(hero["extra_slot"]);
            if (hero.ContainsKey("equipment_list"))
            {
                List<Inv.Item> itemList = ItemDataManager.Instance.deserializeItems(hero["equipment_list"]);
                foreach (Inv.Item item in itemList)
                {
                    if (isPlayer)
                    {
                        // For the local player each item is looked up by guid in the item manager,
                        // so the hero holds the manager's instance rather than the parsed copy.
                        Inv.Item i1 = ItemDataManager.Instance.getItemByGuid(item.item_guid, null);
                        hteam.equipment_list.Add(i1);
                    }
                    else
                    {
                        hteam.equipment_list.Add(item);
                    }
                }
            }
            // Cleared because the hero was just loaded from the server, before the equipment check
            // runs.
            hteam.IsDirty = false;
            hteam.CheckEquipmentValid();
            
            WOEObjectID heroID = (WOEObjectID)hteam.objectID;
            if (isPlayer)
            {
                if (heroDict.ContainsKey(heroID))
                    heroDict.Remove(heroID);
            }
            heroDict.Add(heroID, hteam);
            if (isPlayer)
            {
                ItemDataManager.Instance.AddHero(hteam);
            }
        }
    }

    /// <summary>
    /// Parsed again from opponent_bless on every access, with no caching.
    /// </summary>
    public SendGetEquipsEvent.EquipsData BlessingData
    {
        get
        {
            SendGetEquipsEvent.EquipsData tbData = null;
            Hashtable BlessingData = RecvData["opponent_bless"] as Hashtable;
            tbData = JsonDataReflector.Instance.getCustomObjectFromJsonData<SendGetEquipsEvent.EquipsData>(BlessingData);
            return tbData;
        }
    }

	/// <summary>
	/// Adds production and reduce fields to the base role data. RoleOrNpcKeys hides the base static
	/// and is computed once by GetTypeKeys&lt;RoleOrNpcVarData&gt;("login"), then cached in
	/// _roleOrNpcVarKeys.
	/// </summary>
	public class RoleOrNpcVarData : GetRoleVatEvent.RoleVarData
	{
        [ServerName("product_gold")]
        public int product_gold;
        [ServerName("product_oil")]
        public int product_oil;
        
		[ServerName("reduce")]
		public ServerResData reduce;

        private static string _roleOrNpcVarKeys = null;
        new public static string RoleOrNpcKeys
        {
            get
            {
                if (_roleOrNpcVarKeys == null)
                    _roleOrNpcVarKeys = GetTypeKeys<RoleOrNpcVarData>("login");
                return _roleOrNpcVarKeys;
            }
        }
   }
}
