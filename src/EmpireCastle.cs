/*
 * Guild castle building that stores reinforcement troops and, once it enters the attack state in a
 * battle, releases them one at a time near its birth point. Troops live in the castle data's
 * reinforcements list. GetArmy, ConsumeArmy, ConsumeAllArmy and RefillCastleArmy change that list,
 * then recompute the used housing space and rebuild mMilitaryList through InitCastleArmy.
 * StateAttack fills mMilitaryList and arms send mode, and FixedUpdate drains it every half second
 * until the entries run out or housing capacity is reached. Completion, selection and guild
 * membership drive the attack-range ring, the guild badge, the request hint and the operation
 * flags.
 */
using UnityEngine;
using System.Collections.Generic;

public class EmpireCastle : WOEBuilding {
    /// <summary>
    /// Seconds between two troops released in send mode; FixedUpdate subtracts it from the timer
    /// after each release.
    /// </summary>
    private const float SEND_ARMY_INTERVAL = 0.5f;
    public delegate void CastleFullEventHandler();
    /// <summary>
    /// Invoked from GetArmy when an addition makes the used housing space equal the capacity.
    /// </summary>
    public CastleFullEventHandler castleFullEventHandler;

    /// <summary>
    /// Same object as mBuildingData, viewed as guild castle data; assigned in Init, in
    /// ConfirmBuild, and lazily in CompleteUpgrade and Select, and read by the troop and hint
    /// methods below.
    /// </summary>
    protected GuildCastleData mEmpireCastleData;

    // cache preDefined Data
    protected CryptoIntVar mHousingSpace;

    /// <summary>
    /// Housing space used by stored troops, as computed by CalcCurHoused; recomputed after each
    /// change to the reinforcements list.
    /// </summary>
    protected int mCurHoused;
    protected CryptoIntVar mRequestInterval;
    // 攻击范围
    protected float mAttackRange;
    protected OperateHint mOperateHint;

    #region 信誉徽章
    protected EmpireBadge mEmpireBadge;
    #endregion

    #region 模拟出生兵
    /// <summary>
    /// Send-mode cursor into mMilitaryList, time accumulated toward the next release, and whether
    /// releasing is active; StateAttack resets all three.
    /// </summary>
    protected int mSendArmyIndex;
    protected float mSendArmyTimer;
    protected bool mSendArmy;

    /// <summary>
    /// Troops the castle can release: rebuilt in place by InitCastleArmy and replaced by a fresh
    /// list in StateAttack.
    /// </summary>
    protected List<ArmyData> mMilitaryList;

    #endregion


    #region public API


    /// <summary>
    /// Static buffer of incoming troops; Init with player data merges each entry through GetArmy,
    /// then clears and drops the buffer.
    /// </summary>
    public static List<ArmyData> mMilitaryBuf = null;

    #region cache
    public List<ArmyData> militaryList {
        get {
            return mMilitaryList;
        }
    }

    public int housingSpace {
        get {
            return (int)mHousingSpace;
        }
    }

    // 当前已用住宿空间
    public int curHoursed {
        get {
            return mCurHoused;
        }
    }
    /// <summary>
    /// True only when used space exactly equals capacity; gates the full event, the request hint
    /// and the clear-army flag.
    /// </summary>
    public bool fullHoused {
        get {
            return mCurHoused == (int)mHousingSpace;
        }
    }
    public MapPos birthPoint {
        get {
            // Spawn tile for released troops, at a fixed offset from the top-left corner of the
            // castle's collider rectangle.
            return mColliderRect.leftTop + new MapPos(6, 3);
        }
    }
    // 英雄攻击出生城堡的攻击范围
    public float attackRange {
        get {
            return mAttackRange;
        }
    }

    public int lastRequestTime {
        get {
            return (int)mEmpireCastleData.lastRequestTime;
        }
        // Setting marks the building dirty; InitOperateHint and OperateCode compare this time with
        // server time against requestInterval.
        set {
            mEmpireCastleData.lastRequestTime = value;
            mDirty = true;
        }
    }

