/*
 * Defines the VIP ship building. Its name, UI offset, footprint and collider size come from the
 * ship entry of the building config, and it is never movable. It adds the VIP shop operation to
 * the base operations and fills its intro text with a configured VIP level.
 */
using System;
using UnityEngine;
using Conf;

/// <summary>
/// VIP船
/// </summary>
public class WOEVipShip : WOEBuilding
{
    protected ShipData mSvData;

    public override void Init(ObjectData data)
    {
        base.Init(data);
        // A typed view of the base building data; the as-cast leaves it null when that data is not
        // a ShipData.
        mSvData = mBuildingData as ShipData;
    }

    protected override void InitWithPredefinedData()
    {
        VipShipConf conf = BuildingConfManager.Instance.ship;
        mName                = conf.name;
        mUIYOffset           = conf.uiYOffset;
        mWidth               = conf.buildingWidth;
        mHeight              = conf.buildingHeight;
        mColliderWidth       = conf.colliderWidth;
        mColliderHeight      = conf.colliderHeight;
        mCanMove = false;
    }

    protected override void Start()
    {
        VipShipConf conf = BuildingConfManager.Instance.ship;
        this.buildingRoot.GetComponent<Collider>().enabled = true;
        mCanMove = false;
        mName = conf.name;
    }

    public override int OperateCode
    {
        get
        {
            int ret = 0;

            ret = base.OperateCode;
            if (null == BuildMgr)
                return ret;

            // The VIP shop flag is added only when a build manager exists; without one only the
            // base operations are returned.
            ret |= BuildingOperate.Type.OPERATE_VipShop;

            return ret;
        }
    }

    public override string Intro
    {
        get
        {
            // The localized template keyed by "INTRO_" plus the object id gets the configured VIP
            // level as its {0} argument.
            return String.Format(LangMappingKeys.GetString("INTRO_" + objectID), GameSettingsConfManager.Instance.GetConfig<VipshipLimitedConf>().vipship_limit_vip_lv);
        }
    }

    #region Config
    public class VipshipLimitedConf
    {
        public int vipship_limit_vip_lv = 11;
    }
    #endregion
}
