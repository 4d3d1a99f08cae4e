/*
 * Builds a request to attack one chosen player and turns the server's reply into the battle id,
 * point arrays and awards. setData fills the outgoing JSON and records the target uid in
 * opponet_id. Once the response is in RecvData, getData fills battle_id, the attack, defend and
 * war point arrays and extra_awards on success, or target_status on failure.
 */
using UnityEngine;
using System;
using System.Collections;

public class AttackAppointPlayerEvent : NSSnsEvent
{
    string api_name = "battle.revenge";

    public string opponet_id;
    public string battle_id;
    public int[] attackPoints;
    public int[] beAttackPoints;

    public string target_status;

	public SearchOpponentEvent.MedalAward extra_awards;
    public int[] warPoints;

    public AttackAppointPlayerEvent() { }

    public override void encode()
    {
        base.encode();
    }

    public override void decode()
    {
        base.decode();
    }

    /// <summary>
    /// A null battleID leaves the battle_id key out of the request entirely, and isWorldBattle goes
    /// out as 1 or 0 rather than a bool.
    /// </summary>
    public void setData(string uid,string battleID,bool isWorldBattle)
    {        
        addJsonData("api_name", api_name);
        addJsonData("appoint_uid", uid);
        if (battleID != null)
        {
            addJsonData("battle_id", battleID);
        }
        int isWBattle = isWorldBattle ? 1 : 0;       
        addJsonData("is_world_battle", isWBattle);

        opponet_id = uid;
    }

    public bool getData()
    {
        bool isSuccess = (bool)RecvData["ret"];
        if (isSuccess)
        {
            Hashtable recvData = RecvData["data"] as Hashtable;
            this.battle_id = (string)recvData["battle_id"];
            Hashtable attack = recvData["attack"] as Hashtable;
            // The array is sized by the number of entries in the attack table, and each slot i
            // reads key "star_" + i, so a three-entry table fills slots 0..2 from star_0, star_1
            // and star_2.
            this.attackPoints = new int[attack.Count];
            for (int i = 0; i < attackPoints.Length; i++)
            {
                attackPoints[i] = Convert.ToInt32(attack["star_" + i]);
            }

            Hashtable beattack = recvData["beattack"] as Hashtable;
            this.beAttackPoints = new int[beattack.Count];
            for (int i = 0; i < beAttackPoints.Length; i++)
            {
                beAttackPoints[i] = Convert.ToInt32(beattack["star_" + i]);
            }

			// Medal awards are mapped from the same data table that holds the point tables.
			extra_awards 	= SgJson.JsonDataReflector.Instance.getCustomObjectFromJsonData<SearchOpponentEvent.MedalAward>(recvData);

            //2014.1.19 Weapon War Add
            Hashtable attack_war = recvData["attack_honor"] as Hashtable;
            this.warPoints = new int[attack_war.Count];
            for (int i = 0; i < warPoints.Length; ++i)
            {
                warPoints[i] = Convert.ToInt32(attack_war["star_" + i]);
            }

            return true;
        }
        else
        {
            // On failure the data table carries a status string, which is kept for the caller
            // before returning false.
            Hashtable errorCode = RecvData["data"] as Hashtable;
            this.target_status = (string)errorCode["status"];
            return false;
        }

    }

}