    public int requestInterval {
        get {
            return (int)mRequestInterval;
        }
    }

    #endregion

    #endregion


    /// <summary>
    /// Zeroes the battle space counter and cached config values before InitWithPredefinedData fills
    /// them, and looks up the attack-range ring under the child named AttackRangeRoot.
    /// </summary>
    protected override void Awake() {
        base.Awake();

        battleArmySpace = 0;

        #region cache
        mHousingSpace = 0;
        mRequestInterval = 0;
        #endregion

        attackRanageBG = transform.FindChild("AttackRangeRoot");
    }

    public override void Clear() {
        base.Clear();
        if (mOperateHint != null) {
            mOperateHint.Clear();
        }
        #region 信誉徽章
        if (null != mEmpireBadge) {
            mEmpireBadge.Clear();
        }
        #endregion
    }

    protected override void InitWithPredefinedData() {
        base.InitWithPredefinedData();

        Conf.EmpireCastleConf cnf = Conf.BaseConf<Conf.BuildingConfManager>.Instance.empireCastle;
        // Clamps level into the upgradeData index range, so with five entries level 0 reads entry
        // 0 and level 7 reads entry 4.
        int level = Mathf.Clamp((int)mLevel, 0, cnf.upgradeData.Count - 1);
        mAttackRange = cnf.attackRange;
        mRequestInterval = cnf.requestInterval;
        mHousingSpace = cnf.upgradeData[level].housingSpace;

        if (attackRanageBG != null) {
            // Ring is scaled to the attack diameter on X and Z; a range of 4 gives a scale of 8 by
            // 1 by 8.
            attackRanageBG.localScale = new Vector3(2 * mAttackRange, 1, 2 * mAttackRange);
        }
    }

    public override void Init(ObjectData data) {
        base.Init(data);

        // Cast must happen before CalcCurHoused, which reads the reinforcements through this
        // field.
        mEmpireCastleData = mBuildingData as GuildCastleData;
        mCurHoused = CalcCurHoused();

        mSendArmy = false;

        if (attackRanageBG != null) {
            attackRanageBG.gameObject.SetActive(false);
        }

        // Only a completed castle gets an operation hint component and may move; InitOperateHint
        // does nothing while the hint is absent.
        if (mEmpireCastleData.isComplete)
        {
            mOperateHint = gameObject.AddComponent<OperateHint>();
             mCanMove = true;
        } else {
            mCanMove = false;
        }

        InitOperateHint();

        // In the build scene the badge shows the player's own guild banner; in any other scene it
        // shows the opponent's.
        if (WOECamera.instance.activeSceneManager is BuildSceneManager) {
            if (PlayerManager.instance.Player.GuildInfo.HasGuild) {
                UpdateEmpireBadge(PlayerManager.instance.Player.GuildInfo.BannerId.ToString());
            }
        } else {
            if (PlayerManager.instance.Opponent.GuildInfo.HasGuild) {
                UpdateEmpireBadge(PlayerManager.instance.Opponent.GuildInfo.BannerId.ToString());
            }
        }
         // 检查是否在虚拟环境
        if(DalsaVan.VirtualSceneSimulator.Instance.IsInVirtualScene) {
            // A virtual scene allows moving even an unfinished castle.
            mCanMove = true;
        }
        // An immovable castle drops its move arrows reference.
        if(!mCanMove) {
            moveArrows = null;
        }
    }

