/// <summary>
/// The bug-test system that a BugTestCtrl holds.
/// </summary>
public class BugTestSystem
{
}
