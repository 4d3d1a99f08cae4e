/// <summary>
/// Requests "unionwar.getMembers" for one union and keeps its id so callers can tell which union a
/// reply belongs to. The member data is parsed on first read and cached.
/// </summary>
public class UnionGetJoinMembersEvent : NSSnsEvent
{
    private const string api_name = "unionwar.getMembers";
    private EWarData.EWarBattleMember mData;
    
    public UnionGetJoinMembersEvent()
	{
	}

    /// <summary>
    /// Empty until SetTargetUnionId is called.
    /// </summary>
    private string mUnionId = string.Empty;

    public EWarData.EWarBattleMember Data
    {
        get
        {
            if (mData == null)
            {
                mData = SgJson.JsonDataReflector.Instance.getCustomObjectFromJsonData<EWarData.EWarBattleMember>(RecvData);
            }
            return mData;
        }
    }

    public string UnionId
    {
        get { return mUnionId; }
    }

    public void SetTargetUnionId(string union_id, int is_update)
    {
        mUnionId = union_id;
        addJsonData("union_id", union_id);
        // The is_update value is sent as the int it was given.
        addJsonData("is_update", is_update);
    }

}
