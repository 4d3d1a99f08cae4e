/*
 * Builds a battle-log request and, once the reply is in, loads it into the shared player and
 * battle state for replay. setData writes the API name and battle id into the request and records
 * the id on the shared battle data. getData must run only after a reply has filled RecvData. It
 * fills in the opponent's buildings, gold, food, heroes and guild banner, then rebuilds the battle
 * data's replay records, result and optional replay events. Two properties parse the attack and
 * defence blessing tables each time they are read.
 */
using System;
using System.Collections;
using System.Collections.Generic;

public class GetBattleLogEvent : NSSnsEvent
{
    private string api_name = "battle.getBattleLog";

    public GetBattleLogEvent()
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

    public void setData(string battleID)
    {
        addJsonData("api_name", api_name);
        addJsonData("battle_id", battleID);
        // The battle id is stored at send time, before any reply exists.
        PlayerManager.instance.battleData.BattleID = battleID;
    }

    public void getData()
    {
        HeroData heroData = null;
        BattleData battleData = PlayerManager.instance.battleData;
        PlayerData player = PlayerManager.instance.Opponent;

        player.BuildData = (Hashtable)RecvData["map"];
        player.InitGold(Convert.ToInt32(RecvData["gold"]));
        player.InitFood(Convert.ToInt32(RecvData["food"]));

        ArrayList 	heroList = RecvData["hero_list"] as ArrayList ;
        List<HeroData> heroDatas = GetHeroDatas(heroList);
        if (heroDatas != null)
        {
            foreach (HeroData hero in heroDatas)
            {
                WOEObjectID objid = (WOEObjectID)hero.objectID;
                // Removing first and then adding replaces a hero with the same object id; calling
                // Dictionary.Add on an existing key would throw.
                if (player.heroDict.ContainsKey(objid))
                {
                    player.heroDict.Remove(objid);
                }
                player.heroDict.Add(objid, hero);
            }
        }

        int bannerId = Convert.ToInt32(RecvData["banner_id"]);
        // A banner_id of -1 means no guild; any other value is kept as the banner.
        if (bannerId != -1)
        {
            PlayerManager.instance.Opponent.GuildInfo.HasGuild = true;
            PlayerManager.instance.Opponent.GuildInfo.BannerId = bannerId;
        }
        else
        {
            PlayerManager.instance.Opponent.GuildInfo.HasGuild = false;
        }

        Hashtable log = RecvData["log"] as Hashtable;

        // The log applies defence extra hp to the opponent and attack extra hp to the local Player
        // below; each is skipped when its key is absent.
        if (log.ContainsKey("hero_extra_hp_defence"))
        {
            player.InitHeroExtraHp(Convert.ToInt32(log["hero_extra_hp_defence"]));
        }

        if (log.ContainsKey("hero_extra_hp_attack"))
        {
            PlayerManager.instance.Player.InitHeroExtraHp(Convert.ToInt32(log["hero_extra_hp_attack"]));
        }

        battleData.BattleTime = Convert.ToInt32(log["battle_end_time"]);
        battleData.RandSeed = Convert.ToInt32(log["battle_rand_seed"]);
        battleData.UsedRearchPos = Convert.ToInt32(log["used_search_pos"]);
        ArrayList playData = log["playdata"] as ArrayList;
        // Clearing here keeps records from an earlier call from mixing into this replay.
        battleData.BattleReplayData.Clear();

        heroList = RecvData["hero_list_attack"] as ArrayList;
        List<HeroData> attackHeroDatas = GetHeroDatas(heroList);

        for (int i = 0; i < playData.Count; i++)
        {
            HeroData data = null;
            Hashtable input = playData[i] as Hashtable;
            RecordData d = new RecordData();
            AvatarData unit = null;
            WOEObjectID objectId = (WOEObjectID)Convert.ToInt32(input["oid"]);

            // Object ids 601 to 634 are parsed as full hero data from the entry itself; every
            // other id becomes a plain AvatarData that holds only the fields set below.
            if ((int)objectId > 600 && (int)objectId < 635)
            {
                data = SgJson.JsonDataReflector.Instance.getCustomObjectFromJsonData<HeroData>(input);
                // Equipment is taken from the hero_list_attack entry with the same object id when
                // one exists; otherwise the entry keeps whatever equipment it parsed itself.
                heroData = attackHeroDatas != null ? GetHeroDataByObjectID(attackHeroDatas, (int)objectId) : null;
                if (heroData != null)
                {
                    data.equipment_list = heroData.equipment_list;
                }
                data.CheckEquipmentValid();
                unit = data as AvatarData;
            }
            else
            {
                unit = new AvatarData();
            }
            // These fields are set in both branches, so for heroes they overwrite the values
            // parsed from the same entry.
            unit.uniqueID = Convert.ToInt32(input["uid"]);
            unit.objectID = Convert.ToInt32(input["oid"]);
            unit.leftTopPos = Convert.ToInt32(input["position"]);
            unit.level = (CryptoIntVar)Convert.ToInt32(input["level"]);

            unit.friend = Convert.ToBoolean(input["friend"]);
            d.data = unit;

            d.ReleaseTime = Convert.ToInt32(input["time"]);
            battleData.BattleReplayData.Add(d);
        }

        // Resetting to null means a log with no result does not keep the previous battle's result.
        battleData.battleResult = null;

        if (log.ContainsKey("result"))
        {
            battleData.battleResult = SgJson.JsonDataReflector.Instance.getCustomObjectFromJsonData<BattleResult>(log["result"] as Hashtable);
        }
        // When the setting is off, replay events from earlier calls are left as they are.
        if (Conf.GameSettingsConfManager.Instance.HasRecordEvent)
        {
            battleData.battleReplayEvents.Clear();
            if (log.ContainsKey("battleReplayEvents"))
            {
                ArrayList eventList = log["battleReplayEvents"] as ArrayList;
                battleData.battleReplayEvents = SgJson.JsonDataReflector.Instance.
                    getCustomGenericObjectFromArray<List<RecordEvent>>(eventList);
            }
        }

    }

