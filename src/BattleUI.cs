/*
 * Runs the in-battle HUD: enemy info, damage percent and stars, the troop card grid, the
 * countdown, the find-next button, the empire challenge resource bar and the extra-chest marker.
 * OnEnable picks one of five Init overloads from the battle type and, for online battles,
 * subscribes to SnsGameManager callbacks. Every Init goes through InternalInit, which resets
 * shared state and builds one soldier card per entry of the scene's military. LateUpdate refreshes
 * the countdown text and steps mStatus from Start to Battle, then through EndBattle and
 * Synchronization for online fights, and finally to Result. At Result, OnBattleEnd opens the
 * result screen and deactivates this object, and OnDisable then destroys the cards and
 * unsubscribes.
 */
using UnityEngine;
using Conf;

public class BattleUI : MonoBehaviour {
    #region CustomUIComponents
    
    /// <summary>
    /// Inspector-assigned marker for the extra chest in PlayerManager battle data. RefreshUI is
    /// called from InternalInit and again whenever an opponent search completes, so the marker
    /// follows the latest battle data.
    /// </summary>
    [System.Serializable]
    public class UIChestState
    {
        public GameObject uiRoot;
        public ParticleSystem psGlow;
        public System.Collections.Generic.List<GameObject> chestIcons;

        public void RefreshUI()
        {
            // The chest is read fresh on every call rather than cached, so a new opponent's data
            // replaces the old one.
            SearchOpponentEvent.ChestAward chestAward = PlayerManager.instance.battleData.ExtraChest;
            // A missing chest, or a chest_state of zero or below, hides the whole marker and stops
            // the glow. Nothing below runs in that case.
            if (chestAward == null || chestAward.chest_state <= 0)
            {
                psGlow.Stop();
                uiRoot.SetActive(false);
                return;
            }

            uiRoot.SetActive(true);
            psGlow.Play();

            // chest_state is 1-based and is clamped to the last icon. Example: chest_state 5 with
            // three icons gives 4, which is clamped to 2, so the third icon shows. With an empty
            // icon list the index becomes -1 and no icon is shown.
            int state = chestAward.chest_state - 1;
            if (state >= chestIcons.Count)
            {
                state = chestIcons.Count - 1;
            }
            // Exactly one icon is left active, the one at the computed index, and all others are
            // switched off.
            for (int i = 0; i < chestIcons.Count; i++)
            {
                if (i == state)
                {
                    chestIcons[i].SetActive(true);
                }
                else
                {
                    chestIcons[i].SetActive(false);
                }
            }
        }
    }
    public UIChestState uiChest;
    #endregion
    #region private member
    // ui member
    // info
    const float kEndbattleCountdown = 1.0f;
    public UILabel m_EnemyLevel;
    public UILabel m_EnemyName;
    public UILabel m_OverallDamagePercent;
    /// <summary>
    /// A star with grayScale 1 is unearned. StarAnimationEnd sets it to 0 once its animation
    /// finishes.
    /// </summary>
    public UISprite[] m_OverallDamageStars;
    // troops
    public UIGrid m_TroopsGrid;
    public GameObject m_Selection;
    public Vector3 m_SelectionOffset;
    public SoldierCard_Camp m_SoldierCardPrefab;
    Transform mTroopsGridTransform;
    Transform mSelectionTransform;
    Vector3 mSelectionOffset;
    /// <summary>
    /// One card per unit id. FillSoldierCards fills it, and both StatisticsConsumeArmies and
    /// OnDisable empty it. It must be empty before the next fill, because Dictionary.Add throws on
    /// a repeated key.
    /// </summary>
    System.Collections.Generic.Dictionary<WOEObjectID, SoldierCard_Camp> mSoldierCards = new System.Collections.Generic.Dictionary<WOEObjectID, SoldierCard_Camp>();

    //middle
    public float m_UpdateInterval;
    /// <summary>
    /// Time of the last countdown text refresh. LateUpdate compares it with m_UpdateInterval to
    /// limit how often the text is rewritten.
    /// </summary>
    float mLastUpdateTime;
    /// <summary>
    /// Set by OnBattleStart. It switches the countdown from the wait timer to the battle timer and
    /// lets the end button ask for confirmation.
    /// </summary>
    bool mBattleStarted;
    /// <summary>
    /// Set once by ReadyEndBattle. From then on LateUpdate's Battle stage starts draining
    /// mEndbattleCountdown.
    /// </summary>
    bool mBattleEnded;
    /// <summary>
    /// Seconds left before the end actually runs once mBattleEnded is set. InternalInit resets it
    /// to kEndbattleCountdown (1.0).
    /// </summary>
    float mEndbattleCountdown;
    public BattleStarAnimation m_BattleStarAnimation;
    /// <summary>
    /// Number of star animations still playing. The end countdown waits until this is back to zero,
    /// so every earned star finishes animating first.
    /// </summary>
    int mPlayingStarAnimationCount;
    /// <summary>
    /// True only for LocalBattle. It suppresses the countdown text in LateUpdate and makes the end
    /// button ask for confirmation even before a start signal.
    /// </summary>
    bool mIsLocalBattle;
    // enemy resource
    public UILabel m_EnemyGold;
    public UILabel m_EnemyFood;
    // victory/defeat
    public UILabel m_PointVictory;
    public UILabel m_PointDefeat;
    // next
    public UILabel m_FindNextCostText;
    public UISprite m_FindNextCostIcon;
    public GameObject m_FindNextButton;

    // battle timer
    public UILabel m_BattleRemainTimeText;
    public UILabel m_BattleRemainPrefix;
    public UILabel m_WWarPointVictory;
    public UILabel m_WWarPointDefeat;
    public UILabel m_WExploitPointVictory;
    public UILabel m_WExploitPonitDefeat;

    public GameObject m_NormalAndSingleBattleElements;
    public GameObject m_NormalBattleElements;
    public GameObject m_WorldBattleElements;

    public GameObject m_EmpireChallengeElements;
    public EmpireChallengeResourceBar[] m_EmpireChallengeResourceBars;
    public UISprite m_EmpireChallengeEnemyResourceIcon;
    public UILabel m_EmpireChallengeEnemyResourceValue;
    #endregion
    // empire challenge
    EmpireChallengeResourceBar mCurrentEmpireChallengeResourceBar;
    /// <summary>
    /// The challenge's first reward, saved by the empire Init. UpdateEmpireChallengeResource and
    /// OnBattleEnd read it.
    /// </summary>
    LevelSaveData.Reward mEmpireChallengeReward;
    /// <summary>
    /// Running total plundered of the reward resource, starting at 0 for each empire challenge.
    /// </summary>
    int mEmpireChallengeRobbedValue;

