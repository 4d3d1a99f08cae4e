/*
 * Runs the troop-training panel for one barracks-type building. It lists trainable and
 * level-locked soldier cards, mirrors the building's train queue as queue cards, shows the
 * remaining time, gem cost and camp capacity, and lets the player step between buildings. Init
 * opens the panel and calls initBuilding, which builds every card and computes capacity. Handlers
 * such as OnTrain, OnCancelTrain and OnCompleteTrain only set mNeedUpdate. LateUpdate then
 * refreshes timers on an interval, repeats held taps, and rebuilds cards once per frame. The
 * training-card button sends a server event, and its reply finishes training on the building
 * recorded when it was sent.
 */
using Conf;
using Inv;
using SgJson;
using System;
using System.Collections.Generic;
using UnityEngine;

public class TrainingUI : CocUIBase
{
  public MagicTrainingUI m_MagicTrainUI;
  public Transform m_Background;

  public GameObject m_TrainingInfoRoot;
  public GameObject m_TrainingInfoLeftRoot;
  public Transform[] m_TrainingSoldierCardContainers;

  public UILabel m_Title;
  public UILabel m_TotalTime;
  public UILabel m_FinishNowDiamondCount;
  public UILabel m_Tip;
  public UIGrid m_SoldierCardsRoot;

  public TrainingSoldierCard m_TrainingSoldierCardPrefab;
  public SoldierCard_Train m_SoldierCardPrefab;

  /// <summary>
  /// Intervals are in Time.time seconds: labels refresh at most once per m_UpdateInterval, and held
  /// taps repeat every m_ContinuesTapInterval once held for m_ContinuesTapStartInterval. With the
  /// defaults, holding a card for 1.5 seconds adds roughly five extra trains after the first
  /// second.
  /// </summary>
  public float m_UpdateInterval = 1f;
  public float m_ContinuesTapInterval = 0.1f;
  public float m_ContinuesTapStartInterval = 1f;

  /// <summary>
  /// Title for the training view, written by UpdateTrainingSoldierCards and kept so OnReturnClick
  /// can restore it after the info panel replaces it.
  /// </summary>
  private string mCachedTitleText;
  private float mLastUpdateTime;
  private float mLastContinuesTapCheckTime;

  private List<ArmyData> mArmyData;

  private TrainingBuilding currBuilding;

  /// <summary>
  /// Queue cards in train-list order; entry i is parented to container i, and only the first one
  /// shows progress.
  /// </summary>
  private List<TrainingSoldierCard> mTrainingSoldierCards = new List<TrainingSoldierCard>();

  /// <summary>
  /// One card per soldier id from both the available and unavailable lists; Dictionary.Add throws
  /// on a repeated id, so ClearSoldierCards must run before refilling and the two lists must not
  /// share ids.
  /// </summary>
  private Dictionary<WOEObjectID, SoldierCard_Train> mSoldierCards = new Dictionary<WOEObjectID, SoldierCard_Train>();

  public GameObject m_TrainingRoot;
  public GameObject m_TrainingAdvRoot;
  public TrainingInfoUI m_InfoUI;
  private GameObject mInfoRoot;

  public UILabel m_CapacityTip;
  public UIDisabled2 m_FinishNowButton;
  public GameObject m_LeftBtn;
  public GameObject m_RightBtn;

  /// <summary>
  /// Camps supply the occupied and total housing sums; currBuildings holds barracks first, then
  /// dark oil factories, and that order drives the arrow buttons.
  /// </summary>
  private List<MilitaryCamp> mMilitaryCamps;
  private List<TrainingBuilding> currBuildings;

  private int mOccupiedHouseSpacing = 0;
  private int mTrainingHouseSpacing = 0;
  private int mTotalHouseSpacing = 0;

  /// <summary>
  /// Set by UpdateHousingSpace; gates both OnFinishNow and OnTrainingCardClick.
  /// </summary>
  private bool mCanFinishNow = false;

  /// <summary>
  /// Last stopped state applied to the tip, so the tip and buttons change only on a transition.
  /// </summary>
  private bool mStopped;
  private static Color sNormalTipColor = new Color(1, 1, 1);
  private static Color sStoppedTipColor = new Color(1, 0, 0);
  /// <summary>
  /// Deferred refresh flag, consumed at the end of LateUpdate so several taps in one frame cause a
  /// single rebuild.
  /// </summary>
  private bool mNeedUpdate;

  /// <summary>
  /// Position of currBuilding inside currBuildings; the arrow handlers step it and wrap around.
  /// </summary>
  private int mBarrackIdinList = 0;

