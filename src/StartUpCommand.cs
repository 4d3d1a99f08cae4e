// Stand-in for LuaFramework's StartUpCommand, a ControllerCommand of the game's (so not in stubs/Plugins, which can't see it),
// with the update step of the framework's GameManager.
using System;
using System.Collections;
using System.IO;
using UnityEngine;
using LuaFramework;

/// <summary>
/// Runs once at START_UP: adds the managers that the game reaches by name; in update mode it fetches the scripts that
/// the update address lists (AppConst.WebUrl + "files.txt", a line "NAME|MD5" each) into the data folder, those whose
/// copy there differs, with an UPDATE_MESSAGE of the progress each; then tells the views that the data is ready.
/// </summary>
public class StartUpCommand : ControllerCommand {
    public override void Execute(IMessage message) {
        AppFacade.Instance.AddManager<LuaManager>(ManagerName.Lua);
        AppFacade.Instance.AddManager<PanelManager>(ManagerName.Panel);
        ResourceManager res = AppFacade.Instance.AddManager<ResourceManager>(ManagerName.Resource);
        if (AppConst.UpdateMode) {
            res.StartCoroutine(OnUpdateResource());
            return;
        }
        AppFacade.Instance.SendMessageCommand(NotiConst.UPDATE_DATA_FINISHED);
    }

    static IEnumerator OnUpdateResource() {
        WWW list = new WWW(AppConst.WebUrl + "files.txt");
        yield return list;
        if (!string.IsNullOrEmpty(list.error)) {
            Debug.LogError("Lua update: " + list.error);
            yield break;
        }
        string[] files = list.text.Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries);
        for (int i = 0; i < files.Length; i++) {
            string[] kv = files[i].Trim().Split('|');
            string local = Util.DataPath + kv[0];
            if (!File.Exists(local) || Md5(File.ReadAllBytes(local)) != kv[1]) {
                WWW file = new WWW(AppConst.WebUrl + kv[0]);
                yield return file;
                if (!string.IsNullOrEmpty(file.error)) {
                    Debug.LogError("Lua update: " + kv[0] + " " + file.error);
                    yield break;
                }
                Directory.CreateDirectory(Path.GetDirectoryName(local));
                File.WriteAllBytes(local, file.bytes);
                Debug.Log("Lua update: " + kv[0]);
            }
            AppFacade.Instance.SendMessageCommand(NotiConst.UPDATE_MESSAGE, new MsgLoadRes { message = kv[0], progress = (i + 1f) / files.Length });
        }
        AppFacade.Instance.SendMessageCommand(NotiConst.UPDATE_DATA_FINISHED);
    }

    static string Md5(byte[] bytes) {
        return BitConverter.ToString(System.Security.Cryptography.MD5.HashData(bytes)).Replace("-", string.Empty).ToLowerInvariant();
    }
}
