/*
 * Singleton front for the loaded WoeTutorialData. Every progress update is gated by IsReleased,
 * which needs loaded data and a positive gameplay flag. The int overloads cast to WOEObjectID and
 * forward to the enum versions. InitTutorials pushes the current soldier and spell levels and the
 * cleared PVE challenges into the data. Picking a mission goes to the server as an event: a failed
 * reply writes back the server's record, while a successful one marks the mission picked and syncs
 * player resources. Received tutorial data replaces mData and is handed to the stored C# delegate
 * and Lua callback.
 */
using System;
using System.Collections.Generic;
using LuaInterface;
using Conf;

namespace WoeTut
{
    public class WoeTutorialManager : Gof.Singleton<WoeTutorialManager>
    {
        public const string cTutKey = "tutorial_data";
        public const string CReleasedKey = "HasNewTutorial";
        public const int cMixedNum = 2;
        WoeTutorialData mData;
        Action<WoeTutorialData> mDlg;
        LuaFunction mFunc;
        public WoeTutorialData Data
        {
            get { return mData; }
        }
        /// <summary>
        /// False when no data is loaded or when the gameplay config flag is zero or less; in those
        /// cases every gated update is dropped.
        /// </summary>
        public bool IsReleased
        {
            get 
            {
                if (mData == null) return false;
                int releaseFlag = BaseConf<GameplayConfManager>.Instance.GetConfField(CReleasedKey);
                if (releaseFlag <= 0)
                    return false;
                return true;
            }
        }

        /// <summary>
        /// Only stores both values. The delegate is called later, in OnTutorialDataReceived.
        /// </summary>
        public void LoadTutorialData(WoeTutorialData dt, Action<WoeTutorialData> dlg)
        {
            mDlg = dlg;
            mData = dt;
        }
        /// <summary>
        /// Only stores the Lua callback; it runs when tutorial data is received.
        /// </summary>
        public void LuaLoadTutorialData(LuaFunction func)
        {
            mFunc = func;
        }
        public void SetActiveMissions()
        {
            if (!IsReleased) return;

            mData.SetActiveMissions();
        }

        public void InitTutorials()
        {
            InitArmyLevels();
            InitChallenges();
        }

        /// <summary>
        /// Has no release check of its own; SetPveMission drops each call when the tutorials are
        /// not released.
        /// </summary>
        public void InitChallenges()
        {
            var singleData = PlayerManager.instance.singleData;
            if (singleData.level_data != null)
            {
                for (int i = 0; i < singleData.level_data.Count; i++)
                {
                    SetPveMission(singleData.level_data[i].challenge_id);
                }
            }
        }

        /// <summary>
        /// A config with fewer than two categories reports its own category. Otherwise it reports
        /// Build until the number of TargetId buildings reaches CompleteVal, then Upgrade. For
        /// example, with CompleteVal 2, one farm gives Build and two give Upgrade.
        /// </summary>
        public string GetTutorialCategory(string id)
        {
            WoeTutorialConf conf = BaseConf<WoeTutorialConfManager>.Instance.GetConf(id);
            string[] cats  = conf.Categorys;
            if (cats.Length < 2) return conf.category;

            string cat = TutCategory.Build.ToString();
            int cnt = GetBuildCount(conf.TargetId);
            if (cnt >= conf.CompleteVal)
            {
                cat = TutCategory.Upgrade.ToString();
            }
            return cat;
        }
        public void InitArmyLevels()
        {
            // A fixed list of soldier and spell ids whose current levels seed the research
            // missions.
            WOEObjectID[] aids = new WOEObjectID[] { 
                WOEObjectID.AID_Footman,
                WOEObjectID.AID_Archer,
                WOEObjectID.AID_Thief,
                WOEObjectID.AID_Cavalry,
                WOEObjectID.AID_BombTrojans,
                WOEObjectID.AID_Griffin,
                WOEObjectID.AID_Imperian,
                WOEObjectID.AID_Flamen,
                WOEObjectID.AID_Jakiro,
                WOEObjectID.AID_Titan,
                WOEObjectID.AID_Centaur,
                WOEObjectID.AID_Tauren,
                WOEObjectID.AID_Dragon,
                
                WOEObjectID.TMID_MagicLighting,
                WOEObjectID.TMID_MagicHeal,
                WOEObjectID.TMID_MagicRage,
                WOEObjectID.TMID_MagicJump,
                WOEObjectID.TMID_MagicFroze,
                WOEObjectID.TMID_MagicEarthquake,
            };

            for (int i = 0; i < aids.Length; i++)
            {
                InitArmyLevel(aids[i]);
            }
        }
        public void InitArmyLevel(int iid)
        {
            WOEObjectID aid = (WOEObjectID)iid;
            InitArmyLevel(aid);
        }

