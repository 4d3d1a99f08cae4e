/*
 * Runs a hero unit in battle. InitWithPredefinedData sets base stats from HeroConf at the hero's
 * level. Init then adds stored or dungeon hp, equipment benefits, a scene-dependent hp bonus and
 * NPC boosts, and sets up the skill component, a pet avatar and a weapon effect. Engine state
 * callbacks change state by sending messages through MessageRouter, and the useSkill flag turns
 * the next move or finished attack into STATE_Skill. In a hero dungeon a second state layer
 * (IdleHeroState or BattleHeroState) starts and is updated from FixedUpdate.
 */
using Conf;
using System.Collections.Generic;
using UnityEngine;
using WoePet;
using DalsaVan;
using Gof;
using System.Collections;
using Inv;
using SgJson;
using EConfig;

[RequireComponent(typeof(WOESkill))]
public class Hero : Army
{
    public enum NewStateSk
    {
        None,Idle,Battle
    }

    /// <summary>
    /// Asset bundle name used by every load and free of the weapon effect bundle below.
    /// </summary>
    const string cCfxAbName = "heroes/artifacts";
    protected HeroData mHeroData;
    protected WOESkill mSkill;
    /// <summary>
    /// Read by StateMove and AttackCompleteDelegate, which use it up by switching to STATE_Skill
    /// and clearing it.
    /// </summary>
    protected bool mUseSkill = false;

    protected Transform mAvatarRoot;
    public bool useSkill
    {
        set { mUseSkill = value; }
        get { return mUseSkill; }
    }

    public RallyPoint rp;
    /// <summary>
    /// 普通模式英雄的位置从RallyPoint获取。搜索状态时looKAt RallyPoint时会修改位置，只修改一次。
    /// </summary>
    public bool hasSetDefPos = false;

    //--------------------------------
    //		英雄配置
    //--------------------------------
    HeroConf preHeroDt = null;

    //--------------------------------
    //        Hero UI宠物
    //-------------------------------
    protected WoePet.UIWoePet mUIPet;
    protected WoePet.PetData mPetData;

    //字魂UI....
    public Transform uiArtifactRoot;
    /// <summary>
    /// Weapon effect currently shown under uiArtifactRoot; while it is non-null the artifacts
    /// bundle is held and must be freed.
    /// </summary>
    GameObject mGoSwordCfx;

    public HeroData heroData
    {
        get{
            return mHeroData;
        }
    }

    public int Armor {
        get { return (int)mArmorValue; }
    }

    public float Speed
    {
        get { return mMovementSpeed; }
    }

    public Vector3 forward
    {
        get
        {
            // Returns zero when the Avatar child was not found in Awake.
            if (mAvatarRoot == null)
                return Vector3.zero;
            return mAvatarRoot.forward;
        }
    }

    protected override void Awake()
    {
        base.Awake();

        /// 英雄的mRoot获取的是美术给的Avatar底下的“Skin”节点 。
        /// 由于View的特性，此节点中会挂着UIPanel，所以无法做英雄的朝向动画。
        /// 因此，现在将mRoot为“Avatar”，“Avatar”底下一个空物体，放集中炸弹Image。
        /// 将mAvatarRoot底下的子物体改为mRoot就能获得同原先一样的效果。
        mAvatarRoot = mRoot.FindChild("Avatar");
    }

