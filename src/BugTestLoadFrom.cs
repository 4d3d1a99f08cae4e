/// <summary>
/// Chooses whether bug-test data loads from the network or from local storage.
/// </summary>
public enum BugTestLoadFrom
{
    FromNet,
    FromLoacl
}