    public override void Init(ObjectData data, PlayerData roleData) {
        base.Init(data);

        mEmpireCastleData = mBuildingData as GuildCastleData;
        // Reinforcements come from the given player data and must be set before InitCastleArmy and
        // CalcCurHoused read them.
        mEmpireCastleData.reinforcements = roleData.reinforcements;

        InitCastleArmy();

        mCurHoused = CalcCurHoused();

        mSendArmy = false;

        if (attackRanageBG != null) {
            attackRanageBG.gameObject.SetActive(false);
        }

        if (mEmpireCastleData.isComplete)
        {
            mOperateHint = gameObject.AddComponent<OperateHint>();
             mCanMove = true;
        } else {
            mCanMove = false;
        }

        InitOperateHint();

        if (WOECamera.instance.activeSceneManager is BuildSceneManager) {
            if (PlayerManager.instance.Player.GuildInfo.HasGuild) {
                UpdateEmpireBadge(PlayerManager.instance.Player.GuildInfo.BannerId.ToString());
            }
        } else {
            if (PlayerManager.instance.Opponent.GuildInfo.HasGuild) {
                UpdateEmpireBadge(PlayerManager.instance.Opponent.GuildInfo.BannerId.ToString());
            }
        }

        // Troops buffered before this castle existed are merged now, after the castle data and
        // army list are ready.
        if (mMilitaryBuf != null) {
            foreach (ArmyData a in mMilitaryBuf) {
                GetArmy(a);
            }
            mMilitaryBuf.Clear();
            mMilitaryBuf = null;
        }

         // 检查是否在虚拟环境
        if(DalsaVan.VirtualSceneSimulator.Instance.IsInVirtualScene) {
            mCanMove = true;
        }
        if(!mCanMove) {
            moveArrows = null;
        }
    }



    /// <summary>
    /// Unlike Init, Reset always shows the player's own guild banner, whichever scene is active.
    /// </summary>
    public override void Reset() {
        base.Reset();



        if (attackRanageBG != null) {
            attackRanageBG.gameObject.SetActive(false);
        }
        InitOperateHint();

        if (PlayerManager.instance.Player.GuildInfo.HasGuild) {
            UpdateEmpireBadge(PlayerManager.instance.Player.GuildInfo.BannerId.ToString());
        }
    }

    /// <summary>
    /// Each physics tick posts an update message for this building; in send mode it also releases
    /// one troop each time the timer passes SEND_ARMY_INTERVAL.
    /// </summary>
    protected void FixedUpdate() {
        int type = 0;

        // City Logic
        MessageRouter.instance.SendMessage(WOEMessageID.MSG_RESERVED_Update, uID, uID, 0f);

        // 只有战斗模式有这个
        if (mSendArmy) {
            if (mMilitaryList.Count <= 0) {
                mSendArmy = false;
                return;
            }

            mSendArmyTimer += Time.deltaTime;
            if (mSendArmyTimer > SEND_ARMY_INTERVAL) {
                ArmyData data = mMilitaryList[mSendArmyIndex];
                // Skips entries with no troops left; running past the last entry ends send mode.
                while (data.num <= 0) {
                    mSendArmyIndex++;
                    if (mSendArmyIndex == mMilitaryList.Count) {
                        mSendArmy = false;
                        return;
                    }
                    data = mMilitaryList[mSendArmyIndex];
                }

                BattleSceneManager bsMgr = null;
                AvatarData avatar = null;
                // Housing space of this troop's avatar type, taken from avatar config.
                type = (int)Conf.BaseConf<Conf.AvatarConfManager>.Instance.GetData((WOEObjectID)data.avatar_id).housingSpace;
                // 如果英雄数量已经到达上限，直接将数据置零，退出发兵模式
                if (battleArmySpace + type > mHousingSpace) {
                    // On overflow the entry is zeroed so later ticks skip it, while the timer
                    // keeps its value and send mode stays on. Example: capacity 20, 18 already
                    // released and a troop of size 3 gives 21, so that entry is dropped.
                    data.num = 0;
                    return;
                }

                battleArmySpace += type;

                // In local battles and empire wars these entries are the same objects held in
                // dungeonMilitaries, so the decrement changes the castle data too.
                data.num--;
                // Subtracting instead of zeroing keeps the overshoot: a timer of 0.52 leaves 0.02
                // toward the next release.
                mSendArmyTimer -= SEND_ARMY_INTERVAL;

                avatar = new AvatarData((WOEObjectID)data.avatar_id, data.level, birthPoint, false);

                bsMgr = WOECamera.instance.activeSceneManager as BattleSceneManager;
                // Troops are spawned and recorded for replay only under a battle scene manager;
                // counts and timer still advance in other scenes.
                if (null != bsMgr) {
                    WOECamera.instance.activeSceneManager.OnCreate(avatar);
                    // Ok, avatars are created, now we need write it to a battle recorder
                    bsMgr.RecordData(avatar);
                }
            }
        }
    }

