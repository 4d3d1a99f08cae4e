/*
 * Base scene manager for battle scenes. It attaches a state machine to each battlefield object
 * according to its object ID, starts and stops the battle AI, and scores the fight as buildings
 * fall. Enter resets the per-battle flags, OnCreate wakes idle defences, traps and rally points,
 * StartBattle pushes active NPCs into seeking, and EndBattle idles surviving armies and defences.
 * ObjectDestroyed adds each building's configured destroy rate into a damage percentage and awards
 * stars, reporting changes through the UpdateStarCount and UpdateDamagePercent hooks that
 * subclasses implement.
 */
using System;
using System.Collections.Generic;

public abstract class HighLimitSceneManger : SceneManager
{
    protected int mBattleStar;
    /// <summary>
    /// Denominator of overallDamageRatio. Enter leaves it untouched while resetting the destroyed
    /// rate.
    /// </summary>
    protected int mBuildingTotalDestoryRate;
    protected int mDestroyedRate;
    protected bool mHalfDestroyed;
    protected bool mTotalDestroyed;
    protected bool mBattleStart;
    protected bool mBattleEnd;
    protected bool mTownCenterDestroyed;

    protected abstract void UpdateStarCount(int star);

    protected abstract void UpdateDamagePercent(int percent);

    public int star { get { return mBattleStar; } }

    /// <summary>
    /// A destroyed town centre adds a flat 1000, so it outranks any damage percentage: 62% with the
    /// town centre gone scores 1062, while 99% without it scores 99.
    /// </summary>
    public int score { get { return overallDamageRatio + (mTownCenterDestroyed ? 1000 : 0); } }

    public int overallDamageRatio
    {
        get
        {
            // The ratio is truncated to a whole percent and floored at 1: 37 of 120 gives 0.308,
            // which becomes 30, and 0 destroyed reports 1.
            float damageRateF = (float)mDestroyedRate / (float)mBuildingTotalDestoryRate;
            int damageRateI = (int)(100f * damageRateF);
            if (damageRateI <= 0)
                damageRateI = 1;
            return damageRateI;
        }
    }

    //场景进入
    public override void Enter()
    {
        base.Enter();
        //初始化数据
        mBattleStar = 0;
        mDestroyedRate = 0;
        mHalfDestroyed = false;
        mTotalDestroyed = false;
        mBattleStart = false;
        mBattleEnd = false;
        mTownCenterDestroyed = false;

        MagicLighting.ResetData();
        MagicEarthquake.ResetData();
    }

    //场景创建
    public override void OnCreate(List<ObjectData> initData)
    {
        base.OnCreate(initData);
        //激活本地建筑AI
        foreach (var pair in mDictDefense)
        {
            if (pair.Value.State == WOEStateID.STATE_Idle)
            {
                MessageRouter.instance.SendMessage(WOEMessageID.MSG_ChangeState, pair.Value.uID, pair.Value.uID);
            }
        }

        foreach (var obj in mDictTrap.Values)
        {
            if (obj.State == WOEStateID.STATE_Idle)
            {
                MessageRouter.instance.SendMessage(WOEMessageID.MSG_ChangeState, obj.uID, obj.uID);
            }
        }

        foreach (var obj in mDictRallyPoint.Values)
        {
            if (obj.State == WOEStateID.STATE_Idle)
            {
                MessageRouter.instance.SendMessage(WOEMessageID.MSG_ChangeState, obj.uID, obj.uID);
            }
        }
    }

