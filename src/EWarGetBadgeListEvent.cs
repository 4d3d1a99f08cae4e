/*
 * Wraps the "unionwar.getBadgeList" reply as BadgeData.
 */
using SgJson;

public class EWarGetBadgeListEvent : NSSnsEvent
{
    private const string                    api_name = "unionwar.getBadgeList";
    private EWarData.BadgeData              mData;

    public EWarGetBadgeListEvent()
    {

    }

    public EWarData.BadgeData Data
    {
        get
        {
            // Converted on the first read and cached after that.
            if (mData == null)
            {
                mData = JsonDataReflector.Instance.getCustomObjectFromJsonData<EWarData.BadgeData>(RecvData);
            }

            return mData;
        }
    }

}
