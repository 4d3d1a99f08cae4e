using UnityEngine;

/// <summary>
/// Holds the world chat's definitions, from the resource GlobalMessageDefs.
/// </summary>
public class GlobalMessageHelper
{
    private const string RES_NAME = "GlobalMessageDefs";

    /// <summary>
    /// The world chat's definitions: the name colours a VIP player can choose from.
    /// </summary>
    public class Defs : ScriptableObject
    {
        public Color[] predefinedNameColors = new Color[] { Color.white };
    }

    private static GlobalMessageHelper sInstance = null;
    public static GlobalMessageHelper Instance
    {
        get
        {
            if (null == sInstance)
            {
                sInstance = new GlobalMessageHelper();
            }
            return sInstance;
        }
    }

    private Defs mDefs;

    public Defs GlobalMessageDefs
    {
        get
        {
            if (null == mDefs)
            {
                mDefs = Resources.Load<Defs>(RES_NAME);
                if (null == mDefs)
                {
                    mDefs = ScriptableObject.CreateInstance<Defs>();
                }
            }
            return mDefs;
        }
    }
}
