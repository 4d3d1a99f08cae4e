/*
 * The client switches set at build time, one ToggleConfig each; HasShared tells whether sharing is
 * switched on. Loaded once through GameDataLoader as GameSettingAssets.
 */
using System.Collections.Generic;
using UnityEngine;

public class GameSettingAssets : ScriptableObject
{
    public const string RES_NAME = "GameSettingAssets";
    private static GameSettingAssets _instance = null;
    public static GameSettingAssets Instance
    {
        get
        {
            if (null == _instance)
            {
                _instance = GameDataLoader.Load<GameSettingAssets>(RES_NAME);
            }

            return _instance;
        }
    }

    [System.Serializable]
    public class ToggleConfig
    {
        public enum TType
        {
            Shared
        }

        public TType type;
        public bool enable;
    }

    public List<ToggleConfig> toggles = new List<ToggleConfig>();

    public bool HasShared
    {
        get
        {
            foreach (ToggleConfig toggle in toggles)
            {
                if (toggle.type == ToggleConfig.TType.Shared)
                {
                    return toggle.enable;
                }
            }
            return false;
        }
    }
}
