using System;
using System.Collections;
using System.Collections.Generic;
using Sett = Conf.GameSettingsConfManager;

/// <summary>
/// Gets the player's bag, role variables, missions, single play, accelerations, guild challenge,
/// ladder, training queue, equipment, profile and tutorial in one api.loginCmdCalls.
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
            PlayerData player = PlayerManager.instance.Player;

            // the bag first: the role's heroes take their equipment from it
            Hashtable items = cmdEvt.GetItems;
            if (items != null)
            {
                BagItemData bag = new BagItemData();
                bag.deserializeBagItems(items);
                ItemDataManager.Instance.SelfData = bag;
                player.itemData = bag;
            }

            Hashtable roleVar = cmdEvt.GetRoleVar;
            if (roleVar != null)
            {
                GetRoleVatEvent.SetRoleVarData(player, roleVar, true);
                if (Sett.Instance.AntiCheatGuaji) //反增加经验
                {
                    DalteRen.instance.RecordCheckInfo();
                }
            }

            Hashtable shops = cmdEvt.GetShops;
            if (shops != null)
                GetAllItemsEvent.SetShopsData(shops);

            Hashtable achievements = cmdEvt.GetAchievements;
            if (achievements != null)
                GetAllMissionsEvent.SetMissionDatas(achievements);

            Hashtable missions = cmdEvt.GetMissions;
            if (missions != null)
                GetAllNewerMissionsEvent.SetNewerMissionDatas(missions);

            Hashtable singlePlay = cmdEvt.GetSinglePlayData;
            if (singlePlay != null)
                SinglePlayEvents.RequestAllData.SetSinglePlayResponsed(singlePlay);

            List<Conf.AccelerateData> accBuildings = cmdEvt.GetAccBuildings;
            if (accBuildings != null)
                ProductiveManager.Instance.OnLoginAccBuildingDataReceived(accBuildings);

            Hashtable challenge = cmdEvt.GetUserChallenge;
            if (challenge != null)
                EmpireChallengeEvents.GetChallengeData.SetChallengeResponse(false, Convert.ToInt32(challenge["code"]), challenge);

            LadderConfgData ladderCfg = cmdEvt.GetUpwardConfig;
            if (ladderCfg != null)
            {
                PlayerManager.instance.mLadderCfg = ladderCfg;
                PlayerManager.instance.mLadderCfg.Sort();
            }

            CocData.IntegratedTrainingData training = cmdEvt.GetTrainingData;
            if (training != null)
                IntegratedTrainingManager.Instance.LoadTrainingData(training);

            if (BlessingItemManager.Instance.IsOpen)
            {
                SendGetEquipsEvent.EquipsData equips = cmdEvt.GetEquips;
                if (equips != null)
                    BlessingItemManager.Instance.OnBlessingItemReceived(equips);
            }

            SendGetProfileEvent.GetProfileData profile = cmdEvt.GetProfile;
            if (profile != null && profile.code == 0)
            {
                player.avatar = profile.avatar;
                player.avatar_frame = profile.avatar_frame;
                player.avatar_title = profile.avatar_title;
                player.str_avatar_title = profile.title;
            }

            WoeTut.WoeTutorialManager.Instance.LoadTutorialData(cmdEvt.TutorialData, null);

            TaskFinished();
        }

        return true;
    }
}
