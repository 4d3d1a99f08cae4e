/*
 * Defines the empire war requests sent to the server. Each is a CommonSnsEvent built with a method
 * name and optional JSON fields, and its response override branches on the returned code. Code 0
 * is success and copies reply fields into the shared Data.sInstance, the player and battle records
 * in PlayerManager, or an open EmpireWarUI page. -1 and -2 mostly move the war state to Idle or
 * NoEmpire, several listed codes are accepted with no change, and any unlisted code goes to
 * DalteRen.instance.MessageNeedReset. A successful attack or opponent change queues a
 * GetRoleVatEvent, and reporting a result always passes the outcome to the result UI.
 */
using System;
using System.Collections.Generic;
using Inv;
using CustomAttributes;

namespace EWarEvent
{
    public class Attack : CommonSnsEvent
    {
        public Attack() : base("unionbattle.startBattle")
        {
        }

        protected override void response(int code)
        {
            // The opponent uid is cleared before the switch, so every code except 0 leaves it
            // null.
            Data.sInstance.mOpponentUid = null;
            switch (code)
            {
                case 0:
                    Data.sInstance.mOpponentUid = GetString("opponent_id");
                    Data.sInstance.mBattleId = GetString("battle_id");
                    Data.sInstance.mStarMultiple = GetInteger("starmultiple");
                    // The opponent uid and battle id are copied into PlayerManager so that its
                    // battle records hold the same values as Data.
                    PlayerManager.instance.Opponent.GUID = Data.sInstance.mOpponentUid;
                    PlayerManager.instance.battleData.BattleID = Data.sInstance.mBattleId;

                    // On success, a GetRoleVatEvent with setData(false) is queued through
                    // NSSnsProxy as a follow-up request.
                    GetRoleVatEvent roleEvent = new GetRoleVatEvent();
                    roleEvent.setData(false);
                    NSSnsProxy.Instance.addToSendQueue(roleEvent);
                    break;

                case -1:
                    Data.sInstance.CurrentState = Data.State.Idle;
                    break;

                case -2:
                    Data.sInstance.CurrentState = Data.State.NoEmpire;
                    break;

                // -8 carries the current day and the player's attack count for that day. kMe
                // indexes the first member, which is the current player because the member list is
                // sorted with that player first, and the day is used directly as the index into
                // the three-entry status array.
                case -8:
                    Data.sInstance.mDay = GetInteger("day");
                    Data.sInstance.mMembers[Data.kMe].mAttackStatus[Data.sInstance.mDay].mAttackCount = GetInteger("count");
                    break;

                // -9 is accepted with no state change.
                case -9:
                    break;

                default:
                    DalteRen.instance.MessageNeedReset(code, code);
                    break;
            }
        }
    }

    [DiamondApiConsume]
    public class BuyAttackChance : CommonSnsEvent
    {
        /// <summary>
        /// Kept so that the response can find the member whose bought attack counts changed.
        /// </summary>
        private String mUid = null;

        public BuyAttackChance(String uid) : base("unionbattle.buyChallenge")
        {
            mUid = uid;
            addJsonData("uid", uid);
        }

        protected override void response(int code)
        {
            // The processing mask is hidden before the switch, so it closes whatever code comes
            // back.
            ProcessingMask.Hide();
            switch (code)
            {
                case 0:
                    int gem = GetInteger("gem");
                    int day = GetInteger("day");
                    int boughtSelf = GetInteger("selfbought");
                    int boughtCaeser = GetInteger("caeserbought");

                    // The reply's gem total replaces the player's, and that day's bought counts go
                    // to the member matched by uid; if no member matches, only gems and the day
                    // change.
                    PlayerManager.instance.Player.InitGem(gem);
                    Data.sInstance.mDay = day;
                    {
                        MemberInfo mi = Data.sInstance.SearchMember(mUid);
                        if (mi != null) {
                            mi.mAttackStatus[day].mBoughtAttackCountSelf = boughtSelf;
                            mi.mAttackStatus[day].mBoughtAttackCountCaeser = boughtCaeser;
                        }
                    }
                    break;

                case -1:
                    Data.sInstance.CurrentState = Data.State.Idle;
                    break;

                case -2:
                    Data.sInstance.CurrentState = Data.State.NoEmpire;
                    break;

                case -5:
                    break;

                // -7 sets the state to Ready.
                case -7:
                    Data.sInstance.CurrentState = Data.State.Ready;
                    break;

                // -50 only refreshes the gem total from the reply.
                case -50:
                    int misingGem = GetInteger("gem");
                    PlayerManager.instance.Player.InitGem(misingGem);
                    break;

                // -51 updates the day and the bought counts as success does, but leaves gems
                // unchanged.
                case -51:
                    int missingDay = GetInteger("day");
                    int missingBoughtSelf = GetInteger("selfbought");
                    int missingBoughtCaeser = GetInteger("caeserbought");

                    Data.sInstance.mDay = missingDay;
                    {
                        MemberInfo mi = Data.sInstance.SearchMember(mUid);
                        if (mi != null)
                        {
                            mi.mAttackStatus[missingDay].mBoughtAttackCountSelf = missingBoughtSelf;
                            mi.mAttackStatus[missingDay].mBoughtAttackCountCaeser = missingBoughtCaeser;
                        }
                    }
                    break;

                default:
                    DalteRen.instance.MessageNeedReset(code, code);
                    break;
            }
        }
    }

