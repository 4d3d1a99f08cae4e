/*
 * A map object for a gift, filled from a LuaGiftFactory.GiftData and placed through InitGift,
 * since Init does nothing. Its "upgrade" is clearing the gift, which uses the gift's clear
 * resource, cost and time. Finishing the clear destroys the object and reports the uID to
 * LuaGiftFactory. Each state transition override sets mDirty to false after the base call.
 */
using UnityEngine;

namespace IxleRia
{
    public class LuaGiftBuilding : WOEBuilding
    {
        LuaGiftFactory.GiftData mGiftData;

        public LuaGiftBuilding()
        {
        }

        public LuaGiftFactory.GiftData GiftData
        {
            get
            {
                return mGiftData;
            }
        }

        public void InitGift(LuaGiftFactory.GiftData dt)
        {
            // mBuildingData must be assigned first, because InitWithPredefinedData reads the gift
            // back by casting it.
            mBuildingData = dt;
            mGiftData = dt;

            mLevel = 1;

            // Sizes, collider and uID are filled here, before the rect, position and graph updates
            // below.
            InitWithPredefinedData();

            InitRect(WOEUtility.OneDimenToTwoDimen(dt.leftTopPos, ObjectType.OT_Building));

            Vector3 position = WOEUtility.LeftTopToBuildingPos(mBuildingRect);
            // The height comes from yMoveOffset, not from the grid conversion.
            position.y = yMoveOffset;
            transform.position = position;

            // Registers the footprint in both the map graph and the A* graph, using objectID for
            // the A* graph.
            MapManager.instance.UpdateGraph(this, mBuildingRect, true);
            AStarPath.instance.UpdateGraph(mColliderRect, objectID, true);
            operateState = OperateState.Static;
        }

        public override void Init(ObjectData data)
        {
        }

        protected override void InitWithPredefinedData()
        {
            // If mBuildingData is not a GiftData, the cast yields null and the next line throws.
            mGiftData = mBuildingData as LuaGiftFactory.GiftData;
            mName = mGiftData.name;
            mUIYOffset = mGiftData.uiYOffset;
            mWidth = mGiftData.buildingWidth;
            mHeight = mGiftData.buildingHeight;

            mColliderWidth = mGiftData.colliderWidth;
            mColliderHeight = mGiftData.colliderHeight;

            // The gift's clear values stand in for the upgrade values, so the base upgrade flow
            // runs a clear.
            mUpgradeResource = mGiftData.clearResource;
            mUpgradeCost = mGiftData.clearCost;
            mUpgradeTime = (CryptoIntVar)WOEUtility.ConvertToSec(0,
                mGiftData.clearTimeHour, mGiftData.clearTimeMinute, mGiftData.clearTimeSecond);

            // Gifts stay where they were placed.
            mCanMove = false;
            uID = mGiftData.uniqueID;
            mCurState = (WOEStateID)mGiftData.buildingState;
        }

        public override void StateIdle()
        {
            base.StateIdle();
            mDirty = false;
        }

        public override void StateUpgrade()
        {
            base.StateUpgrade();
            mDirty = false;
        }

        protected override void Upgrade()
        {
            base.Upgrade();
            mDirty = false;
            // Tells the factory that clearing has started for this uID.
            LuaGiftFactory.Instance.Upgrade(uID);
        }

        protected override void CompleteUpgrade()
        {
            // A cleared gift is removed rather than raised a level, and the factory is told only
            // after removal.
            ForceDestroy();
            mDirty = false;
            LuaGiftFactory.Instance.CompleteUpgrade(uID);
        }

        protected override void CancelUpgrade()
        {
            if (mUpgradeBar != null)
            {
                mUpgradeBar.Clear();
            }

            // Sends the assigned worker back to its hut and resets the state through a message.
            WOECamera.instance.buildSceneManager.MakeWorkerBackHut(uID);

            MessageRouter.instance.SendMessage(WOEMessageID.MSG_ChangeState, uID, uID);
        }

        public override void UnSelect()
        {
            base.UnSelect();
        }

        public void ForceDestroy()
        {
            MessageRouter.instance.SendMessage(WOEMessageID.MSG_ChangeState, uID, uID);

            if (mUpgradeBar != null)
            {
                mUpgradeBar.Clear();
            }

            if (mBriefInfo != null)
            {
                mBriefInfo.Clear();
            }

            // Selection is tested on the active scene manager but cleared on the build scene
            // manager.
            if (WOECamera.instance.activeSceneManager.Selected == gameObject)
            {
                WOECamera.instance.buildSceneManager.Selected = null;
                WOECamera.instance.buildSceneManager.UpdateBuildingOperate();
            }

            WOECamera.instance.activeSceneManager.DestroyObject(this);
        }

        public override int OperateCode
        {
            get
            {
                // The result is a set of bit flags: Cancel and FinishNow while upgrading,
                // otherwise only Remove.
                int code = 0;

                if (State == WOEStateID.STATE_Upgrade)
                {
                    code |= BuildingOperate.Type.OPERATE_Cancel;
                    code |= BuildingOperate.Type.OPERATE_FinishNow;
                }
                else
                {
                    code |= BuildingOperate.Type.OPERATE_Remove;
                }

                return code;
            }
        }
    }
}
