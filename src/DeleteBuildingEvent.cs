/// <summary>
/// Sends "api.deleteBuilds" with the uid of either the local player or the opponent, plus one
/// "build_ids" entry per id in that player's deleteBuildingList. setData empties the list after
/// copying it and returns true. With an empty list it still adds api_name and uid but returns
/// false.
/// </summary>
public class DeleteBuildingEvent : NSSnsEvent
{
    private string                      api_name = "api.deleteBuilds";

    public DeleteBuildingEvent() { 

    }

    public override void encode() {
        base.encode();
    }


    public override void decode() {
        base.decode();
    }

    public bool setData(bool isPlayer)
    {
        addJsonData("api_name", api_name);
        PlayerData playerD;
        if (isPlayer) {
            playerD = PlayerManager.instance.Player;
            addJsonData("uid", PlayerManager.instance.Player.GUID);
        } else {
            playerD = PlayerManager.instance.Opponent;
            addJsonData("uid", PlayerManager.instance.Opponent.GUID);
        }

        if (playerD.deleteBuildingList.Count > 0) {
            for (int i = 0; i < playerD.deleteBuildingList.Count; i++)
            {
                addJsonDataArray("build_ids", playerD.deleteBuildingList[i]);
            }
            playerD.deleteBuildingList.Clear();
            return true;
        }
        return false;
    }
}