    public class ChangeOpponent : CommonSnsEvent
    {
        public ChangeOpponent() : base("unionbattle.changeOpponent")
        {
        }

        protected override void response(int code)
        {
            // As in Attack, the opponent uid stays null for every code except 0.
            Data.sInstance.mOpponentUid = null;
            switch (code)
            {
                case 0:
                    // Success differs from Attack only in first replacing the gem total with the
                    // reply's value.
                    int gem = GetInteger("gem");
                    PlayerManager.instance.Player.InitGem(gem);
                    Data.sInstance.mOpponentUid = GetString("opponent_id");
                    Data.sInstance.mBattleId = GetString("battle_id");
                    Data.sInstance.mStarMultiple = GetInteger("starmultiple");
                    PlayerManager.instance.Opponent.GUID = Data.sInstance.mOpponentUid;
                    PlayerManager.instance.battleData.BattleID = Data.sInstance.mBattleId;

                    GetRoleVatEvent roleEvent = new GetRoleVatEvent();
                    roleEvent.setData(false);
                    NSSnsProxy.Instance.addToSendQueue(roleEvent);
                    break;

                case -1:
                    Data.sInstance.CurrentState = Data.State.Idle;
                    break;

                case -2:
                    Data.sInstance.CurrentState = Data.State.NoEmpire;
                    break;

                case -9:
                    break;

                // -50 only refreshes the gem total, and no opponent is set.
                case -50:
                    int missingGem = GetInteger("gem");
                    PlayerManager.instance.Player.InitGem(missingGem);
                    break;

                default:
                    DalteRen.instance.MessageNeedReset(code, code);
                    break;
            }
        }
    }

    public class ReportAttackResult : CommonSnsEvent
    {
        public ReportAttackResult(int star) : base("unionbattle.endBattle")
        {
            // The star count earned in the fight is the only field sent.
            addJsonData("star", star);
        }

        protected override void response(int code)
        {
            // The opponent uid is cleared for every code, ending the current fight in Data.
            Data.sInstance.mOpponentUid = null;
            // Stays null unless the code is 0, and is passed on unchanged.
            List<Item> items = null;

            switch (code)
            {
                case 0:
                    // Each received item is registered with ItemDataManager one at a time.
                    items = ItemDataManager.Instance.deserializeItems(GetArrayList("items"));
                    foreach (Item item in items)
                    {
                        ItemDataManager.Instance.setRecvItem(item);
                    }
                    break;

                case -1:
                    Data.sInstance.CurrentState = Data.State.Idle;
                    break;

                case -2:
                    Data.sInstance.CurrentState = Data.State.NoEmpire;
                    break;

                case -8:
                    break;

                default:
                    DalteRen.instance.MessageNeedReset(code, code);
                    break;
            }

            // The result UI is told about every outcome, success or not, along with the item list
            // or null.
            CocGameManager.instance.resultUI.ResultCome(code == 0, items);
        }
    }

    public class RequestBaseStatus : CommonSnsEvent
    {
        /// <summary>
        /// Receives the outcome callbacks, which the response calls for codes 0, -1 and -2.
        /// </summary>
        private EmpireWarChoiceCardUI mHandler = null;

        public RequestBaseStatus(EmpireWarChoiceCardUI handler) : base("unionbattle.getUnionBattleBaseInfo")
        {
            mHandler = handler;
        }

