using System.Collections;
using Sett = Conf.GameSettingsConfManager;

/// <summary>
/// Gets the player's role variables, and what else the server adds, in one api.loginCmdCalls.
/// </summary>
public class TaskNewLoginCmdCalls : LoginTask
{
    public TaskNewLoginCmdCalls(float processMax = 1) : base(processMax)
    {
    }

    public override void Destroy()
    {
        if (NSSnsProxy.IsCreated)
            NSSnsProxy.Instance.removeListener(this);
        base.Destroy();
    }

    public override void StartTask(LoginTaskManager.OnTaskFinish callback)
    {
        base.StartTask(callback);

        // Add Listener
        NSSnsProxy.SnsReceived recv = new NSSnsProxy.SnsReceived(snsReceived);
        NSSnsProxy.Instance.addListener(recv);

        // Send
        NewLoginCmdCallsEvent evt = new NewLoginCmdCallsEvent();
        evt.SetCmdCallsData();
        NSSnsProxy.Instance.addToSendQueue(evt);
    }

    public bool snsReceived(object evt)
    {
        if (evt is NewLoginCmdCallsEvent)
        {
            NewLoginCmdCallsEvent cmdEvt = evt as NewLoginCmdCallsEvent;

            Hashtable roleVar = cmdEvt.GetRoleVar;
            if (roleVar != null)
            {
                GetRoleVatEvent.SetRoleVarData(PlayerManager.instance.Player, roleVar, true);
                if (Sett.Instance.AntiCheatGuaji) //反增加经验
                {
                    DalteRen.instance.RecordCheckInfo();
                }
            }

            LadderConfgData ladderCfg = cmdEvt.GetUpwardConfig;
            if (ladderCfg != null)
            {
                PlayerManager.instance.mLadderCfg = ladderCfg;
                PlayerManager.instance.mLadderCfg.Sort();
            }

            SendGetProfileEvent.GetProfileData profile = cmdEvt.GetProfile;
            if (profile != null && profile.code == 0)
            {
                PlayerManager.instance.Player.avatar = profile.avatar;
                PlayerManager.instance.Player.avatar_frame = profile.avatar_frame;
                PlayerManager.instance.Player.avatar_title = profile.avatar_title;
                PlayerManager.instance.Player.str_avatar_title = profile.title;
            }

            TaskFinished();
        }

        return true;
    }
}