        /// <summary>
        /// Reads the player's current level for aid and writes it as research progress.
        /// </summary>
        public void InitArmyLevel(WOEObjectID aid)
        {
            if (!IsReleased) return;

            var clvl = PlayerManager.instance.Player.GetSoldierLevel(aid);
            mData.SetResearchMission(aid, clvl);
        }

        public int GetBuildCount(int iid)
        {
            WOEObjectID bid = (WOEObjectID)iid;
            return GetBuildCount(bid);
        }

        public int GetBuildCount(WOEObjectID bid)
        {
            return WOECamera.instance.buildSceneManager.GetBuildingCount(bid);
        }

        public int GetBuildLevelCount(int iid, int lv)
        {
            WOEObjectID bid = (WOEObjectID)iid;
            return GetBuildLevelCount(bid, lv);
        }

        /// <summary>
        /// Counts the buildings of bid whose level is at least lv, so lv 0 counts them all.
        /// </summary>
        public int GetBuildLevelCount(WOEObjectID bid, int lv)
        {
            int cnt = 0;
            List<WOEObject> objs = WOECamera.instance.buildSceneManager.GetBuilding(bid);
            foreach (WOEObject wormBuility in objs)
            {
                if (wormBuility.level >= lv) 
                    cnt++;
            }
            return cnt;
        }

        public void SetBuildingMission(int iid, int lv)
        {
            WOEObjectID bid = (WOEObjectID)iid;
            SetBuildingMission(bid, lv);
        }
        public void SetBuildingMission(WOEObjectID bid, int lv) 
        {
            if (!IsReleased) return;
            mData.SetBuildingMission(bid, lv); 
        }

        public void SetTrainMission(int space)
        {
            if (!IsReleased) return;
            mData.SetTrainMission(space);
        }

        public void SetTutPveMission()
        {
            if (!IsReleased) return;
            mData.SetTutBattleMission(TutCategory.TutPVE.ToString());
        }

        public void SetTutPvpMission()
        {
            if (!IsReleased) return;
            mData.SetTutBattleMission(TutCategory.TutPVP.ToString());
        }

        public void SetPveMission(string challengeId)
        {
            if (!IsReleased) return;
            mData.SetPveMission(challengeId);
        }

        public void SetPvpMission(int score)
        {
            if (!IsReleased) return;
            mData.SetPvpMission(score);
        }

        public void SetResearchMission(int iid, int slv)
        {
            WOEObjectID aid = (WOEObjectID)iid;
            SetResearchMission(aid, slv);
        }
        public void SetResearchMission(WOEObjectID aid, int slv)
        {
            if (!IsReleased) return;
            mData.SetResearchMission(aid, slv);
        }

        /// <summary>
        /// Changes nothing locally. Outgoing data is bound before the event is queued, and the
        /// result arrives in OnPickMissionReceived.
        /// </summary>
        public void PickMision(WoeMissionData dt)
        {
            SnsGameManager.instance.BindAllSendData();
            WoePickMissionEvent snsEvt;
            snsEvt = new WoePickMissionEvent();
            snsEvt.SetData(dt.id);
            snsEvt.SetSnsDlg(OnPickMissionReceived);
            NSSnsProxy.Instance.addToSendQueue(snsEvt);
        }

        void OnPickMissionReceived(NSSnsEvent evt)
        {
            if (!(evt is WoePickMissionEvent))
                return;

            var rst = (evt as WoePickMissionEvent).Data;
            // On failure the server's copy of the mission is written back through SetMission,
            // which leaves it unchanged if the local record is already picked.
            if (rst.code != Res_GetNotReward.Success)
            {
                if (rst.mission != null)
                {
                    mData.SetMission(rst.mission.id, (int)rst.mission.progress, (int)rst.mission.is_picked);
                }
                return;
            }

            if (rst.mission != null)
            {
                // SetPickMission needs a local record with this id to exist.
                mData.SetPickMission(rst.mission.id);
            }
            if (rst.res != null)
            {
                PlayerManager.instance.Player.SyncServerData(rst.res);
            }
        }

        /// <summary>
        /// Replaces the current data object, then passes it first to the C# delegate and then to
        /// the Lua callback.
        /// </summary>
        void OnTutorialDataReceived(NSSnsEvent evt)
        {
            if (!(evt is WoeGetTutorialDataEvent))
                return;

            var rst = evt as WoeGetTutorialDataEvent;
            mData = rst.Data;
            if (mDlg != null)
            {
                mDlg(mData);
            }
            if (null != mFunc)
            {
                mFunc.Call(mData);
            }
        }
    }
}
