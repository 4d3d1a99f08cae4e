/// <summary>
/// Three army categories: ground, air and garrison.
/// </summary>
public enum ArmyType
{
    AT_Ground,
    AT_Air,
    Garrison,
}