  /// <summary>
  /// Fetched on the first cancel and reused afterwards.
  /// </summary>
  private Conf.GameplayConfManager.NoRollback mNoCnf = null;

  /// <summary>
  /// Held presses still repeating; an entry is removed once its mode becomes None.
  /// </summary>
  private List<ContinuesTap> mContinuesTaps;

  private enum ContinuesTapMode
  {
    None,
    AddTrain,
    CancelTrain
  }

  /// <summary>
  /// Records one press, its card, and the time it began; the id is captured at press time so a
  /// repeating cancel can tell when its queue card now shows another soldier.
  /// </summary>
  private class ContinuesTap
  {
    public ContinuesTapMode mContinuesTapMode;
    public WOEObjectID mTappedId;
    public float mTappedTime;
    public SoldierCard_Train mTrainCard;
    public TrainingSoldierCard mTrainingCard;

    public ContinuesTap(ContinuesTapMode m, SoldierCard_Train c)
    {
      mContinuesTapMode = m;
      mTappedId = c.GetItemId();
      mTappedTime = Time.time;
      mTrainCard = c;
      mTrainingCard = null;
    }

    public ContinuesTap(ContinuesTapMode m, TrainingSoldierCard c)
    {
      mContinuesTapMode = m;
      mTappedId = c.GetItemId();
      mTappedTime = Time.time;
      mTrainCard = null;
      mTrainingCard = c;
    }
  }

  /// <summary>
  /// Open runs before the cards are built; LateUpdate reads currBuilding, so the panel depends on
  /// this call.
  /// </summary>
  public void Init(TrainingBuilding building)
  {
    Open(true);

    initBuilding(building);
  }

  /// <summary>
  /// Rebuilds the panel for a building and is also used by the arrows; it recreates soldier cards
  /// and drops any held taps, while existing queue cards are reused by UpdateTrainingSoldierCards.
  /// </summary>
  private void initBuilding(TrainingBuilding building)
  {
    currBuilding = building;
    mInfoRoot = m_InfoUI.gameObject;
    ClearSoldierCards();
    m_TrainingRoot.SetActive(true);
    m_TrainingAdvRoot.SetActive(true);
    mInfoRoot.SetActive(false);

    PlayerData pd = PlayerManager.instance.Player;
    Transform grid = m_SoldierCardsRoot.transform;
    foreach (WOEObjectID availableId in currBuilding.availableList)
    {
      int curLevel = pd.GetSoldierLevel(availableId);
      Conf.AvatarConf c = Conf.BaseConf<Conf.AvatarConfManager>.Instance.GetConf(availableId);
      // upgradeData is indexed by level minus one, so level 1 reads index 0; the player's level
      // must be at least 1.
      AvatarUpgradeConfig bdata = c.upgradeData[curLevel - 1];

      SoldierCard_Train content = CocUIUtility.CreateInstance<SoldierCard_Train>(m_SoldierCardPrefab, grid);
      content.Init(this, availableId, 0, (int)bdata.trainingCost, bdata.trainingResource, curLevel, c.name);

      mSoldierCards.Add(availableId, content);
    }

    foreach (WOEObjectID availableId in currBuilding.unavailableList)
    {
      int curLevel = pd.GetSoldierLevel(availableId);
      Conf.AvatarConf c = Conf.BaseConf<Conf.AvatarConfManager>.Instance.GetConf(availableId);

      SoldierCard_Train content = CocUIUtility.CreateInstance<SoldierCard_Train>(m_SoldierCardPrefab, grid);
      // Chooses the normal or dark-barrack wording and fills in the barrack level the soldier
      // needs.
      string tip = (c.barrackType == WOEBarrackType.Normal)
                      ? LangMappingKeys.ITT_LEVELLIMIT
                      : LangMappingKeys.ITT_DARK_LEVELLIMIT;
      content.Init(this, availableId, 0, c.name, string.Format(tip, c.barrackLevel), SoldierCard_Train.UnavailableReason.LevelLimited);
      mSoldierCards.Add(availableId, content);
    }
    // Lays out the grid once, after every card has been added.
    m_SoldierCardsRoot.Reposition();

    UpdateTrainingSoldierCards();
    // Shows 0 until LateUpdate's next timed refresh writes the real gem cost.
    m_FinishNowDiamondCount.text = "0";

    m_Background.localScale = new Vector3(9999, 9999, 1);

    mMilitaryCamps = WOECamera.instance.activeSceneManager.militaryCampList;

    // Barracks, dark oil factories and alchemy factories, gathered only to count the ones not
    // destroyed for enabling the arrows.
    List<WOEBuilding> buildings = new List<WOEBuilding>();

    List<WOEObject> barracks = WOECamera.instance.activeSceneManager.GetObjectsFromType(WOEObjectID.BID_Barracks, true);
    List<WOEObject> darkOilBarracks = WOECamera.instance.activeSceneManager.GetObjectsFromType(WOEObjectID.BID_DarkOilFactory, true);
    currBuildings = new List<TrainingBuilding>(barracks.Count + darkOilBarracks.Count);
    foreach (WOEObject barrack in barracks)
    {
      currBuildings.Add(barrack as Barracks);
      buildings.Add(barrack as WOEBuilding);
    }
    foreach (WOEObject barrack in darkOilBarracks)
    {
      currBuildings.Add(barrack as DarkOilFactory);
      buildings.Add(barrack as WOEBuilding);
    }

    List<WOEObject> magicuses = WOECamera.instance.activeSceneManager.GetObjectsFromType(WOEObjectID.BID_AlchemyFactory, true);

    foreach (WOEObject magicus in magicuses)
    {
      buildings.Add(magicus as WOEBuilding);
    }

    UpdateHousingSpace();

    mNeedUpdate = false;
    mContinuesTaps = new List<ContinuesTap>();

    m_LeftBtn.GetComponent<UIEventListener>().onClick = onLeftBtn;
    m_RightBtn.GetComponent<UIEventListener>().onClick = onRightBtn;

    // Example: two barracks, one of them destroyed, and no alchemy factory leaves 1, so both
    // arrows are disabled.
    int showbuilding = buildings.Count;
    foreach (WOEBuilding b in buildings) {
      if(b.BuildingData.buildingState == (int)Building.BuildState.BS_DESTROY)
      {
        showbuilding--;
      }
    }

    if(showbuilding <= 1)
    {
      m_LeftBtn.GetComponent<UIButton>().isEnabled = false;
      m_RightBtn.GetComponent<UIButton>().isEnabled = false;
    } else {
      m_LeftBtn.GetComponent<UIButton>().isEnabled = true;
      m_RightBtn.GetComponent<UIButton>().isEnabled = true;
    }

    // If currBuilding is not found, mBarrackIdinList keeps its previous value.
    for (int i = 0; i < currBuildings.Count; i++)
    {
      if (currBuildings[i] == currBuilding)
      {
        mBarrackIdinList = i;
        break;
      }
    }

  }