    public override void StateSeek() {
        base.StateSeek();

        // Once seeking has found a target, a state change message is posted to this building.
        if (mTarget != null) {
            MessageRouter.instance.SendMessage(WOEMessageID.MSG_ChangeState, uID, uID, 0.0f);
        }
    }
    public void StateAttack() {
        mCurState = WOEStateID.STATE_Attack;


        // 回放情况下，服务器没有士兵信息，所以不生成

        if (InRecordEventMode) {
            // In replay the server has no troop data, so send mode is never armed.
            return;
        }

        mSendArmy = true;
        mSendArmyIndex = 0;
        mSendArmyTimer = 0f;

        // A new list replaces mMilitaryList; local battles and empire wars use the dungeon troop
        // objects directly, other battles wrap each reinforcement in a new ArmyData.
        mMilitaryList = new List<ArmyData>();
        if (SnsGameManager.instance.battleType == SnsGameManager.BattleType.LocalBattle
            || SnsGameManager.instance.battleType == SnsGameManager.BattleType.EmpireWar) {
            foreach (ArmyData a in mEmpireCastleData.dungeonMilitaries) {
                mMilitaryList.Add(a);
            }
        } else {
            foreach (ReinforceArmy r in mEmpireCastleData.reinforcements.militaryList) {
                ArmyData data = new ArmyData(r);
                mMilitaryList.Add(data);
            }
        }
    }
    public override void StateIdle() {
        base.StateIdle();

        if (level == 0) {
            mAnim.SetInUpdate();
        }
    }
    public override void StateDestory(int senderID) {
        // In replay mode neither the base destroy nor the badge clearing runs here.
        if (InRecordEventMode) {
            return;
        }

        base.StateDestory(senderID);
        // clean badge
        if (null != mEmpireBadge) {
            mEmpireBadge.Clear();
        }
    }

    protected override void ConfirmBuild() {
        base.ConfirmBuild();

        mEmpireCastleData = mBuildingData as GuildCastleData;
    }