        protected override void response(int code)
        {
            switch (code)
            {
                case 0:
                    // Ready is forced only from NoEmpire or Idle, so a running war is not moved
                    // back to Ready.
                    if (Data.sInstance.CurrentState != Data.State.Ready && Data.sInstance.CurrentState != Data.State.War)
                        Data.sInstance.CurrentState = Data.State.Ready;   // Ready or War: ignore me

                    Data.sInstance.mOurStar = GetInteger("ourstar");
                    Data.sInstance.mTheirStar = GetInteger("theirstar");
                    Data.sInstance.mTheirName = GetString("theirname");
                    Data.sInstance.mTheirUid = GetString("theiruid");
                    // If reading theirbanner fails, the banner falls back to 0 and the rest of the
                    // response still runs.
                    try
                    {
                        Data.sInstance.mTheirBanner = GetInteger("theirbanner");
                    }
                    catch
                    {
                        Data.sInstance.mTheirBanner = 0;
                    }

                    // The handler is called after all fields are stored, so it can read them from
                    // Data.
                    mHandler.OnResponseWarStarted();
                    break;

                case -1:
                    Data.sInstance.CurrentState = Data.State.Idle;
                    // -1 also stores the shield time from the reply.
                    Data.sInstance.mShieldTime = GetInteger("shield");

                    mHandler.OnResponseNotStart();
                    break;

                case -2:
                    // The handler runs before the state changes to NoEmpire, so it still sees the
                    // earlier state.
                    mHandler.OnResponseNoEmpire();
                    Data.sInstance.CurrentState = Data.State.NoEmpire;
                    break;

                default:
                    DalteRen.instance.MessageNeedReset(code, code);
                    break;
            }
        }
    }

    public class RequestChallengeEmpireList : CommonSnsEvent
    {
        public RequestChallengeEmpireList() : base("unionbattle.searchUnions")
        {
        }

        protected override void response(int code)
        {
            switch (code)
            {
                // -7 is handled exactly like success.
                case -7:
                case 0:
                    Data.sInstance.mOurLossAchievePoint = GetInteger("ourachieve");
                    Data.sInstance.mOurLossStar = GetInteger("ourstar");
                    Data.sInstance.mWarStartedDifftime = GetInteger("difftime");

                    System.Collections.ArrayList halUnion = GetArrayList("unions");
                    // Exactly two challenge entries are built, read from the first two elements of
                    // the unions array.
                    Data.sInstance.mChallengeEmpires = new EmpireInfo[2];
                    for (int i = 0; i != Data.sInstance.mChallengeEmpires.Length; ++i)
                    {
                        System.Collections.Hashtable info = GetHashtable(halUnion[i]);
                        Data.sInstance.mChallengeEmpires[i] = new EmpireInfo();
                        Data.sInstance.mChallengeEmpires[i].mRank = GetInteger(info["rank"]);
                        Data.sInstance.mChallengeEmpires[i].mAchievePoint = GetInteger(info["achieve"]);
                        Data.sInstance.mChallengeEmpires[i].mLossAchievePoint = GetInteger(info["robachieve"]);
                        Data.sInstance.mChallengeEmpires[i].mLossStar = GetInteger(info["robstar"]);
                        Data.sInstance.mChallengeEmpires[i].mName = GetString(info["name"]);
                        Data.sInstance.mChallengeEmpires[i].mUid = GetString(info["uid"]);
                        Data.sInstance.mChallengeEmpires[i].mBanner = GetInteger(info["banner"]);
                    }

                    // The start war page is filled only while the empire war UI is open; otherwise
                    // the data stays in Data.
                    if (EmpireWarUI.sInstance != null)
                    {
                        EmpireWarUI.sInstance.FillPageStartWar();
                    }
                    break;

                case -2:
                    Data.sInstance.CurrentState = Data.State.NoEmpire;
                    break;

                case -3:
                    // -3 forces Ready only from NoEmpire or Idle, leaving Ready and War as they
                    // are.
                    if (Data.sInstance.CurrentState != Data.State.Ready && Data.sInstance.CurrentState != Data.State.War)
                        Data.sInstance.CurrentState = Data.State.Ready;   // Ready or War: ignore me

                    break;

                case -4:
                    break;

                case -5:
                    break;

                default:
                    DalteRen.instance.MessageNeedReset(code, code);
                    break;
            }
        }
    }

    public class RequestDetailStatus : CommonSnsEvent
    {
        public RequestDetailStatus() : base("unionbattle.getUnionBattleInfo")
        {
        }

