// Stand-in for LuaFramework's StartUpCommand, a ControllerCommand of the game's (so not in stubs/Plugins, which can't see it).
using UnityEngine;
using LuaFramework;

/// <summary>
/// Runs once at START_UP: adds the managers that the game reaches by name, then tells the views
/// that the data is ready. There is no update step: the data folder holds the scripts as they are.
/// </summary>
public class StartUpCommand : ControllerCommand {
    public override void Execute(IMessage message) {
        AppFacade.Instance.AddManager<LuaManager>(ManagerName.Lua);
        AppFacade.Instance.AddManager<PanelManager>(ManagerName.Panel);
        AppFacade.Instance.AddManager<ResourceManager>(ManagerName.Resource);
        AppFacade.Instance.SendMessageCommand(NotiConst.UPDATE_DATA_FINISHED);
    }
}
