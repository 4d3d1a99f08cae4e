/*
 * Player settings: the chosen language plus the sound-effect and music volumes.
 */
using UnityEngine;

public class ConfigData
{
    // 语言
    public enum Language
    {
        LANGUAGE_BRAZIL = 0,
        LANGUAGE_CHINA,
        LANGUAGE_ENGLISH,
        LANGUAGE_FRANCE,
        LANGUAGE_GERMANY,
        LANGUAGE_ITALY,
        LANGUAGE_KOREA,
        LANGUAGE_SPAIN,
        LANGUAGE_RUSSIA,
        LANGUAGE_TR
    }

    /// <summary>
    /// Short codes indexed by Language value, e.g. LANGUAGE_KOREA (6) gives "KR".
    /// </summary>
    public static string[] LanguageName = {"BR", "CN", "EN", "FR", "GE", "IT", "KR", "SP","RU", "TR"};

	public Language language;
	public float seVolume;
	public float musicVolume;
}
