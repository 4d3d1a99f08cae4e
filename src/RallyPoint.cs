using UnityEngine;
using System.Collections.Generic;

// 英雄的防守点：英雄守在防守点周围，战斗中有敌军进入防守范围时，英雄出击
public class RallyPoint : WOEBuilding
{
    public delegate void ConfirmDefenceDelegate(RallyPoint rp);
    public ConfirmDefenceDelegate confirmDefenceDel;

    protected WOEObjectID mHeroID = WOEObjectID.ID_None;
    protected CryptoFloatVar mAttackRange;
    protected List<MapPos> mMovePosList = new List<MapPos>();

    // 守在这里的英雄
    public WOEObjectID heroID
    {
        get { return mHeroID; }
        set
        {
            mHeroID = value;
            RallyPointData data = mBuildingData as RallyPointData;
            if (data != null)
            {
                data.heroID = (int)value;
            }
            mDirty = true;
        }
    }

    public float attackRange
    {
        get { return mAttackRange; }
    }

    public Hero hero
    {
        get
        {
            if (mHeroID == WOEObjectID.ID_None)
            {
                return null;
            }
            SceneManager sceneManager = WOECamera.instance.activeSceneManager;
            Hero ret = FindHero(sceneManager.GetArmyList());
            if (ret == null)
            {
                ret = FindHero(sceneManager.GetEnemyArmyList());
            }
            return ret;
        }
    }

    private Hero FindHero(List<WOEAvatar> armyList)
    {
        foreach (WOEAvatar avatar in armyList)
        {
            Hero h = avatar as Hero;
            if (h != null && h.objectID == mHeroID && h.campID == uID)
            {
                return h;
            }
        }
        return null;
    }

    protected override void InitWithPredefinedData()
    {
        base.InitWithPredefinedData();

        Conf.RallyPointConf conf = mBldConf as Conf.RallyPointConf;
        mAttackRange = conf.attackRange;
    }

    public override void Init(ObjectData data)
    {
        base.Init(data);

        RallyPointData rpData = mBuildingData as RallyPointData;
        if (rpData != null)
        {
            mHeroID = (WOEObjectID)rpData.heroID;
        }
        UpdateMovePosList();
    }

    protected override void ConfirmBuild()
    {
        base.ConfirmBuild();
        UpdateMovePosList();
        if (confirmDefenceDel != null)
        {
            confirmDefenceDel(this);
        }
    }

    protected override void CompleteMove()
    {
        base.CompleteMove();
        UpdateMovePosList();
    }

    // 英雄在防守点周围的随机位置
    public MapPos GetHeroPosition()
    {
        int index = Random.Range(0, mMovePosList.Count);
        return mMovePosList[index];
    }

    private void UpdateMovePosList()
    {
        mMovePosList.Clear();
        Vector3 worldPos = WOEUtility.MapPosToWorldPos(mOldBuildingRect.leftTop, ObjectType.OT_Building);
        worldPos.x -= 0.3333333f;
        worldPos.z += 0.3333333f;

        MapPos startPos = WOEUtility.WorldPosToMapPos(worldPos, ObjectType.OT_Avatar);
        for (int i = 0; i < mBuildingRect.width * 3; ++i)
        {
            for (int j = 0; j < mBuildingRect.height * 3; ++j)
            {
                MapPos pos = startPos + new MapPos(i, j);
                if (!mOldColliderRect.Contain(pos))
                {
                    mMovePosList.Add(pos);
                }
            }
        }
        if (mMovePosList.Count == 0)
        {
            mMovePosList.Add(new MapPos(mOldColliderRect.leftTop));
        }
    }

    protected override void FindTarget()
    {
        Hero h = hero;
        if (h == null || !h.gameObject.activeSelf)
        {
            return;
        }
        target = WOECamera.instance.activeSceneManager.GetTarget(this, h);
    }

    // 有敌军进入防守范围时转入攻击
    public override void StateSeek()
    {
        base.StateSeek();
        if (mTarget != null)
        {
            MessageRouter.instance.SendMessage(WOEMessageID.MSG_ChangeState, uID, uID, 0f);
        }
    }

    // 英雄出击
    public void StateAttack()
    {
        mCurState = WOEStateID.STATE_Attack;

        Hero h = hero;
        if (h == null)
        {
            return;
        }
        h.rp = this;
        if (!InRecordEventMode)
        {
            h.target = mTarget;
        }
        MessageRouter.instance.SendSetStateMessage(WOEStateID.STATE_Seek, h.uID, h.uID, 0f);
    }

    // 战斗中，寻敌状态每帧检查防守范围
    protected void FixedUpdate()
    {
        if (mCurState == WOEStateID.STATE_Seek && WOECamera.instance.activeSceneManager is HighLimitSceneManger)
        {
            MessageRouter.instance.SendMessage(WOEMessageID.MSG_RESERVED_Update, uID, uID, 0f);
        }
    }
}