    //为战场物件嫁接状态机
    protected override void AttachStateMachine(WOEObject obj)
    {
        // Branches are tested in order, so an ID takes the first branch it matches.
        if (obj.objectID == WOEObjectID.AID_Worker || obj.objectID == WOEObjectID.AID_Farmer)
        {
            WOEStateMachine stateMachine = obj.gameObject.AddComponent<NPCStateMachine>();
            obj.SetStateMachine(stateMachine);
        }
        else if (obj.objectID >= WOEObjectID.AID_Footman && obj.objectID < WOEObjectID.AID_Footman + PlayerData.SoliderTypeCount)
        {
            WOEStateMachine stateMachine = obj.gameObject.AddComponent<ArmyStateMachine_BattleMode>();
            obj.SetStateMachine(stateMachine);

            if (!mBattleEnd)
            {
                //入场
                MessageRouter.instance.SendMessage(WOEMessageID.MSG_RESERVED_Enter, obj.uID, obj.uID);
            }
        }
        else if (obj.objectID > WOEObjectID.HID_Begin && obj.objectID < WOEObjectID.HID_End)
        {
            Hero hero = obj as Hero;
            if (null != hero)
            {
                //先摘掉建造组件
                WOEStateMachine oldStateMachine = obj.GetComponent<WOEStateMachine>();
                if (null != oldStateMachine)
                {
                    UnityEngine.Object.DestroyImmediate(oldStateMachine);
                }

                if (hero.friend)
                {
                    WOEStateMachine stateMachine = obj.gameObject.AddComponent<HeroStateMachine>();
                    obj.SetStateMachine(stateMachine);

                    if (!mBattleEnd)
                    {
                        //入场
                        MessageRouter.instance.SendMessage(WOEMessageID.MSG_RESERVED_Enter, obj.uID, obj.uID);
                    }
                }
                else
                {
                    WOEStateMachine stateMachine;
                    // Enemy heroes use the hero machine only in replays. In a live battle they get
                    // the build-mode army machine.
                    if (this is ReplaySceneManager)
                    {
                        stateMachine = obj.gameObject.AddComponent<HeroStateMachine>();
                    }
                    else
                    {
                        stateMachine = obj.gameObject.AddComponent<ArmyStateMachine_BuildMode>();
                    }
                    obj.SetStateMachine(stateMachine);
                }

            }
        }
        else if (obj.objectID >= WOEObjectID.BID_ArcherTower && obj.objectID <= WOEObjectID.BID_AntiAirTower ||
            obj.objectID == WOEObjectID.BID_HellTower || obj.objectID == WOEObjectID.BID_GuardianEagle || obj.objectID == WOEObjectID.BID_SlimeTower ||
            obj.objectID > WOEObjectID.TID_Begin && obj.objectID < WOEObjectID.TID_End)
        {
            WOEStateMachine stateMachine = obj.gameObject.AddComponent<DefenceStateMachine>();
            obj.SetStateMachine(stateMachine);
        }
        else if (obj.objectID == WOEObjectID.BID_EmpireCastle)
        {
            WOEStateMachine stateMachine = obj.gameObject.AddComponent<EmpireCastleStateMachine>();
            obj.SetStateMachine(stateMachine);
        }
        else if (obj.objectID == WOEObjectID.BID_RallyPoint)
        {
            WOEStateMachine stateMachine = obj.gameObject.AddComponent<RallyPointStateMachine>();
            obj.SetStateMachine(stateMachine);
        }
        else if (obj.objectID == WOEObjectID.BID_Dungeon_Castle)
        {
            WOEStateMachine stateMachine = obj.gameObject.AddComponent<DungeonStateMachine>();
            obj.SetStateMachine(stateMachine);
        }
        else if ((int)obj.objectID <= 800 || (int)obj.objectID >= 899)
        {
            WOEStateMachine stateMachine = obj.gameObject.AddComponent<BuildingStateMachine>();
            obj.SetStateMachine(stateMachine);
        }
    }

    //战斗开始
    public virtual void StartBattle()
    {
        // The spawn pool is created only when the SwitchBranch config's branch is not 1. EndBattle
        // destroys it under the same test.
        if (Conf.BaseConf<Conf.GameSettingsConfManager>.Instance.GetConfig<Conf.GameplayConfManager.SwitchBranch>().branch != 1)
        {
            SpawnPoolManager.Instance.CreateSpwanPool();
        }

        mBattleStart = true;

        //糟糕的设计，这里为了跳过idle状态强制转换 - -
        foreach (var obj in mDictNpc.Values)
        {
            NPC npc = obj as NPC;
            // inBattle ensures each active NPC is forced into Seek only once, and its pending
            // delayed messages are removed after the switch.
            if (null != npc && npc.gameObject.activeSelf && !npc.inBattle)
            {
                npc.inBattle = true;
                MessageRouter.instance.SendNpcSetStateMessage(WOEStateID.STATE_Seek, npc.uID, npc.uID);

                //清理消息
                MessageRouter.instance.RemoveDelayedMessage(npc.uID);
            }
        }

        RecordHeroUids();
    }

    //战场结束
    public virtual void EndBattle()
    {
        if (Conf.BaseConf<Conf.GameSettingsConfManager>.Instance.GetConfig<Conf.GameplayConfManager.SwitchBranch>().branch != 1)
        {
            SpawnPoolManager.Instance.DestorySpawnPool();
        }

        // Set before the armies are cleared, so units attached afterwards skip their entrance
        // message.
        mBattleEnd = true;

        ClearArmies(mDictArmy);
        ClearArmies(mDictEnemyArmy);
        ClearArmies(mDictBattleArmy);
        ClearArmies(mDictBattleEnemyArmy);

        foreach (var defence in mDictDefense.Values)
        {
            // Destroyed and upgrading defences keep their state. All others are idled and their
            // attack components stopped.
            if (defence.State != WOEStateID.STATE_Destroy && defence.State != WOEStateID.STATE_Upgrade)
            {
                MessageRouter.instance.SendSetStateMessage(WOEStateID.STATE_Idle, defence.uID, defence.uID);

                if (null != defence.attackComponent)
                {
                    defence.attackComponent.Stop();
                }
            }
        }
    }

