using UnityEngine;
#if UNITY_EDITOR
using UnityEditor;
#endif

public class BanStringOrder : ScriptableObject
{
	public const string NAME = "BanStringOrder";
	
#if UNITY_EDITOR
	private const string PATH = "Assets/Resources/" + NAME + ".asset";
#endif
	
	public string[] banString;

	// cache
	public static BanStringOrder s_CachedInstance = null;
	public static BanStringOrder Instance {
		get {
			if( s_CachedInstance == null )
				s_CachedInstance = GameDataLoader.Load<BanStringOrder>(NAME);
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
}
