/*
 * Stores arrays of bools, ints, floats and strings, and a Vector3, in Unity PlayerPrefs by joining
 * the elements into one string and splitting it again on read. Numbers and bools are joined with
 * |, and strings with a chosen separator that defaults to newline. Set methods return false for an
 * empty array or when PlayerPrefs throws. Get methods return an empty array for a missing key, and
 * the overloads that take a default value and size build a filled array instead. A key must be
 * read with the same type and separator it was written with.
 */
using System;
using System.Linq;
using System.Text;

public static class PlayerPrefsX
{
    /// <summary>
    /// 以float类型存储Vector3
    /// </summary>
    public static bool SetVector3(string key, UnityEngine.Vector3 vector)
    {
        // Stored as a three-element float array, so GetFloatArray on the same key reads it back
        // too.
        return SetFloatArray(key, new float[] { vector.x, vector.y, vector.z });
    }

    /// <summary>
    /// 获取float类型列表并转化为Vector3类型返回
    /// </summary>
    public static UnityEngine.Vector3 GetVector3(string key)
    {
        float[] vector = GetFloatArray(key);

        // Fewer than three stored values, including a missing key, give Vector3.zero; extra values
        // are ignored.
        if (vector.Length >= 3)
            return new UnityEngine.Vector3(vector[0], vector[1], vector[2]);

        return UnityEngine.Vector3.zero;
    }

