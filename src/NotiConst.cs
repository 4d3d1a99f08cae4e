/// <summary>
/// Message names shared by senders and listeners; ResExtractView subscribes to the four UPDATE_
/// names, and AppFacade runs START_UP as a command once at launch.
/// </summary>
public class NotiConst {
    public const string START_UP          = "StartUp";             //启动游戏
    public const string DISPATCH_MESSAGE  = "DispatchMessage";     //数据分发    

    public const string UPDATE_MESSAGE = "UpdateMessage";   //更新提示
    public const string UPDATE_EXTRACT = "UpdateExtract";   //更新解压
    public const string UPDATE_DOWNLOAD = "UpdateDownload"; //更新下载
    public const string UPDATE_PROGRESS = "UpdateProgress"; //更新进度
    public const string UPDATE_DATA_FINISHED = "UpdateDataFinished"; //数据更新完成

    public const string GAME_QUIT = "GameQuit";
}
