/*
 * An event carrying a type string; BLESS and SUMMON are its predefined types.
 */
using UnityEngine;

#region EVENT

public class BlessOnceEvent : NewBaseEvent
{
    public static string BLESS = "BLESS";
    public static string SUMMON = "SUMMON";

    public BlessOnceEvent(string type) : base(type) { }
}

#endregion
