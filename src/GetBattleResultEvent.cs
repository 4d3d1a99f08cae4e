/*
 * Asks the server for the results of a given set of battles and rebuilds the player's battle log
 * from the reply. setData builds the request from a list of battle IDs. Once the response is in
 * RecvData, getData converts it through DalteRen.instance.ToLocalBattleResultFormat. It then turns
 * each log entry into a BattleLogData, including the enemy's guild and spent army, and appends it
 * to PlayerManager.instance.battleLog.
 */
using System;
using System.Collections;
using System.Collections.Generic;

public class GetBattleResultEvent : NSSnsEvent
{
    private string api_name = "battle.getBattleResult";

    public GetBattleResultEvent()
        : base()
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

    /// <summary>
    /// Each ID is appended to the "battle_ids" array in list order, so an empty list sends only the
    /// api_name.
    /// </summary>
    public void setData(List<string> battleIDList)
    {
        addJsonData("api_name", api_name);
        for (int k = 0; k < battleIDList.Count; k++)
        {
            string id = battleIDList[k];
            addJsonDataArray("battle_ids", id);
        }
        
    }

    public bool getData()
    {
        // The log is cleared before ret is checked, so a failed reply still leaves battleLog empty
        // rather than holding stale entries.
        PlayerManager.instance.battleLog.Clear();
        bool ret = (bool)RecvData["ret"];
        if (ret)
        {
            // The raw "data" table goes through ToLocalBattleResultFormat first; a null result
            // skips parsing but still returns true.
            Hashtable dt = DalteRen.instance.ToLocalBattleResultFormat((Hashtable)RecvData["data"]);
            if (dt != null)
            {
                ArrayList data = dt["logs"] as ArrayList;
                for (int i = 0; i < data.Count; ++i)
                {
                    Hashtable log = data[i] as Hashtable;
                    BattleLogData d = new BattleLogData();
                    d.BattleId = (string)log["battle_id"]; 
                    d.TimeStamp = Convert.ToInt32(log["battle_time"]);	
                    d.ReputationPointDelta = Convert.ToInt32(log["achieve_point"]);
                    d.IsRevenged = (bool)log["is_revenged"];	
                    d.EnemyId = (string)log["attack_uid"]; 
                    string tmpname = (string)log["nickname"];
                    d.EnemyName = DalteRen.instance.ConstrainPlayerName(tmpname);
                    d.EnemyReputationPoint = Convert.ToInt32(log["attack_achieve_point"]);
                    d.EnemyExp = Convert.ToInt32(log["exp"]);
                    d.EnemyGotGold = Convert.ToInt32(log["loot_gold"]);
                    d.EnemyGotFood = Convert.ToInt32(log["loot_oil"]);
                    d.EnemyGuildId = (string)log["union_id"];
                    // A union_id of "-1" marks an enemy without a guild: EnemyGuildId becomes null
                    // and the guild name and banner are left unread.
                    if (d.EnemyGuildId != "-1")
                    {
                        tmpname = (string)log["name"];
                        d.EnemyGuildName = DalteRen.instance.ConstrainPlayerName(tmpname);
                        d.EnemyGuildBannerId = Convert.ToInt32(log["flag"]);
                    }
                    else
                    {
                        d.EnemyGuildId = null;
                    }
                    // Every entry of "attack_spend" becomes one ArmyData, with avatar, level and
                    // count, added to EnemyArmy in server order.
                    ArrayList spend = log["attack_spend"] as ArrayList;
                    for (int j = 0; j < spend.Count; ++j)
                    {
                        Hashtable army = spend[j] as Hashtable;
                        ArmyData army_data = new ArmyData();
                        army_data.avatar_id = Convert.ToInt32(army["avatar_id"]);
                        army_data.level = (CryptoIntVar)Convert.ToInt32(army["level"]);
                        army_data.num = Convert.ToInt32(army["num"]);	
                        d.EnemyArmy.Add(army_data);
                    }
                    d.IsWorldBattle = Convert.ToInt32(log["is_world_battle"]);
                    d.Player_Server_ID = Convert.ToInt32(log["own_server_id"]);
                    d.Opponent_server_ID = Convert.ToInt32(log["opp_server_Id"]);
                    d.is_replay_available = Convert.ToInt32(log["is_replay_available"]);
                    d.collect_star = Convert.ToInt32(log["collect_star"]);

                    // Entries keep the order of the server's "logs" array.
                    PlayerManager.instance.battleLog.Add(d);
                }
            }
            return true;
        }
        return false;
    }
}
