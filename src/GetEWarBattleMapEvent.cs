/*
 * Loads a player's union war battle map through "map.getUnionWarMap" and converts the reply into
 * EWarMapData on the first read.
 */
using UnityEngine;
using SgJson;

public class GetEWarBattleMapEvent : NSSnsEvent
{
    private const string					api_name = "map.getUnionWarMap";
    /// <summary>
    /// Map 
    /// </summary>
    private EWarData.EWarMapData 		mMapDt;
    
    public GetEWarBattleMapEvent() 
    {
    }

    /// <summary>
    /// Both the api name and the uid are added here, so this call is needed before sending.
    /// </summary>
    public void SetTargetUid(string uid)
    {
        addJsonData("api_name", api_name);
        addJsonData("uid", uid);
    }
    
    public EWarData.EWarMapData ServerMapData
    {
        get
        {
            if (mMapDt == null)
            {			
                mMapDt = JsonDataReflector.Instance.getCustomObjectFromJsonData<EWarData.EWarMapData>(RecvData);
            }
            return mMapDt;
        }
    }
}
