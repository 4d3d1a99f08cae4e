using Conf;
using System.Collections.Generic;
using UnityEngine;

// 魔法工厂（AlchemyFactory）的训练界面：法术卡片（MagicCard_Train）加入训练队列，
// 队列卡片（TrainingMagicCard）取消训练，长按连续加入/取消，钻石立即完成
public class MagicTrainingUI : CocUIBase
{
  public Transform m_Background;

  public GameObject m_TrainingInfoRoot;
  public Transform[] m_TrainingMagicCardContainers;

  public UILabel m_Title;
  public UILabel m_TotalTime;
  public UILabel m_FinishNowDiamondCount;
  public UILabel m_Tip;
  public UILabel m_CapacityTip;
  public UIGrid m_MagicCardsRoot;

  public TrainingMagicCard m_TrainingMagicCardPrefab;
  public MagicCard_Train m_MagicCardPrefab;

  public GameObject m_TrainingRoot;
  public MagicTrainingInfoUI m_InfoUI;
  private GameObject mInfoRoot;

  public float m_UpdateInterval = 1f;
  public float m_ContinuesTapInterval = 0.1f;
  public float m_ContinuesTapStartInterval = 1f;

  private string mCachedTitleText;
  private float mLastUpdateTime;
  private float mLastContinuesTapCheckTime;

  private AlchemyFactory currBuilding;

  private List<TrainingMagicCard> mTrainingMagicCards = new List<TrainingMagicCard>();

  private Dictionary<WOEObjectID, MagicCard_Train> mMagicCards = new Dictionary<WOEObjectID, MagicCard_Train>();

  private bool mStopped;
  private static Color sNormalTipColor = new Color(1, 1, 1);
  private static Color sStoppedTipColor = new Color(1, 0, 0);
  private bool mNeedUpdate;

  private GameplayConfManager.NoRollback mNoCnf = null;

  private List<ContinuesTap> mContinuesTaps = new List<ContinuesTap>();

  private enum ContinuesTapMode
  {
    None,
    AddTrain,
    CancelTrain
  }

  private class ContinuesTap
  {
    public ContinuesTapMode mContinuesTapMode;
    public WOEObjectID mTappedId;
    public float mTappedTime;
    public MagicCard_Train mTrainCard;
    public TrainingMagicCard mTrainingCard;

    public ContinuesTap(ContinuesTapMode m, MagicCard_Train c)
    {
      mContinuesTapMode = m;
      mTappedId = c.GetItemId();
      mTappedTime = Time.time;
      mTrainCard = c;
      mTrainingCard = null;
    }

    public ContinuesTap(ContinuesTapMode m, TrainingMagicCard c)
    {
      mContinuesTapMode = m;
      mTappedId = c.GetItemId();
      mTappedTime = Time.time;
      mTrainCard = null;
      mTrainingCard = c;
    }
  }

  public void Init(AlchemyFactory building)
  {
    Open(true);

    currBuilding = building;
    mInfoRoot = m_InfoUI.gameObject;
    ClearMagicCards();
    m_TrainingRoot.SetActive(true);
    mInfoRoot.SetActive(false);

    PlayerData pd = PlayerManager.instance.Player;
    MagicConfManager magicConfManager = BaseConf<MagicConfManager>.Instance;
    Transform grid = m_MagicCardsRoot.transform;
    for (WOEObjectID id = WOEObjectID.TMID_Begin + 1; id < WOEObjectID.TMID_End; id++)
    {
      MagicBaseConf c = magicConfManager.GetData(id);
      if (c == null)
        continue;

      MagicCard_Train content = CocUIUtility.CreateInstance<MagicCard_Train>(m_MagicCardPrefab, grid);
      if (c.alchemyLevel <= currBuilding.level)
      {
        int curLevel = pd.GetSoldierLevel(id);
        MagicUpgradeConf bdata = magicConfManager.GetUpgradeData(id, curLevel);
        content.Init(this, id, 0, (int)bdata.trainingCost, bdata.trainingResource, curLevel, c.name);
      }
      else
      {
        content.Init(this, id, 0, c.name, string.Format(LangMappingKeys.ITT_MAGIC_LEVEL_LIMIT, c.alchemyLevel),
                     MagicCard_Train.UnavailableReason.LevelLimited);
      }
      // 未开放的法术显示为锁定
      content.HideCard();
      mMagicCards.Add(id, content);
    }
    m_MagicCardsRoot.Reposition();

    mNeedUpdate = false;
    mContinuesTaps.Clear();
    UpdateTrainingMagicCards();
    m_FinishNowDiamondCount.text = "0";

    m_Background.localScale = new Vector3(9999, 9999, 1);
  }

