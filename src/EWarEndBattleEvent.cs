/// <summary>
/// EndBattleEvent with its api_name replaced by "unionbattle.saveBattleResult" in the constructor.
/// </summary>
public class EWarEndBattleEvent : EndBattleEvent
{
    private string ewar_api_name = "unionbattle.saveBattleResult";

    public EWarEndBattleEvent()
    {
        api_name = ewar_api_name;
    }
}
