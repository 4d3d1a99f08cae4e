/*
 * Builds the battle result payload for "battle.saveBattleResult". SetResultData reads the active
 * BattleSceneManager and stores the plundered gold and oil into battleData. It then writes the
 * loot, player ids, server ids, achieve points and spent troops into a given Hashtable. setData
 * fills this event's own SendData with it, while NewResultData fills a fresh table. Both return or
 * ignore the same flag, which is true only when something was spent.
 */
using UnityEngine;

using System;
using System.Collections;

public class EndBattleEvent : NSSnsEvent
{
    /// <summary>
    /// Sent as an "api_name" JSON field by setData rather than passed to the base constructor.
    /// </summary>
    protected string api_name = "battle.saveBattleResult";
	
	public EndBattleEvent()
	{
		
	}
	
	public override void encode() {
        base.encode();
    }

    public override void decode() {
        base.decode();
    }

    //JSONデータセット
    public bool setData(bool isWorldBattle)
    {
        // Becomes true only when attack_spend was written, meaning at least one unit or object was
        // consumed.
        bool set = false;
	
		addJsonData("api_name" , api_name);
        set = SetResultData(SendData, isWorldBattle);
		return set;
	}

    //JSONデータ取得
    public void getData()
    {
    }

    /// <summary>
    /// Discards SetResultData's flag and returns the table even when nothing was spent.
    /// </summary>
    public static Hashtable NewResultData(bool isWorldBattle)
    {
        Hashtable rcHs = new Hashtable();
        SetResultData(rcHs, isWorldBattle);
        return rcHs;
    }

    /// <summary>
    /// 戦闘結果[Hashtable]をセット.
    /// </summary>
    public static bool SetResultData(Hashtable rcHs, bool isWorldBattle)
    {

        // This must run while the active scene manager is a BattleSceneManager. The `as` cast
        // yields null otherwise, and the next line would throw.
        BattleSceneManager battleMgr = WOECamera.instance.activeSceneManager as BattleSceneManager;

        // The battleData loot fields are overwritten as a side effect of building the payload.
        PlayerManager.instance.battleData.LootGold = battleMgr.goldPlundered;
        PlayerManager.instance.battleData.LootOil = battleMgr.foodPlundered;

        SetJsonData(rcHs, "battle_id", PlayerManager.instance.battleData.BattleID);
        //save battle result
        int lootGold = battleMgr.returnGold;

        int safeGold = battleMgr.protectedGoldByVault;
        // Sent gold is plundered minus returned minus vault-protected, floored at 0. For example,
        // 1000 plundered, 200 returned and 900 protected give max(0, -100) = 0.
        int lootGoldCalc = System.Math.Max(0, PlayerManager.instance.battleData.LootGold - lootGold - safeGold);
        SetJsonData(rcHs, "loot_gold", lootGoldCalc);         // loot

        int lootOil = battleMgr.returnFood;
        // Oil has no vault deduction and no floor at 0.
        SetJsonData(rcHs, "loot_oil", PlayerManager.instance.battleData.LootOil - lootOil);   // loot

        SetJsonData(rcHs, "attack_uid", PlayerManager.instance.Player.GUID);                 // attack_uid
        SetJsonData(rcHs, "defense_uid", PlayerManager.instance.Opponent.GUID);               // defense_uid
        if (SnsGameManager.instance.battleType != SnsGameManager.BattleType.NewUnionBattle)
        {
            // Indexed by the battle's star count. For new union battles this field is left out.
            SetJsonData(rcHs, "achieve_point", PlayerManager.instance.battleData.BeAttackPoints[battleMgr.star]);             //achieve_point
        }
        int iIsWorldBattle = isWorldBattle ? 1 : 0;
        SetJsonData(rcHs, "is_world_battle", iIsWorldBattle);             // is_world_battle
        SetJsonData(rcHs, "own_server_id", PlayerManager.instance.Player.SERVER_ID);             // own_server_id
        SetJsonData(rcHs, "opp_server_Id", PlayerManager.instance.Opponent.SERVER_ID);             // opp_server_id

        ArrayList spendArray = new ArrayList();
        foreach (var item in battleMgr.consume)
        {
            Hashtable mHs = new Hashtable();
            mHs["avatar_id"] = (int)item.Key;
            // For the small castle entry, "level" carries the guild banner id as a string instead
            // of a soldier level.
            if ((int)item.Key == (int)(WOEObjectID.BID_SmallCastle))
            {
                mHs["level"] = PlayerManager.instance.Player.GuildInfo.BannerId.ToString();
            }
            else
            {
                mHs["level"] = PlayerManager.instance.Player.GetSoldierLevel(item.Key);
            }
            mHs["num"] = (int)item.Value;
            spendArray.Add(mHs);
        }
        // With nothing consumed, attack_spend is left out and false is returned.
        if (0 < spendArray.Count)
        {
            SetJsonData(rcHs, "attack_spend", spendArray);        // attack_spend
            return true;
        }
        return false;
    }



}
