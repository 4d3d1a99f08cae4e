/*
 * An attack-mode toggle for a HellTower or a GuardianEagle, chosen in Init by the building's
 * objectID. A tap shifts the mode on the matching building and refreshes the label. The label is
 * also refreshed after Init and when the operate fly animation ends.
 */
using UnityEngine;
using Conf;

public class BOShifter : BuildingOperate
{
    public UILabel txtMode;

    private HellTower mTower;
    private HellTowerData mData;

    private GuardianEagle mGuardianEagle;
    private GuardianEagleData mGuardianEagleData;

    private WOEObjectID mBuildId;

    public override void Init(WOEBuilding building)
    {
        base.Init(building);
        mBuildId = building.objectID;
        // Any other building id leaves all four references null, so a tap changes nothing.
        if (mBuildId == WOEObjectID.BID_HellTower)
        {
            mTower = mBuilding as HellTower;
            mData = mBuilding.BuildingData as HellTowerData;
        }
        else if (mBuildId == WOEObjectID.BID_GuardianEagle)
        {
            mGuardianEagle = mBuilding as GuardianEagle;
            mGuardianEagleData = mBuilding.BuildingData as GuardianEagleData;
        }
        RefreshUI();
    }

    protected override void OnClick()
    {
        if (mBuildId == WOEObjectID.BID_HellTower)
        {
            mTower.ShiftAttackMode();
        }
        else if (mBuildId == WOEObjectID.BID_GuardianEagle)
        {
            mGuardianEagle.ShiftAttackMode();
        }
        RefreshUI();
    }

    private void RefreshUI()
    {
        if (mBuildId == WOEObjectID.BID_HellTower)
        {
            // The label key is "PM_" plus the enum name of the mode, so each HellTower mode needs
            // a matching localization key.
            txtMode.text = Conf.LangMappingKeys.GetString("PM_" + mTower.attackMode.ToString());
        }
        else if (mBuildId == WOEObjectID.BID_GuardianEagle)
        {
            // Only the ground and ground-and-air modes have labels; any other eagle mode keeps the
            // previous text.
            if (mGuardianEagle.attackMode == Targets.TARGETS_Ground)
            {
                txtMode.text = Conf.LangMappingKeys.TT_GROUND;
            }
            else if (mGuardianEagle.attackMode == Targets.TARGETS_GroundAndAir)
            {
                txtMode.text = Conf.LangMappingKeys.TT_BOTH_SHORT;
            }
        }
    }

    protected override void OnOperateFlyEnd()
    {
        base.OnOperateFlyEnd();
        RefreshUI();
    }

    public override string type
    {
        get
        {
            return "OPERATE_Shifter";
        }
    }
}
