/*
 * Keeps the player's tutorial mission records and the list of missions currently offered, creating
 * a record the first time an id is touched. Game events such as building, training, research, PVE,
 * PVP and tutorial battles all write progress through SetMission, which ignores missions that are
 * already picked, marks changed records dirty and notifies the per-mission observers. Picking a
 * mission rebuilds the active list from config and then fires the general Observer. The active
 * list holds unpicked Main and then Side configs that are unlocked by town level and by picked
 * prerequisites; their build and train progress is refreshed, and then they are sorted by weight.
 */
using System;
using System.Collections.Generic;
using Conf;

namespace WoeTut
{
    public class WoeTutorialData
    {
        /// <summary>
        /// All known records. FindAndNewMission reuses an existing id, so each id normally has one
        /// entry, and every lookup is a linear scan.
        /// </summary>
        public List<WoeMissionData> missions;

        /// <summary>
        /// Cached active list. It stays null until the first SetActiveMissions or ActiveMissions
        /// call, and after that it is cleared and refilled in place, so callers keep the same list
        /// reference.
        /// </summary>
        List<WoeMissionData> mActMissions;
        private Gof.WoeObserverProxy mObserver;
        /// <summary>
        /// Created lazily by AddMissionDataObserver; null entries are pruned before each change is
        /// delivered.
        /// </summary>
        public List<IMissionDataObserver> mDataObservers;

        public WoeTutorialData()
        {
            missions = new List<WoeMissionData>();
        }

        /// <summary>
        /// Requires that the record already exists, because FindMission returns null for an unknown
        /// id. The flag is cleared after SetMission, so the picked record is left out of
        /// uploadMissions.
        /// </summary>
        public WoeMissionData SetPickMission(string id)
        {
            WoeMissionData existedMission = FindMission(id);
            SetMission(existedMission.id, (int)existedMission.progress, 1);
            existedMission.IsDirty = false;
            return existedMission;
        }

        /// <summary>
        /// A record with is_picked &gt; 0 is frozen and returned unchanged. Otherwise each field is
        /// written only if it differs. For example, a record at progress 2, picked 0, called with
        /// (id, 3, 0) gets progress 3 and notifications, but the active list is not rebuilt.
        /// Calling it with picked 1 also rebuilds the active list and fires the general Observer.
        /// </summary>
        public WoeMissionData SetMission(string id, int progress, int picked)
        {
            WoeMissionData existedMission = FindAndNewMission(id);
            if ((int)existedMission.is_picked > 0) return existedMission;
            bool dirty = false;
            if (progress != (int)existedMission.progress)
            {
                existedMission.progress = progress;
                dirty = true;
            }
            if (picked != (int)existedMission.is_picked)
            {
                existedMission.is_picked = picked;
                dirty = true;
            }
            if (dirty)
            {
                // Observers run in this order: the record itself, then the data observers (which
                // may re-sort the active list), and only after that the active-list rebuild for
                // picks.
                existedMission.IsDirty = true;
                existedMission.Notify();
                OnMissionDataChanged(existedMission);
            }
            if (picked > 0)
            {
                SetActiveMissions();
                Notify();
            }
            return existedMission;
        }

        /// <summary>
        /// Builds a new list on every call. Only SetPickMission clears IsDirty here, so a record
        /// stays in this list after it is read.
        /// </summary>
        public List<WoeMissionData> uploadMissions
        {
            get
            {
                List<WoeMissionData> uploads = new List<WoeMissionData>();
                for (int i = 0; i < missions.Count; i++)
                {
                    if (missions[i].IsDirty) uploads.Add(missions[i]);
                }
                return uploads;
            }
        }

        /// <summary>
        /// A new record gets only its id; every other field keeps its default until SetMission
        /// writes it.
        /// </summary>
        public WoeMissionData FindAndNewMission(string id)
        {
            WoeMissionData existedMission = FindMission(id);
            if (existedMission == null)
            {
                existedMission = new WoeMissionData();
                existedMission.id = id;
                missions.Add(existedMission);
            }
            return existedMission;
        }

        public WoeMissionData FindMission(string id)
        {
            for (int i = 0; i < missions.Count; i++)
            {
                // Plain string equality. The first match wins, and null is returned when no record
                // matches.
                if (id == missions[i].id)
                {
                    return missions[i];
                }
            }
            return null;
        }

