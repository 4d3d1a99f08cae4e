/*
 * Loads the dungeon stage table and the per-map army wave table under one combined key, then
 * answers stage, challenge and wave lookups. ParseServerConf decompresses and decodes the payload.
 * CopySrcDataToConfs merges stage rows by stage_id into StageConf objects, and each stage's
 * challenges are then sorted by level. The army rows are reflected into DungeonArmyCellConf. Every
 * lookup is a linear scan that returns null, false or an empty list when nothing matches. Waves
 * results are memoized in mCachedWaves, which Init creates or empties, so Init must run before
 * Waves.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SgJson;

using DalsaVan;

namespace Conf
{
    public class DungeonConfManager : BaseConf<DungeonConfManager>
    {
        const string CFG_KEY = "cnf_client_dungeons-cnf_client_dungeons_armies";
        List<StageConf> cnf_client_dungeons;
        List<DungeonArmyCellConf> cnf_client_dungeons_armies;

        /// <summary>
        /// Stores the completion callback in mDlg, then passes ConfKeysManager's update check and
        /// URL lookup to LoadAssetsWithKey together with CFG_KEY.
        /// </summary>
        public override void LoadAssets(MonoBehaviour mono, Action dlg)
        {
            mDlg = dlg;
            LoadAssetsWithKey(mono, ConfKeysManager.Instance.IsAssetNeedUpdata, ConfKeysManager.Instance.GetUrl, CFG_KEY);
        }

        protected override void Init()
        {
            base.Init();
            // Clearing the list instead of replacing it drops every wave list cached by Waves
            // before this Init.
            if (mCachedWaves != null)
            {
                mCachedWaves.Clear();
            }
            else
            {
                mCachedWaves = new List<CachedWaveRef>();
            }
        }

        protected override void ParseServerConf(byte[] bts)
        {
            string str = NSSnsProxy.Instance.DecompressBytes(bts);
            Hashtable hs = NSSnsProxy.Instance.jsonDecode(str) as Hashtable;
            ArrayList src = null;
            string keyConfs = "cnf_client_dungeons";
            // Without this key, cnf_client_dungeons keeps its earlier value, which is null before
            // the first parse.
            if (hs.ContainsKey(keyConfs))
            {
                if (hs.ContainsKey(keyConfs))
                {
                    src = hs[keyConfs] as ArrayList;
                }
                // A fresh list is created before merging, so the GetConf calls inside
                // CopySrcDataToConfs only find stages from this payload.
                cnf_client_dungeons = new List<StageConf>();
                CopySrcDataToConfs(src);

                // Sorting after all rows are merged puts each stage's challenges in ascending
                // level order, whatever order the rows arrived in.
                for (int i = 0; i < cnf_client_dungeons.Count; i++)
                    cnf_client_dungeons[i].SortChallenges();
            }
            keyConfs = "cnf_client_dungeons_armies";
            // A missing key leaves the previous army list in place.
            if (hs.ContainsKey(keyConfs))
            {
                src = hs[keyConfs] as ArrayList;
                cnf_client_dungeons_armies = JsonDataReflector.Instance.getCustomGenericObjectFromArray<List<DungeonArmyCellConf>>(src);
            }
        }

        public List<StageConf> GetStages(DungeonSK ctg)
        {
            // Builds a new list on each call, in config order; an unknown category gives an empty
            // list.
            List<StageConf> stages = new List<StageConf>();
            for (int i = 0; i < cnf_client_dungeons.Count; i++)
            {
                if (ctg == cnf_client_dungeons[i].category)
                {
                    stages.Add(cnf_client_dungeons[i]);
                }
            }
            return stages;
        }
        /// <summary>
        /// Rows without a stage_id are skipped. Rows that share a stage_id are copied into the same
        /// StageConf: the first such row creates it and appends it, and later rows write into that
        /// same object. CopyCombatDataToObject also receives the ChallengeConf type.
        /// </summary>
        void CopySrcDataToConfs(ArrayList srcArr)
        {
            string KEY_ID = "stage_id";

            Type bType = typeof(ChallengeConf);
            foreach (Hashtable hst in srcArr)
            {
                if (!hst.ContainsKey(KEY_ID))
                    continue;
                string stageId = hst[KEY_ID].ToString();
                StageConf stage = GetConf(stageId);
                if (stage == null)
                {
                    stage = new StageConf();
                    cnf_client_dungeons.Add(stage);
                }
                CopyCombatDataToObject(hst, stage, bType);
            }
        }

        /// <summary>
        /// Stages are searched in list order, so if two stages hold the same challenge id, the one
        /// in the earlier stage is returned.
        /// </summary>
        public ChallengeConf GetChallengeConf(string challenge_id)
        {
            for (int i = 0; i < cnf_client_dungeons.Count; i++)
            {
                StageConf conf = cnf_client_dungeons[i];
                ChallengeConf cconf = conf.GetChallengeConf(challenge_id);
                if (cconf != null)
                {
                    return cconf;
                }
            }
            return null;
        }

        public StageConf GetConf(string stage_id)
        {
            foreach (StageConf conf in cnf_client_dungeons)
            {
                if (stage_id == conf.stage_id)
                {
                    return conf;
                }

            }
            return null;
        }

        public StageConf GetConfByChallengeId(string challenge_id)
        {
            foreach (StageConf conf in cnf_client_dungeons)
            {
                ChallengeConf cconf = conf.GetChallengeConf(challenge_id);
                if (cconf != null)
                {
                    return conf;
                }
            }
            return null;
        }

        /// <summary>
        /// Both the unlock hero and the category must match, and the first matching stage is
        /// returned.
        /// </summary>
        public StageConf GetConf(WOEObjectID hid, DungeonSK category)
        {
            foreach (StageConf conf in cnf_client_dungeons)
            {
                if (hid == conf.unlock_hero && category == conf.category)
                {
                    return conf;
                }
            }
            return null;
        }

        /// <summary>
        /// Saved progress takes priority: a non-null LevelSaveData entry decides the result through
        /// its mFinished flag. Otherwise the result comes from StageConf.IsComplete, which checks
        /// stars on every challenge. An unknown stage id gives false.
        /// </summary>
        public bool IsStageComplete(string sId)
        {
            bool isComplete = false;

            if (LevelSaveData.Instance.mDictStages.ContainsKey(sId))
            {
                LevelSaveData.Stage val = LevelSaveData.Instance.mDictStages[sId];
                if (val != null)
                {
                    return val.mFinished;
                }
            }

            {
                StageConf conf = GetConf(sId);
                if (conf != null)
                {
                    isComplete = conf.IsComplete;
                }
            }

            return isComplete;
        }


        private class CachedWaveRef
        {
            public int order;
            public string map_id = string.Empty;
            public List<DungeonWaveData> waves;
        }
        List<CachedWaveRef> mCachedWaves;
        /// <summary>
        /// On a cache hit the same list instance is returned each time, so a caller that changes it
        /// also changes later results. On a miss, the entry is registered before it is filled. It
        /// then collects Data from every army cell whose map_id and order both match, in table
        /// order. If no cell matches, an empty list is cached and returned.
        /// </summary>
        public List<DalsaVan.DungeonWaveData> Waves(string map_id, int order)
        {
            CachedWaveRef cache = GetCacheWave(map_id, order);
            if (cache != null)
            {
                return cache.waves;
            }
            cache = new CachedWaveRef();
            cache.map_id = map_id;
            cache.order = order;
            cache.waves = new List<DungeonWaveData>();
            mCachedWaves.Add(cache);

            List<DungeonWaveData> waves = cache.waves;

            for (int i = 0; i < cnf_client_dungeons_armies.Count; i++)
            {
                DungeonArmyCellConf cell = cnf_client_dungeons_armies[i];
                if (map_id == cell.map_id && order == cell.order)
                {
                    waves.Add(cell.Data);
                }

            }

            return waves;
        }
        /// <summary>
        /// Linear search on the pair of map_id and order; returns null when the pair was never
        /// requested since the last Init.
        /// </summary>
        CachedWaveRef GetCacheWave(string map_id, int order)
        {
            for (int i = 0; i < mCachedWaves.Count; i++)
            {
                CachedWaveRef cache = mCachedWaves[i];
                if (map_id == cache.map_id && order == cache.order)
                    return cache;
            }
            return null;
        }
    }
}
