/*
 * Lazily created singleton facade. During framework init it registers StartUpCommand under
 * START_UP. StartUp sends that message once and then removes the command, so any later START_UP
 * message starts nothing.
 */
using UnityEngine;

public class AppFacade : Facade {
    private static AppFacade _instance;

    public AppFacade() {

    }

    // get Instance
    public static AppFacade Instance {
        get {
            if (_instance == null) {
                _instance = new AppFacade();
            }
            return _instance;
        }
    }

    // InitFramework
    protected override void InitFramework() {
        base.InitFramework();
        RegisterCommand(NotiConst.START_UP, typeof(StartUpCommand));             // 启动命令
    }

    // StartUp
    public void StartUp() {
        SendMessageCommand(NotiConst.START_UP, null);
        RemoveMultiCommand(new string[] { NotiConst.START_UP });                 // 删除启动命令
    }
}
