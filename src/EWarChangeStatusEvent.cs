/// <summary>
/// ChangeStatusEvent with its api_name replaced by "unionbattle.endBattle" in the constructor.
/// </summary>
public class EWarChangeStatusEvent : ChangeStatusEvent
{
    private string ewar_api_name = "unionbattle.endBattle";

    public EWarChangeStatusEvent()
    {
        api_name = ewar_api_name;
    }
}