        protected override void response(int code)
        {
            switch (code)
            {
                case 0:
                    Data.sInstance.CurrentState = Data.State.War;
                    Data.sInstance.mEndTime = GetInteger("endtime");
                    Data.sInstance.mDay = GetInteger("day");

                    {
                        // One MemberInfo is built per element of members, with rank, name, uid and
                        // the stars taken against that member.
                        System.Collections.ArrayList halMember = GetArrayList("members");
                        Data.sInstance.mMembers = new MemberInfo[halMember.Count];
                        for (int i = 0; i != Data.sInstance.mMembers.Length; ++i)
                        {
                            Data.sInstance.mMembers[i] = new MemberInfo();
                            MemberInfo mi = Data.sInstance.mMembers[i];
                            System.Collections.Hashtable info = GetHashtable(halMember[i]);

                            mi.mRank = GetInteger(info["rank"]);
                            mi.mName = GetString(info["name"]);
                            mi.mUid = GetString(info["uid"]);
                            mi.mAttackedStar = GetInteger(info["star"]);

                            // Every member gets exactly three status entries, read from the first
                            // three elements of its status array under keys v, s and c.
                            mi.mAttackStatus = new MemberStatusInfo[3];
                            {
                                System.Collections.ArrayList halStatus = GetArrayList(info["status"]);
                                for (int j = 0; j != mi.mAttackStatus.Length; ++j)
                                {
                                    mi.mAttackStatus[j] = new MemberStatusInfo();
                                    MemberStatusInfo msi = mi.mAttackStatus[j];
                                    System.Collections.Hashtable status = GetHashtable(halStatus[j]);
                                    msi.mAttackCount = GetInteger(status["v"]);
                                    msi.mBoughtAttackCountSelf = GetInteger(status["s"]);
                                    msi.mBoughtAttackCountCaeser = GetInteger(status["c"]);
                                }
                            }
                        }

                        // Sorting puts the current player first and then orders the rest by
                        // ascending rank, which is what Data.kMe relies on.
                        Array.Sort(Data.sInstance.mMembers);
                    }

                    if (EmpireWarUI.sInstance != null)
                    {
                        // The statistic page is filled only while the UI is open.
                        EmpireWarUI.sInstance.FillPageStatistic();
                    }
                    break;

                case -1:
                    Data.sInstance.CurrentState = Data.State.Idle;
                    break;

                case -2:
                    Data.sInstance.CurrentState = Data.State.NoEmpire;
                    break;

                // -100 sets the state to Ready and builds the member list the same way, but with
                // stars and all three days of counts set to zero.
                case -100:
                    Data.sInstance.CurrentState = Data.State.Ready;
                    Data.sInstance.mEndTime = GetInteger("endtime");

                    {
                        System.Collections.ArrayList halMember = GetArrayList("members");
                        Data.sInstance.mMembers = new MemberInfo[halMember.Count];
                        for (int i = 0; i != Data.sInstance.mMembers.Length; ++i)
                        {
                            Data.sInstance.mMembers[i] = new MemberInfo();
                            MemberInfo mi = Data.sInstance.mMembers[i];
                            System.Collections.Hashtable info = GetHashtable(halMember[i]);

                            mi.mRank = GetInteger(info["rank"]);
                            mi.mName = GetString(info["name"]);
                            mi.mUid = GetString(info["uid"]);
                            mi.mAttackedStar = 0;
                            mi.mAttackStatus = new MemberStatusInfo[3];
                            for (int j = 0; j != mi.mAttackStatus.Length; ++j)
                            {
                                mi.mAttackStatus[j] = new MemberStatusInfo();
                                MemberStatusInfo msi = mi.mAttackStatus[j];
                                msi.mAttackCount = 0;
                                msi.mBoughtAttackCountSelf = 0;
                                msi.mBoughtAttackCountCaeser = 0;
                            }
                        }

                        Array.Sort(Data.sInstance.mMembers);
                    }
                    break;

                default:
                    DalteRen.instance.MessageNeedReset(code, code);
                    break;
            }
        }
    }

    public class StartWar : CommonSnsEvent
    {
        public StartWar(String uid) : base("unionbattle.startUnionBattle")
        {
            addJsonData("uid", uid);
        }

        protected override void response(int code)
        {
            switch (code)
            {
                case 0:
                    // A successful start clears the shield time and moves the state to Ready.
                    Data.sInstance.mShieldTime = 0;
                    Data.sInstance.CurrentState = Data.State.Ready;
                    new RequestDetailStatus();
                    break;

                case -2:
                    Data.sInstance.CurrentState = Data.State.NoEmpire;
                    break;

                case -3:
                    if (Data.sInstance.CurrentState != Data.State.Ready && Data.sInstance.CurrentState != Data.State.War)
                        Data.sInstance.CurrentState = Data.State.Ready;   // Ready or War: ignore me
                    break;

                case -5:
                    break;

                case -6:
                    break;

                // -7 moves the state to Idle and stores starttime in mEndTime.
                case -7:
                    Data.sInstance.CurrentState = Data.State.Idle;
                    Data.sInstance.mEndTime = GetInteger("starttime");
                    break;

                default:
                    DalteRen.instance.MessageNeedReset(code, code);
                    break;
            }
        }
    }
}