  // 上一个
  private void onLeftBtn(GameObject go)
  {
    // Deselects the current building, then steps backwards, skipping destroyed entries until one
    // is found. On wrapping below zero with a magic UI set, it hands off to the last alchemy
    // factory that is not destroyed. If there is no such factory, it continues from the last
    // barrack.
    currBuilding.gameObject.SendMessage("CancelMove");
    currBuilding.UnSelect();
    while (true)
    {
      mBarrackIdinList--;
      if (mBarrackIdinList < 0)
      {
        // 魔法营地放在兵营后面
        mBarrackIdinList = currBuildings.Count - 1;

        if (m_MagicTrainUI)
        {

          List<WOEObject> magicus = WOECamera.instance.activeSceneManager.GetObjectsFromType(WOEObjectID.BID_AlchemyFactory, true);
          int magUscount = magicus.Count;
          List<AlchemyFactory> allMagicus = new List<AlchemyFactory>(magUscount);
          foreach (WOEObject b in magicus)
          {
            allMagicus.Add(b as AlchemyFactory);
          }

          // Walks from the end so the left arrow lands on the last alchemy factory.
          for (int i = magUscount - 1; i >= 0; i--)
          {
            AlchemyFactory b = allMagicus[i];
            if (b.BuildingData.buildingState != (int)Building.BuildState.BS_DESTROY)
            {
              WOECamera.instance.activeSceneManager.Selected = b.gameObject;
              // 训练魔法UI
              m_MagicTrainUI.Init(b);
              // 关闭兵营训练UI
              Close(false);
              b.Select();
              WOECamera.instance.buildSceneManager.UpdateBuildingOperate();
              return;
            }
          }
        }
      }

      // Reached when there was no wrap, or the wrap found no alchemy factory to hand off to.
      TrainingBuilding b2 = currBuildings[mBarrackIdinList];
      if (b2.BuildingData.buildingState != (int)Building.BuildState.BS_DESTROY)
      {
        WOECamera.instance.activeSceneManager.Selected = b2.gameObject;
        // Reuses this same panel instance for the newly selected building.
        initBuilding(b2);
        b2.Select();
        WOECamera.instance.buildSceneManager.UpdateBuildingOperate();
        return;
      }

    }
  }