        public bool IsPreMissionsPicked(WoeMissionData curMs)
        {
            return IsPreMissionsPicked(curMs.Conf);
        }

        /// <summary>
        /// Checks up to five prerequisite ids and skips null or empty slots, so a config with no
        /// prerequisites returns true. A prerequisite that has no record yet counts as not picked.
        /// </summary>
        public bool IsPreMissionsPicked(WoeTutorialConf cfg)
        {
            List<string> preMsIds = new List<string>() { cfg.pre_mission_1, cfg.pre_mission_2, cfg.pre_mission_3, cfg.pre_mission_4, cfg.pre_mission_5 };
            for (int i = 0; i < preMsIds.Count; i++)
            {
                if (String.IsNullOrEmpty(preMsIds[i])) continue;
                WoeMissionData preMs = FindMission(preMsIds[i]);
                if (preMs == null || (int)preMs.is_picked <= 0) return false;
            }
            return true;
        }
        /// <summary>
        /// Main configs are added before Side ones. Progress is then refreshed before sorting, so
        /// completion affects the weights.
        /// </summary>
        public void SetActiveMissions()
        {
            if (mActMissions == null)
            {
                mActMissions = new List<WoeMissionData>();
            }
            else
            {
                mActMissions.Clear();
            }
            AddMissionByType(mActMissions, TutorialType.Main.ToString());
            AddMissionByType(mActMissions, TutorialType.Side.ToString());
            CheckActiveMissions(mActMissions);
            SortActionMission(mActMissions);
        }

        public List<WoeMissionData> ActiveMissions
        {
            get
            {
                if(mActMissions == null)
                {
                    SetActiveMissions();
                }
                return mActMissions;
            }
        }

        /// <summary>
        /// Skips configs of another type, configs above the current town hall level, and picked
        /// records. A qualifying config without a record gets one through SetMission(id, 0, 0). The
        /// Contains check keeps a mission from being listed twice.
        /// </summary>
        void AddMissionByType(List<WoeMissionData> srcLst, string type)
        {
            int curHallLv = PlayerManager.instance.Player.GetTownCenterLevel();
            var allMissions = BaseConf<WoeTutorialConfManager>.Instance.Missions;
            for (int i = 0; i < allMissions.Count; i++)
            {
                if (type != allMissions[i].type) continue;
                if ((int)allMissions[i].townlevel > curHallLv) continue;
                WoeMissionData m = FindMission(allMissions[i].id);
                if (m!=null&&(int)m.is_picked > 0) continue;
                if (IsPreMissionsPicked(allMissions[i]))
                {
                    if (m == null) m = SetMission(allMissions[i].id, 0, 0);
                    if (!srcLst.Contains(m)) srcLst.Add(m);
                }
            }
        }

        public void CheckActiveMissions(List<WoeMissionData> srcLst)
        {
            string bldCat = TutCategory.Build.ToString();
            string updCat = TutCategory.Upgrade.ToString();
            string trainCat = TutCategory.Train.ToString();

            // Iterates over a copy because the checks call SetMission, and a pick would clear and
            // refill srcLst in the middle of the loop.
            List<WoeMissionData> snapshot = new List<WoeMissionData>(srcLst);
            for (int i = 0; i < snapshot.Count; i++)
            {
                WoeMissionData m = snapshot[i];
                if (bldCat == m.Conf.category)
                {
                    CheckBuildOrUpgradeMisssion(m);
                }
                else if (updCat == m.Conf.category)
                {
                    CheckBuildOrUpgradeMisssion(m);
                }
                else if (m.Conf.ContainsCategory(updCat))
                {
                    CheckBuildOrUpgradeMisssion(m);
                }
                else if (m.Conf.ContainsCategory(trainCat))
                {
                    CheckTrainMission(m);
                }
            }
        }

        /// <summary>
        /// Works over a copy of the active list because SetMission may rebuild it. Space is raised
        /// to the mission's current progress first, so the value written is never lower than what
        /// is stored. For example, progress 12 with space 8 writes 12, which causes no change.
        /// </summary>
        public void SetTrainMission(int space)
        {
            List<WoeMissionData> srcLst = new List<WoeMissionData>(ActiveMissions);
            for (int i = 0; i < srcLst.Count; i++)
            {
                WoeMissionData m = srcLst[i];
                if (TutCategory.Train.ToString() == m.Conf.category)
                {
                    if (space < (int)m.progress) space = (int)m.progress;
                    SetMission(m.id, space, (int)m.is_picked);
                }
            }
        }