  public void OnCloseClick()
  {
    ClearMagicCards();
    Close(false);
  }

  public void OnReturnClick()
  {
    m_TrainingRoot.SetActive(true);
    mInfoRoot.SetActive(false);
    m_Title.text = mCachedTitleText;
  }

  public void OnInfoClick(WOEObjectID id)
  {
    mCachedTitleText = m_Title.text;
    m_TrainingRoot.SetActive(false);
    mInfoRoot.SetActive(true);
    m_Title.text = m_InfoUI.Init(id);
  }

  public void OnCompleteTrain(WOEBuilding building)
  {
    mNeedUpdate = true;
  }

  public void OnTrain(WOEObjectID id)
  {
    CocUIBase.State state = CocGameManager.instance.gemPrompUI.UIState;
    if (state == CocUIBase.State.Opened || state == CocUIBase.State.Opening)
      return;

    BuildSceneManager bsm = WOECamera.instance.activeSceneManager as BuildSceneManager;
    if (bsm != null)
    {
      bsm.Train(id);
      // 资源不足时，用钻石兑换资源后由本界面继续训练
      if (bsm.gemExchangeResDelegate != null)
        bsm.SetTrainExchangeResDlg(this, id);
      mNeedUpdate = true;
    }
  }

  public void OnCancelTrain(WOEObjectID id)
  {
    if (mNoCnf == null)
      mNoCnf = BaseConf<GameplayConfManager>.Instance.GetConfig<GameplayConfManager.NoRollback>();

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

  public void OnBeginAddTrain(MagicCard_Train card)
  {
    mContinuesTaps.Add(new ContinuesTap(ContinuesTapMode.AddTrain, card));
  }

  public void OnEndAddTrain(WOEObjectID id)
  {
    for (int i = 0; i != mContinuesTaps.Count; ++i)
    {
      ContinuesTap continuesTap = mContinuesTaps[i];
      if (continuesTap.mTappedId == id && continuesTap.mContinuesTapMode == ContinuesTapMode.AddTrain)
        continuesTap.mContinuesTapMode = ContinuesTapMode.None;
    }
  }

  public void OnBeginCancelTrain(TrainingMagicCard card)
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
    if (bsm == null || currBuilding.curUnitNum <= 0)
      return;

    // 综合训练界面中，钻石确认后由本界面完成
    if (BaseConf<GameplayConfManager>.Instance.GetConfField("IntegratedTraining") > 0)
      bsm.SetTrainExchangeResDlg(this, WOEObjectID.ID_None);
    bsm.FinishNow_Train(currBuilding);
  }

  public void DoFinishNow_Train()
  {
    currBuilding.TrainFinishNow();
    mNeedUpdate = true;
  }

  protected override void OnOpenComplete()
  {
    enabled = true;
  }

