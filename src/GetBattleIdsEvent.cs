/*
 * Requests "battle.getBattleIds". getData fills BattleIDList with each entry's "id" and returns
 * the reply's ret flag.
 */
using System.Collections;
using System.Collections.Generic;

public class GetBattleIdsEvent : NSSnsEvent
{
    private string api_name = "battle.getBattleIds";

    public List<string> BattleIDList = new List<string>();

    public GetBattleIdsEvent():base()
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
    public void setData()
    {
        addJsonData("api_name", api_name); ;
    }

    //JSONデータ取得
    public bool getData()
    {
        bool boolean = (bool)RecvData["ret"];
        if (boolean == true)
        {
            // Cleared only when ret is true. On false the earlier ids stay in place.
            BattleIDList.Clear();

            ArrayList dataArr = RecvData["ids"] as ArrayList;

            for (int i = 0; i < dataArr.Count; i++)
            {
                Hashtable item = dataArr[i] as Hashtable;

                // Each entry is a table, and only its "id" string is kept.
                BattleIDList.Add((string)item["id"]);
            }

            return true;
        }

        return false;
    }
}
