/*
 * Places a wonder building on the map from its WonderData and keeps an experience bar above it in
 * step with that data. InitGift is the entry point: it stores the data, reads size, name and
 * movability from the wonder config through InitWithPredefinedData, positions the object, marks
 * its tiles in the map and A* graphs, and registers itself as an observer so that later changes
 * reach OnDataChanged. In the home wonder scene the bar shows experience toward the next upgrade;
 * elsewhere it shows a percentage. Clear removes the bar and empties the data's observer list.
 */
using UnityEngine;
using Gof;
using CocUI;
namespace IxleRia
{
    public class WonderBuilding : WOEBuilding, IWoeObserver
    {
        private WonderData mData;

        private UIExpBar mExpBar;

        public WonderData Data
        {
            get { return mData; }
        }

        public void InitGift(WonderData dt)
        {
            // mBuildingData must be set before InitWithPredefinedData, which casts it back to
            // WonderData to find the config.
            mBuildingData = dt;
            mData = dt;
            mLevel = dt.level;
            InitWithPredefinedData();

            this.InitRect(WOEUtility.OneDimenToTwoDimen(dt.leftTopPos, ObjectType.OT_Building));
            Vector3 pos = WOEUtility.LeftTopToBuildingPos(mBuildingRect);

            pos.y = yMoveOffset;
            this.transform.position = pos;

            MapManager.instance.UpdateGraph(this, this.mBuildingRect, true);
            AStarPath.instance.UpdateGraph(this.mColliderRect, this.objectID, true);

            this.operateState = OperateState.Static;
            mData.Observer.AddObserver(this);
            return;
        }

        public override void Init(ObjectData data)
        {
        }

        protected override void InitWithPredefinedData()
        {
            this.mData = this.mBuildingData as WonderData;
            Conf.WonderConf conf = Conf.BaseConf<Conf.WonderConfManager>.Instance.GetConf(this.mData.wonder_id);
            this.mName = conf.name;
            // The config stores the offset in hundredths, so a value of 150 gives 1.5 units.
            this.mUIYOffset = (float)conf.uiYOffset / 100f;
            this.mWidth = conf.buildingWidth;
            this.mHeight = conf.buildingHeight;
            this.mColliderWidth = conf.colliderWidth;
            this.mColliderHeight = conf.colliderHeight;
            this.uID = this.mData.uniqueID;
            this.mCurState = (WOEStateID)mData.buildingState;
            WonderSceneManager sm = WOECamera.instance.activeSceneManager as WonderSceneManager;
            // Only the home wonder scene allows the building to move; a missing or different scene
            // manager disables moving.
            if (sm != null && sm.InHomeWonder == true)
            {
                this.mCanMove = true;

            }
            else
            {
                this.mCanMove = false;
            }
            int lv = mData.level;
            // The bar appears only when the config has an entry for the current level with a
            // positive cost. With 3 entries, levels 0 to 2 qualify and level 3 does not.
            if (conf.upgrade_cfgs != null && lv < conf.upgrade_cfgs.Count && conf.upgrade_cfgs[lv].upgrade_cost > 0)
            {
                ShowWonderExp();
            }

        }

        /// <summary>
        /// The state and upgrade overrides only clear mDirty and do not call the base, so no base
        /// state or upgrade behaviour runs for wonders.
        /// </summary>
        public override void StateIdle()
        {
            mDirty = false;
        }

        public override void StateUpgrade()
        {
            mDirty = false;
        }

        protected override void Upgrade()
        {
            mDirty = false;
        }

        protected override void CompleteUpgrade()
        {
            mDirty = false;
        }
        public override void Select()
        {
            
            base.Select();
            WonderSceneManager sm = WOECamera.instance.activeSceneManager as WonderSceneManager;
            if (!sm.InHomeWonder)
            {
                return;
            }
            if (mData.NeedRepair)
            {
                WonderUI.sInstance.ShowReload(this);
            }
        }
        public override void UnSelect()
        {
            base.UnSelect();
            // Hides the repair panel on every unselect, whether or not Select showed it.
            WonderUI.sInstance.HideReload();
        }

        public override void Clear()
        {
            base.Clear();
            if (null != mExpBar)
            {
                mExpBar.Clear();
                mExpBar = null;
            }
            if (mData != null)
            {
                // This empties all observers of the data, not only this building.
                mData.Observer.ClearObservers();
            }

        }

        public override int OperateCode
        {
            get {
                // Returning 0 sets no operate flags for wonders.
                int mode = 0;
                return mode;
            }
        }

        private void ShowWonderExp()
        {
            int lv = mData.level;
            Conf.WonderConf conf = Conf.BaseConf<Conf.WonderConfManager>.Instance.GetConf(this.mData.wonder_id);
            int curExp = 0;
            int upExp = 100;
            if (null == mExpBar)
            {
                mExpBar = this.gameObject.AddComponent<UIExpBar>();
            }
            WonderSceneManager sm = WOECamera.instance.activeSceneManager as WonderSceneManager;
            string content = string.Empty;
            if (sm.InHomeWonder)
            {
                curExp = mData.exp;
                upExp = conf.upgrade_cfgs[lv].upgrade_cost;
                // At home the label reads, for example, "40/100" for 40 exp toward a cost of 100.
                // Elsewhere the bar shows the percent out of 100 with an empty label.
                content = curExp + "/" + upExp;
            }
            else
            {
                curExp = mData.percent;
                upExp = 100;
            }
            mExpBar.Init(mUIYOffset, curExp, upExp, "abc", content);
            mExpBar.Show();
        }

        public void OnDataChanged()
        {
            // wonder data changed
            if (null == mData)
            {
                return;
            }
            Conf.WonderConf conf = Conf.BaseConf<Conf.WonderConfManager>.Instance.GetConf(this.mData.wonder_id);
            bool hasNextLevel = conf.upgrade_cfgs != null && mData.level < conf.upgrade_cfgs.Count;
            WonderSceneManager sm = WOECamera.instance.activeSceneManager as WonderSceneManager;
            // The bar is refreshed only for data that needs repair, and then only when another
            // level exists or the scene is not the home wonder.
            if (mData.NeedRepair && (hasNextLevel || sm == null || !sm.InHomeWonder))
            {
                ShowWonderExp();
            }
        }
    }
}
