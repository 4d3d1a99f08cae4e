/// <summary>
/// NewBattleCmdCallsEvent for a battle of the guild war.
/// </summary>
public class NewEWarBattleCmdCallsEvent : NewBattleCmdCallsEvent
{
    private string ewar_api_name = "unionbattle.cmdCalls";

    public NewEWarBattleCmdCallsEvent()
    {
        api_name = ewar_api_name;
    }
}
