/// <summary>
/// Two values: BGM_BUILD, which is 0 and the default, and BGM_WAR, which is 1.
/// </summary>
public enum BGMIndex
{
	BGM_BUILD,
	BGM_WAR,
}
