/// <summary>
/// SaveBattleMapEvent with its api_name replaced by "unionbattle.saveBattleMap".
/// </summary>
public class EWarSaveBattleMapEvent : SaveBattleMapEvent
{
    private string ewar_api_name = "unionbattle.saveBattleMap";

    public EWarSaveBattleMapEvent()
    {
        api_name = ewar_api_name;
    }
}
