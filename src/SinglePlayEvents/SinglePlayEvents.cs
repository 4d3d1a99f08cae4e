/*
 * Request classes for single-player mode, each built on CommonSnsEvent with its API name passed to
 * the base constructor and its reply handled in response(code). RequestAllData and
 * RequestEnergyData copy energy and progress from the reply into PlayerManager's singleData and
 * the level save data; UpdateLevelData reports a finished level and applies the returned
 * resources, stars, loot and energy cost; PurchaseEnergyData applies an energy purchase. In
 * RequestEnergyData, UpdateLevelData and PurchaseEnergyData, codes without a case of their own go
 * to MessageNeedReset.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

using Conf;
using SgJson;
using Inv;
using WoeTut;

namespace SinglePlayEvents
{
    public class RequestAllData : CommonSnsEvent
    {
        public RequestAllData() : base("api.getSinglePlayData") { }

        protected override void response(int code)
        {
            SetSinglePlayResponsed(mResponseData);
        }

    
        /// <summary>
        /// Static and takes any reply table; a missing code counts as -1, and any code other than 0
        /// leaves all data unchanged.
        /// </summary>
        public static void SetSinglePlayResponsed(Hashtable rcHs)
        {
            int code = -1;
            if (rcHs.ContainsKey("code"))
                code = Convert.ToInt32(rcHs["code"]);

            if (code != 0)
                return;
              
            SinglePlayData data = PlayerManager.instance.singleData;
            // Hashtable returns null for a missing key and Convert.ToInt32(null) is 0, so absent
            // energy fields become 0.
            data.mLastRecoverTime = Convert.ToInt32(rcHs["last_recover_time"]);
            data.mServerRecoverInterval = Convert.ToInt32(rcHs["recover_time"]);
            data.mMaxEnergy = Convert.ToInt32(rcHs["max_energy"]);
            data.mCurrentEnergy = Convert.ToInt32(rcHs["energy_num"]);
            string key = "challenge_data";
            key = "challenge_data";
            if (rcHs.ContainsKey(key))
            {
                ArrayList tf = rcHs[key] as ArrayList;
                data.challenge_data =
                    JsonDataReflector.Instance.getCustomGenericObjectFromArray<List<SingleChallengeData>>(tf);
            }

            key = "level_data";
            ArrayList serverData = rcHs[key] as ArrayList;
            if (serverData != null)
            {
                data.level_data =
                    JsonDataReflector.Instance.getCustomGenericObjectFromArray<List<SingleChallengeData>>(serverData);
            }

            // Without level_data the method stops here and star progress is untouched.
            if (serverData == null)
                return;

            foreach (object o in serverData)
            {
                Hashtable item = o as Hashtable;
                string idString = Convert.ToString(item["id"]);
                // Each id is split at its last underscore into a challenge group key and a
                // difficulty number: for "Stage5_S4M10_0" the underscore is at index 12, giving
                // "Stage5_S4M10" and difficulty 0. A position below 3, including -1 when there is
                // no underscore, skips the entry.
                int sep = idString.LastIndexOf('_');
                if (sep < 3)
                {
                    continue;
                }
                string atom = idString.Substring(0, sep);
                int difficulty = Convert.ToInt32(idString.Substring(sep + 1));
                LevelSaveData.Difficulty mod = (LevelSaveData.Difficulty)difficulty;
                List<LevelSaveData.Challenge> challenges;
                // Entries whose group key is not in mDictChallenges are skipped.
                if (LevelSaveData.Instance.mDictChallenges.TryGetValue(atom, out challenges))
                {
                    foreach (LevelSaveData.Challenge challenge in challenges)
                    {
                        if (challenge.m_Difficulty == mod)
                        {
                            // Server stars are clamped to 0..3, and because of the break only the
                            // first challenge of the matching difficulty is updated.
                            challenge.mStar = Mathf.Clamp(Convert.ToInt32(item["star"]), 0, 3);
                            // A Boss-difficulty challenge, or one of the two named ids, with at
                            // least one star marks its whole stage finished.
                            if ("Stage5_S4M10_0" == idString || "Stage5_S4M10" == idString || mod == LevelSaveData.Difficulty.Boss)
                            {
                                if (challenge.mStar > 0)
                                {
                                    challenge.mStage.mFinished = true;
                                }
                            }
                            break;
                        }
                    }
                }
            }
        }
    }

    public class RequestEnergyData : CommonSnsEvent
    {
        public RequestEnergyData()
            : base("api.getSingleWorldData") { }

        protected override void response(int code)
        {
            switch (code)
            {
                case 0:
                    SinglePlayData data = PlayerManager.instance.singleData;
                    data.mLastRecoverTime = GetInteger("last_recover_time");
                    data.mCurrentEnergy = GetInteger("energy_num");
                    // Energy values are stored before the UI is told the data returned.
                    CocGameManager.instance.battleChooseUI.RequestEnergyDataReturn();
                    break;
                default:
                    DalteRen.instance.MessageNeedReset(code, 0);
                    break;
            }
        }
    }

    public class UpdateLevelData : CommonSnsEvent
    {
        int mStar;
        List<Inv.Item> mLoots;

        /// <summary>
        /// The reported gold, oil, star count and challenge id go into the request when the event
        /// is built; the star count is kept to compare with the stored best on reply.
        /// </summary>
        public UpdateLevelData(int g, int f, int s, LevelSaveData.Challenge challenge)
            : base("api.setSingleLevelData")
        {
            this.addJsonData("gold", g);
            this.addJsonData("oil", f);
            this.addJsonData("star", s);
            this.addJsonData("id", challenge.UniqueId);
            mStar = s;
        }

        protected override void response(int code)
        {
            switch (code)
            {
                case 0:
                    setRes();
                    setLootItems();
                    // Star progress is compared with SnsGameManager's current challenge.
                    LevelSaveData.Challenge challenge = SnsGameManager.instance.challenge;
                    BattleChooseUI bcUI = CocGameManager.instance.battleChooseUI;
                    // Only an improvement counts: with 1 stored star and 3 reported, the UI gets 2
                    // extra stars and the stored value becomes 3; an equal or lower result changes
                    // nothing.
                    if (mStar > challenge.mStar)
                    {
                        bcUI.UpdateSinglePlayStar(mStar - challenge.mStar);
                        challenge.mStar = mStar;
                        if ("Stage5_S4M10_0" == challenge.ChallengeId || "Stage5_S4M10" == challenge.ChallengeId || challenge.m_Difficulty == LevelSaveData.Difficulty.Boss)
                        {
                            if (challenge.mStar > 0)
                            {
                                challenge.mStage.mFinished = true;
                            }
                        }
                    }

                    WoeTutorialManager.Instance.SetTutPveMission();
                    WoeTutorialManager.Instance.SetPveMission(SnsGameManager.instance.challenge.UniqueId);
                    // Pre-decrement: one energy is spent and the reduced value is both stored and
                    // shown.
                    bcUI.UpdateEnergyString(--PlayerManager.instance.singleData.mCurrentEnergy);
                    break;
                // Code -1 still applies the returned gold and oil before showing the tip.
                case -1:
                    setRes();
                    DalteRen.instance.popupTips.PushTip(LangMappingKeys.IET_EMPIRECHALL_NOCOUNT);
                    break;
                default:
                    DalteRen.instance.MessageNeedReset(code, 0);
                    break;
            }

            // Runs for every code; the first loot item is passed only when loot was read, which
            // happens in the code 0 branch.
            CocGameManager.instance.resultUI.ResultCome(code == 0, mLoots != null && mLoots.Count > 0 ? mLoots[0] : null);
           
        }

        /// <summary>
        /// Returned gold and oil replace the player's amounts, clamped to 0 and the current
        /// capacity: with a gold cap of 5000, a returned 6200 is stored as 5000.
        /// </summary>
        void setRes()
        {
            PlayerData player = PlayerManager.instance.Player;
            int dt = GetInteger("gold");
            int f = GetInteger("oil");
            int maxVis = player.GetGoldMax();

            player.InitGold(Mathf.Clamp(dt, 0, maxVis));


            maxVis = player.GetFoodMax();
            player.InitFood(Mathf.Clamp(f, 0, maxVis));
            if(GameSettingsConfManager.Instance.HasCheckGoldFood)
                DalteRen.instance.BattleLoot(player.GetGold(), player.GetFood());
        }

        void setLootItems()
        {
            // Each item read from the items entry is also registered with ItemDataManager.
            mLoots = ItemDataManager.Instance.deserializeItems(RecvData["items"]);
            foreach (Inv.Item i in mLoots)
            {
                ItemDataManager.Instance.setRecvItem(i);
            }
        }
    }

    [CustomAttributes.DiamondApiConsume]
    public class PurchaseEnergyData : CommonSnsEvent
    {
        public PurchaseEnergyData()
            : base("api.buyEnergy") { }

        protected override void response(int code)
        {
            switch (code)
            {
                case 0:
                    SinglePlayData data = PlayerManager.instance.singleData;
                    data.mCurrentEnergy = GetInteger("energy_num");
                    PlayerManager.instance.Player.InitGem(GetInteger("gem"));
                    CocGameManager.instance.battleChooseUI.UpdateEnergyString(PlayerManager.instance.singleData.mCurrentEnergy);
                    break;
                // Code -2 refreshes only the gem count before showing the failure tip.
                case -2:
                    PlayerManager.instance.Player.InitGem(GetInteger("gem"));
                    DalteRen.instance.popupTips.PushTip(LangMappingKeys.IBT_PURCHASEENERGYFAIL);
                    break;
                default:
                    DalteRen.instance.MessageNeedReset(code, 0);
                    break;
            }

            // Called after every code, including failures.
            ProcessingMask.Hide();
        }
    }
}