    protected override void InitWithPredefinedData()
    {
        HeroConf dt = BaseConf<HeroConfManager>.Instance.GetData(objectID);

        mUIYOffset = dt.uiYOffset;

        // The upgrade table is zero-based while mLevel counts from 1, and the clamp keeps the
        // index in range. For example, mLevel 5 with three entries gives index 2, and mLevel 0
        // gives 0.
        int level = Mathf.Clamp( mLevel - 1, 0, dt.upgradeData.Count -1);
        mTotalHP = (int)dt.upgradeData[level].hitPoints;
        // 父类方法中 从 mHeroData 选取英雄等级，设置最大值。
        if (mHeroData != null)
        {
            // Keeps the data's base hp in step with the config, so FixedDungeonHeroHp can start
            // the hero with full base hp inside a hero dungeon.
            mHeroData.BasicHp = (int)dt.upgradeData[level].hitPoints;
        }

        mMovementSpeed = (float)dt.movementSpeed;
        mAttackComponent.favoriteTarget = dt.favoriteTarget;
        mAttackComponent.targets = dt.targets;
        mAttackComponent.damageType = dt.damageType;
        mAttackComponent.range = (float)dt.attackRange;
        mAttackComponent.areaRange = (float)dt.areaAttackRange;
        mAttackComponent.interval = (float)dt.attackInterval;
        mAttackComponent.damage = dt.upgradeData[level].attackValue;
        int mMaxLevel = BaseConf<AvatarConfManager>.Instance.GetMaxLevel(objectID);
        // damageMax is read at the index returned by AvatarConfManager's max level, not at the
        // clamped level used above.
        mAttackComponent.damageMax = dt.upgradeData[mMaxLevel].attackValue;
        mAttackComponent.additionalEffect = (int)dt.additionalEffect;
        // Any positive config value turns camera shake on.
        mAttackComponent.shakeCamera = dt.shakeCamera > 0 ? true : false;
        mArmyType = dt.armyType;
        mArmorValue = (int)dt.upgradeData[level].armorValue;
    }

    /// <summary>
    /// 当前场景是否为异蜀场景
    /// 英雄血继承当前场景中血松动结果
    /// Dungeon 异蜀相关，之后需抽象到异蜀中
    /// </summary>
    private void FixedDungeonHeroHp()
    {
        BattleSceneManager m = null;
        if (WOECamera.instance.activeSceneManager is BattleSceneManager)
        {
            m = WOECamera.instance.activeSceneManager as BattleSceneManager;
        }
        // Outside a hero dungeon the hero starts with the hp stored in its data, so damage carries
        // over between battles; inside one it starts from the base hp.
        if (null != m && m.InHeroDungeon)
        {
            mCurHP = mHeroData.BasicHp;
        }
        else
        {
            mCurHP = mHeroData.hp;
        }
    }

