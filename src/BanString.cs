using UnityEngine;
#if UNITY_EDITOR
using UnityEditor;
#endif

public class BanString : ScriptableObject
{
	public const string NAME = "BanString";
	
#if UNITY_EDITOR
	private const string PATH = "Assets/Resources/" + NAME + ".asset";
#endif
	
	public string[] banString;
	public string[] banChars;

	// cache
	public static BanString s_CachedInstance = null;
	public static BanString Instance {
		get {
			if( s_CachedInstance == null )
				s_CachedInstance = GameDataLoader.Load<BanString>(NAME);
			return s_CachedInstance;
		}
	}
#if UNITY_EDITOR
    public static void Save()
    {
    }
#endif
	
	public string getBanString(string input)
	{
		string output = input;
		for (int i = 0; i < banString.Length; i++) 
		{
			output = output.Replace(banString[i], new string('*', banString[i].Length));
		}
		return output;	
	}
	
	public bool HasCharacter(char inC)
	{
		foreach (string banChar in banChars) 
		{
			if (banChar.IndexOf(inC) != -1)
				return false;
		}
		return true;
	}
	
	public string removeCharacter(string input)
	{
        Debug.Log("++++++++++" + banChars.Length);
        foreach (string inC in banChars)
        {
            Debug.Log("=========" + inC);
            input = input.Replace(inC, string.Empty);
        }
		return input;

	}

}
