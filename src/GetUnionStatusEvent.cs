/*
 * Holds two request types. GetUnionStatusEvent adds "union.beforeCreate" during encode, and its
 * Data parses RecvData directly as UnionStatus on every read, with no caching.
 * GetUnionWarDataEvent adds "unionwar.getUnionWarData" during encode. Its Data parses the reply
 * once and turns each calendar time into an absolute server time.
 */
using SgJson;

public class GetUnionStatusEvent : NSSnsEvent
{
    const string api_name = "union.beforeCreate";

    public class UnionCheckData 
    {
        public UnionStatus union_check;
    }
    
    public class UnionStatus
    {
        public int code;
        public int allow;
        public int next_time;
        public int join_count;
        public int remain_count;
    }

    public GetUnionStatusEvent() 
    {
    }

    public override void encode() 
    {
        base.encode();
        SetCustomData();
    }

    public override void decode() 
    {
        base.decode();
    }

	public void SetCustomData() 
	{
        addJsonData("api_name", api_name);
	}

    public UnionStatus Data
    {
        get
        {
            return JsonDataReflector.Instance.getCustomObjectFromJsonData<UnionStatus>(RecvData);
        }
    }
}

public class GetUnionWarDataEvent : NSSnsEvent
{
    const string                    api_name = "unionwar.getUnionWarData";
    private EWarData.UnionWarData   mData = null;


    public GetUnionWarDataEvent()
    {
    }

    public EWarData.UnionWarData Data
    {
        get
        {
            if (mData == null)
            {
                mData = SgJson.JsonDataReflector.Instance.getCustomObjectFromJsonData<EWarData.UnionWarData>(RecvData);
                // Each calendar time is treated as an offset from now: 3600 with a server time of
                // 1000000 becomes 1003600. Because the result is cached, the offset is added only
                // once.
                int curServerTime = DalteRen.instance.GetIntServerTime();
                foreach (EWarData.CalendarState state in mData.calendar)
                    state.time += curServerTime;
            }

            return mData;
        }
    }

    public override void encode()
    {
        base.encode();
        addJsonData("api_name", api_name);
    }
}