    public override void  Init(ObjectData data)
    {
        float value = 0;

        mHeroData = data as HeroData; 
        hasSetDefPos = false;

        //异蜀设计
        FixedDungeonHeroHp();
        
        // mCurHP is already chosen here, and every bonus that follows adds on top of it.
        base.Init(data);

        CreatePet();

        // If the game doesn't have Item system, we exit this scope.
        if (Conf.BaseConf<GameSettingsConfManager>.Instance.hasItemSystem)
        {
            // Null entries and items that are not IsValid are skipped. Within a valid item each
            // benefit adds to one stat, and attributes other than defense, hit, hp and speed are
            // ignored.
            foreach (Equipment it in mHeroData.equipment_list)
            {
                if (it == null)
                    continue;

                if (!it.IsValid)
                    continue;

                List<Item.Benefit> benefits = it.Benefits;

                foreach (Item.Benefit b in benefits)
                {
                    // The value is read as a float and truncated for the integer stats. For
                    // example, 2.7 adds 2 to armor but 2.7 to speed.
                    value = (float)b.val;
                    switch (b.att)
                    {
                        case Attrs.defense:
                            mArmorValue += (int)value;
                            break;
                        case Attrs.hit:
                            // Hit raises both ends of the damage range by the same amount.
                            mAttackComponent.damage += (int)value;
                            mAttackComponent.damageMax += (int)value;

                            break;
                        case Attrs.hp:

                            // Hp raises current and total together, so the amount of missing hp
                            // stays the same.
                            mCurHP += (int)value;
                            mTotalHP += (int)value;
                            break;

                        case Attrs.speed:
                            mMovementSpeed += value;
                            break;

                        default:
                            break;
                    }
                }
            }
        }

        /// 修补场景中英雄的血量，需要按场景类型划分
        
        
        // begin
        if (WOECamera.instance.activeSceneManager is FriendSceneManager)
        {
            // In a friend scene the only hp bonus comes from the first Arch building returned;
            // with no Arch there is no bonus.
            FriendSceneManager nm = WOECamera.instance.activeSceneManager as FriendSceneManager;

            List<WOEObject> archObj = nm.GetBuilding(WOEObjectID.BID_Arch);

            if (archObj.Count > 0)
            {
                Arch a = archObj[0] as Arch;
                mCurHP += a.heroHpBonus;
                mTotalHP += a.heroHpBonus;
            }
            mSkill = gameObject.GetComponent<WOESkill>();
            mSkill.Init(this);
        }
        else
        {
            int type = 0;
            // Which player's extra hp applies depends on friend as it stands here, since friend is
            // set from the data only at the end of Init.
            if (friend)
            {
                type = PlayerManager.instance.Player.GetHeroExtraHp();
            }
            else
            {
                type = PlayerManager.instance.Opponent.GetHeroExtraHp();
            }
            mCurHP += type;
            mTotalHP += type;

            //npc
            adjustNpcProp();

            mSkill = gameObject.GetComponent<WOESkill>();
            mSkill.Init(this);
        }
        // end 


        mHeroData.AddObserver(this);
        // As an observer, the hero gets OnDataChanged, which reruns PlayTheSwordCfx when the data
        // changes.
        PlayTheSwordCfx(mHeroData);


        // The current position becomes the patrol centre before the idle state is created, because
        // IdleHeroState copies BirthPos in its constructor.
        if (mHeroData.InHeroDungeon)
        {
            mBirthPos = transform.position;
            SetNewState(NewStateSk.Idle);
        }

        friend = mHeroData.friend;
    }

    public override int GetMinDamaged(int attack)
    {
        int damage = 0;

        if (preHeroDt == null)
        {
            // The config is fetched once and cached for later calls.
            preHeroDt = BaseConf<HeroConfManager>.Instance.GetData(objectID);
        }

        // Scales the attack by the config's minDamaged and truncates, but never returns less than
        // 1. For example, attack 10 with minDamaged 0.05 gives 0.5, which truncates to 0 and is
        // raised to 1.
        damage = (int)((float)attack * (float)preHeroDt.minDamaged);
        if (damage <=0)
        {
            damage = 1;
        }

        return damage;
    }

    public override void StateSeek()
    {
        // In recording mode a friendly hero targets mTarget again while the replay counter is
        // positive and the target is not destroyed. It plays idle over a destroyed target and
        // counts the replay counter down to zero.
        if (InRecordEventMode && friend)
        {
            mPathList = null;
            if (target != null && mReplayCounter > 0 && target.State != WOEStateID.STATE_Destroy && target.State != WOEStateID.STATE_ReplayDestroy)
            {
                SetReplayTarget(mTarget);
            }
            else if (target != null)
            {
                if (target.State == WOEStateID.STATE_Destroy || target.State == WOEStateID.STATE_ReplayDestroy)
                {
                    if (mAnim != null)
                    {
                        // just set idle action.
                        mAnim.ActionChange(AnimationType.Idle);
                    }
                }
            }

            if (mReplayCounter > 0)
                mReplayCounter--;
        }
        else
        {
            mPathList = null;
            if (mAnim != null)
            {
                mAnim.ActionChange(AnimationType.Idle);
            }
            mCurState = WOEStateID.STATE_Seek;

            // FindTarget selects mTarget; the hero then turns toward it.
            FindTarget();
            if (mTarget != null)
            {
                mDir = mTarget.transform.position - transform.position;
                if (mAnim != null)
                {
                    mAnim.DirectChange(mDir);
                }
            }

            WOEFileLog.instance.Log(uID + " StateSeek");
        }
    }

