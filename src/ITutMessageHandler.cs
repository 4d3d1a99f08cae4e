/// <summary>
/// A single callback, called when the target is tapped.
/// </summary>
public interface ITutMessageHandler
{
    void OnTargetTapped();
}
