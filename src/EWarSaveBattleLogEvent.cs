/// <summary>
/// SaveBattleLogEvent using "unionbattle.saveBattleLog", with isCrucial set to false in the
/// constructor.
/// </summary>
public class EWarSaveBattleLogEvent : SaveBattleLogEvent
{
    private string ewar_api_name = "unionbattle.saveBattleLog";

    public EWarSaveBattleLogEvent()
    {
        isCrucial = false;        
        api_name = ewar_api_name;
    }
}
