/*
 * Requests "api.getAllBuildData" for the player or the opponent. getData keeps the raw reply table
 * as build_data.
 */
using System.Collections;

public class GetAllBuildDataEvent : NSSnsEvent
{
    public Hashtable build_data;
    private string api_name = "api.getAllBuildData";

    public GetAllBuildDataEvent()
        : base()
    {

    }

    public override void encode()
    {
        base.encode();
    }

    public override void decode()
    {
        base.decode();
    }

    //JSONデータセット
    public void setData(bool isPlayer)
    {
        addJsonData("api_name", api_name);
        // For the player no uid is added. For the opponent their GUID is sent.
        if (isPlayer == true)
        {

        }
        else 
        {
            addJsonData("uid", PlayerManager.instance.Opponent.GUID);        // uid
        }
    }

    //JSONデータ取得
    public void getData()
    {
        // Holds a reference to RecvData itself, not a copy of it.
        build_data = RecvData;
    }
}
