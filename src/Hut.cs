/*
 * Runs a worker hut that owns one Worker avatar and lends it to one building at a time for
 * upgrades. The assignment lives in the saved HutData as upgradeBuildingID, with 0 meaning idle.
 * Init and ConfirmBuild create the worker; Init either resumes it at a building still upgrading or
 * parks it hidden and clears a stale assignment. SendWorker and ReceiveWorker set and clear the
 * assignment, push the worker into Seek and have the build scene refresh its worker count.
 */
using UnityEngine;
using Conf;

public class Hut : WOEBuilding
{
    HutData mHutData;
    Worker mWorker;
    public bool isIdle
    {
        get
        { 
            if (mHutData.upgradeBuildingID == 0)
                return true;
            return false;
        }
    }
    public int upgradeBuildingID
    {
        get
        {
            return mHutData.upgradeBuildingID; 
        }
    }
    public WOEBuilding upgradeBuilding
    {
        get
        {
            return WOECamera.instance.activeSceneManager.GetObjectFromID(mHutData.upgradeBuildingID, false) as WOEBuilding;
        }
    }
    public MapPos birthPoint
    {
        get
        {
            // A fixed offset of (4,1) from the corner of the hut's collider rectangle; it is the
            // worker's spawn point and is also what GetBuildPosition reports.
            return mOldColliderRect.leftTop + new MapPos(4,1);
        }
    }

    public override void Reset()
    {
        base.Reset();
        // Only an active worker is sent back to Seek.
        if (mWorker.gameObject.activeSelf)
        {
            WorkerSeekTarget();
        }
    }

    public override void Init(ObjectData data)
    {
        base.Init(data);
        mHutData = mBuildingData as HutData;
        // Resumes only if the saved building exists and is still upgrading: the worker spawns at
        // that building's build position for this hut type and is sent an Enter message.
        if (upgradeBuildingID != 0 && upgradeBuilding != null && upgradeBuilding.State == WOEStateID.STATE_Upgrade)
        {
            mWorker = WOECamera.instance.activeSceneManager.OnCreate(new AvatarData(WOEObjectID.AID_Worker, 1, upgradeBuilding.GetBuildPosition(objectID), true)) as Worker;
            mWorker.hut = this;
            MessageRouter.instance.SendMessage(WOEMessageID.MSG_RESERVED_Enter, mWorker.uID, mWorker.uID, 0);
        }
        else
        {
            mWorker = WOECamera.instance.activeSceneManager.OnCreate(new AvatarData(WOEObjectID.AID_Worker, 1, birthPoint, true)) as Worker;
            mWorker.hut = this;
            mWorker.gameObject.SetActive(false);
            // Any other case, with the building gone or no longer upgrading, clears the stale
            // assignment so the hut loads as idle.
            if ((upgradeBuilding != null && upgradeBuilding.State != WOEStateID.STATE_Upgrade) || upgradeBuilding == null)
            {
                mHutData.upgradeBuildingID = 0;
                mDirty = true;
            }
        }
        // IsWrong is cleared and flagged dirty on each load where it was set.
        if (mHutData.IsWrong)
        {
            mHutData.IsWrong = false;
            mDirty = true;
        }
    }
    public override MapPos GetBuildPosition(WOEObjectID objectID)
    {
        return birthPoint;
    }
    public override void Build(MapPos leftTopPos)
    {
        base.Build(leftTopPos);
        HutConf cnf = BuildingConfManager.Instance.hut;
        int hutNum = WOECamera.instance.activeSceneManager.GetBuildingCount(objectID);
        // A negative hut_price means no price is set, so the config table is used; otherwise the
        // player's price applies.
        if(PlayerManager.instance.Player.hut_price < 0)
        {
            // the huts already built, this one not yet counted: none on an empty map (the editor's), priced as the first
            mUpgradeCost = cnf.CnfGemNeed[Mathf.Max(hutNum, 1) - 1];
        }
        else
        {
            mUpgradeCost = PlayerManager.instance.Player.hut_price;
        }
    }
    protected override void ConfirmBuild()
    {
        base.ConfirmBuild();
        mHutData = mBuildingData as HutData;
        // A newly built hut gets its hidden worker at the birth point.
        mWorker = WOECamera.instance.activeSceneManager.OnCreate(new AvatarData(WOEObjectID.AID_Worker, 1, birthPoint, true)) as Worker;
        mWorker.hut = this;
        mWorker.gameObject.SetActive(false);
    }

    protected override void CompleteUpgrade()
    {
        base.CompleteUpgrade();
        WOECamera.instance.buildSceneManager.UpdateWorkerNum();

        // Resets the player's set price, so Build prices the next hut from the config table.
        PlayerManager.instance.Player.hut_price = -1;
    }

    public void SendWorker(WOEBuilding building)
    {
        // Buildings with no upgrade time get no worker.
        if (building.upgradeTime == 0)
            return;

        mHutData.upgradeBuildingID = building.uID;
        mDirty = true;

        // A hidden worker is moved to the birth point before it is shown.
        if (!mWorker.gameObject.activeSelf)
        {
            mWorker.transform.position = WOEUtility.MapPosToWorldPos(birthPoint, ObjectType.OT_Avatar);
        }
        mWorker.gameObject.SetActive(true);
        WorkerSeekTarget();

        WOECamera.instance.buildSceneManager.UpdateWorkerNum();
    }

    public void ReceiveWorker()
    {
        mHutData.upgradeBuildingID = 0;
        mDirty = true;
        WorkerSeekTarget();
        WOECamera.instance.buildSceneManager.UpdateWorkerNum();
    }

    public void WorkerSeekTarget()
    {
        if (!mWorker.gameObject.activeSelf)
        {
            return;
        }
        // Drops any delayed messages queued for the worker before forcing it into Seek, so none of
        // them run after the new state is set.
        MessageRouter.instance.RemoveDelayedMessage(mWorker.uID);
        MessageRouter.instance.SendSetStateMessage(WOEStateID.STATE_Seek, mWorker.uID, mWorker.uID, 0);
    }
}
