/// <summary>
/// Sends "unionbattle.challenge" with the challenged uid and a var_name value. The reply is parsed
/// once into EWarBattleData and cached.
/// </summary>
public class UnionBattleChallengeEvent : NSSnsEvent
{
    private const string api_name = "unionbattle.challenge";
    private EWarData.EWarBattleData mMapDt;
    public UnionBattleChallengeEvent()
	{
	}
    
    public void SetChallengeUid(string cuid, string keys)
    {
        addJsonData("api_name", api_name);
        addJsonData("challenge_uid", cuid);
        // The keys argument is sent under "var_name" as given.
        addJsonData("var_name", keys);
    }

    public EWarData.EWarBattleData ServerMapData
    {
        get
        {
            // Parsed on first read, and the same object is returned after that.
            if (mMapDt == null)
            {
                mMapDt = SgJson.JsonDataReflector.Instance.getCustomObjectFromJsonData<EWarData.EWarBattleData>(RecvData);
            }
            return mMapDt;
        }
    }
}
