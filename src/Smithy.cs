/*
 * Handles an iron-producing building's collection feedback and menu actions. Collect shows a loot
 * effect and a count popup, then removes the collect hint; a coroutine removes the effect two
 * seconds later. UpdateResourceCount shows or clears the collect hint depending on a VIP iron
 * privilege, and runs on init, reset and unselect. During an upgrade neither method does anything.
 */
using UnityEngine;

public class Smithy : WOEBuilding
{
    private ResourceCount mCountUI;
    private ParticleSystem mLootEffect;
    protected CollectResource mCollectUI;

    public override void Select()
    {
        base.Select();
    }

    public override void Init(ObjectData data)
    {
        base.Init(data);
        UpdateResourceCount();
    }

    public override void Clear()
    {
        base.Clear();
        if(mCollectUI != null)
        {
            mCollectUI.Clear();
        }
        if (mCountUI != null)
        {
            mCountUI.Clear();
        }
    }

    protected override void CompleteUpgrade()
    {
        base.CompleteUpgrade();
        ((MineAnim)mAnim).SetWork();
    }

    public override void Reset()
    {
        base.Reset();
        ((MineAnim)mAnim).SetWork();
        UpdateResourceCount();
    }

    public override void UnSelect()
    {
        base.UnSelect();
        UpdateResourceCount();
    }

    public void Collect(int iron)
    {
        Vector3 pos = Vector3.zero;
        if(mCurState == WOEStateID.STATE_Upgrade)
        {
            return;
        }
        if (null == mCountUI)
        {
            // The popup component is added on the first collect and reused afterwards.
            mCountUI = gameObject.AddComponent<ResourceCount>();
        }
        pos = transform.position;
        // The loot effect appears mUIYOffset above the building's position.
        pos.y += mUIYOffset;
        mLootEffect = EffectManager.instance.EffectLootIron(pos);
        mCountUI.Init(mUIYOffset, Resource.RESOURCE_Iron, iron, transform.position);
        // Waits two seconds, then returns the effect to EffectManager.
        StartCoroutine(WaitAndStopEffect());
        if (mCollectUI != null)
        {
            mCollectUI.Clear();
        }
    }

    private System.Collections.IEnumerator WaitAndStopEffect()
    {
        yield return new WaitForSeconds(2.0f);
        if (null != mLootEffect)
        {
            EffectManager.instance.UnSpawnLootObject(mLootEffect.gameObject);
        }
    }

    protected void UpdateResourceCount()
    {
        if (mCurState == WOEStateID.STATE_Upgrade)
        {
            return;
        }
        VipData vipData = PlayerManager.instance.Player.vip;
        // The hint is shown only when the VIP privilege value is positive. Init is skipped when
        // the hint is already listed, so it is not added twice.
        if (vipData.GetNumber(VipAssets.PrivilegeType.GetIron) > 0)
        {
            if (mCollectUI == null)
                mCollectUI = gameObject.AddComponent<CollectResource>();
            if (!mCollectUI.inHintList)
                mCollectUI.Init(mUIYOffset, Resource.RESOURCE_Iron);
        }
        else if (mCollectUI != null)
            mCollectUI.Clear();
    }

    public override int OperateCode
    {
        get
        {
            var ops = base.OperateCode;
            if (null == BuildMgr) { return ops; }

            ops |= UpgradeCode;
            if (State != WOEStateID.STATE_Upgrade)
            {
                ops |= BuildingOperate.Type.OPERATE_ViewSmithy;
            }

            VipData vipData = PlayerManager.instance.Player.vip;
            // Daily iron depends on the iron amount configured for the VIP level derived from the
            // player's spending. This is a different check from the privilege number
            // UpdateResourceCount uses.
            int vipLevel = Conf.BaseConf<Conf.VipConfManager>.Instance.GetVipLevel(vipData.cost);
            if (Conf.BaseConf<Conf.VipConfManager>.Instance.GetIronNum(vipLevel) > 0)
            {
                ops |= BuildingOperate.Type.OPERATE_GetDailyIron;
            }
            
            return ops;
        }
    }
}