    protected override void AttackCompleteDelegate()
    {
        // TriggerCheck runs before the flag test below.
        mSkill.TriggerCheck();

        // A pending skill replaces the normal follow-up to an attack unless a reseek is pending.
        // In that case the base class handles it and the flag stays set for a later move.
        if (mUseSkill && !mNeedReseek)
        {
            MessageRouter.instance.SendSetStateMessage(WOEStateID.STATE_Skill, uID, uID, 0);
            mUseSkill = false;
        }
        else
        {
            base.AttackCompleteDelegate();
        }
    }

    public override void StateIdle()
    {
        mCurState = WOEStateID.STATE_Idle;

        if (mAnim != null)
        {
            mAnim.ActionChange(AnimationType.Idle);
        }


        /// 循环攻击部分
        if (WOECamera.instance.activeSceneManager is HighLimitSceneManger && !friend )
        {
            if (target != null && target.objectID == WOEObjectID.BID_RallyPoint)
            {
                float dis = WOEUtility.Distance(target.transform.position, transform.position);
                if (dis > 3f)
                {
                    int message = (int)WOEStateID.STATE_Seek;
                    MessageRouter.instance.SendMessage(WOEMessageID.MSG_ChangeState, uID, uID, message);
                }

                // The first time such a hero is idle at the rally point it jumps onto the point's
                // position; hasSetDefPos blocks further jumps until Init clears it.
                if (!hasSetDefPos)
                {
                    hasSetDefPos = true;
                    transform.position = target.transform.position;
                }
            }
            else
            {
                int message = (int)WOEStateID.STATE_Seek;
                MessageRouter.instance.SendMessage(WOEMessageID.MSG_ChangeState, uID, uID, message);
            }
        }
        else
        {
            int message = (int)WOEStateID.STATE_Seek;
            MessageRouter.instance.SendMessage(WOEMessageID.MSG_ChangeState, uID, uID, message);
        }
    }

    public override void  StateMove()
    {
        // A pending skill takes the place of the move.
        if (mUseSkill)
        {
            MessageRouter.instance.SendSetStateMessage(WOEStateID.STATE_Skill, uID, uID, 0);
            mUseSkill = false;
        }
        else
        {
            base.StateMove();
        }
    }

    public override void  StateAttacked(AttackMsg msg)
    {
        base.StateAttacked(msg);
        
        // In replay scenes the stored hp and recovery time are left unchanged.
        if (!(WOECamera.instance.activeSceneManager is ReplaySceneManager))
        {

            bool isLostHpInAttacking = false;
            // Compares against the hp stored before this hit, so the flag means hp has dropped
            // since the last record.
            if (mCurHP < mHeroData.hp)
            {
                isLostHpInAttacking = true;
            }

            //record left hp
            mHeroData.hp = mCurHP;

            // For example, totalHP 1000 and mCurHP 400 give lostHp 600 and percent 0.6.
            int lostHp = totalHP-mHeroData.hp;
            float percent = (float)lostHp / (float)totalHP;

            HeroRecoverConf recoverConf = BaseConf<GameplayConfManager>.Instance.GetConfig<HeroRecoverConf>();

            // At or above the configured threshold, recovery time is lost hp divided by
            // recoverPercent of total hp per second, rounded. For example, lost 600, total 1000
            // and recoverPercent 0.01 give 600 / 10 = 60 s after the server time. Below the
            // threshold, a hit that lowered hp sets the end time to now, so no wait is recorded.
            if (percent >= recoverConf.lostHpPercent)
            {
                // recover need time.
                float recoverPerSec = (float)BaseConf<HeroConfManager>.Instance.GetData(objectID).recoverPercent;
                int recoverSec = Mathf.RoundToInt(lostHp / (recoverPerSec * totalHP));
                mHeroData.recoverEndTime = (int)DalteRen.instance.GetServerTime() + recoverSec;
            }
            else if ((isLostHpInAttacking == true) && (percent < recoverConf.lostHpPercent))
            {
                mHeroData.recoverEndTime = (int)DalteRen.instance.GetServerTime();
            }

            mHeroData.IsDirty = true;
        }
    }

