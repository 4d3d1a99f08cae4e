/*
 * Requests union war map data for one uid through "unionwar.getMapData" and converts the reply
 * into EWarNewMapData on the first read.
 */
using UnityEngine;
using SgJson;

public class EWarGetMapDataEvent : NSSnsEvent
{
    private const string					api_name = "unionwar.getMapData";
    /// <summary>
    /// Map 
    /// </summary>
    private EWarData.EWarNewMapData 		mMapDt;

    public EWarGetMapDataEvent() 
    {
    }

    /// <summary>
    /// Adds both the api name and the target uid, so this is where the request gets its api_name.
    /// </summary>
    public void SetTargetUid(string uid)
    {
        addJsonData("api_name", api_name);
        addJsonData("uid", uid);
    }

    public EWarData.EWarNewMapData ServerMapData
    {
        get
        {
            if (mMapDt == null)
            {
                mMapDt = JsonDataReflector.Instance.getCustomObjectFromJsonData<EWarData.EWarNewMapData>(RecvData);
            }
            return mMapDt;
        }
    }
}