  // 下一个
  private void onRightBtn(GameObject go)
  {
    // Mirror of onLeftBtn: steps forward and, on passing the end, hands off to the first alchemy
    // factory that is not destroyed; otherwise it restarts at index 0.
    currBuilding.gameObject.SendMessage("CancelMove");
    currBuilding.UnSelect();
    while (true)
    {
      mBarrackIdinList++;
      if (mBarrackIdinList >= currBuildings.Count)
      {
        mBarrackIdinList = 0;

        if (m_MagicTrainUI)
        {

          List<WOEObject> magicus = WOECamera.instance.activeSceneManager.GetObjectsFromType(WOEObjectID.BID_AlchemyFactory, true);
          int magUscount = magicus.Count;
          List<AlchemyFactory> allMagicus = new List<AlchemyFactory>(magUscount);
          foreach (WOEObject b in magicus)
          {
            allMagicus.Add(b as AlchemyFactory);
          }

          for (int i = 0; i < magUscount; i++)
          {
            AlchemyFactory b = allMagicus[i];
            if (b.BuildingData.buildingState != (int)Building.BuildState.BS_DESTROY)
            {
              WOECamera.instance.activeSceneManager.Selected = b.gameObject;
              // 训练魔法UI
              m_MagicTrainUI.Init(b);
              // 关闭兵营训练UI
              Close(false);
              b.Select();
              WOECamera.instance.buildSceneManager.UpdateBuildingOperate();
              return;
            }
          }
        }

      }

      TrainingBuilding b2 = currBuildings[mBarrackIdinList];
      if (b2.BuildingData.buildingState != (int)Building.BuildState.BS_DESTROY)
      {
        WOECamera.instance.activeSceneManager.Selected = b2.gameObject;
        initBuilding(b2);
        b2.Select();
        WOECamera.instance.buildSceneManager.UpdateBuildingOperate();
        return;
      }
    }

  }

  public void OnCloseClick()
  {
    // Only the soldier cards are destroyed here; the queue cards stay under their containers.
    ClearSoldierCards();
    Close(false);
  }

  public void OnReturnClick()
  {
    m_TrainingRoot.SetActive(true);
    m_TrainingAdvRoot.SetActive(true);
    mInfoRoot.SetActive(false);
    m_Title.text = mCachedTitleText;
  }

  public void OnInfoClick(WOEObjectID id)
  {
    // Saves the training title before the info panel overwrites it.
    mCachedTitleText = m_Title.text;
    m_TrainingRoot.SetActive(false);
    m_TrainingAdvRoot.SetActive(false);
    mInfoRoot.SetActive(true);
    m_Title.text = m_InfoUI.Init(id);
  }

  public void OnCompleteTrain(WOEBuilding building)
  {
    // Only flags the change; LateUpdate performs the rebuild.
    mNeedUpdate = true;
  }

  public void OnTrain(WOEObjectID id)
  {
    // While the gem prompt is opening or open, taps are ignored; a held add tap stays queued and
    // retries at each check.
    CocUIBase.State state = CocGameManager.instance.gemPrompUI.UIState;
    if (state == CocUIBase.State.Opened || state == CocUIBase.State.Opening)
      return;

    BuildSceneManager bsm = WOECamera.instance.activeSceneManager as BuildSceneManager;
    if (bsm != null)
    {
      bsm.Train(id);
      mNeedUpdate = true;
    }
  }

  public void OnCancelTrain(WOEObjectID id)
  {
    if (mNoCnf == null)
      mNoCnf = BaseConf<GameplayConfManager>.Instance.GetConfig<GameplayConfManager.NoRollback>();

    // A forbidden type shows a red tip and changes nothing; a held cancel on such a type keeps
    // raising the tip at each repeat.
    if (!mNoCnf.IsTypeCanRollback(id))
    {
      DalteRen.instance.popupTips.PushTip(LangMappingKeys.WM_Rollback_Forbid, Color.red);
      return;
    }

    BuildSceneManager bsm = WOECamera.instance.activeSceneManager as BuildSceneManager;
    if (bsm)
    {
      bsm.CancelTrain(id);
      mNeedUpdate = true;
    }
  }

