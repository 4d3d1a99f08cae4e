/*
 * Holds a traditional Chinese culture constant and a native call, linked into the app, that
 * returns the system language.
 */
using System.Runtime.InteropServices;

public class SystemCulture
{
	public const string ChineseTraditional = "zh-hant";

	[DllImport("__Internal")]
	public static extern string GetSystemLanguage();
}