    protected override void CompleteUpgrade() {
        base.CompleteUpgrade();
        if (mEmpireCastleData == null)
            mEmpireCastleData = mBuildingData as GuildCastleData;
        // Current capacity is written into the castle data and the building marked dirty.
        mEmpireCastleData.totalStorage = mHousingSpace;
        mDirty = true;

        // First completed level: the castle becomes complete and movable, shows move arrows and
        // the range ring with its appear animation, resets the guild status in whichever chat
        // system the settings select, and updates a recorded achievement.
        if (mLevel == 1) {
            mEmpireCastleData.isComplete = true;
            mCanMove = true;
            moveArrows = transform.FindChild("MoveArrows");
            if (moveArrows != null) {
                moveArrows.gameObject.SetActive(true);
            }

            // cache ani
            Animation anim = null;
            if (null != attackRanageBG) {
                anim = attackRanageBG.GetChild(0).GetComponent<Animation>();
            }

            if (attackRanageBG != null && mEmpireCastleData.isComplete) {
                attackRanageBG.gameObject.SetActive(true);
                anim.playAutomatically = true;
                anim.Play("AttackRangeAppear");
            }

            if (!Conf.BaseConf<Conf.GameSettingsConfManager>.Instance.NewChat) {
                ChatManager.instance.SetGuildStatus(false);
            } else {
                NewChatManagerV2.instance.SetGuildStatus(false);
            }

            PlayerManager.instance.UpdateRecAchievements(new int[] { 21 }, false);
        } else {

            // Later levels: if the player is in a guild and chat holds a send-soldier message from
            // this player, the soldier counts are refreshed with the new capacity.
            if (PlayerManager.instance.Player.GuildInfo.HasGuild) {

                //update reinforcements soldiers
                if (!Conf.BaseConf<Conf.GameSettingsConfManager>.Instance.NewChat) {
                    for (int i = 0; i < ChatManager.instance.messageList.Count; i++) {
                        if (ChatManager.instance.messageList[i] is MsgSendSoldier && (ChatManager.instance.messageList[i] as MsgSendSoldier).PlayerID == PlayerManager.instance.Player.GUID) {

                            DalteRen.instance.UpdateSoldierVal(curHoursed, housingSpace);
                            break;
                        }
                    }
                } else {
                    if (NewChatManagerV2.instance.IsPlayerSendSolider())
                        DalteRen.instance.UpdateSoldierVal(curHoursed, housingSpace);
                }
            }
            SnsGameManager.instance.BindAllSendData();
        }

        // Runs last because completion or a new capacity can change whether the request hint
        // shows.
        InitOperateHint();
    }
    public override void Select() {
        base.Select();

        if (mEmpireCastleData == null)
            mEmpireCastleData = mBuildingData as GuildCastleData;

        // cache ani
        Animation anim = null;
        if (null != attackRanageBG) {
            anim = attackRanageBG.GetChild(0).GetComponent<Animation>();
        }

        // Ring appears only for a completed castle; the hint is cleared while selected and
        // restored by UnSelect through InitOperateHint.
        if (attackRanageBG != null && mEmpireCastleData.isComplete) {
            attackRanageBG.gameObject.SetActive(true);
            anim.playAutomatically = true;
            anim.Play("AttackRangeAppear");
        }

        if (mOperateHint != null) {
            mOperateHint.Clear();
        }
    }

    public override void UnSelect() {
        base.UnSelect();

        // cache ani
        Animation anim = null;
        if (null != attackRanageBG) {
            anim = attackRanageBG.GetChild(0).GetComponent<Animation>();
        }

        // Ring stays active so the disappear animation can play; Stop first cancels a running
        // appear animation.
        if (attackRanageBG != null && mEmpireCastleData.isComplete) {
            attackRanageBG.gameObject.SetActive(true);
            anim.Stop();
            anim.playAutomatically = true;
            anim.Play("AttackRangeDisappear");
        }
        InitOperateHint();
    }

    #region 信誉徽章
    public void UpdateEmpireBadge(string bannerId) {
        if (mEmpireBadge == null) {
            mEmpireBadge = gameObject.AddComponent<EmpireBadge>();
        }

        // In a high-limit scene during local battles or empire wars the badge is cleared instead
        // of shown.
        if (WOECamera.instance.activeSceneManager is HighLimitSceneManger) {
            if (SnsGameManager.instance.battleType == SnsGameManager.BattleType.LocalBattle || SnsGameManager.instance.battleType == SnsGameManager.BattleType.EmpireWar) {
                mEmpireBadge.Clear();
                return;
            }
        }

        // Badge key is the banner id prefixed with ES.
        string id = "ES" + bannerId;
        mEmpireBadge.Init(mUIYOffset, id);
    }
    #endregion

    public void Join() {
        UpdateEmpireBadge(PlayerManager.instance.Player.GuildInfo.BannerId.ToString());
        // Building operation menu is refreshed before the join request is sent to the server.
        WOECamera.instance.buildSceneManager.UpdateBuildingOperate();

        SocketMessageCenter.instance.SendJoinGuild();
    }


