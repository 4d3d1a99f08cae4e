/*
 * Decoration building that takes its name, size, collider and cost from the natural decoration
 * config and offers selling as its only operation. It keeps the cached letter-decoration count in
 * step when built and when removed. Selling refunds the sell price, logs it and queues the uID for
 * deletion. Gem-priced decorations are removed only when SnsGameManager's gem check calls
 * GemCheckComplete; any other resource removes the object at once.
 */
using UnityEngine;

/// <summary>
/// 装饰物类，我们之所以不区分DecorationNatural和DecorationArtificial，是因为无论数据如何，Unity那边
/// 都是将他俩所组成的List当成一步；同时我们自己使用了Decoration的组合预制成prefab进行实例化，而prefab
/// 是无法区分这两个类的的。
/// </summary>
public class WOEDecoration : WOEBuilding
{
    protected override void InitWithPredefinedData()
    {
        // Every decoration reads the natural decoration config, whatever its kind.
        var data = Conf.BaseConf<Conf.DecorationNaturalConfManager>.Instance.GetDecorationData(objectID);

        mName = data.name;
        mUIYOffset = data.uiYOffset;
        mWidth = data.buildingWidth;
        mHeight = data.buildingHeight;
        mColliderWidth = data.colliderWidth;
        mColliderHeight = data.colliderHeight;
        mUpgradeResource = data.buildResource;
        mUpgradeCost = data.buildCost;
    }
    
    protected override void CompleteUpgrade()
    {
        // Finishing an upgrade just posts a state-change message from the building to itself.
        MessageRouter.instance.SendMessage(WOEMessageID.MSG_ChangeState, uID, uID);
    }

    protected override void ConfirmBuild()
    {
        base.ConfirmBuild();
        if (WOEUtility.IsLetterDecoration(objectID))
        {
            // The letter count rises on build and falls on each removal path below.
            WOECamera.instance.buildSceneManager.CachedLetterCount++;
        }
    }

    public override void Sell()
    {
        // The level is captured first because the object may be destroyed before logging.
        int levelRecord = level;      // for log
        // The free capacity returned by ChangeResource is passed to BuildingDeal when that check
        // is enabled.
        var curFreeCapacity = WOECamera.instance.buildSceneManager.ChangeResource(mUpgradeResource, sellPrice);

        if (Conf.BaseConf<Conf.GameSettingsConfManager>.Instance.HasCheckGoldFood)
        {
            DalteRen.instance.BuildingDeal(
                this.objectID.GetHashCode(),
                this.level,
                this.mUpgradeResource,
                curFreeCapacity);
        }
        Gof.Singleton<Sns.InstructionManager>.Instance.AddBuildOrUpgradeInst(StatisticsLog.USE_RESOURCE_WHERE_LIST.Sell,
                                        this.objectID, levelRecord, this.uID, mUpgradeResource, -(int)sellPrice);
        if (mUpgradeResource == Resource.RESOURCE_Diamond)
        {
            // The Contains check keeps the uID from being queued twice.
            if (!PlayerManager.instance.Player.deleteBuildingList.Contains(uID))
            {
                PlayerManager.instance.Player.deleteBuildingList.Add(uID);
            }
            // The callback is set before UseGemCheck so it is in place when the check finishes;
            // the mask stays up until GemCheckComplete hides it.
            SnsGameManager.instance.onGemCheckComplete = new SnsGameManager.OnGemCheckComplete(GemCheckComplete);
            ProcessingMask.Show();
            SnsGameManager.instance.UseGemCheck();
        }
        else
        {
            if (mBriefInfo != null)
            {
                mBriefInfo.Clear();
            }
            if (!PlayerManager.instance.Player.deleteBuildingList.Contains(uID))
            {
                PlayerManager.instance.Player.deleteBuildingList.Add(uID);
            }

            // The decoration is deselected before destruction so the build UI does not keep a
            // stale selection.
            if (WOECamera.instance.activeSceneManager.Selected == gameObject)
            {
                WOECamera.instance.buildSceneManager.Selected = null;
                WOECamera.instance.buildSceneManager.UpdateBuildingOperate();
            }
            WOECamera.instance.activeSceneManager.DestroyObject(this);

            if (WOEUtility.IsLetterDecoration(objectID))
            {
                WOECamera.instance.buildSceneManager.CachedLetterCount -= 1;
            }
        }

        // 统计使用货币
        StatisticsLog.instance.useResource(
            StatisticsLog.USE_RESOURCE_WHERE_LIST.Sell,
            this.objectID.ToString(),
            this.mUpgradeResource,
            (int)sellPrice,
            levelRecord.ToString(), true);
    }

    /// <summary>
    /// Performs the same removal as the non-gem path in Sell, then hides the mask and clears the
    /// callback so it cannot fire again.
    /// </summary>
    private void GemCheckComplete()
    {
        if (mBriefInfo != null)
        {
            mBriefInfo.Clear();
        }

        if (WOECamera.instance.activeSceneManager.Selected == gameObject)
        {
            WOECamera.instance.buildSceneManager.Selected = null;
            WOECamera.instance.buildSceneManager.UpdateBuildingOperate();
        }
        WOECamera.instance.activeSceneManager.DestroyObject(this);

        if (WOEUtility.IsLetterDecoration(objectID))
        {
            WOECamera.instance.buildSceneManager.CachedLetterCount -= 1;
        }
        ProcessingMask.Hide();
        SnsGameManager.instance.onGemCheckComplete = null;
    }

    public override int OperateCode
    {
        get
        {
            int code = 0;

            // Selling is the only operation a decoration offers.
            code |= BuildingOperate.Type.OPERATE_Sell;

            return code;
        }
    }
}