  public void LateUpdate()
  {
    if (currBuilding == null)
      return;

    float time = Time.time;
    if (time - mLastUpdateTime >= m_UpdateInterval)
    {
      mLastUpdateTime = time;

      bool stopped = false;

      m_TotalTime.text = WOEUtility.ConvertToString(currBuilding.totalTime);
      m_FinishNowDiamondCount.text = WOEUtility.ConvertTrainTimeToGem(currBuilding.totalTime).ToString();

      if (mTrainingMagicCards.Count > 0)
      {
        TrainingMagicCard card = mTrainingMagicCards[0];
        TrainingBar bar = currBuilding.GetComponent<TrainingBar>();
        if (bar != null && bar.objectUI != null)
        {
          card.UpdateRemainTime(bar.sliderValue, bar.timeText);
        }
        else
        {
          stopped = true;
          card.UpdateRemainTime(-1, null);
        }
      }

      if (mStopped != stopped)
      {
        mStopped = stopped;
        if (mStopped)
        {
          m_Tip.text = LangMappingKeys.ITT_MAGIC_TIP_STOPPED;
          m_Tip.color = sStoppedTipColor;
        }
        else
        {
          m_Tip.text = LangMappingKeys.ITT_MAGIC_TIP;
          m_Tip.color = sNormalTipColor;
        }
      }
    }

    int tapCount = mContinuesTaps.Count;
    if (tapCount > 0 && time - mLastContinuesTapCheckTime >= m_ContinuesTapInterval)
    {
      for (int i = tapCount - 1; i >= 0; --i)
      {
        ContinuesTap continuesTap = mContinuesTaps[i];
        if (time - continuesTap.mTappedTime >= m_ContinuesTapStartInterval)
        {
          switch (continuesTap.mContinuesTapMode)
          {
            case ContinuesTapMode.AddTrain:
              if (continuesTap.mTrainCard.unavailableReason == MagicCard_Train.UnavailableReason.None)
              {
                OnTrain(continuesTap.mTappedId);
              }
              else
                continuesTap.mContinuesTapMode = ContinuesTapMode.None;
              break;
            case ContinuesTapMode.CancelTrain:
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
        if (continuesTap.mContinuesTapMode == ContinuesTapMode.None)
          mContinuesTaps.RemoveAt(i);
      }

      mLastContinuesTapCheckTime = time;
    }

    if (mNeedUpdate)
    {
      mNeedUpdate = false;
      UpdateTrainingMagicCards();
    }
  }

  private void ClearMagicCards()
  {
    foreach (KeyValuePair<WOEObjectID, MagicCard_Train> kvp in mMagicCards)
    {
      GameObject card = kvp.Value.gameObject;
      card.SetActive(false);
      Destroy(card);
    }
    mMagicCards.Clear();
  }

  private void UpdateTrainingMagicCards()
  {
    List<ArmyData> trainList = (currBuilding.BuildingData as AlchemyData).trainList;

    int listCount = trainList.Count;
    int length = Mathf.Min(m_TrainingMagicCardContainers.Length, listCount);

    PlayerData pd = PlayerManager.instance.Player;
    MagicConfManager magicConfManager = BaseConf<MagicConfManager>.Instance;

    foreach (KeyValuePair<WOEObjectID, MagicCard_Train> kvp in mMagicCards)
    {
      MagicBaseConf conf = magicConfManager.GetData(kvp.Key);

      // 级别限制或未开放的法术保持不可训练
      if (kvp.Value.unavailableReason == MagicCard_Train.UnavailableReason.LevelLimited || conf.enable < 0)
        continue;

      bool isEnough = !currBuilding.IsArmyFull(kvp.Key, conf);

      if (isEnough != (kvp.Value.unavailableReason == MagicCard_Train.UnavailableReason.None))
      {
        if (isEnough)
        {
          int curLevel = pd.GetSoldierLevel(kvp.Key);
          MagicUpgradeConf bdata = magicConfManager.GetUpgradeData(kvp.Key, curLevel);
          kvp.Value.UpdateData(0, (int)bdata.trainingCost, bdata.trainingResource, curLevel);
        }
        else
        {
          kvp.Value.UpdateData(LangMappingKeys.ITT_MAGIC_NOMORESPACE, MagicCard_Train.UnavailableReason.NoSpace);
        }
      }
      else
      {
        kvp.Value.UpdateCount(0);
      }
    }

    int destroyCount = mTrainingMagicCards.Count;
    TrainingBar bar = currBuilding.GetComponent<TrainingBar>();
    for (int i = 0; i != length; ++i)
    {
      TrainingMagicCard card = null;

      ArmyData data = trainList[i];
      WOEObjectID id = (WOEObjectID)data.avatar_id;
      MagicBaseConf conf = magicConfManager.GetData(id);
      if (i < destroyCount)
      {
        card = mTrainingMagicCards[i];
        if (card.GetItemId() != id)
        {
          Destroy(card.gameObject);
          card = CocUIUtility.CreateInstance<TrainingMagicCard>(m_TrainingMagicCardPrefab,
                                                                m_TrainingMagicCardContainers[i]);
          mTrainingMagicCards[i] = card;
        }
      }
      else
      {
        card = CocUIUtility.CreateInstance<TrainingMagicCard>(m_TrainingMagicCardPrefab,
                                                              m_TrainingMagicCardContainers[i]);
        mTrainingMagicCards.Add(card);
      }

      float sliderValue = 0;
      string timeText = null;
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

      MagicCard_Train mcard;
      if (mMagicCards.TryGetValue(id, out mcard))
      {
        mcard.UpdateCount(data.num);
      }
    }

    for (int i = destroyCount - 1; i >= length; --i)
    {
      Destroy(mTrainingMagicCards[i].gameObject);
      mTrainingMagicCards.RemoveAt(i);
    }

    m_TrainingInfoRoot.SetActive(length > 0);
    mCachedTitleText = LangMappingKeys.ITT_MAGIC_TITLE;
    m_CapacityTip.text = string.Format(LangMappingKeys.ITT_CAPACITY,
                                       currBuilding.curUnitNum + currBuilding.CompleteUnitNum,
                                       currBuilding.housingSpace);

    if (!mInfoRoot.activeSelf)
      m_Title.text = mCachedTitleText;
  }
}