        /// <summary>
        /// Only active missions whose category equals btl are set to their config's CompleteVal.
        /// </summary>
        public void SetTutBattleMission(string btl)
        {
            List<WoeMissionData> srcLst = new List<WoeMissionData>(ActiveMissions);
            for (int i = 0; i < srcLst.Count; i++)
            {
                WoeMissionData m = srcLst[i];
                if (btl == m.Conf.category)
                {
                    SetMission(m.id, m.Conf.CompleteVal, (int)m.is_picked);
                }
            }
        }

        /// <summary>
        /// Scans every PVE config, not just active ones, and matches args_1 against the challenge
        /// id. A missing record is created so the progress can be stored.
        /// </summary>
        public void SetPveMission(string challengeId)
        {
            List<WoeTutorialConf> pves = BaseConf<WoeTutorialConfManager>.Instance.GetTutorialsByCategory(TutCategory.PVE.ToString());
            for (int i = 0; i < pves.Count; i++)
            {
                if (challengeId == pves[i].args_1)
                {
                    WoeMissionData m = FindAndNewMission(pves[i].id);
                    SetMission(m.id, m.Conf.CompleteVal, (int)m.is_picked);
                }
            }
        }

        /// <summary>
        /// Progress only rises. For example, a score of 150 over a stored 120 writes 150, while a
        /// score of 100 writes nothing. Picked records are skipped.
        /// </summary>
        public void SetPvpMission(int score)
        {
            List<WoeTutorialConf> pvps = BaseConf<WoeTutorialConfManager>.Instance.GetTutorialsByCategory(TutCategory.PVP.ToString());
            for (int i = 0; i < pvps.Count; i++)
            {
                WoeMissionData m = FindAndNewMission(pvps[i].id);
                if ((int)m.is_picked > 0) continue;
                if (score > (int)m.progress)
                {
                    SetMission(m.id, score, (int)m.is_picked);
                }
            }
        }

        /// <summary>
        /// args_1 must be a WOEObjectID member name, because Enum.Parse throws for any other text.
        /// Progress is set directly to the given level.
        /// </summary>
        public void SetResearchMission(WOEObjectID aid, int slv)
        {
            List<WoeTutorialConf> srcLst = BaseConf<WoeTutorialConfManager>.Instance.GetTutorialsByCategory(TutCategory.Research.ToString());
            for (int i = 0; i < srcLst.Count; i++)
            {
                WOEObjectID cid = (WOEObjectID)Enum.Parse(typeof(WOEObjectID), srcLst[i].args_1);
                if (cid == aid)
                {
                    WoeMissionData m = FindAndNewMission(srcLst[i].id);
                    SetMission(m.id, slv, (int)m.is_picked);
                }
            }
        }

        /// <summary>
        /// Gathers Build configs, exact Upgrade configs and configs whose categories contain
        /// Upgrade, then recounts progress from the scene for each config whose TargetId matches
        /// bid.
        /// </summary>
        public void SetBuildingMission(WOEObjectID bid, int lv)
        {
            string cat = TutCategory.Build.ToString();
            List<WoeTutorialConf> tuts = new List<WoeTutorialConf>();
            var tmpTuts = BaseConf<WoeTutorialConfManager>.Instance.GetTutorialsByCategory(cat);
            tuts.AddRange(tmpTuts);

            cat = TutCategory.Upgrade.ToString();
            tmpTuts = BaseConf<WoeTutorialConfManager>.Instance.GetTutorialsByCategory(cat);
            tuts.AddRange(tmpTuts);

            tmpTuts = BaseConf<WoeTutorialConfManager>.Instance.GetTutorialsContainsCategory(cat);
            tuts.AddRange(tmpTuts);

            for (int i = 0; i < tuts.Count; i++)
            {
                if (bid == tuts[i].TargetId)
                {
                    WoeMissionData mission = FindAndNewMission(tuts[i].id);
                    CheckBuildOrUpgradeMisssion(mission);
                }
            }
        }