  public void OnBeginAddTrain(SoldierCard_Train card)
  {
    // Repeats begin in LateUpdate once m_ContinuesTapStartInterval has passed since this press.
    mContinuesTaps.Add(new ContinuesTap(ContinuesTapMode.AddTrain, card));
  }

  public void OnEndAddTrain(WOEObjectID id)
  {
    // Marks every matching add entry as None; LateUpdate removes them at its next tap check.
    for (int i = 0; i != mContinuesTaps.Count; ++i)
    {
      ContinuesTap continuesTap = mContinuesTaps[i];
      if (continuesTap.mTappedId == id && continuesTap.mContinuesTapMode == ContinuesTapMode.AddTrain)
        continuesTap.mContinuesTapMode = ContinuesTapMode.None;
    }
  }

  public void OnBeginCancelTrain(TrainingSoldierCard card)
  {
    mContinuesTaps.Add(new ContinuesTap(ContinuesTapMode.CancelTrain, card));
  }

  public void OnEndCancelTrain(WOEObjectID id)
  {
    for (int i = 0; i != mContinuesTaps.Count; ++i)
    {
      ContinuesTap continuesTap = mContinuesTaps[i];
      if (continuesTap.mTappedId == id && continuesTap.mContinuesTapMode == ContinuesTapMode.CancelTrain)
        continuesTap.mContinuesTapMode = ContinuesTapMode.None;
    }
  }

  private void OnFinishNow()
  {
    BuildSceneManager bsm = WOECamera.instance.activeSceneManager as BuildSceneManager;
    // Does nothing unless UpdateHousingSpace found room in the camps for all of this building's
    // units.
    if (bsm != null && mCanFinishNow)
      bsm.FinishNow_Train(currBuilding);
  }

  protected override void OnOpenComplete()
  {
    // Enabling the component lets LateUpdate start running once the open transition completes.
    enabled = true;
  }

  /// <summary>
  /// Has three stages: a timed label refresh, held-tap repeats, and the deferred rebuild.
  /// </summary>
  public void LateUpdate()
  {
    float time = Time.time;
    if (time - mLastUpdateTime >= m_UpdateInterval)
    {
      mLastUpdateTime = time;

      bool stopped = false;

      m_TotalTime.text = WOEUtility.ConvertToString(currBuilding.totalTime);
      m_FinishNowDiamondCount.text = WOEUtility.ConvertTrainTimeToGem(currBuilding.totalTime).ToString();

      // Only the head of the queue has a live bar; a missing bar or bar UI counts as stopped and
      // passes -1.
      if (mTrainingSoldierCards.Count > 0)
      {
        TrainingSoldierCard card = mTrainingSoldierCards[0];
        TrainingBar bar = currBuilding.trainingBar;
        if (bar != null && bar.objectUI != null)
        {
          card.UpdateRemainTime(bar.sliderValue, bar.timeText);
        }
        else
        {
          stopped = true;
          card.UpdateRemainTime(-1, null);
        }
        CheckTrainingCardState();
      }

      // Updates the tip text, its colour and the button visibility only when the stopped state
      // changes.
      if (mStopped != stopped)
      {
        m_TrainingInfoLeftRoot.SetActive(mStopped);
        m_FinishNowButton.gameObject.SetActive(m_TrainingInfoLeftRoot.activeInHierarchy);
        btnTrainingCard.gameObject.SetActive(m_TrainingInfoLeftRoot.activeInHierarchy);
        mStopped = stopped;
        if (mStopped)
        {
          m_Tip.text = LangMappingKeys.ITT_TIP_STOPPED;
          m_Tip.color = sStoppedTipColor;
        }
        else
        {
          m_Tip.text = LangMappingKeys.ITT_TIP;
          m_Tip.color = sNormalTipColor;
        }
      }
    }

    int tapCount = mContinuesTaps.Count;
    if (tapCount > 0 && time - mLastContinuesTapCheckTime >= m_ContinuesTapInterval)
    {
      // Iterates backwards so RemoveAt(i) does not skip the next entry.
      for (int i = tapCount - 1; i >= 0; --i)
      {
        ContinuesTap continuesTap = mContinuesTaps[i];
        // Example: a press at 10.0 with a start interval of 1 begins repeating at 11.0 and repeats
        // at each later check.
        if (time - continuesTap.mTappedTime >= m_ContinuesTapStartInterval)
        {
          switch (continuesTap.mContinuesTapMode)
          {
            case ContinuesTapMode.AddTrain:
              // Stops repeating once the card becomes unavailable, for instance when
              // UpdateTrainingSoldierCards marks it NoSpace.
              if (continuesTap.mTrainCard.unavailableReason == SoldierCard_Train.UnavailableReason.None)
              {
                OnTrain(continuesTap.mTappedId);
              }
              else
                continuesTap.mContinuesTapMode = ContinuesTapMode.None;
              break;
            case ContinuesTapMode.CancelTrain:
              // Stops when the queue card was destroyed or now holds a different soldier id.
              if (continuesTap.mTrainingCard != null && !continuesTap.mTrainingCard.mDestroyed &&
                  continuesTap.mTappedId == continuesTap.mTrainingCard.GetItemId())
              {
                OnCancelTrain(continuesTap.mTappedId);
              }
              else
                continuesTap.mContinuesTapMode = ContinuesTapMode.None;
              break;
          }
        }
        // Removes released or stopped entries here, including ones still inside the start delay.
        if (continuesTap.mContinuesTapMode == ContinuesTapMode.None)
          mContinuesTaps.RemoveAt(i);
      }

      mLastContinuesTapCheckTime = time;
    }

    // Runs last so that every repeat fired this frame shares one rebuild.
    if (mNeedUpdate)
    {
      mNeedUpdate = false;
      UpdateTrainingSoldierCards();
      UpdateHousingSpace();
    }
  }

