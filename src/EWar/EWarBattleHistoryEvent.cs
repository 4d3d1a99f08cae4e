/*
 * Wraps the "unionwar.getHistory" reply; Data converts RecvData into UnionBattleHistoryData the
 * first time it is read.
 */
using SgJson;

namespace EWar
{
///////////////////////////////////////////////////
// Event
///////////////////////////////////////////////////
public class EWarBattleHistoryEvent : NSSnsEvent
{
    private const string                                api_name = "unionwar.getHistory";
    private EWarData.UnionBattleHistoryData mHistoryData; 

    public EWarBattleHistoryEvent() 
    {        
    }

    public void SetCustomArgs(string uid) 
    {        
    }

    public EWarData.UnionBattleHistoryData Data
    {
        get
        {
            // Converted once and cached, so later reads return the same object even if RecvData
            // changes.
            if (mHistoryData == null)
            {
                mHistoryData = JsonDataReflector.Instance.getCustomObjectFromJsonData<EWarData.UnionBattleHistoryData>(RecvData);
            }

            return mHistoryData;
        }
    }
}
} // namespace EWar {
