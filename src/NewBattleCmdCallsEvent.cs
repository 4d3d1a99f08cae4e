using System.Collections;

/// <summary>
/// Ends a battle in one call: the result, the defender's shield, the replay and the defender's role
/// variables, each under the name of the call it stands for.
/// </summary>
public class NewBattleCmdCallsEvent : NSSnsEvent
{
    protected string api_name = "battle.cmdCalls";

    public NewBattleCmdCallsEvent()
        : base()
    {
    }

    public override void encode()
    {
        base.encode();
        addJsonData("api_name", api_name);
    }

    public override void decode()
    {
        base.decode();
    }

    public void SetCmdCallsData(bool isWorldBattle, int star, int score)
    {
        addJsonData("saveBattleResult", EndBattleEvent.NewResultData(isWorldBattle));
        addJsonData("beAttackedShield", SetBeAttackedShieldEvent.NewBeAttackedShield(star, score));
        addJsonData("saveBattleLog", SaveBattleLogEvent.NewSetBattleLog());
        addJsonData("setRoleVar", SetRoleVatEvent.NewSetRoleVat(false));
    }
}