  private void ClearSoldierCards()
  {
    foreach (KeyValuePair<WOEObjectID, SoldierCard_Train> kvp in mSoldierCards)
    {
      // Destroy takes effect at the end of the frame, so the card is hidden first to vanish at
      // once.
      GameObject card = kvp.Value.gameObject;
      card.SetActive(false);
      Destroy(card);
    }
    mSoldierCards.Clear();
  }

  /// <summary>
  /// Has two passes: the first updates availability and resets counts on soldier cards, and the
  /// second syncs the queue cards and writes queued counts back to the soldier cards.
  /// </summary>
  private void UpdateTrainingSoldierCards()
  {
    // The building data must be BarracksData; otherwise the cast yields null and the next use
    // fails.
    mArmyData = (currBuilding.BuildingData as BarracksData).trainList;

    TrainingBar bar = currBuilding.trainingBar;
    int curUnitNum = currBuilding.curUnitNum;
    int unitProduction = currBuilding.unitProduction;

    int listCount = mArmyData.Count;
    // Caps the shown queue at the number of containers; for example, 6 containers and 8 queue
    // entries show 6 cards.
    int length = Mathf.Min(m_TrainingSoldierCardContainers.Length, listCount);

    PlayerData pd = PlayerManager.instance.Player;

    foreach (KeyValuePair<WOEObjectID, SoldierCard_Train> kvp in mSoldierCards)
    {
      Conf.AvatarConf conf = Conf.BaseConf<Conf.AvatarConfManager>.Instance.GetConf(kvp.Key);

      // Level-limited cards keep their tip and are never switched here.
      if (kvp.Value.unavailableReason == SoldierCard_Train.UnavailableReason.LevelLimited)
      {
        // 级别限制，策划要求显示不能训练提示
        continue;
      }

      // Example: housingSpace 5 with 18 of 20 units already queued gives 23 > 20, so the card
      // becomes NoSpace.
      bool isEnough = (int)conf.housingSpace + curUnitNum <= unitProduction;

      // A card's state changes only when its fit differs from its current availability; otherwise
      // its count resets to 0, and the queue pass restores the real count.
      if (isEnough != (kvp.Value.unavailableReason == SoldierCard_Train.UnavailableReason.None))
      {
        if (isEnough)
        {
          int curLevel = pd.GetSoldierLevel(kvp.Key);
          AvatarUpgradeConfig bdata = conf.upgradeData[curLevel - 1];
          kvp.Value.UpdateData(0, (int)bdata.trainingCost, bdata.trainingResource, curLevel);
        }
        else
        {
          kvp.Value.UpdateData(LangMappingKeys.ITT_NOMORESPACE, SoldierCard_Train.UnavailableReason.NoSpace);
        }
      }
      else
      {
        kvp.Value.UpdateCount(0);
      }
    }

    // An empty queue hides the info area, destroys every queue card, and uses the title without
    // counts.
    if (length == 0)
    {
      m_TrainingInfoRoot.SetActive(false);
      m_FinishNowButton.gameObject.SetActive(m_TrainingInfoLeftRoot.activeInHierarchy);
      btnTrainingCard.gameObject.SetActive(m_TrainingInfoLeftRoot.activeInHierarchy);
      mCachedTitleText = LangMappingKeys.ITT_TITLE;
      foreach (TrainingSoldierCard card in mTrainingSoldierCards)
      {
        Destroy(card.gameObject);
      }
      mTrainingSoldierCards.Clear();
    }
    else
    {
      // Number of queue cards that exist before this pass; slots below it are reused.
      int destroyCount = mTrainingSoldierCards.Count;

      for (int i = 0; i != length; ++i)
      {
        TrainingSoldierCard card = null;

        ArmyData data = mArmyData[i];
        WOEObjectID id = (WOEObjectID)data.avatar_id;
        Conf.AvatarConf conf = Conf.BaseConf<Conf.AvatarConfManager>.Instance.GetConf(id);
        if (i < destroyCount)
        {
          card = mTrainingSoldierCards[i];
          // A card showing a different soldier is replaced in the same slot and container.
          if (card.GetItemId() != id)
          {
            Destroy(card.gameObject);
            // 父对象不用重新设置，因行此时数量已经保持跟mTrainingSoldierCards一致
            card = CocUIUtility.CreateInstance<TrainingSoldierCard>(m_TrainingSoldierCardPrefab,
                                                                    m_TrainingSoldierCardContainers[i]);
            mTrainingSoldierCards[i] = card;
          }
        }
        else
        {
          Transform container = m_TrainingSoldierCardContainers[i];
          card = CocUIUtility.CreateInstance<TrainingSoldierCard>(m_TrainingSoldierCardPrefab, container);
          mTrainingSoldierCards.Add(card);
        }

        float sliderValue = 0;
        string timeText = null;
        // Only the first slot gets progress; -1 marks a stopped bar, as in LateUpdate.
        if (i == 0)
        {
          if (bar != null && bar.objectUI != null)
          {
            sliderValue = bar.sliderValue;
            timeText = bar.timeText;
          }
          else
          {
            sliderValue = -1;
          }
        }

        card.Init(this, id, conf.name, sliderValue, timeText, data.num);

        SoldierCard_Train scard;
        // The queued soldier may have no card in this panel, so the lookup can fail.
        if (mSoldierCards.TryGetValue(id, out scard))
        {
          scard.UpdateCount(data.num);
        }
      }

      // Trims cards left over from a longer queue, working from the end.
      if (destroyCount > length)
      {
        for (int i = destroyCount - 1; i >= length; --i)
        {
          Destroy(mTrainingSoldierCards[i].gameObject);
          mTrainingSoldierCards.RemoveAt(i);
        }
      }

      m_TrainingInfoRoot.SetActive(true);
      m_FinishNowButton.gameObject.SetActive(m_TrainingInfoLeftRoot.activeInHierarchy);
      btnTrainingCard.gameObject.SetActive(m_TrainingInfoLeftRoot.activeInHierarchy);
      // For example, 18 queued units with production 20 gives the title followed by " 18/20".
      mCachedTitleText = LangMappingKeys.ITT_TITLE + " " + curUnitNum + "/" + unitProduction;
    }

    // Leaves the info panel's title in place; the cached text is shown on return.
    if (!mInfoRoot.activeSelf)
      m_Title.text = mCachedTitleText;
  }