    public virtual void StateSkill()
    {

        WOEFileLog.instance.Log(uID + " StateSkill");

        mCurState = WOEStateID.STATE_Skill;

        if (mAnim != null)
        {
            mAnim.ActionChange(AnimationType.SAttack);
            // The skill's triggerTime sets the point in the special attack at which the skill
            // fires.
            mAnim.AttackSDelayTime = mSkill.triggerTime;

            // Delegates are attached only when empty, so repeated skill states keep the first
            // handlers.
            if (mAnim.s_attackActionDelegate == null)
            {
                mAnim.s_attackActionDelegate = new AnimControl.S_AttackActionDelegate(SkillDelegate);
            }

            if (mAnim.s_attackAllCompleteDelegate == null)
            {
                mAnim.s_attackAllCompleteDelegate = new AnimControl.S_AttackAllCompleteDelegate(SkillCompleteDelegate);
            }

            CocMusicManager.instance.PlaySillSE(objectID);
        }
    }

    protected virtual void SkillDelegate()
    {
        WOEFileLog.instance.Log(uID + " SkillDelegate");
        mSkill.Trigger();
    }

    protected virtual void SkillCompleteDelegate()
    {
        WOEFileLog.instance.Log(uID + " SkillCompleteDelegate");

        // After the skill the hero seeks again, either because a reseek was requested or because
        // it was attacking and the target's attack position is now out of range. Otherwise it
        // returns to the state it had before the skill. The skill is reset in every case.
        if (mNeedReseek)
        {
            MessageRouter.instance.SendSetStateMessage(WOEStateID.STATE_Seek, uID, uID, 0f);
            mNeedReseek = false;
        }
        else
        {
            Vector3 desPos = mTarget.GetAttackPosition(this);
            if (mLastState == WOEStateID.STATE_Attack && WOEUtility.InAttackRange(transform.position, desPos, mAttackComponent.range) == false)
            {
                MessageRouter.instance.SendSetStateMessage(WOEStateID.STATE_Seek, uID, uID, 0);
            }
            else
            {
                MessageRouter.instance.SendSetStateMessage(mLastState, uID, uID, 0);
            }
        }

        mSkill.Reset();
    }


    //npc 处理血量属性
    void adjustNpcProp()
    {
        // Applies only to enemy heroes when the opponent's groupId is above 100, with bonuses from
        // HeroPropPlusConf at the opponent's town centre level.
        if (PlayerManager.instance.Opponent.groupId > 100 && !friend)
        {
            int level = PlayerManager.instance.Opponent.GetTownCenterLevel();
            HeroPropPlusConf conf = BaseConf<UnrealConfManager>.Instance.GetHeroPropPlus(level);

            //防御
            mArmorValue += conf.armorPlus;

            //攻击
            mAttackComponent.damage += conf.attackPlus;
            mAttackComponent.damageMax += conf.attackPlus;

            //血量
            float ratio = conf.hpVar;
            // One random ratio in 1 ± hpVar is applied to both current and total hp. For example,
            // hpPlus 200 and hpVar 0.1 add the same amount, between 180 and 220, to each.
            float ratioPct = (float)Random.Range(( 1f - ratio), ( 1f + ratio));

            this.mCurHP += (int)(conf.hpPlus * ratioPct);
            this.mTotalHP += (int)(conf.hpPlus * ratioPct);
        }
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();

        //Pet Clear
        if (null != mUIPet)
        {
            // Releases the pet avatar through PetManager before destroying its UI object.
            PetManager.Instance.FreePetAvatar(mPetData); //异蜀打后应该释放给外部。
            Destroy(mUIPet.gameObject);
            mUIPet = null;
        }


        //武魂freid
        if (null != mGoSwordCfx)
        {
            // Frees the bundle held because a weapon effect exists.
            AssetbundleManager.Instance.FreeAssetBundle(cCfxAbName);
            mGoSwordCfx = null;
        }

        if (null != mHeroData)
            mHeroData.RemoveObserver(this);
    }
    public override void StateDestory(int senderID)
    {
        base.StateDestory(senderID);

        if (null != mUIPet)
        {
            // On destruction the pet is only hidden; OnDestroy destroys it.
            mUIPet.gameObject.SetActive(false);
        }
    }
    public override void StateReplayDestroy(WOEMessage msg)
    {
        base.StateReplayDestroy(msg);
        if (null != mUIPet)
        {
            mUIPet.gameObject.SetActive(false);
        }
    }