    /// <summary>
    /// 强制枚举敌兵，确保所有兵都进行了索敌。弥补了敌兵进入战场过程中索敌漏掉的情况（不理解，可是这样确实解决了bug）
    /// </summary>
    public void UpdateAI()
    {
        // Re-sends Seek to every enemy unit in either enemy dictionary that is already in Seek,
        // making each search for targets again. Units in other states are left alone.
        foreach (var obj in mDictEnemyArmy.Values)
        {
            if (obj.State == WOEStateID.STATE_Seek)
            {
                MessageRouter.instance.SendSetStateMessage(WOEStateID.STATE_Seek, obj.uID, obj.uID);
            }
        }

        foreach (var obj in mDictBattleEnemyArmy.Values)
        {
            if (obj.State == WOEStateID.STATE_Seek)
            {
                MessageRouter.instance.SendSetStateMessage(WOEStateID.STATE_Seek, obj.uID, obj.uID);
            }
        }
    }

    //建筑被摧毁回调
    public void ObjectDestroyed(WOEObject obj)
    {
        // Walls never count toward damage or stars. A town centre gives one star; damage first
        // reaching 50% and then reaching 100% each give one more.
        if (obj.objectID != WOEObjectID.BID_Wall)
        {
            int rate = (int)Conf.BaseConf<Conf.BuildingConfManager>.Instance.GetData(obj.objectID).destoryRate;
            mDestroyedRate += rate;

            if (obj.objectID == WOEObjectID.BID_TownCenter)
            {
                UpdateAchievementState();
                mBattleStar++;
                UpdateStarCount(mBattleStar);

                mTownCenterDestroyed = true;
            }

            int percent = overallDamageRatio;
            UpdateDamagePercent(percent);

            // Example: with a total of 200 and a destroyed rate that reaches 104, damage is 52%,
            // so the star is awarded on this call and mHalfDestroyed stops it repeating.
            if (percent >= 50 && !mHalfDestroyed)
            {
                UpdateAchievementState();
                mBattleStar++;
                UpdateStarCount(mBattleStar);

                mHalfDestroyed = true;
            }

            // Reached only when the destroyed rate hits the full total. Unlike the other two
            // stars, this one does not call UpdateAchievementState, but it does fire
            // TotalDestroyedEvent.
            if (percent == 100 && !mTotalDestroyed)
            {
                mBattleStar++;
                UpdateStarCount(mBattleStar);
                mTotalDestroyed = true;

                TotalDestroyedEvent();
            }
        }
    }


    protected virtual void TotalDestroyedEvent()
    {
    }

    /// <summary>
    /// 更新达成成就的状
    /// </summary>
    protected virtual void UpdateAchievementState()
    {
    }

    protected int[,] BattleMapNodes
    {
        get
        {
            // Builds a fresh 44×44 grid from MapManager's arrayMap on every get. Cells default to
            // Empty, cells holding a Wall become Wall, and walls with any corners become
            // WallCorner; other objects stay Empty.
            int[,] arrayNodes = new int[44, 44];
            for (int i = 0; i < 44; i++)
            {
                for (int j = 0; j < 44; j++)
                {
                    arrayNodes[i, j] = (int)MapNodeType.Empty;
                    if (null == MapManager.instance.arrayMap[i, j])
                        continue;
                    Wall wall = MapManager.instance.arrayMap[i, j] as Wall;
                    if (null == wall)
                        continue;
                    arrayNodes[i, j] = (int)MapNodeType.Wall;
                    if (wall.Corners > 0)
                        arrayNodes[i, j] = (int)MapNodeType.WallCorner;
                }
            }
            return arrayNodes;
        }
    }


    #region 私有功能接口

    private void ClearArmies(WorseDictionary<int, WOEObject> dict)
    {
        foreach (var army in dict.Values)
        {

            // Destroyed units are skipped; every other unit is idled and its attack component, if
            // any, is stopped.
            if (army.State == WOEStateID.STATE_Destroy)
            {
                continue;
            }
            MessageRouter.instance.SendSetStateMessage(WOEStateID.STATE_Idle, army.uID, army.uID);

            if (null != army.attackComponent)
            {
                army.attackComponent.Stop();
            }
        }
    }

    #endregion
}
