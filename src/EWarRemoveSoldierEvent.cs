/*
 * Asks "unionwar.removeSoldier" to take back soldiers and reads the reply in the same SoldierData
 * shape that EWarSendSoldierEvent uses.
 */
using System.Collections;

using SgJson;

public class EWarRemoveSoldierEvent : NSSnsEvent
{
    private const string                                api_name = "unionwar.removeSoldier";

    private EWarSendSoldierEvent.SoldierData            mData = null;

    public EWarRemoveSoldierEvent()
    {
    }

    /// <summary>
    /// The army table is sent unchanged as "soldier_data".
    /// </summary>
    public void SetSoldierArgs(Hashtable army)
    {
        addJsonData("soldier_data", army);
    }
    
    public EWarSendSoldierEvent.SoldierData Data
    {
        get
        {
            if (mData == null)
            {
                mData = JsonDataReflector.Instance.getCustomObjectFromJsonData<EWarSendSoldierEvent.SoldierData>(RecvData);
            }  

            return mData;
        }
    }
    
}