    //-------------------------------------------
    protected void CreatePet()
    {
        // The pet lookup key is the numeric value of objectID as text.
        string petID = ((int)objectID).ToString();

        SceneManager sm = WOECamera.instance.activeSceneManager;
        // Pets belong to the local player unless the hero defends in a HighLimitSceneManger scene
        // or is in a friend scene; in those cases the opponent's pets are used.
        bool isOwnerHero = true;

        //根据我攻打的城池信息查找我的出战武将宠物
        if (sm is HighLimitSceneManger)
        {
            if (!IsAttacker)
            {
                isOwnerHero = false;
            }
        }
        else if (sm is FriendSceneManager)
        {
            isOwnerHero = false;
        }
        
        
        if (isOwnerHero)
        {
            mPetData = PetManager.Instance.GetPetData(PlayerManager.instance.Player.GUID, petID);
        }
        else
        {
            mPetData = PetManager.Instance.GetPetData(PlayerManager.instance.Opponent.GUID, petID);
        }

        // No pet is created without pet data or when a pet UI already exists; mUIPet is set only
        // when the creation callback runs.
        if (mPetData == null || null != mUIPet)
            return;

        PetManager.Instance.CreatePetAvatar(transform, mPetData, OnPetAvatarCreated);
    }

    void OnPetAvatarCreated(WoePet.UIWoePet ui)
    {
        mUIPet = ui;
    }

    //arch
    public void SetHeroData(HeroData dt)
    {
        mHeroData = dt;
        mHeroData.AddObserver(this);
    }

    public void ClearHeroData()
    {
        // Requires mHeroData to be set.
        mHeroData.RemoveObserver(this);
        mHeroData = null;
    }

    public void OnDataChanged()
    {
        //刷新字魂
        PlayTheSwordCfx(mHeroData);
    }

    public void PlayTheSwordCfx(HeroData hDate)
    {
        if (hDate == null)
            return;

        List<ItemEffectUpgradeConf> lsItemEffectC = new List<ItemEffectUpgradeConf>();

        //遍历武将装备列表，找到武魂等级最小的一个
        for (int i = 0; i < hDate.equipment_list.Count; i++)
        {
            Equipment equip = hDate.equipment_list[i] as Equipment;
            if (equip == null)
                continue;

            EquipmentConf it = equip.ItCf as EquipmentConf;
            if (it == null)
                continue;

            ItemEffectUpgradeConf itemEffectC = BaseConf<ItemConfManager>.Instance.GetEffectUpgradeConf(it.item_code, equip.level);
            if (itemEffectC != null)
                lsItemEffectC.Add(itemEffectC);
        }

        ItemEffectUpgradeConf effectConf = null;
        // The lowest effect level is chosen only when at least two pieces have an effect config.
        // With none or one, effectConf stays null and the current effect is only removed. For
        // example, levels 3, 1 and 2 select the level 1 config; on a tie the earlier config stays,
        // because the test is strict.
        if (lsItemEffectC.Count >= 2)
        {
            int effectLevel = lsItemEffectC[0].effect_level;
            effectConf = lsItemEffectC[0];
            for (int i = 0; i < lsItemEffectC.Count; i++)
            {
                if (effectLevel > lsItemEffectC[i].effect_level)
                {
                    effectLevel = lsItemEffectC[i].effect_level;
                    effectConf = lsItemEffectC[i];
                }
            }
        }

        CheckTheSwordCfx(effectConf);
    }