        /// <summary>
        /// Sums the housed units across all military camps and applies that total to every active
        /// Train mission, not only dt.
        /// </summary>
        public void CheckTrainMission(WoeMissionData dt)
        {
            if (TutCategory.Train.ToString() != dt.Conf.category)
                return;

            int space = 0;
            var camps = WOECamera.instance.buildSceneManager.militaryCampList;
            foreach (var camp in camps)
            {
                space += camp.curHoused;
            }
            SetTrainMission(space);
        }

        /// <summary>
        /// Progress is the number of TargetId buildings at or above the required level. The level
        /// defaults to 1 and is taken from args_2 when set; int.TryParse leaves it at 0 on bad
        /// text, which then counts every building. Example: args_2 "3" with farms at levels 2, 3
        /// and 5 gives 2.
        /// </summary>
        public void CheckBuildOrUpgradeMisssion(WoeMissionData dt)
        {
            WOEObjectID bid = WOEObjectID.BID_Farm;
            int lv = 0;
            int reqLv = 1;

            bid = dt.Conf.TargetId;
            if (!string.IsNullOrEmpty(dt.Conf.args_2))
                int.TryParse(dt.Conf.args_2, out reqLv);

            if (bid == WOEObjectID.ID_None) return;
            lv = Gof.Singleton<WoeTutorialManager>.Instance.GetBuildLevelCount(bid, reqLv);
            SetMission(dt.id, lv, (int)dt.is_picked);
        }

        /// <summary>
        /// Weight is priority, minus 20000 for Main, minus 10000 when completed, and the list is
        /// sorted ascending. With priority 5: completed Main gives -29995, open Main -19995,
        /// completed Side -9995 and open Side 5.
        /// </summary>
        void SortActionMission(List<WoeMissionData> srcLst)
        {
            if (srcLst == null) return;
            int cMissionTypeWeight = 20000;
            int cMissionCompletedWeight = 10000;
            for (int i = 0; i < srcLst.Count; i++)
            {
                srcLst[i].Weight = 0;
                if (TutorialType.Main.ToString() == srcLst[i].Conf.type)
                {
                    srcLst[i].Weight -= cMissionTypeWeight;
                }
                if (srcLst[i].IsCompleted)
                {
                    srcLst[i].Weight -= cMissionCompletedWeight;
                }
                srcLst[i].Weight += srcLst[i].Conf.priority;
            }
            srcLst.Sort(OnMissionDataComparer);
        }

        /// <summary>
        /// Orders by ascending Weight; equal weights compare as 0.
        /// </summary>
        int OnMissionDataComparer(WoeMissionData one, WoeMissionData two)
        {
            if (one.Weight > two.Weight)
            {
                return 1;
            }
            else if (one.Weight < two.Weight)
            {
                return -1;
            }
            return 0;
        }

        public Gof.WoeObserverProxy Observer
        {
            get
            {
                // Created on first access, so Notify and subscribers always have an instance.
                if (mObserver == null) mObserver = Gof.WoeObserverProxy.NewInstance();
                return mObserver;
            }
        }

        public void Notify()
        {
            Observer.OnDataChanged();
        }


        public void AddMissionDataObserver(IMissionDataObserver obv)
        {
            if (mDataObservers == null) mDataObservers = new List<IMissionDataObserver>();
            // Adding the same observer twice has no effect.
            if (!mDataObservers.Contains(obv)) mDataObservers.Add(obv);
        }
        public void RemoveMissionDataObserver(IMissionDataObserver obv)
        {
            if (mDataObservers == null) return;
            mDataObservers.Remove(obv);
        }

        /// <summary>
        /// Null entries are removed first. Completion re-sorts the active list, and
        /// SortActionMission accepts the null list it may get. Observers are called from the back
        /// so one that removes itself does not cause another to be skipped.
        /// </summary>
        void OnMissionDataChanged(WoeMissionData dt)
        {
            if (null == mDataObservers) return;
            for (int i = mDataObservers.Count - 1; i >= 0; i--)
            {
                if (mDataObservers[i] == null)
                    mDataObservers.Remove(mDataObservers[i]);
            }
            if (dt.IsCompleted) SortActionMission(mActMissions);
            for (int i = mDataObservers.Count - 1; i >= 0; i--)
            {
                mDataObservers[i].OnMissionDataChanged(dt);
            }
        }
    }
}
