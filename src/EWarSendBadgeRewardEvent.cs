/*
 * Claims a badge reward through "unionwar.sendBadgeReward" for the index given to SetIndex, and
 * reads the reply as BadgeRewardData.
 */
using SgJson;

public class EWarSendBadgeRewardEvent : NSSnsEvent
{   
    /// <summary>
    /// Fields are filled by name from the reply's top-level keys.
    /// </summary>
    public class BadgeRewardData
    {
        public int code;
        public int index;
        public int gold;
        public int reward_id;
    }

    private const string                                api_name = "unionwar.sendBadgeReward";

    private EWarSendBadgeRewardEvent.BadgeRewardData    mData = null;

    public EWarSendBadgeRewardEvent()
    {
    }
    
    public EWarSendBadgeRewardEvent.BadgeRewardData Data
    {
        get
        {
            // Converted once and cached for later reads.
            if (mData == null)
            {
                mData = JsonDataReflector.Instance.getCustomObjectFromJsonData<EWarSendBadgeRewardEvent.BadgeRewardData>(RecvData);
            }  
            
            return mData;
        }
    }

    public void SetIndex(int idx)
    {
        addJsonData("index", idx);
    }
    
}