    /// <summary>
    /// 将bool列表以一定格式合并为字符串存储
    /// </summary>
    public static bool SetBoolArray(string key, params bool[] boolArray)
    {
        // An empty array writes nothing and leaves any earlier value under the key.
        if (boolArray.Length == 0)
            return false;

        StringBuilder stringBuilder = new StringBuilder();
        // All elements but the last are followed by |, so {true,false} is stored as True|False.
        for (int i = 0; i < boolArray.Length - 1; i++)
            stringBuilder.Append(boolArray[i]).Append('|');
        stringBuilder.Append(boolArray[boolArray.Length - 1]);

        try
        {
            UnityEngine.PlayerPrefs.SetString(key, stringBuilder.ToString());
        }
        catch (Exception ex)
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// 读取字符串并转换为bool列表格式返回
    /// </summary>
    public static bool[] GetBoolArray(string key)
    {
        if (UnityEngine.PlayerPrefs.HasKey(key))
        {
            string[] boolStrings = UnityEngine.PlayerPrefs.GetString(key).Split('|');
            bool[] boolArray = new bool[boolStrings.Length];

            for (int i = 0; i < boolStrings.Length; ++i)
            {
                // Convert.ToBoolean accepts the True and False text written by SetBoolArray; any
                // other element throws FormatException.
                boolArray[i] = Convert.ToBoolean(boolStrings[i]);
            }

            return boolArray;
        }

        return new bool[0];
    }

    /// <summary>
    /// 获得Bool
    /// </summary>
    public static bool[] GetBoolArray(string key, bool defaultValue, int defaultSize)
    {
        // When the key exists, the stored length wins over defaultSize.
        if (UnityEngine.PlayerPrefs.HasKey(key))
            return GetBoolArray(key);
        else
        {
            bool[] newBoolArray = new bool[defaultSize];
            for (int i = 0; i < defaultSize; i++)
            {
                newBoolArray[i] = defaultValue;
            }
            return newBoolArray;
        }
    }

    /// <summary>
    /// 以一定格式将int列表合并为字符串存储
    /// </summary>
    public static bool SetIntArray(string key, params int[] intArray)
    {
        if (intArray.Length == 0)
            return false;

        StringBuilder stringBuilder = new StringBuilder();
        // Ints are joined the same way, so {3,-1,7} is stored as 3|-1|7.
        for (int i = 0; i < intArray.Length - 1; i++)
            stringBuilder.Append(intArray[i]).Append("|");
        stringBuilder.Append(intArray[intArray.Length - 1]);

        try
        {
            UnityEngine.PlayerPrefs.SetString(key, stringBuilder.ToString());
        }
        catch (Exception ex)
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// 读取字符串并转换为int列表格式返回
    /// </summary>
    public static int[] GetIntArray(string key)
    {
        if (UnityEngine.PlayerPrefs.HasKey(key))
        {
            string[] intStrings = UnityEngine.PlayerPrefs.GetString(key).Split('|');
            int[] intArray = new int[intStrings.Length];

            for (int i = 0; i < intStrings.Length; i++)
            {
                // An element that is not an integer throws FormatException, and no partial array
                // is returned.
                intArray[i] = Convert.ToInt32(intStrings[i]);
            }

            return intArray;
        }
        return new int[0];
    }

    /// <summary>
    /// 获得Int
    /// </summary>
    public static int[] GetIntArray(string key, int defaultValue, int defaultSize)
    {
        if (UnityEngine.PlayerPrefs.HasKey(key))
            return GetIntArray(key);
        else
        {
            int[] newIntArray = new int[defaultSize];
            // Every element gets defaultValue; a defaultSize of 0 gives an empty array and a
            // negative one throws.
            for (int i = 0; i < defaultSize; i++)
            {
                newIntArray[i] = defaultValue;
            }

            return newIntArray;
        }
    }

    /// <summary>
    /// 以一定格式将float列表合并为字符串存储
    /// </summary>
    public static bool SetFloatArray(string key, params float[] floatArray)
    {
        if (floatArray.Length == 0)
            return false;

        StringBuilder stringBuilder = new StringBuilder();
        // Append and Convert.ToSingle both use the current culture, so a value written as 1,5
        // under a comma-decimal culture reads back correctly only under a culture with the same
        // separator.
        for (int i = 0; i < floatArray.Length - 1; i++)
            stringBuilder.Append(floatArray[i]).Append('|');
        stringBuilder.Append(floatArray[floatArray.Length - 1]);

        try
        {
            UnityEngine.PlayerPrefs.SetString(key, stringBuilder.ToString());
        }
        catch (Exception ex)
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// 读取字符串并转换为float列表格式返回
    /// </summary>
    public static float[] GetFloatArray(string key)
    {
        if (UnityEngine.PlayerPrefs.HasKey(key))
        {
            string[] floatStrings = UnityEngine.PlayerPrefs.GetString(key).Split('|');
            float[] floatArray = new float[floatStrings.Length];

            for (int i = 0; i < floatStrings.Length; i++)
            {
                floatArray[i] = Convert.ToSingle(floatStrings[i]);
            }

            return floatArray;
        }

        return new float[0];
    }

    /// <summary>
    /// 获得Float
    /// </summary>
    public static float[] GetFloatArray(string key, float defaultValue, int defaultSize)
    {
        if (UnityEngine.PlayerPrefs.HasKey(key))
            return GetFloatArray(key);
        else
        {
            float[] newFloatArray = new float[defaultSize];
            for (int i = 0; i < defaultSize; i++)
            {
                newFloatArray[i] = defaultValue;
            }
            return newFloatArray;
        }
    }

    /// <summary>
    /// 以自定义分隔符将string列表合并为字符串存储
    /// </summary>
    public static bool SetStringArray(string key, char separator, params string[] stringArray)
    {
        // Elements are joined as given, so an element that contains the separator splits on read:
        // {"a|b","c"} joined with | reads back as three strings.
        if (stringArray.Length == 0)
            return false;

        try
        {
            UnityEngine.PlayerPrefs.SetString(key, string.Join(separator.ToString(), stringArray));
        }
        catch (Exception ex)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// 以默认分隔符将string列表合并为字符串存储
    /// </summary>
    public static bool SetStringArray(string key, params string[] stringArray)
    {
        // Uses newline as the separator, matching the one-argument GetStringArray.
        if (!SetStringArray(key, '\n', stringArray))
            return false;
        else
            return true;
    }

    /// <summary>
    /// 读取字符串并使用自定义分隔符转换为string列表格式返回
    /// </summary>
    public static string[] GetStringArray(string key, char separator)
    {
        if (UnityEngine.PlayerPrefs.HasKey(key))
            return UnityEngine.PlayerPrefs.GetString(key).Split(separator);

        return new string[0];
    }

    /// <summary>
    /// 读取字符串并使用默认分隔符转换为string列表格式返回
    /// </summary>
    public static string[] GetStringArray(string key)
    {
        // Same as GetStringArray(key, '\n').
        if (UnityEngine.PlayerPrefs.HasKey(key))
            return UnityEngine.PlayerPrefs.GetString(key).Split('\n');

        return new string[0];
    }

    /// <summary>
    /// 获得String
    /// </summary>
    public static string[] GetStringArray(string key, char separator, string defaultValue, int defaultSize)
    {
        // This overload splits on its own separator, which must match the one used when writing.
        if (UnityEngine.PlayerPrefs.HasKey(key))
            return UnityEngine.PlayerPrefs.GetString(key).Split(separator);
        else
        {
            string[] newStringArray = new string[defaultSize];
            for (int i = 0; i < defaultSize; i++)
            {
                newStringArray[i] = defaultValue;
            }
            return newStringArray;
        }
    }

    /// <summary>
    /// 获得String
    /// </summary>
    public static string[] GetStringArray(string key, string defaultValue, int defaultSize)
    {
        // Newline default, paired with SetStringArray(key, values).
        return GetStringArray(key, '\n', defaultValue, defaultSize);
    }
}