    public void CheckTheSwordCfx(ItemEffectUpgradeConf cfg)
    {
        //先进行异常资源的清理工作
        if (null != mGoSwordCfx)
        {
            // Any effect on show is destroyed and its bundle freed before the new one loads, so
            // each call starts with no effect.
            GameObject.Destroy(mGoSwordCfx);
            mGoSwordCfx = null;
            AssetbundleManager.Instance.FreeAssetBundle(cCfxAbName);
        }

        if (cfg == null) return;

        ShowSwordCfx(cfg);
    }

    //播放武器特效 
    public void ShowSwordCfx(ItemEffectUpgradeConf cfg)
    {
        if (null == uiArtifactRoot)
        {
            return;
        }

        // The config is passed to the load callback as a JSON string and rebuilt from it there.
        Hashtable tableCfg = JsonDataReflector.Instance.getJsonDataFromObject(cfg);
        string argsCfg = RuntimeJSON.jsonEncode(tableCfg);
        AssetbundleManager.Instance.LoadAssetBundle(cCfxAbName, argsCfg, OnAssetBunldeLoaded);
    }

    //信物加载完成回调
    void OnAssetBunldeLoaded(AssetBundle ab, string args)
    {
        Hashtable t = RuntimeJSON.jsonDecode(args) as Hashtable;
        ItemEffectUpgradeConf cfg = JsonDataReflector.Instance.getCustomObjectFromJsonData<ItemEffectUpgradeConf>(t);
        string effectName = string.Empty;
        // HeroInUI selects the UI variant of the effect.
        if (HeroInUI)
        {
            effectName = cfg.ui_effect_name;
        }
        else
        {
            effectName = cfg.effect_name;
        }

        //攻击特效
        SetAttackAtkEffect(ab, cfg.atk_effect_name);

        // If the named effect is missing from the bundle, the bundle is freed at once and no
        // effect is shown.
        GameObject goss = ab.LoadAsset(effectName) as GameObject;
        if (null == goss)
        {
            AssetbundleManager.Instance.FreeAssetBundle(cCfxAbName);
            return;
        }

        //实例
        mGoSwordCfx = GameObject.Instantiate(goss) as GameObject;
        mGoSwordCfx.transform.parent = uiArtifactRoot;
        mGoSwordCfx.transform.localPosition = Vector3.zero;
        mGoSwordCfx.transform.localScale = Vector3.one;
        mGoSwordCfx.transform.localRotation = Quaternion.identity;
        // The effect takes the layer of uiArtifactRoot.
        WOEUtility.SetLayer(mGoSwordCfx.transform, uiArtifactRoot.gameObject.layer);
        //信物在攻击之后显示
        AnimationEvents anEvent = anim.GetComponentInChildren<AnimationEvents>();
        if (null != anEvent)
        {
            anEvent.cfxArtifact = mGoSwordCfx;
        }

    }

    //异蜀设计
    #region Dungeon Property and Method

    /// <summary>
    /// 英雄是否在异蜀场景中，为真时需要在stateIdle里进行英雄逻辑
    /// </summary>
    public bool InDungeon
    {
        // Reads mHeroData, so it requires the data to be set.
        get { return mHeroData.InHeroDungeon; }
    }

    private Vector3 mBirthPos = Vector3.zero;

    public Vector3 BirthPos
    {
        get { return mBirthPos; }
    }

    /// <summary>
    /// Used both as the patrol area size in IdleHeroState and as the detection radius in
    /// FindSurroundTarget.
    /// </summary>
    private float mPatrolRange = 6f;

