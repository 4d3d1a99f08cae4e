/*
 * Builds a queue of resource-spending records (build, upgrade, train, research, accelerate,
 * collect, reload, search and gem exchange) and hands them out as an ArrayList. Each record type
 * extends BsInstruction, which stamps the server time at construction and carries the action,
 * resource type and amount. Subclasses add a fixed cat string plus whichever building, unit, uid
 * and level fields apply to them. InstructionManager, a singleton, fills its list through the Add*
 * helpers and merges repeated identical training into one record. It exposes the list converted by
 * SgJson's JsonDataReflector and empties it on Clear.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;
using Sns;

using static StatisticsLog;

namespace Sns
{
    public class BsInstruction
    {
        public USE_RESOURCE_WHERE_LIST action;
        public Resource type;
        public int amount;
        public int ts;
        public BsInstruction()
        {
            // ts is the server time when the record is created, and it stays 0 if
            // DalteRen.instance is null.
            if (null == DalteRen.instance)
            {
                return;
            }
            ts = DalteRen.instance.GetIntServerTime();
        }
    }

    public class SearchInstruction : BsInstruction
    {
        public string cat = "search";
        public SearchInstruction() { }

    }
    public class BuildOrUpradeInstruction : BsInstruction
    {
        public int uid;
        public string cat = "build";
        /// <summary>
        /// Fields a helper does not assign keep these defaults, such as BID_Farm and level -1.
        /// </summary>
        public WOEObjectID bid = WOEObjectID.BID_Farm;
        public int blv = -1;

        public BuildOrUpradeInstruction() { }
    }
    public class AccelerateInstruction : BsInstruction
    {
        public string cat = "acc";
        public WOEObjectID bid = WOEObjectID.ID_None;
        public WOEObjectID aid = WOEObjectID.ID_None;
        public int uid = -1;
        public int blv = -1;
        public int alv = -1;
        public AccelerateInstruction() { }
    }
    public class TrainInstruction : BsInstruction
    {
        public string cat = "train";
        public WOEObjectID bid = WOEObjectID.BID_Farm;
        public WOEObjectID aid = WOEObjectID.AID_Archer;
        public int blv = -1;
        public int alv = -1;
        public int uid = -1;
        /// <summary>
        /// Counts how many training calls were merged into this record. It starts at 1, and
        /// AddTrainInstEx adds one per merge.
        /// </summary>
        public int repeat = 1;
        /// <summary>
        /// Whether later identical training may still merge into this record. It starts true and
        /// only ever becomes false: when a newer training record is added, or when army
        /// acceleration is recorded for the same uid.
        /// </summary>
        private bool can_append = true;
        public TrainInstruction() { }

        public bool CanAppend
        {
            get { return can_append; }
            set { can_append = value; }
        }
    }
    public class ResearchInstruction : BsInstruction
    {
        public string cat = "research";
        public WOEObjectID bid = WOEObjectID.BID_Farm;
        public WOEObjectID aid = WOEObjectID.AID_Archer;
        public int uid = -1;
        public int blv = -1;
        public int alv = -1;
        public ResearchInstruction() { }
    }

    public class CollectInstruction : BsInstruction
    {
        public int uid;
        public string cat = "collect";
        public WOEObjectID bid = WOEObjectID.BID_Farm;
        public int level = -1;
        public CollectInstruction() { }
    }

    public class ReloadInstruction : BsInstruction
    {
        public int uid;
        public string cat = "reload";
        public WOEObjectID bid = WOEObjectID.BID_Farm;
        public int level = -1;
        public ReloadInstruction() { }
    }

    public class ExchangeInstruction : BsInstruction
    {
        public int gem;
        public int uid;
        public string cat = "exchange";
        public USE_RESOURCE_WHERE_LIST subAction = USE_RESOURCE_WHERE_LIST.BuyExchangeRes;
        public WOEObjectID by = WOEObjectID.BID_Farm;
        public ExchangeInstruction() { }
    }

    public class InstructionManager : Gof.Singleton<InstructionManager>
    {
        /// <summary>
        /// Created lazily by AddInstruction. Null and empty are both treated as holding no
        /// instructions.
        /// </summary>
        private List<BsInstruction> mInsts;
        private bool isNewTrainingInstruction = false;
        #region BS Instruction
        public void AddBuildInst(WOEObjectID bid, int blv, int uid, Resource res, int num)
        {
            AddBuildOrUpgradeInst(
                USE_RESOURCE_WHERE_LIST.BuyBuilding,
                bid,
                blv,
                uid,
                res,
                num
            );
        }

        public void AddCancelBuildInst(WOEObjectID bid, int blv, int uid, Resource res, int num)
        {
            AddBuildOrUpgradeInst(
                USE_RESOURCE_WHERE_LIST.CancelUpgrade,
                bid,
                blv,
                uid,
                res,
                num
            );
        }

        public void AddUpgradeInst(WOEObjectID bid, int blv, int uid, Resource res, int num)
        {
            AddBuildOrUpgradeInst(
                USE_RESOURCE_WHERE_LIST.UpgradeBuilding,
                bid,
                blv,
                uid,
                res,
                num
            );
        }

        public void AddCancelUpgradeInst(WOEObjectID bid, int blv, int uid, Resource res, int num)
        {
            AddBuildOrUpgradeInst(
                USE_RESOURCE_WHERE_LIST.CancelUpgrade,
                bid,
                blv,
                uid,
                res,
                num
            );
        }

        /// <summary>
        /// Shared by the four build and upgrade wrappers above, which differ only in the action
        /// they pass in.
        /// </summary>
        public void AddBuildOrUpgradeInst(USE_RESOURCE_WHERE_LIST act, WOEObjectID bid, int blv, int uid, Resource res, int num)
        {
            BuildOrUpradeInstruction inst = new BuildOrUpradeInstruction();
            inst.action = act;
            inst.type = res;
            inst.amount = num;
            inst.bid = bid;
            inst.uid = uid;
            inst.blv = blv;
            AddInstruction(inst);
        }

        public void AddResearchInstEx(USE_RESOURCE_WHERE_LIST act, WOEObjectID bid, int uid, WOEObjectID aid, int blv, int alv, Resource res, int num)
        {
            ResearchInstruction inst = new ResearchInstruction();
            inst.action = act;
            inst.aid = aid;
            inst.uid = uid;
            inst.bid = bid;
            inst.type = res;
            inst.amount = num;
            inst.blv = blv;
            inst.alv = alv;
            AddInstruction(inst);
        }
        

        public void AddAccelerateInstEx(USE_RESOURCE_WHERE_LIST act, WOEObjectID bid, int uid, int blv, WOEObjectID aid, int alv, Resource res, int num)
        {
            AccelerateInstruction inst = new AccelerateInstruction();
            inst.action = act;
            inst.aid = aid;
            inst.bid = bid;
            inst.type = res;
            inst.amount = num;
            inst.blv = blv;
            inst.alv = alv;
            inst.uid = uid;

            // Accelerating army production for a uid closes that uid's open training records, so
            // training recorded after the acceleration starts a new record instead of merging into
            // an earlier one.
            if (act == USE_RESOURCE_WHERE_LIST.AccelerateArmy && mInsts != null)
            {
                mInsts.ForEach(t =>
                {
                    TrainInstruction ti = t as TrainInstruction;
                    if (ti != null)
                    {
                        if (ti.CanAppend && ti.uid == uid)
                        {
                            ti.CanAppend = false;
                        }
                    }
                });
            }

            AddInstruction(inst);
        }
        

        public void AddTrainInst(WOEObjectID bid, int uid, WOEObjectID aid, int blv, int alv, Resource res, int num)
        {
            AddTrainInstEx(USE_RESOURCE_WHERE_LIST.TrainArmy, bid, uid, aid, blv, alv, res, num);
        }

        public void AddCancelTrainInst(WOEObjectID bid, int uid, WOEObjectID aid, int blv, int alv, Resource res, int num)
        {
            AddTrainInstEx(USE_RESOURCE_WHERE_LIST.CancelArmy, bid, uid, aid, blv, alv, res, num);
        }

        public void AddTrainInstEx(USE_RESOURCE_WHERE_LIST act, WOEObjectID bid, int uid, WOEObjectID aid, int blv, int alv, Resource res, int num, bool canAppend = true)
        {
            TrainInstruction inst = null;

            // The first open record with the same action, unit, building, resource and uid absorbs
            // this call; levels are neither compared nor updated. Example: training costing 100,
            // then an identical call costing 60, leaves one record with amount 160 and repeat 2.
            if (canAppend && mInsts != null)
            {
                inst = (TrainInstruction)mInsts.Find(t =>
                {
                    TrainInstruction ti = t as TrainInstruction;
                    if (ti != null && ti.CanAppend && ti.action == act && ti.aid == aid && ti.bid == bid && ti.type == res && ti.uid == uid)
                    {
                        return true;
                    }
                    return false;
                });
                if (inst != null)
                {
                    inst.amount += num;
                    inst.repeat++;
                }
            }

            if (inst == null)
            {
                inst = new TrainInstruction();
                inst.action = act;
                inst.aid = aid;
                inst.bid = bid;
                inst.uid = uid;
                inst.type = res;
                inst.amount = num;
                inst.blv = blv;
                inst.alv = alv;

                // A new training record closes every earlier training record of any kind, so only
                // the newest can absorb later calls. Training A, A, B yields two records, while A,
                // B, A yields three.
                if (mInsts != null)
                {
                    mInsts.ForEach(t =>
                    {
                        TrainInstruction ti = t as TrainInstruction;
                        if (ti != null)
                        {
                            ti.CanAppend = false;
                        }
                    });
                }

                AddInstruction(inst);
            }
        }
        

        public void AddCollectInst(int level, WOEObjectID cid, int uid, Resource res, int num)
        {
            // Collect and reload records store the building ID passed as cid in bid.
            AddCollectInstEx(USE_RESOURCE_WHERE_LIST.CollectResource, level, cid, uid, res, num);
        }

        public void AddCollectInstEx(USE_RESOURCE_WHERE_LIST act, int level, WOEObjectID cid, int uid, Resource res, int num)
        {
            CollectInstruction inst = new CollectInstruction();
            inst.action = act;
            inst.bid = cid;
            inst.uid = uid;
            inst.type = res;
            inst.amount = num;
            inst.level = level;

            AddInstruction(inst);
        }

        public void AdReloadInstEx(USE_RESOURCE_WHERE_LIST act, int level, WOEObjectID cid, int uid, Resource res, int num)
        {
            ReloadInstruction inst = new ReloadInstruction();
            inst.action = act;
            inst.bid = cid;
            inst.uid = uid;
            inst.type = res;
            inst.amount = num;
            inst.level = level;

            AddInstruction(inst);
        }

        public void AddSearchInst(Resource res, int num)
        {
            SearchInstruction inst = new SearchInstruction();
            // Search records always use FindOpponent and carry no uid or object IDs.
            inst.action = USE_RESOURCE_WHERE_LIST.FindOpponent;
            inst.type = res;
            inst.amount = num;
            AddInstruction(inst);
        }
        #endregion

        #region Gem Instruction
        public void AddExchangeInst(int gem, WOEObjectID by, int uid, Resource res, int num)
        {
            AddExchangeInstEx(USE_RESOURCE_WHERE_LIST.BuyExchangeRes, gem, by, uid, res, num);
        }

        public void AddExchangeInstEx(USE_RESOURCE_WHERE_LIST act, int gem, WOEObjectID by, int uid, Resource res, int num)
        {
            ExchangeInstruction inst = new ExchangeInstruction();
            // The top-level action is always BuyExchangeRes, and the caller's act goes to
            // subAction; AddExchangeInst therefore stores BuyExchangeRes in both.
            inst.action = USE_RESOURCE_WHERE_LIST.BuyExchangeRes;
            inst.subAction = act;
            inst.type = res;
            inst.amount = num;
            inst.gem = gem;
            inst.by = by;
            inst.uid = uid;
            AddInstruction(inst);

        }

        #endregion
        /// <summary>
        /// Records stay in call order, and nothing is deduplicated here; only AddTrainInstEx merges
        /// records.
        /// </summary>
        public void AddInstruction(BsInstruction inst)
        {
            if (mInsts == null)
            {
                mInsts = new List<BsInstruction>();
            }

            mInsts.Add(inst);
        }

        public ArrayList Instructions
        {
            get
            {
                ArrayList list = null;
                // Returns a new empty ArrayList when nothing is queued, never null; otherwise the
                // records go through SgJson's reflector.
                if (mInsts == null || mInsts.Count <= 0)
                {
                    list = new ArrayList();
                }
                else
                {
                    list = SgJson.JsonDataReflector.Instance.getArrayFromGenericObject(mInsts);
                }
                return list;
            }
        }

        public void Clear()
        {
            // Empties the queue but keeps the list object. A manager that never queued anything
            // keeps a null list.
            if (mInsts != null)
            {
                mInsts.Clear();
            }
        }
    }
}