  private void UpdateHousingSpace()
  {
    mOccupiedHouseSpacing = 0;
    mTrainingHouseSpacing = 0;
    mTotalHouseSpacing = 0;

    // Sums housed units and capacity across all camps, and queued units across every barracks-type
    // building.
    foreach (MilitaryCamp camp in mMilitaryCamps)
    {
      mOccupiedHouseSpacing += camp.curHoused;
      mTotalHouseSpacing += camp.housingSpace;
    }

    foreach (TrainingBuilding b in currBuildings)
    {
      mTrainingHouseSpacing += b.curUnitNum;
    }

    // Only this building's queue is tested. Example: 40 of 50 housed with 12 queued here gives 52
    // > 50, so finishing is blocked, even though other buildings' units appear in the capacity
    // label.
    mCanFinishNow = ((currBuilding.curUnitNum + mOccupiedHouseSpacing) <= mTotalHouseSpacing);

    m_CapacityTip.text = string.Format(LangMappingKeys.ITT_CAPACITY,
                                       mOccupiedHouseSpacing + mTrainingHouseSpacing,
                                       mTotalHouseSpacing);
    // Runs before enabling or disabling, so the button's visibility and count are current.
    CheckTrainingCardState();
    if (mCanFinishNow)
    {
      m_FinishNowButton.Enable();
      btnTrainingCard.Enable();
    }
    else
    {
      m_FinishNowButton.Disable();
      btnTrainingCard.Disable();
    }
  }

