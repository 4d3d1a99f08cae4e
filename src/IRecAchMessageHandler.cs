/// <summary>
/// Callbacks for a tap on a target and for press or release, given as a bool.
/// </summary>
public interface IRecAchMessageHandler
{
    void OnTargetTapped();
    void OnTargetPressed(bool press);
}