    // 退出公会
     public void Leave() {
        #region 信誉徽章
        if (null != mEmpireBadge) {
            mEmpireBadge.Clear();
        }
        #endregion //信誉徽章

        // Menu refresh happens only when this castle is the selected building.
        if (WOECamera.instance.buildSceneManager.Selected == this.gameObject) {
            WOECamera.instance.buildSceneManager.UpdateBuildingOperate();
        }
    }

    // 获得军队兵营
    public void GetArmy(ArmyData data) {
        bool avatarInCastle = false;
        ReinforceArmy army = null;

        // Adds the incoming count to each entry with the same avatar id and level; when none
        // matches, a new entry is appended. Example: 3 stored plus 2 incoming gives 5.
        foreach (ReinforceArmy a in mEmpireCastleData.reinforcements.militaryList) {
            if (a.avatar_id == data.avatar_id && a.level == (int)data.level) {
                a.num += data.num;
                avatarInCastle = true;
            }
        }

        if (!avatarInCastle) {
            army = new ReinforceArmy(data);
            mEmpireCastleData.reinforcements.militaryList.Add(army);
        }

        // Used space and its copy in the castle data are recomputed after the merge.
        mCurHoused = CalcCurHoused();
        mEmpireCastleData.currentStorage = mCurHoused;

        // Reaching capacity raises the full event and removes the request hint.
        if (fullHoused) {
            if (castleFullEventHandler != null) {
                castleFullEventHandler();
            }
            if (mOperateHint != null) {
                mOperateHint.Clear();
            }
        }

        // Rebuilds the releasable list from the updated reinforcements.
        InitCastleArmy();
    }

    // 消耗部队
    public void ConsumeArmy(Army army) {
        // Removes one troop from the first entry matching avatar and level and drops the entry at
        // zero; the break right after Remove ends the loop, so the list is not enumerated after
        // being changed.
        foreach (ReinforceArmy a in mEmpireCastleData.reinforcements.militaryList) {
            if (a.avatar_id == (int)army.objectID && a.level == army.level) {
                a.num--;
                if (a.num == 0) {
                    mEmpireCastleData.reinforcements.militaryList.Remove(a);
                }
                break;
            }
        }
        mCurHoused = CalcCurHoused();
        mEmpireCastleData.currentStorage = mCurHoused;
        mEmpireCastleData.reinforcements.IsDirty = true;

        InitCastleArmy();
    }

    //消耗所有部队
    public void ConsumeAllArmy() {
        // Empties the reinforcements, so used space recomputes to 0.
        mEmpireCastleData.reinforcements.militaryList.Clear();
        mCurHoused = CalcCurHoused();
        mEmpireCastleData.currentStorage = mCurHoused;
        mEmpireCastleData.reinforcements.IsDirty = true;
        InitCastleArmy();
    }

    protected override void FindTarget() {
        // 寻找目标的方式： 按照距离来决定
        target = WOECamera.instance.activeSceneManager.GetTarget(this);

        // Target choice is left to the scene manager; a found target is recorded as a replay
        // event.
        if (null != target) {
            RecordReplayChangeTargetEvent(target);
        }
    }

    /// <summary>
    /// Sums config housing space times count over the reinforcements: 4 troops of size 5 and 2 of
    /// size 1 give 22.
    /// </summary>
    public int CalcCurHoused() {
        int result = 0;

        foreach (ReinforceArmy a in mEmpireCastleData.reinforcements.militaryList) {
            WOEObjectID avatarId = (WOEObjectID)a.avatar_id;
            result += (int)Conf.BaseConf<Conf.AvatarConfManager>.Instance.GetData(avatarId).housingSpace * a.num;
        }

        return result;
    }

    /// <summary>
    /// Housing space of troops released so far in send mode, compared with mHousingSpace; set to
    /// zero in Awake.
    /// </summary>
    private int battleArmySpace = 0;

