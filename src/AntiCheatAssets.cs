/*
 * Holds anti-cheat timing and count settings as a ScriptableObject asset, loaded through
 * GameDataLoader by resource name and cached on first access of Instance.
 */
using UnityEngine;

public class AntiCheatAssets : ScriptableObject
{
	public const string RES_NAME = "AntiCheatAssets"; 
    private static AntiCheatAssets _instance = null;
    public static AntiCheatAssets Instance
    {
        get
        {
            // The loader is called again on each access while it keeps returning null.
            if (null == _instance)
            {
                _instance = GameDataLoader.Load<AntiCheatAssets>(RES_NAME);
            }

            return _instance;
        }
    }

    // 惩罚的检查时间
    public int checkTimeInterval = 5400;			//对应检查时间  1.5h

    // 被破坏可攻击时间
    public int canAttackedTime = 300;				//对应可攻击的时间 5分钟

    // 玩家登出保护时间
    public int logoutShieldTime = 120;				// 玩家登出之后

    // 玩家触发惩罚弹框次数
    public int uiPopTimes = 5;

    // 玩家进入新手引导后，等待3min的时间
    public int waitTIme = 180;

    // 临近X封印时间
    public int warningTime = 5;

}
