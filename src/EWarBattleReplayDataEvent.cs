/*
 * Fetches a battle replay through "setting.getBattleReplay": SetBattleId adds the battle id,
 * encode adds the api name, and Data reads the nested "battle_result" table.
 */
using System;
using System.Collections;
using UnityEngine;
using SgJson;

public class EWarBattleReplayDataEvent : NSSnsEvent
{
    const string api_name = "setting.getBattleReplay";
    
    public class ResultData
    {
        public string	battle_id		= string.Empty;
        public string	nickname		= string.Empty;
    }
    

    public EWarBattleReplayDataEvent()
    {
    }
    
    public override void encode()
    {
        base.encode();
        // api_name is added after base.encode has run.
        addJsonData("api_name", api_name); 
    }
    
    public void SetBattleId(string bid)
    {
        addJsonData("battle_id", bid);
    }
    
    public override void decode()
    {
        base.decode();
    }
    
    /// <summary>
    /// Parses again on every read and returns null when the reply has no "battle_result"; if that
    /// entry is not a Hashtable, the converter gets null.
    /// </summary>
    public ResultData Data
    {
        get	
        {
            ResultData	resultData = null;
            
            if (RecvData.Contains("battle_result"))
            {
				Hashtable resultObj        = RecvData["battle_result"] as Hashtable;
                resultData = JsonDataReflector.Instance.getCustomObjectFromJsonData<ResultData>(resultObj);
            }
            
            return resultData;
        }
    }
    
}
