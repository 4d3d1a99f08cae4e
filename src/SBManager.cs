/// <summary>
/// The boss battle's turns: whether the current turn is the player's (SBExploringStepPanel lets
/// the magic skill be used only then).
/// </summary>
public class SBManager
{
    private bool mCurrentTurnIsPlayer;

    public bool GetCurrentTurnIsPlayer()
    {
        return mCurrentTurnIsPlayer;
    }
}