    /// <summary>
    /// The player's gold and food when a non-empire local battle begins. They are handed to the
    /// result screen alongside the plunder.
    /// </summary>
    int mSinglePlayStartGold;
    int mSinglePlayStartFood;

    /// <summary>
    /// Current stage of the end-of-battle sequence that LateUpdate advances. OnEnable sets it to
    /// Start.
    /// </summary>
    ResultSk mStatus;

    #region private method

    void ResetCardsDraggablePanel()
    {
        // The draggable panel is the troop grid's parent. If no panel is there, nothing is reset.
        UIDraggablePanel panel = m_TroopsGrid.transform.parent.GetComponent<UIDraggablePanel>();
        if (null != panel)
        {
            panel.ResetPosition();
        }
    }
    #endregion

    #region public methods

    /// <summary>
    /// Init for the local empire challenge. It hides the shared common UI, which OnDisable shows
    /// again, along with the normal and find-next elements. The first challenge reward decides
    /// which resource bar is shown and zeroed. It then compares the reward value with what the
    /// scene says can be robbed of that resource and calls DalteRen.instance.MessageNeedReset(0, 0,
    /// null) when they differ.
    /// </summary>
    public void Init(int enemyLevel, string enemyName, BattleSceneManager battleManager)
    {
        InternalInit(enemyLevel, enemyName);

        // battle timer
        m_BattleRemainPrefix.gameObject.SetActive(false);
        m_BattleRemainTimeText.gameObject.SetActive(false);

        CocGameManager.instance.commomUI.gameObject.SetActive(false);

        //  next
        m_FindNextButton.SetActive(false);

        m_NormalAndSingleBattleElements.SetActive(false);
        m_NormalBattleElements.SetActive(false);

        m_EmpireChallengeElements.SetActive(true);
        // The challenge must hold at least one reward, because only index 0 is read.
        mEmpireChallengeReward = SnsGameManager.instance.challenge.m_Rewards[0];
        mEmpireChallengeRobbedValue = 0;
        // Every bar whose resource equals the reward's is shown and reset, and every other bar is
        // hidden. If several match, the last one becomes the bar that
        // UpdateEmpireChallengeResource moves.
        foreach(EmpireChallengeResourceBar resourceBar in m_EmpireChallengeResourceBars)
        {
            if(mEmpireChallengeReward.m_Res == resourceBar.m_Resource)
            {
                mCurrentEmpireChallengeResourceBar = resourceBar;
                resourceBar.m_Bar.fillAmount = 0.0f;
                resourceBar.m_Value.text = "0";
                resourceBar.gameObject.SetActive(true);
            }
            else
            {
                resourceBar.gameObject.SetActive(false);
            }
        }

        // Resources other than diamond, food and gold leave this at 0, so any non-zero reward of
        // another type counts as a mismatch below.
        int resourceValue = 0;
        switch(mEmpireChallengeReward.m_Res)
        {
            case Resource.RESOURCE_Diamond:
                resourceValue = battleManager.canRobGemCount;
                break;
            case Resource.RESOURCE_Food:
                resourceValue = battleManager.canRobFoodCount;
                break;
            case Resource.RESOURCE_Gold:
                resourceValue = battleManager.canRobGoldCount;
                break;
        }

        // The reward value is cast to int before comparing. Example: a reward of 500 against a
        // robbable gold count of 480 triggers the call, while 500 against 500 does not.
        if((int)mEmpireChallengeReward.m_Value != resourceValue)
        {
            DalteRen.instance.MessageNeedReset(0, 0, null);
        }

        m_EmpireChallengeEnemyResourceIcon.spriteName = CocUIUtility.ConvertResourceType2Constant(mEmpireChallengeReward.m_Res);
        m_EmpireChallengeEnemyResourceIcon.MakePixelPerfect();
        m_EmpireChallengeEnemyResourceValue.text = mEmpireChallengeReward.m_Value.ToString();
    }