    public float PatrolRange
    {
        get { return mPatrolRange; }
    }

    /// <summary>
    /// 注意这个函数满足：改进值、效率、强相关性三方面的一个平衡
    /// </summary>
    /// <returns>如果有应该攻击的目标，返回真。</returns>
    public bool FindSurroundTarget()
    {
        SceneManager sm = WOECamera.instance.activeSceneManager;

        List<WOEObject> potentialTarget = new List<WOEObject>();
        potentialTarget = sm.GetPotentialTargetList(this);

        if (potentialTarget.Count <= 0)
            return false;

        Vector3 selfPos = this.transform.position;

        for (int i = 0; i < potentialTarget.Count; i++)
        {
            WOEObject obj = potentialTarget[i];

            // Walls count only once destroyed; any other target type counts at once.
            if (obj is Wall && obj.State != WOEStateID.STATE_Destroy)
                continue;

            Vector3 enemyPos = obj.GetAttackPosition(this);
            bool isInAttackRange = WOEUtility.InAttackRange(selfPos, enemyPos, mPatrolRange);

            // Returns on the first target whose attack position is within mPatrolRange.
            if (isInAttackRange == true)
                return true;
        }

        return false;
    }

    #endregion

    protected override void FixedUpdate()
    {
        base.FixedUpdate();
        // Runs the state layer after the base update on each physics step; it is null until
        // SetNewState is first called.
        if (mNewState != null)
            mNewState.Update();
    }

    IHeroState mNewState = null;
    IHeroState mIdleSk = null;
    IHeroState mBattleSk = null;

    private void SetNewState(IHeroState st)
    {
        // The old state's Exit runs before the new Enter, even when the same state is set again.
        if (mNewState != null)
            mNewState.Exit();

        mNewState = st;
        mNewState.Enter();
    }

    public void SetNewState(NewStateSk sk)
    {
        if (sk == NewStateSk.Idle)
        {
            // Each state object is created once and reused; NewStateSk.None changes nothing.
            if (mIdleSk == null)
            {
                mIdleSk = new IdleHeroState(this);
            }
            SetNewState(mIdleSk);
        }
        else if (sk == NewStateSk.Battle)
        {
            if (mBattleSk == null)
            {
                mBattleSk = new BattleHeroState(this);
            }
            SetNewState(mBattleSk);
        }
    }

    /// <summary>
    /// 基类虽然有相关清理函数，但水平不足的问题，使得英雄需要扩展。
    /// </summary>
    public void ClearOldState()
    {
        WOEStateMachine smac = gameObject.GetComponent<WOEStateMachine>();
        if (null != smac)
        {
            // Unity's Destroy takes effect at the end of the frame, not immediately.
            GameObject.Destroy(smac);
        }
    }

    private bool mInUI;

    /// <summary>
    /// 缩小版本之道中特意增加，用于英雄武魂特效缩放  PS我觉得应根据SceneTYpe进行缩放处理即可，信物出现太小影响效果
    /// </summary>
    public bool HeroInUI
    {
        set { mInUI = value; }
        get { return mInUI; }
    }

    public void SetAttackAtkEffect(AssetBundle ab, string atkName)
    {
        // The attack effect is loaded only in HighLimitSceneManger scenes with a non-empty name;
        // otherwise mGoCfxAtk keeps its earlier value.
        if (!(WOECamera.instance.activeSceneManager is HighLimitSceneManger))
            return;

        if (string.IsNullOrEmpty(atkName))
            return;

        mGoCfxAtk = ab.LoadAsset(atkName) as GameObject;
    }

    private GameObject mGoCfxAtk;

    /// <summary>
    /// 有点问题，原先结构为自顶向下
    /// 封装成员变量  保证武将攻击中IdleState影响同一对象
    /// eg mGoCfxAtk
    /// </summary>
    public GameObject GoCfxAtk
    {
        get { return mGoCfxAtk; }
    }
}