    #region 操作提示标签
    private void InitOperateHint() {
        // Shows the request hint when the castle is not full, has a hint component, is not
        // upgrading and the request cooldown is over. Example: interval 600 and last request at
        // 1000; at server time 1500 nothing shows, at 1600 the hint appears.
        if (!fullHoused && mOperateHint != null && mCurState != WOEStateID.STATE_Upgrade) {
            if ((int)DalteRen.instance.GetServerTime() - lastRequestTime >= requestInterval) {
                mOperateHint.Init(mUIYOffset, "OH_REQUEST");
            }
        }
    }
    #endregion

    protected override void SetReplayTarget(ReplayChangedTargetMsg msg) {
        base.SetReplayTarget(msg);
    }


    public override void StateReplayDestroy(WOEMessage msg) {
        base.StateReplayDestroy(msg);

        // Replay destroy clears the badge, as StateDestory does outside replay.
        if (null != mEmpireBadge) {
            mEmpireBadge.Clear();
        }
    }

    // 初始化城堡士兵
    private void InitCastleArmy() {
        ArmyData data = null;

        // Creates the list on first use, otherwise empties it before refilling.
        if (null == mMilitaryList) {
            mMilitaryList = new List<ArmyData>();
        } else {
            mMilitaryList.Clear();
        }

        // Local battles and empire wars take the dungeon troops as they are; other modes copy the
        // reinforcements, skipping entries with no troops.
        if (SnsGameManager.instance.battleType == SnsGameManager.BattleType.LocalBattle
            || SnsGameManager.instance.battleType == SnsGameManager.BattleType.EmpireWar) {
            foreach (ArmyData a in mEmpireCastleData.dungeonMilitaries) {
                mMilitaryList.Add(a);
            }
        } else {
            foreach (ReinforceArmy r in mEmpireCastleData.reinforcements.militaryList) {
                // 数量为0的士兵不留在城堡内
                if (0 >= r.num)
                    continue;
                data = new ArmyData(r);
                mMilitaryList.Add(data);
            }
        }
    }

    // 重置城堡士兵
    public void RefillCastleArmy() {
        // Points the castle data at the player's current reinforcements, then rebuilds the list
        // and used space; currentStorage is not written here.
        PlayerData role = PlayerManager.instance.Player;
        mEmpireCastleData.reinforcements = role.reinforcements;
        InitCastleArmy();
        mCurHoused = CalcCurHoused();
    }


    #region reward related

    public override int OperateCode {
        get {
            int result = 0;
            result = base.OperateCode;
            // Without a build manager only the base flags are returned.
            if (null == BuildMgr) {
                return result;
            }
            result |= UpgradeCode;

            // Completed castles offer viewing the empire, plus requesting troops when the player
            // is in a guild.
            if (((BuildingData as GuildCastleData)).isComplete) {
                if (PlayerManager.instance.Player.GuildInfo.HasGuild) {
                    result |= BuildingOperate.Type.OPERATE_RequestArmy;
                }
                result |= BuildingOperate.Type.OPERATE_ViewEmpire;
            }

            if (fullHoused) {
                // do nothing
            } else {
                // Clear-army is offered only while not full, during the request cooldown, and when
                // at least one accelerate item remains. Example: interval 600, last request at
                // 1000, now 1300 and one item left sets the flag.
                if ((int)DalteRen.instance.GetServerTime() - lastRequestTime < requestInterval) {
                    BOClearArmy.EmpireAccConf AccCnf = Conf.BaseConf<Conf.GameplayConfManager>.Instance.GetConfig<BOClearArmy.EmpireAccConf>();
                    int number = ItemDataManager.Instance.getLeftNumber(AccCnf.empire_acc_code);

                    if (number > 0)
                        result |= BuildingOperate.Type.OPERATE_ClearArmy;
                }
            }
            return result;
        }
    }

    #endregion //reward related
}
