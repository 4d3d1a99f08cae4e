/// <summary>
/// SetBeAttackedShieldEvent with its api_name replaced by "unionbattle.beAttackedShield".
/// </summary>
public class EWarSetBeAttackedShieldEvent : SetBeAttackedShieldEvent
{
    private string ewar_api_name = "unionbattle.beAttackedShield";

    public EWarSetBeAttackedShieldEvent()
    {
        api_name = ewar_api_name;
    }

}
