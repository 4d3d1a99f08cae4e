/*
 * Stores gold and food up to per-level caps, read from the townCenter entry of the building
 * configuration. The public setters clamp stored amounts into range. Hits are passed to an
 * optional rob component, which works out losses from HP and damage. Completing an upgrade pushes
 * the new level and resource caps to the player, updates achievement progress, and can trigger the
 * world-battle tutorial and the blessing UI.
 */
using UnityEngine;
using Gof;

public class TownCenter : WOEBuilding
{
    private CryptoIntVar mMaxStoredGold;
    private CryptoIntVar mMaxStoredFood;
    [SerializeField]
    private int mCurStoredGold;
    [SerializeField]
    private int mCurStoredFood;

    private TownCenterRobComponent mRobComponent;

    public int curStoredGold
    {
        get
        {
            return mCurStoredGold;
        }
        set
        {
			// Clamps into 0 to the cap. With a cap of 1000, 1500 stores 1000 and -5 stores 0.
			// Until the caps are loaded they are zero from Awake, so every value stores 0.
			mCurStoredGold = Mathf.Clamp(value, 0, mMaxStoredGold);
        }
    }
    public int curStoredFood
    {
        get
        {
            return mCurStoredFood;
        }
        set
        {
            mCurStoredFood = Mathf.Clamp(value, 0, mMaxStoredFood);
        }
    }
    public int maxStoredGold
    {
        get
        {
            return mMaxStoredGold;
        }
    }
    public int maxStoredFood
    {
        get
        {
            return mMaxStoredFood;
        }
    }
    public TownCenterRobComponent robComponent
    {
        get
        {
            return mRobComponent;
        }
        set
        {
            mRobComponent = value;
        }
    }

    protected override void Awake()
    {
        base.Awake();
        mMaxStoredGold = 0;
        mMaxStoredFood = 0;
    }

    public override void Clear()
    {
        base.Clear();
        if (mRobComponent != null)
        {
            mRobComponent.Clear();
        }
    }

    protected override void InitWithPredefinedData()
    {
        base.InitWithPredefinedData();
        Conf.TownCenterConf confData = Conf.BaseConf<Conf.BuildingConfManager>.Instance.townCenter;

        // Clamping makes an out-of-range level read the nearest configured entry.
        int clampLevel = Mathf.Clamp((int)mLevel, 0, confData.upgradeData.Count - 1);
		mMaxStoredGold = confData.upgradeData[clampLevel].maxStoredGold; 
		mMaxStoredFood = confData.upgradeData[clampLevel].maxStoredFood;
    }

    public override void Init(ObjectData data)
    {
        base.Init(data);

        // Seeds achievement entry 5 with the current level only when it has no value and no
        // completed step, so existing progress is not overwritten.
        if (PlayerManager.instance.recAchievements[5].CurrentValue == 0 && PlayerManager.instance.recAchievements[5].CompletedStep == 0)
        {
            PlayerManager.instance.recAchievements[5].CurrentValue = (int)mLevel;
            PlayerManager.instance.recAchievements[5].isDirty = true;
        }
    }

    public override void StateAttacked(AttackMsg msg)
    {
        base.StateAttacked(msg);
        if (mRobComponent != null)
        {
            // The rob component receives HP as it stands after base damage handling, plus the
            // damage truncated to an int.
            mRobComponent.Robbed(mCurHP, (int)msg.damage);
            mDirty = true;
        }
    }

    public override void StateDestory(int senderID)
    {
        // In record-event mode destruction is skipped entirely, including the base handling.
        if (InRecordEventMode)
        {
            return;
        }

        base.StateDestory(senderID);

        BattleSceneManager battleManager = WOECamera.instance.activeSceneManager as BattleSceneManager;
        // Achievement 19 counts only destructions that happen in a battle scene.
        if (battleManager != null)
        {
            PlayerManager.instance.achievements[19].CurrentValue++;
            PlayerManager.instance.achievements[19].isDirty = true;
        }
    }

    protected override void CompleteUpgrade()
    {
        base.CompleteUpgrade();
		// The level is set before the gold and food caps are recomputed from the build scene.
		PlayerManager.instance.Player.SetTownCenterLevel((int)mLevel);
        PlayerManager.instance.Player.InitGoldMax(WOECamera.instance.buildSceneManager.GetResourceNumMax(Resource.RESOURCE_Gold));
        PlayerManager.instance.Player.InitFoodMax(WOECamera.instance.buildSceneManager.GetResourceNumMax(Resource.RESOURCE_Food));
        PlayerManager.instance.UpdateRecAchievements(new int[]{5, 15, 35, 45, 58, 66}, mLevel);
        // Fires only on exactly the unlock level, not on levels above it.
        if (mLevel == PlayerManager.instance.Player.UnlockWorldWarLevel)
        {
        	TutRoot.sInstance.StartUnlockWorldBattleEnd();
        }
        
        CocGameManager.instance.buildUI.OpenBlessingUI();
        Gof.Singleton<WoeTut.WoeTutorialManager>.Instance.SetActiveMissions();
    }

    public override void StateReplayDestroy(WOEMessage msg)
    {
        base.StateReplayDestroy(msg);
    }

    public override int OperateCode
    {
        get
        {
            var ops = base.OperateCode;

            if (null == BuildMgr) { return ops; }

            ops |= UpgradeCode;
            var blessingMgr = BlessingItemManager.Instance;
            // Unlike SlimeTower, blessing has no minimum level here; it needs only an open manager
            // and a blessing for this building type.
            if (blessingMgr.IsOpen)
            {
                if (blessingMgr.HasBlessing(objectID)) ops |= BuildingOperate.Type.OPERATE_BLESSING;
            }
            return ops;
        }
    }
}
