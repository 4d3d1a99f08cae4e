/// <summary>
/// Lists eight modes; MODE_Build is the zero value and so the default.
/// </summary>
public enum GameMode
{
    MODE_Build,
	MODE_Battle,
    MODE_PVP_Battle,
    MODE_Friend,
    MODE_Replay,
    Mode_Challenge, 			//挑战模式
    Mode_CustomMap,			//自定义地图模式
    Mode_Wonder,			//神殿塔战斗模式

}
