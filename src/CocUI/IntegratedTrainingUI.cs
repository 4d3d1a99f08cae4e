/*
 * A singleton training panel: soldiers are queued by clicking barrack cards and cancelled by
 * clicking progress cards, with a finish-now path paid in diamonds or by a training card item.
 * Open creates or reactivates the panel, and InitView binds an IntegratedTrainingData, registers
 * the panel as its observer, builds the barrack cards and runs OnDataChanged to lay out the
 * progress cards. A barrack card click only records the id and bumps a counter. Update then
 * performs one Train per frame, charging resources, queueing the soldier through
 * IntegratedTrainingManager and notifying the data's observers. Update also refreshes the
 * finish-now button, diamond cost and training-card button once per refreshDuration while orders
 * are queued.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using CocUI;
using CocData;

namespace CocUI
{
    public class IntegratedTrainingUI : MonoBehaviour, Gof.IWoeObserver, ITouchListener
    {
        /// <summary>
        /// Prefab name given to Resources.Load in Open; a prefab of type IntegratedTrainingUI with
        /// this name must sit in a Resources folder.
        /// </summary>
        const string cResName = "IntegratedTrainingUI";
        /// <summary>
        /// Set by Open and cleared in OnDestroy, so the next Open after the object is destroyed
        /// instantiates a fresh panel.
        /// </summary>
        public static IntegratedTrainingUI sInstance = null;
        string mCachedTitleText = string.Empty;

        public Transform m_Background;
        public GameObject m_TrainingInfoRoot;
        public GameObject m_TrainingInfoLeftRoot;
        public UILabel m_Title;
        public UILabel m_TotalTime;
        public UILabel m_FinishNowDiamondCount;
        public UILabel m_CapacityTip;//容量提示
        public UILabel m_Tip;        //暗黑部队解锁提示

        public GameObject m_TrainingRoot;//训练Page
        public GameObject m_TrainingAdvRoot;//训练中升级广告

        public TrainingInfoUI m_InfoUI;
        /// <summary>
        /// Taken from m_InfoUI in InitView, so OnInfoClick and OnReturnClick need InitView to have
        /// run with non-null data first.
        /// </summary>
        GameObject mInfoRoot;//用来预览的soHero/Soldier根结点.
        /// <summary>
        /// Progress cards, each matched to its ArmyData by reference; a card is removed once its
        /// order's num drops to zero.
        /// </summary>
        List<ProcessTrainSoldierCard> mTrainingSoldierCards = new List<ProcessTrainSoldierCard>();

        public ProcessTrainSoldierCard m_TrainingSoldierCardPrefab;
        public BarrackTrainSoldierCard m_SoldierCardPrefab;

        public UIDisabled2 m_FinishNowButton;
        public UIDisabled2 btnTrainingCard;
        public UILabel txtFinishNowTime;
        public UILabel txtFinishNowDiamond;  
        
        /// <summary>
        /// One barrack card per soldier id, kept across InitView calls so re-initialising reuses
        /// cards instead of duplicating them.
        /// </summary>
        Dictionary<WOEObjectID, BarrackTrainSoldierCard> mSoldierCards = new Dictionary<WOEObjectID, BarrackTrainSoldierCard>();

        IntegratedTrainingData mData;

        /// <summary>
        /// Id of the most recently clicked barrack card; every pending click counted in
        /// mTrainClickCnt trains this id.
        /// </summary>
        WOEObjectID mTrainId = WOEObjectID.AID_Footman;

        /// <summary>
        /// False during the first InitView, so the draggable panel is reset only on later
        /// initialisations.
        /// </summary>
        bool mInited = false;
        
        /// <summary>
        /// Seconds between the periodic button and cost refreshes in Update.
        /// </summary>
        public float refreshDuration = 1.0f;
        float mElapseTime = 0.0f;

        /// <summary>
        /// Clicks not yet turned into Train calls. Each click adds one and Update spends one per
        /// frame, so three quick clicks become three Train calls over three frames.
        /// </summary>
        int mTrainClickCnt = 0;

        /// <summary>
        /// The first call loads the prefab, instantiates it under the shop UI's parent with zero
        /// local position and unit scale; later calls only reactivate the existing instance.
        /// InitView must still be called to bind data.
        /// </summary>
        public static IntegratedTrainingUI Open()
        {
            if (null == sInstance)
            {
                Transform parent = CocGameManager.instance.ShopUI.transform.parent;
                IntegratedTrainingUI prefab = Resources.Load<IntegratedTrainingUI>(cResName);
                sInstance = Instantiate<IntegratedTrainingUI>(prefab);
                sInstance.transform.SetParent(parent);
                sInstance.transform.localPosition = Vector3.zero;
                sInstance.transform.localScale = Vector3.one;
            }
            sInstance.gameObject.SetActive(true);
            return sInstance;
        }

        /// <summary>
        /// Only deactivates, so cards, bound data and observer registration survive until the panel
        /// is opened again.
        /// </summary>
        public static void Close()
        {
            if (null == sInstance)
            { return; }
            sInstance.gameObject.SetActive(false);
        }

        void OnDestroy()
        {
            sInstance = null;
        }

        /// <summary>
        /// Null data leaves the panel unbound and skips everything below. mInfoRoot must be
        /// assigned before OnReturnClick, and the barrack cards exist before OnDataChanged lays out
        /// the progress cards.
        /// </summary>
        public void InitView(IntegratedTrainingData dt)
        {
            mData = dt;
            if (mData == null)
            { return; }
            mInfoRoot = m_InfoUI.gameObject;
            InitBarrackSoldierCards();

            mData.Observer.AddObserver(this);
            OnReturnClick();
            OnDataChanged();
            if (mInited)
            {
                ResetCardsDraggablePanel();
            }
            mInited = true;
        }

        /// <summary>
        /// 训练兵种
        /// </summary>
        /// <param name="aid">兵种标识符</param>
        /// <returns>是否训练成功</returns>
        public bool Train(WOEObjectID aid)
        {
            //计算训练费用.
            PlayerData player = PlayerManager.instance.Player;
            // Costs are read from upgradeData at index level - 1, so the player's level for this
            // soldier must be at least 1.
            Conf.AvatarConf aCfg = Conf.BaseConf<Conf.AvatarConfManager>.Instance.GetConf(aid);
            int level = player.GetSoldierLevel(aid);
            int cost = (int)aCfg.upgradeData[level - 1].trainingCost;
            Resource costResource = aCfg.upgradeData[level - 1].trainingResource;
            // The cost is passed negated, the same signed amount later given to ChangeResource to
            // deduct it.
            if (WOECamera.instance.buildSceneManager.HasEnoughResource(costResource, -cost))
            {
                // The order is queued before the resource is deducted; the value returned by
                // ChangeResource is forwarded to SoldierDeal only when HasCheckGoldFood is set.
                IntegratedTrainingManager.Instance.AddArmyToTrainList(aid);
                CryptoIntVar resVal = WOECamera.instance.buildSceneManager.ChangeResource(costResource, -cost);
                if (Conf.BaseConf<Conf.GameSettingsConfManager>.Instance.HasCheckGoldFood)
                {
                    DalteRen.instance.SoldierDeal((int)aCfg.id, level, costResource, (int)resVal);
                }

                StatisticsLog.instance.useResource(StatisticsLog.USE_RESOURCE_WHERE_LIST.TrainArmy,
                    aid.ToString(), costResource, cost, level.ToString());
                // The train list count passed here already includes the order just added.
                Gof.Singleton<Sns.InstructionManager>.Instance.AddTrainInstEx(
                    StatisticsLog.USE_RESOURCE_WHERE_LIST.TrainArmy, WOEObjectID.ID_None, 
                    IntegratedTrainingManager.Instance.Data.trainList.Count, aid, 1, level, costResource, cost);
                // Spaces are recalculated before Notify so observers read the updated totals.
                this.mData.CalculateSoldierSpaces();
                this.mData.Notify();
                return true;
            }
            else
            {
                // On insufficient resources the exchange dialog is opened for this soldier and
                // nothing is queued or charged.
                WOECamera.instance.buildSceneManager.SetTrainExchangeResDlg(this, aid);
            }
            return false;
        }

        /// <summary>
        /// Reverses Train: removes the order, refunds the cost at the player's current level for
        /// this soldier, and logs it with a negative cost. Spaces are not recalculated here;
        /// OnTrainingCardClick does that afterwards.
        /// </summary>
        public void CancelTrain(ArmyData dt)
        {
            IntegratedTrainingManager.Instance.RemoveTrainArmy(dt);
            PlayerData player = PlayerManager.instance.Player;
            WOEObjectID avatarId = (WOEObjectID)dt.avatar_id;
            Conf.AvatarConf aCfg = Conf.BaseConf<Conf.AvatarConfManager>.Instance.GetConf(avatarId);
            int level = player.GetSoldierLevel(avatarId);
            CryptoIntVar cost = aCfg.upgradeData[level - 1].trainingCost;
            Resource costResource = aCfg.upgradeData[level - 1].trainingResource;
            CryptoIntVar resVal = WOECamera.instance.buildSceneManager.ChangeResource(costResource, cost);
            if (Conf.BaseConf<Conf.GameSettingsConfManager>.Instance.HasCheckGoldFood)
            {
                DalteRen.instance.SoldierDeal((int)aCfg.id, level, costResource, (int)resVal);
            }
            StatisticsLog.instance.useResource(StatisticsLog.USE_RESOURCE_WHERE_LIST.CancelArmy,
                avatarId.ToString(), costResource, (int)cost, level.ToString(), true);
            Gof.Singleton<Sns.InstructionManager>.Instance.AddTrainInstEx(
                StatisticsLog.USE_RESOURCE_WHERE_LIST.CancelArmy, WOEObjectID.ID_None, 
                0/*不晓得训练位目前在第几个*/, avatarId, 1, level, costResource, -(int)cost);
        }

        /// <summary>
        /// Training happens later in Update, which consumes mTrainClickCnt using mTrainId.
        /// </summary>
        public void OnBarrackCardClick(BarrackTrainSoldierCard card)
        {
            mTrainClickCnt++;
            this.mTrainId = card.ArmyId;
        }

        /// <summary>
        /// Each click cancels one unit of the card's order and then refreshes spaces and observers.
        /// </summary>
        public void OnTrainingCardClick(ProcessTrainSoldierCard card)
        {
            ArmyData dt = card.Data;
            CancelTrain(dt);
            mData.CalculateSoldierSpaces();//计算各类型兵已占用的总空间
            mData.Notify();
        }

        #region RuntimeCards
        BarrackTrainSoldierCard FindBarrackCard(WOEObjectID aid)
        {
            if (mSoldierCards.ContainsKey(aid))
            {
                return mSoldierCards[aid];
            }
            return null;
        }

        /// <summary>
        /// The two prefabs are hidden and act only as templates; clones go under the barrack
        /// prefab's parent. Available and unavailable soldiers both get a card through the same
        /// SetCardData call, and existing cards are reused by id.
        /// </summary>
        void InitBarrackSoldierCards()
        {
            m_SoldierCardPrefab.gameObject.SetActive(false);
            m_TrainingSoldierCardPrefab.gameObject.SetActive(false);
            var dt = mData;
            if (dt == null)
            {
                return;
            }
            PlayerData player = PlayerManager.instance.Player;
            Transform trainingsRoot = m_SoldierCardPrefab.transform.parent;
            foreach (var e in dt.mAvailableList)
            {
                int level = player.GetSoldierLevel(e);
                Conf.AvatarConf aCfg = Conf.BaseConf<Conf.AvatarConfManager>.Instance.GetConf(e);
                Conf.AvatarUpgradeConfig upgradeCfg = aCfg.upgradeData[level - 1];
                BarrackTrainSoldierCard card = FindBarrackCard(e);
                if (null == card)
                {
                    card = CocUIUtility.CreateInstance<BarrackTrainSoldierCard>(m_SoldierCardPrefab, trainingsRoot);
                    card.gameObject.SetActive(true);
                    mSoldierCards.Add(e, card);
                }
                card.SetCardData(this, dt, e, this);
            }
            foreach (var e in dt.mUnavailableList)
            {
                int level = player.GetSoldierLevel(e);
                Conf.AvatarConf aCfg = Conf.BaseConf<Conf.AvatarConfManager>.Instance.GetConf(e);
                BarrackTrainSoldierCard card = FindBarrackCard(e);
                if (null == card)
                {
                    card = CocUIUtility.CreateInstance<BarrackTrainSoldierCard>(m_SoldierCardPrefab, trainingsRoot);
                    card.gameObject.SetActive(true);
                    mSoldierCards.Add(e, card);
                }
                string notAvailableText = (int)aCfg.barrackType == 0 ? Conf.LangMappingKeys.ITT_LEVELLIMIT
                    : Conf.LangMappingKeys.ITT_DARK_LEVELLIMIT;
                card.SetCardData(this, dt, e, this);
            }
            //  reposition grid.
            UIGrid grid410 = trainingsRoot.GetComponent<UIGrid>();
            if (null != grid410)
            {
                grid410.Reposition();
            }
        }

        /// <summary>
        /// Walks backwards because cards are removed from the list inside the loop. Cards without
        /// Data are kept, and ClearObserver runs before the object is destroyed.
        /// </summary>
        void ClearZeroTrainingCards()
        {
            //  clear zero num process training cards
            for (int i = mTrainingSoldierCards.Count - 1; i >= 0; i--)
            {
                ProcessTrainSoldierCard card = mTrainingSoldierCards[i];
                if (null != card.Data && card.Data.num <= 0)
                {
                    card.ClearObserver();
                    mTrainingSoldierCards.Remove(card);
                    Destroy(card.gameObject);
                }
            }
        }

        /// <summary>
        /// 更新整个正在训练的卡片
        /// 已完成 ： 已完成的订单，需要倒计时，拖拉Pannel时，需要删除已完成的订单
        /// 进行中 :  未处理的订单
        /// </summary>
        /// <param name="srcLst"> 已完成 或 进行中</param>
        /// <param name="isComplete"> true- 已完成 false-进行中</param>
        /// <param name="startPos">生成的卡片在sibling中的位置</param>
        void UpdateTrainingSoldierCards(List<ArmyData> srcLst, bool isComplete, int startPos)
        {
            // Cards go under the progress prefab's parent. An existing card is found by reference
            // equality with the ArmyData and is only reordered, not re-bound with SetCardData.
            Transform layout = m_TrainingSoldierCardPrefab.transform.parent;
            for (int i = 0; i < srcLst.Count; i++)
            {
                //  new or update
                ProcessTrainSoldierCard card = null;
                for (int j = 0; j < mTrainingSoldierCards.Count; j++)
                {
                    if (srcLst[i] == mTrainingSoldierCards[j].Data)
                    {
                        card = mTrainingSoldierCards[j];
                        break;
                    }
                }
                if (null == card)
                {
                    card = CocUIUtility.CreateInstance<ProcessTrainSoldierCard>(m_TrainingSoldierCardPrefab, layout);
                    // New cards start off to the side at x = 1000 until the grid repositions them.
                    card.transform.localPosition = new Vector3(1000, 0, 0);
                    card.gameObject.SetActive(true);
                    card.txtLeftTime.text = string.Empty;
                    card.SetCardData(srcLst[i], this, isComplete);
                    mTrainingSoldierCards.Add(card);
                }
                // Sibling indices run on from startPos. With 2 completed and 3 in-progress orders,
                // completed cards get indices 0 and 1 and in-progress cards 2, 3 and 4.
                card.transform.SetSiblingIndex(startPos);
                startPos++;
            }
        }

        /// <summary>
        /// Both finish-now buttons share one enabled state from CanFinishNow, then the diamond cost
        /// and training-card count are refreshed.
        /// </summary>
        void UpdateHousingSpace()
        {
            bool canFinishNow = CanFinishNow;
            {
                if (canFinishNow)
                {
                    m_FinishNowButton.Enable();
                    this.btnTrainingCard.Enable();
                }
                else
                {
                    m_FinishNowButton.Disable();
                    this.btnTrainingCard.Disable();
                }
            }
            //  2-检查砖石
            CheckFinishNowDiamonds();
            //  3-检查加速卡
            CheckTrainingCardState();
        }

        #endregion

        #region FinishNow
        /// <summary>
        /// Runs only in a BuildSceneManager scene when the next soldier fits in the camps. The
        /// first barracks found is selected and passed on; if none exists, FinishNow_Train receives
        /// null.
        /// </summary>
        public void OnFinishNow()
        {
            BuildSceneManager sceneMgr = WOECamera.instance.activeSceneManager as BuildSceneManager;
            if (null != sceneMgr && CanFinishNow)
            {
                sceneMgr.SetTrainExchangeResDlg(this, WOEObjectID.ID_None);
                List<WOEObject> olist = sceneMgr.GetBuilding(WOEObjectID.BID_Barracks);
                WOEBuilding building = null;
                if (olist.Count > 0)
                {
                    building = olist[0] as WOEBuilding;
                    sceneMgr.Selected = building.gameObject;
                }
                sceneMgr.FinishNow_Train(building);
            }
        }

        public void DoFinishNow_Train()
        {
            IntegratedTrainingManager.Instance.TrainFinishNow();
        }

        /// <summary>
        /// Time comes from the manager's camp queue; zero or less shows a blank time and a cost of
        /// "0". Otherwise the gem cost is derived from the same time by ConvertTrainTimeToGemEx.
        /// </summary>
        public void CheckFinishNowDiamonds()
        {
            int time = IntegratedTrainingManager.Instance.GetCampQueueTrainTime();
            if (time <= 0)
            {
                this.txtFinishNowTime.text = string.Empty;
                this.txtFinishNowDiamond.text = "0";
                return;
            }
            string sTime = WOEUtility.ConvertToString(time);
            this.txtFinishNowTime.text = sTime;
            int diamond = WOEUtility.ConvertTrainTimeToGemEx(time);
            this.txtFinishNowDiamond.text = diamond.ToString();
        }
        #endregion

        /// <summary>
        /// The button is shown only while at least one training card item is held, and its count
        /// goes into the child named txtNum. The parent grid is repositioned because the button's
        /// visibility may have changed.
        /// </summary>
        public void CheckTrainingCardState()
        {
            TrainingUI.TrainingCardConf conf = Conf.BaseConf<Conf.GameplayConfManager>.Instance.GetConfig<TrainingUI.TrainingCardConf>();
            int num = ItemDataManager.Instance.getLeftNumber(conf.training_card_code);
            if (num > 0)
            {
                this.btnTrainingCard.gameObject.SetActive(true);
                UILabel txtNum = this.btnTrainingCard.transform.FindChild("txtNum").GetComponent<UILabel>();
                txtNum.text = string.Empty + num;
            }
            else
            {
                this.btnTrainingCard.gameObject.SetActive(false);
            }

            {
                UIGrid grid = this.btnTrainingCard.transform.parent.GetComponent<UIGrid>();
                if (null != grid)
                {
                    grid.Reposition();
                }
            }
        }

        /// <summary>
        /// Ignored when the next queued soldier would not fit in the camps.
        /// </summary>
        public void OnTrainingCardClick(UnityEngine.GameObject go)
        {
            if (!this.CanFinishNow)
            {
                return;
            }
            this.SendTrainingCardEvent();
        }

        /// <summary>
        /// Uses the first held item with the configured training card code and sends nothing if
        /// there is none. The server reply goes to OnTrainingCardReceived.
        /// </summary>
        void SendTrainingCardEvent()
        {
            TrainingUI.TrainingCardConf conf = Conf.BaseConf<Conf.GameplayConfManager>.Instance.GetConfig<TrainingUI.TrainingCardConf>();
            Inv.Item item = ItemDataManager.Instance.GetFirstItemByCode(conf.training_card_code);
            if (null == item)
                return;
            SnsGameManager.instance.BindAllSendData();

            TrainingUI.UseAccTrainingEvent e = new TrainingUI.UseAccTrainingEvent();
            e.SetData(item.item_guid, -1);
            e.SetSnsDlg(this.OnTrainingCardReceived);
            NSSnsProxy.Instance.addToSendQueue(e);
        }

        /// <summary>
        /// Replies of another event type or with an error code are ignored. Otherwise the returned
        /// item data is stored, and training is finished through DoFinishNow_Train with the first
        /// barracks, or null if there is none.
        /// </summary>
        void OnTrainingCardReceived(NSSnsEvent evt)
        {
            TrainingUI.UseAccTrainingEvent e = evt as TrainingUI.UseAccTrainingEvent;
            if (null == e)
                return;
            if (e.code != ErrorCode.None)
                return;
            TrainingUI.UseAccTrainingEvent.ServerData dt = e.Data;

            if (dt.item != null)
            {
                ItemDataManager.Instance.setRecvItem(dt.item);
            }

            BuildSceneManager sceneMgr = WOECamera.instance.activeSceneManager as BuildSceneManager;
            if (null != sceneMgr)
            {
                sceneMgr.SetTrainExchangeResDlg(this, WOEObjectID.ID_None);
                List<WOEObject> olist = sceneMgr.GetBuilding(WOEObjectID.BID_Barracks);
                WOEBuilding building = null;
                if (olist.Count > 0)
                {
                    building = olist[0] as WOEBuilding;
                }
                sceneMgr.DoFinishNow_Train(building);
            }
        }

        /// <summary>
        /// True only when the first queued order fits: occupied camp space plus its housing space
        /// must not exceed the total. For example occupied 18, housing 5 and total 20 gives 23 &gt;
        /// 20, so false. An empty queue or unbound data gives false.
        /// </summary>
        bool CanFinishNow
        {
            get
            {
                var dt = mData;
                if (null == dt)
                { return false; }
                bool canFinishNow = false;

                if (dt.trainList.Count <= 0)
                { return false; }
                IntegratedTrainingData.CArmyRef cArm = dt.GetCArmyConf(dt.trainList[0].avatar_id);
                canFinishNow = (((int)dt.occupiedCampSpacing + (int)cArm.armyCfg.housingSpace) <= (int)dt.totalCampSpacing);

                return canFinishNow;
            }
        }

        #region Callback

        public void OnCardBeginPress(GameObject go)
        {
        }

        public void OnCardEndPress(GameObject go)
        {
        }

        public void OnCloseClick()
        {
            Close();
        }

        /// <summary>
        /// Progress cards are checked first. A GameObject with neither card component is ignored.
        /// </summary>
        public void OnCardClick(GameObject go)
        {
            ProcessTrainSoldierCard tCard = go.GetComponent<ProcessTrainSoldierCard>();
            if (null != tCard)
            {
                OnTrainingCardClick(tCard);
                return;
            }
            BarrackTrainSoldierCard card = go.GetComponent<BarrackTrainSoldierCard>();
            if (null != card)
            {
                OnBarrackCardClick(card);
            }
        }

        /// <summary>
        /// Skipped while unbound or inactive. The capacity label shows used space (occupied +
        /// training) over all space (trainingTotal + total camp); occupied 10, training 5,
        /// trainingTotal 20 and total 40 give 15 over 60.
        /// </summary>
        public void OnDataChanged()
        {
            if (null == mData || !this.gameObject.activeSelf)
            { return; }
            //计算已使用的容量 ：已训练的 和 正在训练的                  
            m_CapacityTip.text = string.Format(Conf.LangMappingKeys.ITT_CAPACITY, (int)mData.occupiedCampSpacing + (int)mData.trainingSpacing,
                (int)mData.trainingTotalSpacing + (int)mData.totalCampSpacing);

            //1 训练中的刷新排序 - 已完成
            int pos = 0;
            // Completed orders fill sibling positions from 0 and in-progress orders follow from
            // completeTrainList.Count.
            UpdateTrainingSoldierCards(mData.completeTrainList, true, pos);
            //2 训练中的刷新排序 - 进行中
            pos = mData.completeTrainList.Count;
            UpdateTrainingSoldierCards(mData.trainList, false, pos);
            //已经清空的订单
            ClearZeroTrainingCards();
            //时间更新
            UpdateHousingSpace();
            // StartCoroutine needs the object active in the hierarchy, which the activeSelf check
            // above does not guarantee.
            if (this.gameObject.activeInHierarchy)
            {
                StartCoroutine(LaterRepositionCards());
            }
        }

        void Update()
        {
            // Pending clicks are handled before the refresh throttle, so training is not delayed
            // by refreshDuration.
            if (mTrainClickCnt > 0)
            {
                mTrainClickCnt--;
                Train(this.mTrainId);
            }
            mElapseTime += Time.deltaTime;
            if (mElapseTime < refreshDuration)
            { return; }
            // The timer resets to zero rather than subtracting refreshDuration, so any overshoot
            // within a frame is dropped.
            mElapseTime = 0.0f;

            var dt = mData;
            // With nothing queued the finish-now cost and time are cleared and the button states
            // are left as they are.
            if (dt == null || dt.trainList.Count <= 0)
            {
                txtFinishNowDiamond.text = "0";
                txtFinishNowTime.text = string.Empty;
                return;
            }
            UpdateHousingSpace();
        }

        /// <summary>
        /// Hides the training pages, shows the info page, and uses the string returned by
        /// m_InfoUI.Init as the title.
        /// </summary>
        public void OnInfoClick(WOEObjectID aid)
        {
            m_TrainingRoot.SetActive(false);
            m_TrainingAdvRoot.SetActive(false);
            mInfoRoot.SetActive(true);
            m_Title.text = m_InfoUI.Init(aid);
        }

        /// <summary>
        /// Also called from InitView, so every initialisation starts on the training page with the
        /// train title.
        /// </summary>
        public void OnReturnClick()
        {
            m_Title.text = Conf.LangMappingKeys.OH_TRAIN;
            m_TrainingRoot.SetActive(true);
            m_TrainingAdvRoot.SetActive(true);
            mInfoRoot.SetActive(false);
        }

        /// <summary>
        /// 延后0.2秒刷新布局
        /// </summary>
        /// <returns></returns>
        IEnumerator LaterRepositionCards()
        {
            // Waits 0.2 seconds after a data change, then sets repositionNow on the progress
            // cards' grid.
            yield return new WaitForSeconds(0.2f);
            Transform rtTsf = m_TrainingSoldierCardPrefab.transform.parent;
            UIGrid grid = rtTsf.GetComponent<UIGrid>();
            if (null != grid)
            {
                grid.repositionNow = true;
            }
        }

        /// <summary>
        /// 使训练列表重置到开始位置.
        /// </summary>
        void ResetCardsDraggablePanel()
        {
            if (null == mTrainingSoldierCards || mTrainingSoldierCards.Count <= 0)
            { return; }
            // The draggable panel is expected two levels above the progress card prefab; nothing
            // happens if it is missing.
            UIDraggablePanel panel = m_TrainingSoldierCardPrefab.transform.parent.parent.GetComponent<UIDraggablePanel>();
            if (null != panel)
            {
                panel.ResetPosition();
            }
        }
        #endregion
    }//class
}//namespace