  public void StopContinuesTap()
  {
    // Drops every held tap at once, unlike the OnEnd handlers, which only mark entries for
    // removal.
    mContinuesTaps.Clear();
  }

  public void CheckTrainingCardState()
  {
    // A hidden button is left alone; it is shown again only where its visibility follows
    // m_TrainingInfoLeftRoot.
    if(!btnTrainingCard.gameObject.activeSelf) return;

    TrainingCardConf conf = Conf.BaseConf<GameplayConfManager>.Instance.GetConfig<TrainingCardConf>();
    int Count = ItemDataManager.Instance.getLeftNumber(conf.training_card_code);
    // Shows the count on the "txtNum" child while any card items remain, and hides the button at
    // zero.
    if (Count > 0)
    {
      btnTrainingCard.gameObject.SetActive(true);
      UILabel l = btnTrainingCard.transform.FindChild("txtNum").GetComponent<UILabel>();
      l.text = "" + Count;
    }
    else
    {
      btnTrainingCard.gameObject.SetActive(false);
    }

    // Re-centres sibling buttons because this button's visibility may have changed.
    UICenterGrid g = btnTrainingCard.transform.parent.GetComponent<UICenterGrid>();
    if (null != g) g.Reposition();
  }

  public UIDisabled2 btnTrainingCard;
  /// <summary>
  /// Building captured when the request is sent, so the reply finishes that building even if the
  /// arrows moved on.
  /// </summary>
  private TrainingBuilding mTrainingCardBuilding;
  public void OnTrainingCardClick()
  {
    // Uses the same capacity rule as OnFinishNow.
    if (mCanFinishNow == false)
    {
      return;
    }

    TrainingCardConf conf = Conf.BaseConf<GameplayConfManager>.Instance.GetConfig<TrainingCardConf>();
    Inv.Item cardItem = ItemDataManager.Instance.GetFirstItemByCode(conf.training_card_code);
    if (cardItem == null)
    {
      return;
    }
    SnsGameManager.instance.BindAllSendData();
    UseAccTrainingEvent ev = new UseAccTrainingEvent();
    mTrainingCardBuilding = currBuilding;
    // The request carries the item's guid and the building's uniqueID.
    ev.SetData(cardItem.item_guid, currBuilding.BuildingData.uniqueID);
    ev.SetSnsDlg(OnTrainingCardReceived);
    NSSnsProxy.Instance.addToSendQueue(ev);
  }

  public void OnTrainingCardReceived(NSSnsEvent evt)
  {
    UseAccTrainingEvent ev = (evt as UseAccTrainingEvent);
    // On a wrong event type or a failure code, nothing changes locally.
    if (ev == null || ev.code != Error.SUCCEED)
    {
      return;
    }

    UseAccTrainingEvent.ServerData serverData = ev.Data;
    // Applies the returned item state before the finish call.
    if (serverData.item != null)
      ItemDataManager.Instance.setRecvItem(serverData.item);

    BuildSceneManager bsm = WOECamera.instance.activeSceneManager as BuildSceneManager;
    if (bsm != null && mTrainingCardBuilding != null)
    {
      bsm.DoFinishNow_Train(mTrainingCardBuilding);
    }
  }

  /// <summary>
  /// The request body is built by SetData through addJsonData, and the reply is read through Data.
  /// </summary>
  public class UseAccTrainingEvent : NSSnsEvent
  {
    private const string api_name = "build.accTraining";

    public class ServerData
    {
      public int code;
      public Item item;
    }

    public void SetData(string item_guid, int tgt)
    {
      addJsonData("item_guid", item_guid);
      addJsonData("build_id", tgt);
    }

    public override void encode()
    {
      base.encode();
    }

    public override void decode()
    {
      base.decode();
    }

    /// <summary>
    /// Each read parses RecvData again, so callers reading it more than once should keep the
    /// result.
    /// </summary>
    public ServerData Data
    {
      get
      {
        ServerData serverData = JsonDataReflector.Instance.getCustomObjectFromJsonData<ServerData>(RecvData);
        return serverData;
      }
    }
  }

  /// <summary>
  /// Config entry naming the item code for training cards; it defaults to an empty code.
  /// </summary>
  public class TrainingCardConf
  {
    public string training_card_code = string.Empty;
  }
}
