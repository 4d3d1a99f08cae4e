/// <summary>
/// Two values: Singleplayer, which is 0 and the default, and Multiplayer, which is 1.
/// </summary>
public enum DataType
{
	Singleplayer,
	Multiplayer,
}
