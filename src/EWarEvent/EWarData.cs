/*
 * Holds the empire war state shared by the request responses. A single Data instance, reached
 * through sInstance, keeps the war state, both sides' stars, the challenge candidates, the member
 * list and the current fight. The small record types those fields use are declared alongside it,
 * and MemberInfo sorts the current player first, which Data.kMe relies on.
 */
using System;
using Inv;
using CustomAttributes;

namespace EWarEvent
{
    public class Data
    {
        public enum State
        {
            // no empire
            NoEmpire,

            // there is empire
            Idle,

            // ready for start war
            Ready,

            // ew started
            War,
        };
        /// <summary>
        /// Index of the current player in mMembers, valid only after the list has been sorted.
        /// </summary>
        public const int kMe = 0;

        public static Data sInstance = null;
        private State mEmpireWarState = State.NoEmpire;
        public State CurrentState
        {
            get
            {
                return mEmpireWarState;
            }
            set
            {
                // Only a real change marks the data dirty; setting the same state again leaves the
                // flag as it was.
                if (mEmpireWarState != value)
                    mIsDirty = true;

                mEmpireWarState = value;
            }
        }
        private bool mIsDirty = false;
        public bool IsDirty { get { return mIsDirty; } }

        public int mShieldTime = 0;
        public int mOurStar = 0;
        public int mTheirStar = 0;
        public String mTheirName = null;
        public String mTheirUid = null;
        public int mTheirBanner = 0;

        public int mOurLossAchievePoint = 0;
        public int mOurLossStar = 0;
        public int mWarStartedDifftime = 0;
        public EmpireInfo[] mChallengeEmpires = null;

        public int mEndTime = 0;
        public int mDay = 0;
        public MemberInfo[] mMembers = null;

        public String mOpponentUid = null;
        public String mBattleId = null;
        /// <summary>
        /// Starts at 1 and is replaced by the starmultiple field of a successful attack or opponent
        /// change.
        /// </summary>
        public int mStarMultiple = 1;

        public CryptoIntVar mStar = new CryptoIntVar(0);

        /// <summary>
        /// Searches linearly by uid and returns the first match, or null when the list is unset or
        /// nothing matches.
        /// </summary>
        public MemberInfo SearchMember(String uid)
        {
            if (mMembers == null)
                return null;

            foreach (MemberInfo mi in mMembers)
            {
                if (mi.mUid == uid)
                    return mi;
            }

            return null;
        }
    }

    public class EmpireInfo
    {
        public int mRank = 0;
        public int mAchievePoint = 0;
        public int mLossAchievePoint = 0;
        public int mLossStar = 0;
        public String mName = null;
        public String mUid = null;
        public int mBanner = 0;
    }

    public class MemberStatusInfo
    {
        /// <summary>
        /// A base of 2 plus both kinds of bought attacks, so one bought by self and one by the
        /// other gives 4.
        /// </summary>
        public int MaxAttackCount { get { return mBoughtAttackCountSelf + mBoughtAttackCountCaeser + 2; } }

        public int mAttackCount = 0;
        public int mBoughtAttackCountSelf = 0;
        public int mBoughtAttackCountCaeser = 0;
    }

    public class MemberInfo : IComparable<MemberInfo>
    {
        public int mRank = 0;
        public String mName = null;
        public String mUid = null;
        public MemberStatusInfo[] mAttackStatus = null;
        public int mAttackedStar = 0;

        /// <summary>
        /// The current player always sorts first, and the rest sort by ascending rank, so ranks 3,
        /// 1 and 2 with the player at rank 2 give the player first, then 1, then 3.
        /// </summary>
        public int CompareTo(MemberInfo mi)
        {
            bool thisIsMe = PlayerManager.instance.Player.GUID == mUid;
            bool otherIsMe = PlayerManager.instance.Player.GUID == mi.mUid;
            if (thisIsMe != otherIsMe) {
                return thisIsMe ? -1 : 1;
            }
            return this.mRank.CompareTo(mi.mRank);
        }
    }
}
