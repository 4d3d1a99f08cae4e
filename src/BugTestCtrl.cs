using UnityEngine;

/// <summary>
/// Holds the BugTestSystem that this controller works with.
/// </summary>
public class BugTestCtrl
{
    public BugTestSystem system;
}