    /// <summary>
    /// Init for a non-empire local battle. It shows the enemy's resources but no timer or find-next
    /// button, and hides every empire challenge bar.
    /// </summary>
    public void Init(int enemyLevel, string enemyName, int enemyGold, int enemyFood)
    {
        InternalInit(enemyLevel, enemyName);
        UpdateEnemyResource(enemyGold, enemyFood);
        // battle timer
        m_BattleRemainPrefix.gameObject.SetActive(false);
        m_BattleRemainTimeText.gameObject.SetActive(false);
        // next
        m_FindNextButton.SetActive(false);

        m_NormalAndSingleBattleElements.SetActive(true);
        m_NormalBattleElements.SetActive(false);

        m_EmpireChallengeElements.SetActive(false);
        foreach(EmpireChallengeResourceBar resourceBar in m_EmpireChallengeResourceBars)
        {
            resourceBar.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Init for an online battle that is not a world battle. It shows the victory and defeat
    /// points, starts the timer label in "starts in" mode with empty text until LateUpdate fills
    /// it, and prices find-next in gold from the player's town center level.
    /// </summary>
    public void Init(int enemyLevel, string enemyName, int enemyGold, int enemyFood, int pointVictory, int pointDefeat) {
        InternalInit(enemyLevel, enemyName);
        UpdateEnemyResource(enemyGold, enemyFood);

        m_PointVictory.text = pointVictory.ToString();
        m_PointDefeat.text = pointDefeat.ToString();

        // battle timer
        m_BattleRemainPrefix.text = Conf.LangMappingKeys.IBT_BATTLESTARTSIN + ":";
        m_BattleRemainPrefix.gameObject.SetActive(true);
        m_BattleRemainTimeText.text = string.Empty;
        m_BattleRemainTimeText.gameObject.SetActive(true);

        // next
        m_FindNextCostText.text = WOEUtility.GetMatchCost(PlayerManager.instance.Player.GetTownCenterLevel()).ToString();
        m_FindNextCostIcon.spriteName = CocUIUtility.ConvertResourceType2Constant(Resource.RESOURCE_Gold);
        m_FindNextCostIcon.MakePixelPerfect();
        m_FindNextButton.SetActive(true);
        m_NormalAndSingleBattleElements.SetActive(true);
        m_NormalBattleElements.SetActive(true);
        m_WorldBattleElements.SetActive(false);

        m_EmpireChallengeElements.SetActive(false);
        foreach (EmpireChallengeResourceBar resourceBar in m_EmpireChallengeResourceBars)
        {
            resourceBar.gameObject.SetActive(false);
        }
        
        // Appointed and challenge battles keep their set opponent, so the find-next button is
        // hidden again after being shown above.
        if (SnsGameManager.instance.battleType == SnsGameManager.BattleType.AppointBattle 
            || SnsGameManager.instance.battleType == SnsGameManager.BattleType.Challenge )
        {
            m_FindNextButton.SetActive(false);
        }
    }

    /// <summary>
    /// Init for an online world battle. It matches the five-argument version but fills exploit and
    /// war point labels, shows the world elements and hides the normal-only ones.
    /// </summary>
    public void Init(int enemyLevel,
                    string enemyName,
                    int enemyGold,
                    int enemyFood,
                    int exploitPointVictory,
                    int exploitPointDefeat,
                    int warPointVictory,
                    int warPointDefeat)
    {
        InternalInit(enemyLevel, enemyName);
        UpdateEnemyResource(enemyGold, enemyFood);

        m_WExploitPointVictory.text = exploitPointVictory.ToString();
        m_WExploitPonitDefeat.text = exploitPointDefeat.ToString();

        m_WWarPointVictory.text = warPointVictory.ToString();
        m_WWarPointDefeat.text = warPointDefeat.ToString();

        // battle timer
        m_BattleRemainPrefix.text = Conf.LangMappingKeys.IBT_BATTLESTARTSIN + ":";
        m_BattleRemainPrefix.gameObject.SetActive(true);
        m_BattleRemainTimeText.text = string.Empty;
        m_BattleRemainTimeText.gameObject.SetActive(true);

        // next
        m_FindNextCostText.text = WOEUtility.GetMatchCost(PlayerManager.instance.Player.GetTownCenterLevel()).ToString();
        m_FindNextCostIcon.spriteName = CocUIUtility.ConvertResourceType2Constant(Resource.RESOURCE_Gold);
        m_FindNextCostIcon.MakePixelPerfect();
        m_FindNextButton.SetActive(true);
        
        m_NormalAndSingleBattleElements.SetActive(true);
        m_NormalBattleElements.SetActive(false);
        m_WorldBattleElements.SetActive(true);

        m_EmpireChallengeElements.SetActive(false);
        foreach (EmpireChallengeResourceBar resourceBar in m_EmpireChallengeResourceBars)
        {
            resourceBar.gameObject.SetActive(false);
        }

        if (SnsGameManager.instance.battleType == SnsGameManager.BattleType.AppointBattle
            || SnsGameManager.instance.battleType == SnsGameManager.BattleType.Challenge)
        {
            m_FindNextButton.SetActive(false);
        }
    }

    /// <summary>
    /// Init used for EmpireWar and NewUnionBattle. It shows the start timer and a find-next price
    /// of 50 diamonds, the same amount EmpireWarChangeOpponent.payDiamondCount reports. It leaves
    /// m_WorldBattleElements untouched.
    /// </summary>
    public void Init(int enemyLevel, string enemyName)
    {
        InternalInit(enemyLevel, enemyName);


        // battle timer
        m_BattleRemainPrefix.text = Conf.LangMappingKeys.IBT_BATTLESTARTSIN + ":";
        m_BattleRemainPrefix.gameObject.SetActive(true);
        m_BattleRemainTimeText.text = string.Empty;
        m_BattleRemainTimeText.gameObject.SetActive(true);

        // next

        m_FindNextCostText.text = (50).ToString();
        m_FindNextCostIcon.spriteName = CocUIUtility.ConvertResourceType2Constant(Resource.RESOURCE_Diamond);
        m_FindNextCostIcon.MakePixelPerfect();
        m_FindNextButton.SetActive(true);
        m_NormalAndSingleBattleElements.SetActive(false);
        m_NormalBattleElements.SetActive(false);

        m_EmpireChallengeElements.SetActive(false);
        foreach (EmpireChallengeResourceBar resourceBar in m_EmpireChallengeResourceBars)
        {
            resourceBar.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Shared setup run first by every Init overload. It resets the info labels and stars, rebuilds
    /// the troop cards and resets the end-of-battle flags and counters.
    /// </summary>
    void InternalInit(int enemyLevel, string enemyName)
    {
        // info
        m_EnemyLevel.text = enemyLevel.ToString();
        m_EnemyName.text = enemyName;

        // Each battle begins at 0% damage with all stars gray.
        m_OverallDamagePercent.text = "0%";

        for (int i = 0; i != m_OverallDamageStars.Length; ++i)
        {
            m_OverallDamageStars[i].grayScale = 1;
        }

        // troops
        mTroopsGridTransform = m_TroopsGrid.transform;
        
        m_Selection.SetActive(false);
        mSelectionTransform = m_Selection.transform;
        // Combines the inspector offset with the grid's local position, measured when Init runs.
        mSelectionOffset = m_SelectionOffset + mTroopsGridTransform.localPosition;

        // Returns the first card in sorted id order, or null when the scene's military is empty.
        SoldierCard_Camp firstCard = FillSoldierCards(null);

        // middle
        mBattleStarted = false;
        mBattleEnded = false;
        mEndbattleCountdown = kEndbattleCountdown;
        mPlayingStarAnimationCount = 0;
        // Outside tutorial mode the first card is clicked through SendMessage so a unit is
        // selected as the battle opens. With no cards nothing is selected.
        if (firstCard != null && !TutRoot.sTutorialMode)
        {
            firstCard.SendMessage("OnClick");
        }

        // Resets the star animation and refreshes the chest marker from the current battle data.
        m_BattleStarAnimation.Init();
        uiChest.RefreshUI();
    }
    #endregion
    #region monobehaviour interface
    /// <summary>
    /// Chooses the Init that matches the battle type. For local battles, a stage id of
    /// "EmpireChallenge" takes the empire path and any other stage takes the single-play path.
    /// Online battles first hook the three SnsGameManager callbacks that OnDisable later removes.
    /// Enemy level always comes from the opponent's experience.
    /// </summary>
    void OnEnable()
    {
        SnsGameManager snsManager = SnsGameManager.instance;
        PlayerData player = PlayerManager.instance.Player;
        PlayerData opponent = PlayerManager.instance.Opponent;
        BattleSceneManager battleSceneManager = WOECamera.instance.activeSceneManager as BattleSceneManager;

        if (snsManager.battleType == SnsGameManager.BattleType.LocalBattle) {
            mIsLocalBattle = true;
            
            LevelSaveData.Challenge challenge = snsManager.challenge;
            if("EmpireChallenge" == challenge.m_StageId)
            {
                Init(WOEUtility.PlayerExp2Level(opponent.GetExp()), opponent.GetNickName(), battleSceneManager);
            }
            else
            {
                Init(WOEUtility.PlayerExp2Level(opponent.GetExp()), opponent.GetNickName(), battleSceneManager.canRobGoldCount, battleSceneManager.canRobFoodCount);
                // Gold and food are snapshotted after Init, at the moment the HUD opens, so the
                // result screen can compare them with the end values.
                mSinglePlayStartGold = player.GetGold();
                mSinglePlayStartFood = player.GetFood();
            }
        }
        else {
            mIsLocalBattle = false;

            // Assigns the handler directly when the delegate is empty and otherwise appends it to
            // the existing chain.
            if (null != SnsGameManager.instance.realBattleStart)
            {
                SnsGameManager.instance.realBattleStart += OnBattleStart;
            }
            else
            {
                SnsGameManager.instance.realBattleStart = OnBattleStart;
            }

            if (null != SnsGameManager.instance.realBattleTimeEnd)
            {
                SnsGameManager.instance.realBattleTimeEnd += OnBattleTimeout;
            }
            else
            {
                SnsGameManager.instance.realBattleTimeEnd = OnBattleTimeout;
            }

            // This handler is removed before it is added, so enabling the HUD again does not
            // subscribe it twice.
            if (null != SnsGameManager.instance.searchOpponentComplete)
            {
                SnsGameManager.instance.searchOpponentComplete -= OnSearchOpponentComplete;
                SnsGameManager.instance.searchOpponentComplete += OnSearchOpponentComplete;
            }
            else
            {
                SnsGameManager.instance.searchOpponentComplete = OnSearchOpponentComplete;
            }

            // EmpireWar uses the two-argument Init. NewUnionBattle uses the same Init and then
            // also hides the find-next button and both battle element groups.
            if (snsManager.battleType == SnsGameManager.BattleType.EmpireWar)
            {
                Init(WOEUtility.PlayerExp2Level(opponent.GetExp()), opponent.GetNickName());
            }
            else if(snsManager.battleType == SnsGameManager.BattleType.NewUnionBattle)
            {
                Init(WOEUtility.PlayerExp2Level(opponent.GetExp()), opponent.GetNickName()); 
                m_FindNextButton.SetActive(false);
                m_NormalAndSingleBattleElements.SetActive(false);
                m_NormalBattleElements.SetActive(false);
            }
            else
            {
                // Robbable amounts are scaled by PlayerManager's RobGoldRate and truncated toward
                // zero. Example: 999 gold at a rate of 0.5 gives 499.5, which becomes 499.
                int warEnemyGold = (int)(battleSceneManager.canRobGoldCount * PlayerManager.instance.RobGoldRate);
                int warEnemyFood = (int)(battleSceneManager.canRobFoodCount * PlayerManager.instance.RobGoldRate);
                if (!SnsGameManager.instance.isWorldBattle)
                {
                    // AttackPoints index 3 fills the victory label and index 0 fills the defeat
                    // label. WarPoints follow the same pattern in the world branch.
                    Init(WOEUtility.PlayerExp2Level(opponent.GetExp()), opponent.GetNickName(),
                    warEnemyGold,
                    warEnemyFood,
                    PlayerManager.instance.battleData.AttackPoints[3],
                    PlayerManager.instance.battleData.AttackPoints[0]);
                }
                else
                {
                    Init(WOEUtility.PlayerExp2Level(opponent.GetExp()), opponent.GetNickName(),
                    warEnemyGold,
                    warEnemyFood,
                    PlayerManager.instance.battleData.AttackPoints[3],
                    PlayerManager.instance.battleData.AttackPoints[0],
                    PlayerManager.instance.battleData.WarPoints[3],
                    PlayerManager.instance.battleData.WarPoints[0]);
                }

            }

        }
        // Set after Init so LateUpdate's state machine always begins at Start for a fresh battle.
        mStatus = ResultSk.Start;
    }

    /// <summary>
    /// Tears down what OnEnable and Init built: it destroys every card still registered, removes
    /// this object's callbacks and shows the common UI again.
    /// </summary>
    public void OnDisable()
    {
        foreach (var elem in mSoldierCards)
        {
            var go = elem.Value.gameObject;
            // Destroy only takes effect at the end of the frame, so the card is deactivated first
            // to make it vanish immediately.
            go.SetActive(false);
            Destroy(go);
        }
        // Cleared after the loop, because removing entries while enumerating a Dictionary throws.
        mSoldierCards.Clear();

        if (null != SnsGameManager.instance.realBattleStart)
        {
            SnsGameManager.instance.realBattleStart -= OnBattleStart;
        }

        if (null != SnsGameManager.instance.realBattleTimeEnd)
        {
            SnsGameManager.instance.realBattleTimeEnd -= OnBattleTimeout;
        }

        if (null != SnsGameManager.instance.searchOpponentComplete)
        {
            SnsGameManager.instance.searchOpponentComplete -= OnSearchOpponentComplete;
        }

        CocGameManager.instance.commomUI.gameObject.SetActive(true);
    }
    /// <summary>
    /// Stages of the end-of-battle sequence. Local and EmpireWar battles jump straight from Battle
    /// to Result, while other battles pass through EndBattle and Synchronization while a processing
    /// mask is shown.
    /// </summary>
    enum ResultSk
    {
        None = 0,
        Start,
        Battle,
        EndBattle,
        Synchronization,
        Result
    }
    public void LateUpdate() {
        float time = Time.time;
        // Online battles only. The text refreshes when at least m_UpdateInterval seconds have
        // passed since the last refresh. Example: with an interval of 0.5 and a last refresh at
        // 10.2, the next one happens on the first frame at or after 10.7.
        if (!mIsLocalBattle && time - mLastUpdateTime >= m_UpdateInterval) {
            mLastUpdateTime = time;
            if (mBattleStarted) {
                // After the start signal this shows the battle timer and before it the wait timer,
                // with fractional seconds truncated by the int cast.
                m_BattleRemainTimeText.text = WOEUtility.ConvertToString((int)SnsGameManager.instance.GetBattleCountDownTime());
            }
            else {
                m_BattleRemainTimeText.text = WOEUtility.ConvertToString((int)SnsGameManager.instance.GetWaitCountDownTime());
            }
        }

        switch (mStatus)
        {
            case ResultSk.None:
            default:
                break;
            // Local and EmpireWar battles move to Battle on the first frame. Other battles stay in
            // Start, resetting the card panel every frame, until OnBattleStart sets Battle.
            case ResultSk.Start:
                {
                    if (SnsGameManager.instance.battleType == SnsGameManager.BattleType.LocalBattle
                        || SnsGameManager.instance.battleType == SnsGameManager.BattleType.EmpireWar)
                    {
                        mStatus = ResultSk.Battle;
                    }

                    ResetCardsDraggablePanel();

                    break;
                }
            case ResultSk.Battle:
                {
                    // The countdown drains only once the end is flagged and no star animation is
                    // playing. Because it requires a value above zero, OnlineBattleEnd fires
                    // exactly once, when the countdown first reaches zero or below.
                    if (mBattleEnded && mEndbattleCountdown > 0 && mPlayingStarAnimationCount == 0)
                    {
                        mEndbattleCountdown -= Time.deltaTime;
                        if (mEndbattleCountdown <= 0)
                        {
                            OnlineBattleEnd();
                        }
                    }
                    break;
                }
            case ResultSk.EndBattle:
                {
                    // Lasts a single frame: it shows the processing mask and moves on to wait for
                    // the server.
                    mStatus = ResultSk.Synchronization;
                    ProcessingMask.Show();

                    break;
                }
            case ResultSk.Synchronization:
                {
                    // The sequence stays in Synchronization until SetRoleVatEvent reports that it
                    // has received its data.
                    if (SetRoleVatEvent.sReceived 
                        && SetRoleVatEvent.sReceived)
                    {
                        mStatus = ResultSk.Result;
                    }

                    break;
                }
            case ResultSk.Result:
                {
                    // Status drops to None before OnBattleEnd runs, so the result screen opens
                    // only once even though LateUpdate keeps running.
                    mStatus = ResultSk.None;
                    ProcessingMask.Hide();
                    OnBattleEnd();
                    break;
                }

        }
    }

    #endregion

    #region external methods
    public void UpdateEnemyResource(int gold, int food) {
        m_EnemyGold.text = gold.ToString();
        m_EnemyFood.text = food.ToString();
    }

    public void UpdateEnemyGold(int enemyGold) {
        m_EnemyGold.text = enemyGold.ToString();
    }

    public void UpdateEnemyFood(int enemyFood) {
        m_EnemyFood.text = enemyFood.ToString();
    }

    public void UpdateBattleRemainTime(string remain) {
        m_BattleRemainTimeText.text = remain;
    }

    public void UpdateBattleRemainPrefix(string prefix) {
        m_BattleRemainPrefix.text = prefix;
    }

    /// <summary>
    /// For the OK_GAME, MA_GAME and VK_GAME sites a space goes before the percent sign. Example: 45
    /// shows as "45 %" there and as "45%" elsewhere.
    /// </summary>
    public void UpdateOverallDamagePercent(int percent) {

        string persentChar = "%";
        PlatformConfig.SITE_ID siteId = AssetsHelper.Instance.SvConfig.platformCf.site_id;
        if (siteId == PlatformConfig.SITE_ID.OK_GAME ||
            siteId == PlatformConfig.SITE_ID.MA_GAME ||
            siteId == PlatformConfig.SITE_ID.VK_GAME)
        {
            persentChar = " " + persentChar;
        }
        m_OverallDamagePercent.text = percent + persentChar;
    }

    /// <summary>
    /// Starts the animation for the first min(star count, count) stars. Example: count 5 with three
    /// star sprites animates stars 0, 1 and 2.
    /// </summary>
    public void UpdateOverallDamageStars(int count) {
        int whichstar = Mathf.Min(m_OverallDamageStars.Length, count);
        for (int i = 0; i < whichstar; ++i) {
            PlayStarAnimation(i);
        }
    }

    /// <summary>
    /// Only positive amounts of the challenge's reward resource count, and each one adds to a
    /// running total. Example: a reward of 1000 with robs of 250 then 150 gives a total of 400, a
    /// remaining label of 600 and a bar fill of 0.4. This relies on the empire Init having chosen
    /// mCurrentEmpireChallengeResourceBar.
    /// </summary>
    public void UpdateEmpireChallengeResource(Resource res, int robbedValue)
    {
        if(0 < robbedValue && res == mEmpireChallengeReward.m_Res)
        {
            mEmpireChallengeRobbedValue += robbedValue;
            int leaveCount = (int)mEmpireChallengeReward.m_Value - mEmpireChallengeRobbedValue; 
            m_EmpireChallengeEnemyResourceValue.text = leaveCount.ToString();
            mCurrentEmpireChallengeResourceBar.m_Value.text = mEmpireChallengeRobbedValue.ToString();
            mCurrentEmpireChallengeResourceBar.m_Bar.fillAmount = (float)mEmpireChallengeRobbedValue / (float)(int)mEmpireChallengeReward.m_Value;
            mCurrentEmpireChallengeResourceBar.m_Animation.Play("EmpireChallengeResourceIcon");
        }
    }

    public void HideFindNextButton()
    {
        m_FindNextButton.SetActive(false);
    }


    /// <summary>
    /// Called through SnsGameManager.realBattleStart. It switches the timer label to "ends in",
    /// hides find-next, makes LateUpdate show the battle timer, moves the state machine to Battle
    /// and stops the chest glow.
    /// </summary>
    public void OnBattleStart() {
        m_BattleRemainPrefix.text = Conf.LangMappingKeys.IBT_BATTLEENDSIN + ":";
        HideFindNextButton();

        mBattleStarted = true;
        mStatus = ResultSk.Battle;
        uiChest.psGlow.Stop();
    }

    /// <summary>
    /// Called through SnsGameManager.realBattleTimeEnd. It only flags the end, and the actual end
    /// runs from LateUpdate after the countdown and any star animations.
    /// </summary>
    public void OnBattleTimeout() {
        ReadyEndBattle();
    }

    void ReadyEndBattle() {
        if (!mBattleEnded) {
            mBattleEnded = true;
        }
    }

    /// <summary>
    /// Counts the troops used, then skips the server wait for local and EmpireWar battles by going
    /// straight to Result. Other battles go to EndBattle.
    /// </summary>
    void OnlineBattleEnd()
    {
        StatisticsConsumeArmies();

        if (SnsGameManager.instance.battleType == SnsGameManager.BattleType.LocalBattle
            || SnsGameManager.instance.battleType == SnsGameManager.BattleType.EmpireWar)
        {
            mStatus = ResultSk.Result;
        }
        else
        {
            mStatus = ResultSk.EndBattle;
        }
    }

    /// <summary>
    /// Cards kept for the result screen. StatisticsConsumeArmies fills it and OnBattleEnd reads it
    /// after mSoldierCards has been cleared.
    /// </summary>
    System.Collections.Generic.List<SoldierCard_Camp> consumeCards;
    /// <summary>
    /// The scene's EndBattle runs before consume is read. A card whose id has a consume entry is
    /// updated with that count and kept. A card without one is destroyed at once so the grid
    /// reposition below lays out only the kept cards.
    /// </summary>
    void StatisticsConsumeArmies()
    {
        BattleSceneManager battleSceneManager = WOECamera.instance.activeSceneManager as BattleSceneManager;
        SnsGameManager snsManager = SnsGameManager.instance;

        consumeCards = new System.Collections.Generic.List<SoldierCard_Camp>(mSoldierCards.Count);
        battleSceneManager.EndBattle();
        foreach (var elem in mSoldierCards)
        {
            CryptoIntVar cnt = 0;
            if (battleSceneManager.consume.TryGetValue(elem.Key, out cnt))
            {
                elem.Value.UpdateCount((int)cnt);

                consumeCards.Add(elem.Value);
            }
            else
            {
                DestroyImmediate(elem.Value.gameObject);
            }
        }

        m_Selection.SetActive(false);
        m_TroopsGrid.Reposition();
        // Kept cards now belong only to consumeCards, so OnDisable will not destroy them through
        // this dictionary.
        mSoldierCards.Clear();

        // Online non-EmpireWar battles report stars and damage ratio to SnsGameManager here.
        // EmpireWar reports them later in OnBattleEnd.
        if (snsManager.battleType != SnsGameManager.BattleType.LocalBattle
            && snsManager.battleType != SnsGameManager.BattleType.EmpireWar)
        {
            snsManager.EndBattle(battleSceneManager.star, battleSceneManager.overallDamageRatio);
        }
    }

    /// <summary>
    /// Opens the result screen that fits the battle type, then hides the HUD. Victory means at
    /// least one star. For local battles, the empire challenge test uses the challenge config's
    /// category when one is set, and the stage id "EmpireChallenge" otherwise.
    /// </summary>
    void OnBattleEnd()
    {
        BattleSceneManager battleSceneManager = WOECamera.instance.activeSceneManager as BattleSceneManager;
        SnsGameManager snsManager = SnsGameManager.instance;
        ResultUI resultUI = CocGameManager.instance.resultUI;
        PlayerData player = PlayerManager.instance.Player;

        if (snsManager.battleType == SnsGameManager.BattleType.LocalBattle)
        {
            LevelSaveData.Challenge challenge = snsManager.challenge;
            bool isEmpireChallenge = false;
            if ( snsManager.nChallengeCfg != null ) 
            {
                if ( snsManager.nChallengeCfg.category == Conf.DungeonSK.Empire )
                {
                    isEmpireChallenge = true;
                }
            }
            else
            { 
                if ("EmpireChallenge" == challenge.m_StageId)
                {
                    isEmpireChallenge = true;
                }
            }

            if (isEmpireChallenge)
            {
                // Gold is the default. The reward type comes from the challenge config when
                // present, or else from the saved reward, and any type other than the three below
                // leaves robbedValue at 0.
                Resource resource = Resource.RESOURCE_Gold;
                int robbedValue = 0;

                if (snsManager.nChallengeCfg != null)
                {
                    resource = snsManager.nChallengeCfg.reward_type;
                }
                else
                {
                    resource = mEmpireChallengeReward.m_Res;
                }

                switch (resource)
                {
                    case Resource.RESOURCE_Diamond:
                        robbedValue = battleSceneManager.gemPlundered;
                        break;
                    case Resource.RESOURCE_Food:
                        robbedValue = battleSceneManager.foodPlundered;
                        break;
                    case Resource.RESOURCE_Gold:
                        robbedValue = battleSceneManager.goldPlundered;
                        break;
                }

                // 帝国挑战为本地战斗，将战斗相关的数据设置为失效
                player.NeedUpdateGold = false;
                player.NeedUpdateFood = false;
                player.NeedUpdateGem = false;
                player.NeedUpdateVaultCapacity = false;
                player.NeedUpdateAcheivePoint = false;
                
                snsManager.EndBattle();
                
                resultUI.Init(battleSceneManager.star > 0 ? LangMappingKeys.IRT_VICTORY : LangMappingKeys.IRT_DEFEAT,
                                        battleSceneManager.overallDamageRatio,
                                        battleSceneManager.star,
                                        resource,
                                        robbedValue,
                                        consumeCards.ToArray());

            }
            else
            {
                // Stores the star result for the single-play level before the result screen opens.
                snsManager.SetSingleLevelData(battleSceneManager.star);


                // 普通战斗为本地战斗，将战斗相关的数据设置为失效
                player.NeedUpdateGold = false;
                player.NeedUpdateFood = false;
                player.NeedUpdateGem = false;
                player.NeedUpdateVaultCapacity = false;
                player.NeedUpdateWAcheivePoint = false;
                player.NeedUpdateWarPoints = false;

                snsManager.EndBattle();
                resultUI.Init(battleSceneManager.star > 0 ? LangMappingKeys.IRT_VICTORY : LangMappingKeys.IRT_DEFEAT,
                                            battleSceneManager.overallDamageRatio,
                                            battleSceneManager.star,
                                            battleSceneManager.goldPlundered,
                                            battleSceneManager.foodPlundered,
                                            mSinglePlayStartGold,
                                            mSinglePlayStartFood,
                                            consumeCards.ToArray());
            }
        }
        else if (SnsGameManager.instance.battleType == SnsGameManager.BattleType.NewUnionBattle)
        {
            // Union battles use their own result window, placed under the same parent as the
            // standard result UI.
            EWar.EWarResultUI.Open(resultUI.transform.parent, consumeCards.ToArray(), battleSceneManager.star, battleSceneManager.overallDamageRatio);
        }
        else if (snsManager.battleType == SnsGameManager.BattleType.EmpireWar)
        {
            snsManager.EndBattle(battleSceneManager.star, battleSceneManager.overallDamageRatio);

            resultUI.Init(battleSceneManager.star > 0 ? LangMappingKeys.IRT_VICTORY : LangMappingKeys.IRT_DEFEAT,
                                    battleSceneManager.overallDamageRatio,
                                    battleSceneManager.star,
                                    consumeCards.ToArray());
        }
        else
        {
            // Plunder is scaled by the same RobGoldRate as the enemy resources shown in OnEnable.
            // Example: 1200 gold plundered at a rate of 0.75 shows as 900.
            int warEnemyGold = (int)(battleSceneManager.goldPlundered * PlayerManager.instance.RobGoldRate);
            int warEnemyFood = (int)(battleSceneManager.foodPlundered * PlayerManager.instance.RobGoldRate);
            if (!SnsGameManager.instance.isWorldBattle)
            {
                resultUI.Init(battleSceneManager.star > 0 ? LangMappingKeys.IRT_VICTORY : LangMappingKeys.IRT_DEFEAT,
                                        battleSceneManager.overallDamageRatio,
                                        battleSceneManager.star,
                                        warEnemyGold,
                                        warEnemyFood,
                                        battleSceneManager.CalcAcheivementPoint(),
                                        consumeCards.ToArray(),
                                        PlayerManager.instance.battleData.ExtraAwards);
            }
            else
            {

                resultUI.Init(battleSceneManager.star > 0 ? LangMappingKeys.IRT_VICTORY : LangMappingKeys.IRT_DEFEAT,
                                        battleSceneManager.overallDamageRatio,
                                        battleSceneManager.star,
                                        warEnemyGold,
                                        warEnemyFood,
                                        battleSceneManager.CalcWorldPoint(),
                                        battleSceneManager.CalcAcheivementPoint(),
                                        consumeCards.ToArray(),
                                        PlayerManager.instance.battleData.ExtraAwards);
            }
        }


        // Deactivating the HUD triggers OnDisable, which restores the common UI and removes the
        // callbacks.
        gameObject.SetActive(false);
    }

    #endregion

    #region internal methods
    /// <summary>
    /// Called through SnsGameManager.searchOpponentComplete, so the chest marker follows each newly
    /// found opponent.
    /// </summary>
    void OnSearchOpponentComplete()
    {
        uiChest.RefreshUI();
    }

    /// <summary>
    /// Builds the troop bar from the scene's military. It copies each entry, sorts by ArmyComparer,
    /// creates one card per entry under the grid, names and levels the card by id range, registers
    /// it in mSoldierCards and attaches it to the drag panel. Afterwards it repositions the grid
    /// and returns the first card.
    /// </summary>
    SoldierCard_Camp FillSoldierCards(System.Collections.Generic.WorseDictionary<WOEObjectID, CryptoIntVar> soldiers) {
        var avatarCnfMgr = BaseConf<AvatarConfManager>.Instance;
        BattleSceneManager battleSceneManager = WOECamera.instance.activeSceneManager as BattleSceneManager;
        PlayerData player = PlayerManager.instance.Player;
        int layer = LayerMask.NameToLayer("WoeUI");

        SoldierCard_Camp card = null;
        UIDraggablePanel dragPanel = mTroopsGridTransform.parent.GetComponent<UIDraggablePanel>();
        var cardArray = new System.Collections.Generic.List<ArmyCardData>();
        foreach (var elem in battleSceneManager.military)
        {
            var cardData = new ArmyCardData();
            cardData.id = elem.Key;
            cardData.num = elem.Value;
            cardArray.Add(cardData);
        }
        cardArray.Sort(ArmyComparer);
        foreach (var elem in cardArray)
        {
            Transform gridTransform = m_TroopsGrid.transform;
            SoldierCard_Camp obj = CocUIUtility.CreateInstance<SoldierCard_Camp>(m_SoldierCardPrefab, gridTransform);
            // The small castle card always shows a count of 1 and level 0, named "ES" followed by
            // the guild's banner id.
            if (elem.id == WOEObjectID.BID_SmallCastle)
            {
                string bannerName = "ES" + PlayerManager.instance.Player.GuildInfo.BannerId.ToString();
                obj.Init(this, elem.id, 1, 0, bannerName);
            }
            else if ((int)elem.id > 600 && (int)elem.id < 635)
            {
                string name = elem.id.ToString().Replace("HID_", string.Empty);
                obj.Init(this, elem.id, (int)elem.num, 0, name);
            }
            else if ((int)elem.id > 800 && (int)elem.id < 899)
            {
                string name = elem.id.ToString().Replace("TMID_", string.Empty);
                int level = player.GetSoldierLevel(elem.id);
                obj.Init(this, elem.id, (int)elem.num, level, name);
            }
            else
            {
                // Every other id takes its display name from the avatar configuration and its
                // level from the player.
                var conf = BaseConf<AvatarConfManager>.Instance.GetConf(elem.id);
                obj.Init(this, elem.id, (int)elem.num, player.GetSoldierLevel(elem.id), conf.name);
            }

            obj.SetLayer(layer);

            mSoldierCards.Add(elem.id, obj);

            // Adds UIDragPanelContents if the prefab lacks it, so dragging on a card scrolls the
            // troop panel.
            UIDragPanelContents panelContents = obj.GetComponent<UIDragPanelContents>();
            if (panelContents == null)
            {
                panelContents = obj.gameObject.AddComponent<UIDragPanelContents>();
            }

            panelContents.draggablePanel = dragPanel;

            if (card == null) {
                card = obj;
            }
        }
        m_TroopsGrid.Reposition();

        return card;
    }

    /// <summary>
    /// Sort entry pairing a unit id with its count. FillSoldierCards creates one per military
    /// entry.
    /// </summary>
    class ArmyCardData {

        public WOEObjectID id = WOEObjectID.AID_Archer;
        public CryptoIntVar num = 0;
    }

    /// <summary>
    /// Sorts by ascending numeric id, treating the small castle as if its value were 599. Example:
    /// castle against id 601 gives 599 - 601 = -2, so the castle comes first.
    /// </summary>
    int ArmyComparer(ArmyCardData one, ArmyCardData two) {
        int i1 = (int)(one.id != WOEObjectID.BID_SmallCastle ? one.id : (WOEObjectID)599);
        int i2 = (int)(two.id != WOEObjectID.BID_SmallCastle ? two.id : (WOEObjectID)599);
        return i1 - i2;
    }

    /// <summary>
    /// Moves the selection highlight to the card's world position and asks CocGameManager to create
    /// the avatar for that id.
    /// </summary>
    public void OnSoldierCardSelected(WOEObjectID id, Vector3 pos) {
        m_Selection.SetActive(true);
        mSelectionTransform.position = pos;
        CocGameManager.instance.CreateAvatar(id);
    }

    /// <summary>
    /// Ignored in tutorial mode. When the player's search count plus one equals 300, a dialog
    /// showing that number must be confirmed first. Example: a count of 299 shows the dialog with
    /// 300, while a count of 10 searches at once.
    /// </summary>
    public void OnFindNextClick() {
        if (TutRoot.sTutorialMode) {
            return;
        }

        if ( (int)PlayerManager.instance.Player.SerOpponentV2.count + 1 == 300) {
            DalteRen.instance.dialogUI.InitComplex(ConfrimFind, string.Format(LangMappingKeys.GetString("WM_SearchToMore"), (int)PlayerManager.instance.Player.SerOpponentV2.count + 1));
        }
        else {
            ConfrimFind(true);
        }
    }

    /// <summary>
    /// A refused dialog returns false and does nothing. Outside EmpireWar it searches right away
    /// and logs the change-opponent event. In EmpireWar it goes through the diamond prompt, whose
    /// Confirm runs the search.
    /// </summary>
    void ConfrimFind(bool bol) {
        if (!bol) {
            return;
        }
        if (SnsGameManager.instance.battleType != SnsGameManager.BattleType.EmpireWar) {
            WOECamera.instance.activeSceneManager.FindOpponent();
            FlurryManager.Instance.LogEvent(FlurryManager.FEvent.ChangeOpponent);
        } else {
            CocGameManager.instance.gemPrompUI.ConfirmUseDiamond(new EmpireWarChangeOpponent());
        }
    }

    /// <summary>
    /// Diamond payment for changing an EmpireWar opponent. It reports a fixed cost of 50 and
    /// searches on confirmation.
    /// </summary>
    [CustomAttributes.PayByServerInterface]
    private class EmpireWarChangeOpponent : GemPromptBox.IConfirmUseDiamond
    {
        public void Confirm()
        {
            WOECamera.instance.activeSceneManager.FindOpponent();
        }

        public CryptoIntVar payDiamondCount
        {
            get { return 50; }
        }

    }

    /// <summary>
    /// Ignored in tutorial mode. After the start signal, or in any local battle, a confirm dialog
    /// routes to OnEndBattleConfirm. An online battle that has not started is left directly:
    /// SnsGameManager ends it and a cloud fade returns to the build view. The end event is logged
    /// on both paths.
    /// </summary>
    public void OnBattleEndClick() {

        if (TutRoot.sTutorialMode) {
            return;
        }

        if (mBattleStarted || mIsLocalBattle) {
            DalteRen.instance.dialogUI.InitComplex(OnEndBattleConfirm, LangMappingKeys.IBT_ENDBATTLE_DC_MESSAGE, LangMappingKeys.IBT_ENDBATTLE_DC_TITLE);
        }
        else {
            CloudFadeUI.instance.FadeIn();
            CloudFadeUI.instance.animEndDelegate = CloudFadeInEnd_BattleEnd;

            SnsGameManager.instance.EndBattle();
        }

        FlurryManager.Instance.LogEvent(FlurryManager.FEvent.EndBattle);
    }

    /// <summary>
    /// Runs when the cloud fade finishes and sends BattleToBuild to CocGameManager.
    /// </summary>
    void CloudFadeInEnd_BattleEnd() {
        CocGameManager.instance.SendMessage("BattleToBuild");
    }

    /// <summary>
    /// Updates the count on the card for that unit. Ids without a card are ignored.
    /// </summary>
    public void OnCreateSoldier(WOEObjectID id, int count) {
        SoldierCard_Camp card;
        if (mSoldierCards.TryGetValue(id, out card)) {
            card.UpdateCount(count);
        }
    }
    #endregion

    /// <summary>
    /// A confirmed end that has not already been flagged ends the battle right away, skipping the
    /// one-second countdown and any star animation wait. mStatus then leaves Battle, so the
    /// countdown path stops running.
    /// </summary>
    public void OnEndBattleConfirm(bool result) {
        if (result) {
            if (!mBattleEnded)
                OnlineBattleEnd();
        }
    }


    #region custom methods

    /// <summary>
    /// The counter grows only when Play reports that an animation started, which keeps it in step
    /// with StarAnimationEnd.
    /// </summary>
    private void PlayStarAnimation(int whichStar)
    {
        if (m_BattleStarAnimation.Play(whichStar))
            ++mPlayingStarAnimationCount;
    }

    /// <summary>
    /// Each finished animation lowers the counter and un-grays its star. When the counter reaches
    /// zero, the end countdown in LateUpdate can run.
    /// </summary>
    public void StarAnimationEnd(int whichStar) {
        mPlayingStarAnimationCount--;
        m_OverallDamageStars[whichStar].grayScale = 0;
    }

    /// <summary>
    /// Recomputes the gold find-next price from the current town center level, replacing whatever
    /// cost text Init set.
    /// </summary>
    public void UpdateNextCost() {
        m_FindNextCostText.text = WOEUtility.GetMatchCost(PlayerManager.instance.Player.GetTownCenterLevel()).ToString();
    }
    #endregion
}