    private List<HeroData> GetHeroDatas(ArrayList arrDt)
    {
        Dictionary<WOEObjectID, HeroData> heroDicts = new Dictionary<WOEObjectID, HeroData>();
        GetOpponentOrNpcRoleVarEvent.SetHeroData(heroDicts, arrDt, false);
        // An empty input gives null rather than an empty list, which is why callers check for
        // null.
        if (heroDicts.Count <= 0)
        {
            return null;
        }
        List<HeroData> tmpHeroes = new List<HeroData>();
        tmpHeroes.AddRange(heroDicts.Values);

        heroDicts.Clear();
        heroDicts = null;

        return tmpHeroes;
    }

    private HeroData GetHeroDataByObjectID(List<HeroData> heroes, int id)
    {
        // A linear search that returns the first hero with a matching object id, or null when none
        // matches.
        foreach (HeroData tmpdata in heroes)
        {
            if (tmpdata.objectID == id)
            {
                return tmpdata;
            }
        }
        return null;
    }

    public SendGetEquipsEvent.EquipsData BlessingDefData
    {
        get
        {
            SendGetEquipsEvent.EquipsData ret = null;
            // Returns null when blessing_defence is missing or is not a table; otherwise it parses
            // a new object on every read.
            Hashtable ht = RecvData["blessing_defence"] as Hashtable;
            if (ht != null)
            {
                ret = SgJson.JsonDataReflector.Instance.getCustomObjectFromJsonData<SendGetEquipsEvent.EquipsData>(ht);
            }
            return ret;
        }
    }

    public SendGetEquipsEvent.EquipsData BlessingAttData
    {
        get
        {
            SendGetEquipsEvent.EquipsData ret = null;
            // Works the same way as the defence property, but reads blessing_attack.
            Hashtable ht = RecvData["blessing_attack"] as Hashtable;
            if (ht != null)
            {
                ret = SgJson.JsonDataReflector.Instance.getCustomObjectFromJsonData<SendGetEquipsEvent.EquipsData>(ht);
            }
            return ret;
        }
    }
}
