using UnityEngine;
using System.Collections.Generic;

namespace DalsaVan
{
    // 地下城城堡：按波次出兵。我方部队进入攻击范围后，每隔 requestInterval 秒放出当前波次的一个士兵
    public class DungeonCastle : WOEBuilding
    {
        protected DungeonCastleData mCastleData;
        protected CryptoFloatVar mAttackRange;
        protected CryptoFloatVar mRequestInterval;
        protected List<DungeonWaveData> mWaves;

        protected int mWave = -1;
        protected List<ArmyData> mLeftArmy = new List<ArmyData>();
        protected bool mSendArmy = false;
        protected float mSendArmyTimer = 0f;

        public float AttackRange
        {
            get { return mAttackRange; }
        }

        // 出兵的位置：城堡右侧中间
        public MapPos birthPoint
        {
            get { return mColliderRect.leftTop + new MapPos(mColliderWidth, mColliderHeight / 2); }
        }

        protected override void InitWithPredefinedData()
        {
            base.InitWithPredefinedData();

            Conf.DungeonCastleConf conf = mBldConf as Conf.DungeonCastleConf;
            mAttackRange = conf.attackRange;
            mRequestInterval = conf.requestInterval;
        }

        public override void Init(ObjectData data)
        {
            base.Init(data);
            mCastleData = mBuildingData as DungeonCastleData;

            mWaves = new List<DungeonWaveData>();
            Conf.ChallengeConf challenge = SnsGameManager.instance.nChallengeCfg;
            if (challenge != null && mCastleData != null)
            {
                mWaves = Conf.BaseConf<Conf.DungeonConfManager>.Instance.Waves(challenge.map_id, mCastleData.order);
            }
        }

        // 进入第 wave 波：准备该波的士兵，等待我方部队进入攻击范围
        public void SetWave(int wave)
        {
            mWave = wave;
            mLeftArmy.Clear();
            mSendArmy = false;
            if (wave >= 0 && wave < mWaves.Count && mWaves[wave] != null)
            {
                foreach (ArmyData data in mWaves[wave].solider_list)
                {
                    mLeftArmy.Add(new ArmyData(data));
                }
            }
            if (mCurState == WOEStateID.STATE_Attack)
            {
                MessageRouter.instance.SendSetStateMessage(WOEStateID.STATE_Seek, uID, uID, 0f);
            }
        }

        public int GetWaveStar(int wave)
        {
            if (wave < 0 || wave >= mWaves.Count || mWaves[wave] == null)
            {
                return 0;
            }
            return mWaves[wave].star;
        }

        // 该波还没放出的士兵数
        public int HasArmy(int wave)
        {
            if (wave != mWave)
            {
                return 0;
            }
            int num = 0;
            foreach (ArmyData data in mLeftArmy)
            {
                num += data.num;
            }
            return num;
        }

        protected override void FindTarget()
        {
            target = WOECamera.instance.activeSceneManager.GetTarget(this);
        }

        // 战斗中空闲即转入索敌（DungeonStateMachine：Idle 到 Seek）
        public override void StateIdle()
        {
            base.StateIdle();
            if (WOECamera.instance.activeSceneManager is BattleSceneManager)
            {
                MessageRouter.instance.SendMessage(WOEMessageID.MSG_ChangeState, uID, uID, 0f);
            }
        }

        public override void StateSeek()
        {
            base.StateSeek();

            if (mTarget != null && HasArmy(mWave) > 0)
            {
                // 回放时士兵由战报生成
                if (!InRecordEventMode)
                {
                    mSendArmy = true;
                    mSendArmyTimer = mRequestInterval;
                }
                MessageRouter.instance.SendMessage(WOEMessageID.MSG_ChangeState, uID, uID, 0f);
            }
        }

        protected void FixedUpdate()
        {
            if (!(WOECamera.instance.activeSceneManager is BattleSceneManager))
            {
                return;
            }
            if (mCurState == WOEStateID.STATE_Seek)
            {
                MessageRouter.instance.SendMessage(WOEMessageID.MSG_RESERVED_Update, uID, uID, 0f);
            }
            if (!mSendArmy)
            {
                return;
            }

            mSendArmyTimer += Time.deltaTime;
            if (mSendArmyTimer < mRequestInterval)
            {
                return;
            }
            mSendArmyTimer -= mRequestInterval;

            while (mLeftArmy.Count > 0 && mLeftArmy[0].num <= 0)
            {
                mLeftArmy.RemoveAt(0);
            }
            if (mLeftArmy.Count == 0)
            {
                mSendArmy = false;
                return;
            }

            ArmyData data = mLeftArmy[0];
            data.num--;
            AvatarData avatar = new AvatarData((WOEObjectID)data.avatar_id, data.level, birthPoint, false);
            BattleSceneManager bsMgr = WOECamera.instance.activeSceneManager as BattleSceneManager;
            bsMgr.OnCreate(avatar);
            bsMgr.RecordData(avatar);
        }
    }
}
