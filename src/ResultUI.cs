/*
 * Drives the end-of-battle result screen. Each of the five Init overloads (normal, world war,
 * single-player, empire challenge, empire war) first calls InternalInit to reset the shared panels
 * and attach the troop cards. It then calls InitAnimation to queue the star and counter tweens,
 * and enables its own element group. Modes that report to the server hide the result root and
 * start ShowMask, and a later ResultCome call reveals it; Update animates only once mResultUpdated
 * is true. OnReturnHomeClick fades the clouds in and then sends BattleToBuild, and the nested
 * UIChestAwards shows the chest reward for the star count.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ResultUI : CocUIBase
{
	// NGUI members.
	public UILabel m_LblResultText;
	public UILabel m_LblOverallDamageText;
	/// <summary>
	/// Star sprites in display order; the array length caps how many stars can animate, whatever
	/// starCount says.
	/// </summary>
	public UISprite[]	m_ArrSprStar;

    public UILabel				m_LblNormalGotGold;
    public UILabel				m_LblNormalGotFood;
    public UILabel              m_LblNormalGotAchieve;
    public UISprite             m_SprNormalIcon;
    public UISprite             m_SprWorldIcon;

    public UILabel              m_LblSingleGotGold;
    public UILabel              m_LblSingleGotFood;

    public UISprite             m_SprECResourceGotIcon;
    public UILabel              m_LblECResourceGotValue;

    public UILabel              m_LblEWStar;
    public UICenterGrid         m_GridEWLoot;

    public GameObject m_RootMedal; // Medal ui objects
    public UISprite sprLadderIcon;
    public UISprite sprLadderLv;
    public UILabel m_LblMedalGotGold;
    public UILabel m_LblMedalGotFood;

    public UIGrid m_GridTroopsRoot;
	public UIDraggablePanel	m_DgpnlTroopsClipPanel;

    public GameObject           m_ResultRoot;
    public GameObject           m_ProcessingMask;

	public GameObject			m_NormalResultElements;
    public GameObject           m_SingleResultElements;
    public GameObject           m_EmpireChallengeResultElements;
    public GameObject           m_EmpireWarResultElements;
    /// <summary>
    /// Parent for the single loot item created by ResultCome in non-empire-challenge battles.
    /// </summary>
    public GameObject			m_LootRoot;
    /// <summary>
    /// Parent for the single loot item created by ResultCome when the stage id is
    /// "EmpireChallenge".
    /// </summary>
    public GameObject           m_EmpireChallengeLootRoot;

    public Transform m_TsfBtnReturnHome;
    public GameObject m_GOBtnShare;
	
	public UICenterGrid			mCenterGrid;
	
    /// <summary>
    /// Cards currently parented under the troop grid; InternalInit destroys them before attaching
    /// the next battle's cards.
    /// </summary>
    private SoldierCard_Camp[] mTroopCards = null;
    /// <summary>
    /// Set when the result may be shown: Update does nothing until it is true, and ShowMask shows
    /// the waiting mask only while it is false.
    /// </summary>
    private bool mResultUpdated = false;
    /// <summary>
    /// Each star's scale as authored, captured once in InternalInit, used as the end value of the
    /// grow animation because Update overwrites localScale.
    /// </summary>
    private Vector3[] mPlayStarFinalScale = null;
    private Transform[] mTsfPlayStars = null;
    private UIItemRef mLootRef;
    private UIItemRef mEmpireChallengeLootRef;
    private List<UIItemRef> mEmpireWarLootRefList;
	
	/// <summary>
	/// Evaluated with a 0..1 progress per star to give the scale multiplier; m_AnimationDuration is
	/// the seconds each star takes.
	/// </summary>
	public AnimationCurve	m_StarAnimation;
	public float			m_AnimationDuration;
    private int				mStarCount;
    /// <summary>
    /// Length of the whole tween, set by InitAnimation; counters run from 0 to their value over
    /// this time and mTime is the clock.
    /// </summary>
    private float mTotalTime;
    private float mTime;
    private int[] mResourceGots;
    private UILabel[] mResourceGotLabels;
    private int mTotalDamage;
    /// <summary>
    /// Index of the star currently growing; mTsfPlayStar is its transform, or null when no star
    /// remains to play.
    /// </summary>
    private int mPlayStarIndex = 0;
    private Transform mTsfPlayStar = null;
    /// <summary>
    /// Guards the final snap in Update so it runs only once per InitAnimation.
    /// </summary>
    private bool mAnimationFinished = false;

	public GameObject	m_WorldResultElements;
	public UILabel		m_LblWorldGotFood;
	public UILabel		m_LblWorldGotGold;
	public UILabel		m_LblWorldWarAchieve;
	public UILabel		m_LblWorldExploitAchieve;
    public ReplayUI.BattleHintRef hintRef;

    // Hint data
    static string[] TexNames = new string[]{
        "BattleHints/BattleAtk01",
        "BattleHints/BattleAtk02",
		"BattleHints/BattleAtk03",
		"BattleHints/BattleAtk04",
		"BattleHints/BattleAtk05",
		"BattleHints/BattleAtk06",
    };

    static string[] HintStrKeys = new string[]{
        "BattleHints_Atk01",
        "BattleHints_Atk02",
        "BattleHints_Atk03",
        "BattleHints_Atk04",
        "BattleHints_Atk05",
        "BattleHints_Atk06",
    };

	public UILabel txtNickname;
	public UILabel txtLevel;
	public UIChestAwards chestUI;
	
    protected override void Awake()
    {
        base.Awake();
        // Hint data is registered once here, before any Init overload can call hintRef.SetHint.
        hintRef.Init(TexNames, HintStrKeys);
    }

    // normal battle
	public void Init(string resultText, int overallDmg, int starCount, int goldGotCount, int foodGotCount, int achieveGotCount, SoldierCard_Camp[] troopCards, SearchOpponentEvent.MedalAward medalAwards)
	{
        // When the setting is on, the player's current gold and food are passed to BattleLoot
        // before the screen is built.
        PlayerData player = PlayerManager.instance.Player;
        if (Conf.BaseConf<Conf.GameSettingsConfManager>.Instance.HasCheckGoldFood)
        {
            DalteRen.instance.BattleLoot(player.GetGold(), player.GetFood());
        }
		InternalInit(resultText, overallDmg, starCount, troopCards);
        int medalGotGold = 0;
        int medalGotFood = 0;
        if (medalAwards != null)
        {
            // Medal bonus is a percentage of the extra award picked by star count, with integer
            // truncation: gold 1000 and star_rates[2] = 55 give 1000 * 55 / 100 = 550. star_rates
            // must have an entry for starCount.
            medalGotGold = (int)medalAwards.extra_award.gold * (int)medalAwards.star_rates[starCount] / 100;
            medalGotFood = (int)medalAwards.extra_award.oil * (int)medalAwards.star_rates[starCount] / 100;
        }
        
        // gots[i] is counted up on labels[i] by Update, so both arrays must stay the same length
        // and order.
        int[] gots = new int[5] { goldGotCount, foodGotCount, achieveGotCount, medalGotGold, medalGotFood };
        UILabel[] labels = new UILabel[5] { m_LblNormalGotGold, m_LblNormalGotFood, m_LblNormalGotAchieve, m_LblMedalGotGold, m_LblMedalGotFood };
		InitAnimation(overallDmg, starCount, gots, labels);
		
		// InternalInit hid every mode group; only the normal one is turned back on here.
		m_NormalResultElements.SetActive(true);
		m_WorldResultElements.SetActive(false);

        // Normal battles show the result at once instead of waiting for ResultCome, so the star
        // animation starts on the next Update.
        mResultUpdated = true;
        m_DgpnlTroopsClipPanel.gameObject.SetActive(true);
        m_ResultRoot.SetActive(true);
        m_ProcessingMask.SetActive(false);

        // A nonzero achievement value refreshes achievement 22; otherwise sReceived is set
        // directly so OnReturnHomeClick does not block on it.
        if (achieveGotCount != 0)
        {
            // FirstPvp is logged only while achievement 22 still reads zero, checked before the
            // update call below.
            if (PlayerManager.instance.recAchievements[22].CurrentValue == 0)
            {
                FlurryManager.Instance.LogEvent(FlurryManager.FEvent.FirstPvp);
            }
            PlayerManager.instance.UpdateRecAchievements(new int[] { 22 }, false);
        }
        else
        {
            // 为了等待数据收到
            SetRoleVatEvent.sReceived = true;
        }
        if (starCount > 0)
        {
            FlurryManager.Instance.LogEvent(FlurryManager.FEvent.PvpBattleSucceed);
        }
        else
        {
            FlurryManager.Instance.LogEvent(FlurryManager.FEvent.PvpBattleFailed);
        }

        // Medal panel appears only on a win with award data; each medal row is hidden when its
        // amount is zero.
        if (starCount > 0 && medalAwards != null)
        {
            m_RootMedal.SetActive(true);
            CocUIUtility.SetLadderIcons(sprLadderIcon, sprLadderLv, (int)medalAwards.ladder);

            m_LblMedalGotGold.cachedTransform.parent.gameObject.SetActive(medalGotGold > 0 ? true : false);
            m_LblMedalGotFood.cachedTransform.parent.gameObject.SetActive(medalGotFood > 0 ? true : false);
        }
        else
        {
            medalGotGold = 0;
            medalGotFood = 0;
            m_RootMedal.SetActive(false);
        }

        // A loss (no stars) shows battle hint 1.
        if (starCount <= 0)
        {
            hintRef.SetHint(1);
        }

        // chest awards
        var ca = PlayerManager.instance.battleData.ExtraChest;
        // InternalInit already called RefreshUI(0), which hides the chest; this call with the real
        // star count can show it again.
        if (ca != null)
        {
			chestUI.RefreshUI(starCount);
        }

        OnInited();
	}

    // world war
    public void Init(string resultText, int overallDmg, int starCount, int goldGotCount, int foodGotCount, int worldPointGotCount, int exploitGotCount, SoldierCard_Camp[] troopCards, SearchOpponentEvent.MedalAward medalAwards)
    {
		// Same flow as the normal overload, with six counters on the world group, no Flurry
		// events, and the medal panel also requiring a positive medal amount.
		PlayerData player = PlayerManager.instance.Player;
        if (Conf.BaseConf<Conf.GameSettingsConfManager>.Instance.HasCheckGoldFood)
        {
            DalteRen.instance.BattleLoot(player.GetGold(), player.GetFood());
        }
        InternalInit(resultText, overallDmg, starCount, troopCards);
        int medalGotGold = 0;
        int medalGotFood = 0;
        if (medalAwards != null)
        {
            // Same percentage rule as the normal overload: award times star_rates[starCount]
            // divided by 100, truncated.
            medalGotGold = (int)medalAwards.extra_award.gold * (int)medalAwards.star_rates[starCount] / 100;
            medalGotFood = (int)medalAwards.extra_award.oil * (int)medalAwards.star_rates[starCount] / 100;
        }

        int[] gots = new int[6] { goldGotCount, foodGotCount, worldPointGotCount, exploitGotCount, medalGotGold, medalGotFood };
        UILabel[] labels = new UILabel[6] { m_LblWorldGotGold, m_LblWorldGotFood, m_LblWorldWarAchieve, m_LblWorldExploitAchieve, m_LblMedalGotGold, m_LblMedalGotFood };
        InitAnimation(overallDmg, starCount, gots, labels);

        m_NormalResultElements.SetActive(false);
        m_WorldResultElements.SetActive(true);
        mResultUpdated = true;
        m_DgpnlTroopsClipPanel.gameObject.SetActive(true);
        m_ResultRoot.SetActive(true);
        m_ProcessingMask.SetActive(false);

        // World points gained refresh achievement 22; with none, sReceived is set so returning
        // home is not blocked.
        if (worldPointGotCount != 0)
        {
            PlayerManager.instance.UpdateRecAchievements(new int[] { 22 }, false);
        }
        else
        {
            // 为了等待数据收到
            SetRoleVatEvent.sReceived = true;
        }

        // Unlike the normal overload, a win whose medal amounts both truncate to zero hides the
        // whole medal panel.
        if (starCount > 0 && medalAwards != null && (medalGotGold > 0 || medalGotFood > 0))
        {
            m_RootMedal.SetActive(true);
            CocUIUtility.SetLadderIcons(sprLadderIcon, sprLadderLv, (int)medalAwards.ladder);

            m_LblMedalGotGold.cachedTransform.parent.gameObject.SetActive(medalGotGold > 0 ? true : false);
            m_LblMedalGotFood.cachedTransform.parent.gameObject.SetActive(medalGotFood > 0 ? true : false);
        }
        else
        {
            medalGotGold = 0;
            medalGotFood = 0;
            m_RootMedal.SetActive(false);
        }

        // chest awards
        var ca = PlayerManager.instance.battleData.ExtraChest;
        if (ca != null)
        {
			chestUI.RefreshUI(starCount);
        }

        OnInited();
    }

    public void Init(string resultText, int overallDmg, int starCount, int goldGotCount, int foodGotCount, int startGold, int startFood, SoldierCard_Camp[] troopCards)
	{
		// Single-player result; the labels animate the amounts passed in, while the clamped
		// amounts computed below are only what gets sent.
		InternalInit(resultText, overallDmg, starCount, troopCards);

		// Tutorial centres the return button and hides sharing; CloudFadeInEnd_ReturnHome puts the
		// button back at x = -100 and shows sharing again.
		if (TutRoot.sTutorialMode)
		{
			var pos = m_TsfBtnReturnHome.localPosition;
			pos.x = 0;
			m_TsfBtnReturnHome.localPosition = pos;

			m_GOBtnShare.SetActive(false);
		}

        // These arrays are built before the clamp below, so the screen shows the unclamped gold
        // and food.
        int[] gots = new int[2] { goldGotCount, foodGotCount };
        UILabel[] labels = new UILabel[2] { m_LblSingleGotGold, m_LblSingleGotFood };
		InitAnimation(overallDmg, starCount, gots, labels);
			
		m_SingleResultElements.SetActive(true);

        // The tutorial stage shows its result immediately; every other stage hides it and waits
        // for ResultCome.
        if (SnsGameManager.instance.challenge.m_StageId == "Tutorial")
        {
            mResultUpdated = true;
            m_DgpnlTroopsClipPanel.gameObject.SetActive(true);
            m_ResultRoot.SetActive(true);
            m_ProcessingMask.SetActive(false);
			
        }
        else
        {
            mResultUpdated = false;
            m_DgpnlTroopsClipPanel.gameObject.SetActive(false);
            m_ResultRoot.SetActive(false);
            StartCoroutine(ShowMask());

             // Set global data.
            PlayerData player = PlayerManager.instance.Player;
            // Gains are limited to the room left from the start values: food max 5000, startFood
            // 4800 and 500 got give 200.
            foodGotCount = Mathf.Clamp(foodGotCount, 0, player.GetFoodMax() - startFood);
            goldGotCount = Mathf.Clamp(goldGotCount, 0, player.GetGoldMax() - startGold);
            player.InitGold(startGold);
            player.InitFood(startFood);
            // With a challenge config the result is queued as SetSingleMapData; otherwise an
            // UpdateLevelData is only constructed here.
            Conf.ChallengeConf challenge = SnsGameManager.instance.nChallengeCfg;
            if (null != challenge)
            {
                SinglePlayEvents.SetSingleMapData set_single_map_data = new SinglePlayEvents.SetSingleMapData();
                set_single_map_data.SetData(challenge, goldGotCount, foodGotCount, starCount);
                NSSnsProxy.Instance.addToSendQueue(set_single_map_data);
            }
            else
            {
                new SinglePlayEvents.UpdateLevelData(goldGotCount, foodGotCount, starCount,
                    SnsGameManager.instance.challenge);
            }
        }

        if (!TutRoot.sTutorialMode)
        {
            // FirstPve is logged while achievement 20 still reads zero and only outside the
            // tutorial.
            if (PlayerManager.instance.recAchievements[20].CurrentValue == 0)
            {
                FlurryManager.Instance.LogEvent(FlurryManager.FEvent.FirstPve);
            }
        }

        // update achievements
		if (starCount > 0 && !TutRoot.sTutorialMode)
		{
            // On a non-tutorial win, every card whose item id lies strictly between CHAR_ARCHER
            // and CHAR_WORKER adds one to achievement 23, so two such cards add two.
            foreach (SoldierCard_Camp card in troopCards)
			{
                WOEObjectID itemId = card.GetItemId();
                if (itemId > ItemID.CHAR_ARCHER && itemId < ItemID.CHAR_WORKER)
				{
                    WOEAchievementData achievement = PlayerManager.instance.achievements[23];
					++achievement.CurrentValue;
					achievement.isDirty = true;
				}
			}
            // Achievement 20 is refreshed once per win, after the per-card counting.
            PlayerManager.instance.UpdateRecAchievements(new int[] { 20 }, false);
		}
        if (starCount > 0)
        {
            FlurryManager.Instance.LogEvent(FlurryManager.FEvent.PveBattleSucceed);
        }
        else
        {
            FlurryManager.Instance.LogEvent(FlurryManager.FEvent.PveBattleFailed);
        }

        OnInited();
	}

    // empire challenge
    public void Init(string resultText, int overallDmg, int starCount, Resource resource, int res_value, SoldierCard_Camp[] troopCards)
    {
        InternalInit(resultText, overallDmg, starCount, troopCards);

        // The icon is picked from the resource type, and a single counter animates res_value.
        m_SprECResourceGotIcon.spriteName = CocUIUtility.ConvertResourceType2Constant(resource);
        m_SprECResourceGotIcon.MakePixelPerfect();

        int[] gots = new int[1] { res_value };
        UILabel[] labels = new UILabel[1] { m_LblECResourceGotValue };
        InitAnimation(overallDmg, starCount, gots, labels);

        m_EmpireChallengeResultElements.SetActive(true);

        // The result stays hidden until ResultCome; ShowMask shows the mask if that takes over a
        // second.
        mResultUpdated = false;
        m_DgpnlTroopsClipPanel.gameObject.SetActive(false);
        m_ResultRoot.SetActive(false);
        StartCoroutine(ShowMask());

        // Set global data.
        PlayerData player = PlayerManager.instance.Player;

        int food_got = 0;
        int gold_got = 0;
        int iron_got = 0;
        int diamond_got = 0;

        // Only the matching resource gets a value. Diamonds are capped at 10 and the rest at
        // remaining capacity from current amounts, so gold max 10000, current 9500 and 800 got
        // give 500. An unlisted resource leaves all four at zero.
        switch (resource)
        {
            case Resource.RESOURCE_Diamond: // 钻石
                diamond_got = Mathf.Clamp(res_value, 0, 10);
                break;
            case Resource.RESOURCE_Iron:    // 铁砝吗 
                iron_got = Mathf.Clamp(res_value, 0, player.GetIronMax() - player.GetIron());
                break;
            case Resource.RESOURCE_Food:    // 食物
                food_got = Mathf.Clamp(res_value, 0, player.GetFoodMax() - player.GetFood());
                break;
            case Resource.RESOURCE_Gold:    // 金币
                gold_got = Mathf.Clamp(res_value, 0, player.GetGoldMax() - player.GetGold());
                break;
        }

        // The same branching as single-player: queue SetEmpireChallengeData with the challenge id,
        // otherwise construct an UpdateResult.
        Conf.ChallengeConf challenge = SnsGameManager.instance.nChallengeCfg;
        if (null != challenge)
        {
            SinglePlayEvents.SetEmpireChallengeData set_empire_challenge_data = new SinglePlayEvents.SetEmpireChallengeData();
            set_empire_challenge_data.SetData(gold_got, food_got, iron_got, diamond_got, starCount, challenge.challenge_id);
            NSSnsProxy.Instance.addToSendQueue(set_empire_challenge_data);
        }
        else
        {
            new EmpireChallengeEvents.UpdateResult(gold_got, food_got, diamond_got, starCount,
                SnsGameManager.instance.challenge);
        }

        OnInited();
    }

	// empire war
	public void Init( string resultText, int overallDmg, int starCount, SoldierCard_Camp[] troopCards)
	{
		InternalInit(resultText, overallDmg, starCount, troopCards);

		// The shown and reported value is the star multiplier times stars: multiplier 3 and 2
		// stars give 6.
		int starMultiple = EWarEvent.Data.sInstance.mStarMultiple * starCount;

        int[] gots = new int[1] { starMultiple };
        UILabel[] labels = new UILabel[1] { m_LblEWStar };
        InitAnimation(overallDmg, starCount, gots, labels);

        m_EmpireWarResultElements.SetActive(true);

        // The empire war result waits for ResultCome; the value is reported by constructing
        // ReportAttackResult.
        mResultUpdated = false;
        m_DgpnlTroopsClipPanel.gameObject.SetActive(false);
        m_ResultRoot.SetActive(false);
        StartCoroutine(ShowMask());

		new EWarEvent.ReportAttackResult( starMultiple );
		
        OnInited();
	}

	private void InternalInit(string resultText, int overallDmg, int starCount, SoldierCard_Camp[] troopCards)
	{
		// Common setup for every overload: open the screen, hide all mode groups and the medal
		// panel so only the caller's group is re-enabled.
		Open(true);

        m_NormalResultElements.SetActive(false);
        m_SingleResultElements.SetActive(false);
        m_EmpireChallengeResultElements.SetActive(false);
        m_EmpireWarResultElements.SetActive(false);
		m_WorldResultElements.SetActive(false);
        m_RootMedal.SetActive(false);

        // Transforms and authored scales are cached only on the first call, before Update has ever
        // scaled a star.
        if (mTsfPlayStars == null || mPlayStarFinalScale == null)
        {
            mTsfPlayStars = new Transform[m_ArrSprStar.Length];
            mPlayStarFinalScale = new Vector3[m_ArrSprStar.Length];

            for (int i = 0; i != m_ArrSprStar.Length; ++i)
            {
                mTsfPlayStars[i] = m_ArrSprStar[i].transform;
                mPlayStarFinalScale[i] = mTsfPlayStars[i].localScale;
            }
        }
		
		m_LblResultText.text = resultText;


		// All stars start hidden; InitAnimation and Update activate them one by one up to the star
		// count.
		for (int i = 0 ; i < m_ArrSprStar.Length; i++)
		{
			m_ArrSprStar[i].gameObject.SetActive(false);
		}

        // The previous battle's cards are destroyed so the grid holds only the cards passed in
        // now.
        if (mTroopCards != null)
        {
            for (int i = 0; i != mTroopCards.Length; ++i)
            {
                GameObject go = mTroopCards[i].gameObject;
                go.SetActive(false);
                GameObject.Destroy(go);
            }
            mTroopCards = null;
        }

        Transform parent = m_GridTroopsRoot.transform;
		int lmPop = LayerMask.NameToLayer("Pop");
        // Each new card goes onto the Pop layer under the grid at zero position and unit scale,
        // and gets a UIDragPanelContents so dragging it scrolls the troop clip panel.
        for (int i = 0; i != troopCards.Length; ++i)
        {
			troopCards[i].SetLayer(lmPop);
            Transform tsf = troopCards[i].transform;
            GameObject go = troopCards[i].gameObject;
            tsf.parent = parent;
            tsf.localPosition = Vector3.zero;
            tsf.localScale = Vector3.one;
            
            UIDragPanelContents dpc = go.AddComponent<UIDragPanelContents>();
            dpc.draggablePanel = m_DgpnlTroopsClipPanel;
            go.SetActive(false);
            go.SetActive(true);
        }
        // The grid is laid out once, after all cards are parented, and the array is kept for the
        // next InternalInit to destroy.
        m_GridTroopsRoot.Reposition();
        mTroopCards = troopCards;

		// Background music stops, and any star count above zero plays the win sound.
		CocMusicManager.instance.StopBGM();
        if (starCount > 0)
        {            
            CocMusicManager.instance.PlaySE("21-Win");
        }
        else
        {
            CocMusicManager.instance.PlaySE("22-Lose");
        }

		// Share button follows the config; the single-player tutorial branch hides it again
		// afterwards.
		if (Conf.BaseConf<Conf.GameSettingsConfManager>.Instance.HasShared)
		{
			m_GOBtnShare.SetActive(true);
		}
		else
		{
			m_GOBtnShare.SetActive(false);
		}
		
		SetOpponent();
		
		// After the opponent texts are set the centre grid is laid out, then RefreshUI(0) hides
		// the chest panel until an overload refreshes it with real stars.
		mCenterGrid.Reposition();
        
		// chest awards
		chestUI.RefreshUI(0);
	}

    public void OnReturnHomeClick()
    {
        // The hint is hidden on every click, even when the return below is refused.
        this.hintRef.HideHint();

        SnsGameManager.BattleType type = SnsGameManager.instance.battleType;
        // Return proceeds only when sReceived is set or the battle is local or empire war;
        // otherwise the click does nothing.
        if (SetRoleVatEvent.sReceived || type == SnsGameManager.BattleType.LocalBattle
            || type == SnsGameManager.BattleType.EmpireWar)
        {
            CloudFadeUI.instance.FadeIn();
            // When the fade-in ends, the delegate calls CloudFadeInEnd_ReturnHome.
            CloudFadeUI.instance.animEndDelegate = new CloudFadeUI.AnimEndDelegate(this.CloudFadeInEnd_ReturnHome);
        }
    }

    void CloudFadeInEnd_ReturnHome()
    {
        // Undoes the tutorial layout from the single-player Init: button back to x = -100 and
        // share shown.
        if (TutRoot.sTutorialMode)
        {
			var pos = m_TsfBtnReturnHome.localPosition;
			pos.x = -100;
			m_TsfBtnReturnHome.localPosition = pos;
			
			m_GOBtnShare.SetActive(true);
        }
        // The screen is closed before the game manager is told to switch back to building.
        Close(false);
        CocGameManager.instance.SendMessage("BattleToBuild");
    }

    public void ResultCome(bool result)
    {
        // Success reveals the result and lets Update start the animation; failure goes through
        // OnReturnHomeClick and its gate.
        if (result)
        {
            mResultUpdated = true;
            m_DgpnlTroopsClipPanel.gameObject.SetActive(true);
            m_ResultRoot.SetActive(true);
            m_ProcessingMask.SetActive(false);
        }
        else
        {
            OnReturnHomeClick();
        }
    }

    public void ResultCome(bool result, Inv.Item loot)
    {
        if (result)
        {
            mResultUpdated = true;
            m_DgpnlTroopsClipPanel.gameObject.SetActive(true);
            m_ResultRoot.SetActive(true);
            m_ProcessingMask.SetActive(false);
            // Empire challenge loot uses its own root; the previous item in the same slot is
            // destroyed first, so each slot holds at most one item.
            if (SnsGameManager.instance.challenge.m_StageId == "EmpireChallenge")
            {
                if (mEmpireChallengeLootRef != null)
                {
                    Destroy(mEmpireChallengeLootRef.gameObject);
                }

                // A null loot leaves the slot empty; a created item is refreshed so it shows its
                // data.
                if (loot != null)
                {
                    mEmpireChallengeLootRef = ItemDataManager.Instance.createTemporaryUIItemRef(loot.item_code, m_EmpireChallengeLootRoot, null);
                    if (mEmpireChallengeLootRef != null)
                        mEmpireChallengeLootRef.refresh();
                }
            }
            else
            {
                if (mLootRef != null)
                {
                    Destroy(mLootRef.gameObject);
                }

                if (loot != null)
                {
                    mLootRef = ItemDataManager.Instance.createTemporaryUIItemRef(loot.item_code, m_LootRoot, null);
                    if (mLootRef != null)
                        mLootRef.refresh();
                }
            }
        }
        else
        {
            OnReturnHomeClick();
        }
    }

    public void ResultCome(bool result, List<Inv.Item> loots)
    {
        if (result)
        {
            mResultUpdated = true;
            m_DgpnlTroopsClipPanel.gameObject.SetActive(true);
            m_ResultRoot.SetActive(true);
            m_ProcessingMask.SetActive(false);
            // Only empire war builds loot here; other battle types just reveal the result.
            if (SnsGameManager.instance.battleType == SnsGameManager.BattleType.EmpireWar)
            {
                // The list is created on the first call and, on later calls, emptied of the items
                // it made before.
                if (mEmpireWarLootRefList == null)
                {
                    mEmpireWarLootRefList = new List<UIItemRef>();
                }
                else
                {
                    foreach (var loot_ref in mEmpireWarLootRefList)
                    {
                        Destroy(loot_ref.gameObject);
                    }
                    mEmpireWarLootRefList.Clear();
                }

                // Each loot becomes an item under the grid; items that fail to create are skipped,
                // and the grid is laid out afterwards.
                if (loots != null)
                {
                    GameObject loot_root = m_GridEWLoot.gameObject;
                    foreach (Inv.Item loot in loots)
                    {
                        UIItemRef new_loot_ref = ItemDataManager.Instance.createTemporaryUIItemRef(loot.item_code, loot_root, null);
                        if (new_loot_ref != null)
                        {
                            new_loot_ref.refresh();
                            mEmpireWarLootRefList.Add(new_loot_ref);
                        }
                    }
                    m_GridEWLoot.Reposition();
                }
            }
        }
        else
        {
            OnReturnHomeClick();
        }
    }

    /// <summary>
    /// The mask shows only if no result arrived within one second, so fast responses never flash
    /// it; ResultCome hides it again.
    /// </summary>
    IEnumerator ShowMask()
    {
        m_ProcessingMask.SetActive(false);
        yield return new WaitForSeconds(1f);
        if (!mResultUpdated)
        {
            m_ProcessingMask.SetActive(true);
        }
    }

    protected override void Update()
    {
        base.Update();
        // Keeps the component enabled every frame, then returns early until the result is shown,
        // so the animation clock starts only then.
        enabled = true;

        if (!mResultUpdated)
            return;

        mTime += Time.deltaTime;
        if (mTime <= mTotalTime)
        {
            if (mTsfPlayStar != null)
            {
                // Star k plays from k * duration to (k + 1) * duration: with duration 0.5, mTime
                // 0.8 and index 1, t = 1.6 - 1 = 0.6. Scale is the curve value times the authored
                // x and y, and alpha follows t.
                float t = Mathf.Clamp01(mTime / m_AnimationDuration - mPlayStarIndex);
                float scale = m_StarAnimation.Evaluate(t);
                mTsfPlayStar.localScale = new Vector3(scale * mPlayStarFinalScale[mPlayStarIndex].x, scale * mPlayStarFinalScale[mPlayStarIndex].y, 1);
                m_ArrSprStar[mPlayStarIndex].alpha = t;
                // t reaches exactly 1 once its slot has passed; the star snaps to its authored
                // scale and the next one starts at alpha 0 if it is within both the array and
                // starCount.
                if (t == 1)
                {
                    mTsfPlayStar.localScale = mPlayStarFinalScale[mPlayStarIndex];
                    mPlayStarIndex++;
                    if (mPlayStarIndex < m_ArrSprStar.Length && mPlayStarIndex < mStarCount)
                    {
                        mTsfPlayStar = mTsfPlayStars[mPlayStarIndex];
                        mTsfPlayStar.gameObject.SetActive(true);
                        m_ArrSprStar[mPlayStarIndex].alpha = 0;
                    }
                    else
                    {
                        mTsfPlayStar = null;
                    }
                }
            }
            // Counters follow overall progress: damage 80 at ratio 0.5 shows 40%.
            float ratio = mTime / mTotalTime;
            m_LblOverallDamageText.text = Conf.LangMappingKeys.IRT_OVERALLDAMAGE
                + ":" + LerpInt(mTotalDamage, ratio) + "%";
            for (int i = 0; i != mResourceGots.Length; ++i)
            {
                mResourceGotLabels[i].text = LerpInt(mResourceGots[i], ratio);
            }
        }
        else if (!mAnimationFinished)
        {
            // Once the time is up this runs once: any star still pending snaps to full scale and
            // alpha, and the exact totals replace the tweened values, which may have stopped short
            // of 1 on the last frame.
            mAnimationFinished = true;

            while (mTsfPlayStar != null)
            {
                mTsfPlayStar.localScale = mPlayStarFinalScale[mPlayStarIndex];
                m_ArrSprStar[mPlayStarIndex].alpha = 1;
                mPlayStarIndex++;
                if (mPlayStarIndex < m_ArrSprStar.Length && mPlayStarIndex < mStarCount)
                {
                    mTsfPlayStar = mTsfPlayStars[mPlayStarIndex];
                    mTsfPlayStar.gameObject.SetActive(true);
                }
                else
                {
                    mTsfPlayStar = null;
                }
            }
            
            m_LblOverallDamageText.text = Conf.LangMappingKeys.IRT_OVERALLDAMAGE
                + ":" + mTotalDamage.ToString() + "%";
            for (int i = 0; i != mResourceGots.Length; ++i)
            {
                mResourceGotLabels[i].text = mResourceGots[i].ToString();
            }
        }
    }

    private void InitAnimation(int totalDamage, int starCount, int[] gots, UILabel[] labels)
    {
        // The total time covers one slot per star and at least one slot: duration 0.5 with 3 stars
        // gives 1.5, and with 0 stars gives 0.5.
        mTotalTime = Mathf.Max(m_AnimationDuration, m_AnimationDuration * starCount);
        mTime = 0;
        mStarCount = starCount;
        // The arrays are kept as passed and read by Update each frame.
        mResourceGots = gots;
        mResourceGotLabels = labels;
        mTotalDamage = totalDamage; 

        mPlayStarIndex = 0;
        // Relies on mTsfPlayStars filled by InternalInit, so it must run after it; the first star
        // starts active at alpha 0.
        if (mPlayStarIndex < m_ArrSprStar.Length && mPlayStarIndex < mStarCount)
        {
            mTsfPlayStar = mTsfPlayStars[mPlayStarIndex];
            mTsfPlayStar.gameObject.SetActive(true);
            m_ArrSprStar[mPlayStarIndex].alpha = 0;
        }
        else
        {
            mTsfPlayStar = null;
        }
        // Resetting mAnimationFinished lets the final snap in Update run again for this result.
        enabled = true;
        mAnimationFinished = false;
    }

    private string LerpInt(int to, float t)
    {
        // Truncates toward zero: 99 at t = 0.5 gives 49.
        return ((int)(to * t)).ToString();
    }
	
	private void SetOpponent()
	{
        PlayerData opponent = PlayerManager.instance.Opponent;
        // With no opponent, both texts are blanked.
        if (opponent == null)
        {
			txtNickname.text			= string.Empty;
			txtLevel.text				= string.Empty;
			
            return;
        }
        txtNickname.text = opponent.GetNickName();
		// The level is derived from the opponent's experience, not read directly.
		txtLevel.text = WOEUtility.PlayerExp2Level(opponent.GetExp()).ToString();
	}
	
	public int GetChestGold(int star)
	{
		// No chest data or no gold list gives 0.
		var ca = PlayerManager.instance.battleData.ExtraChest;
        if (ca == null || ca.chest_golds == null)
        {
            return 0;
        }

        int ind = star;
        // Star counts past the list end use the last entry: 3 entries and star 5 read index 2.
        if (ind >= ca.chest_golds.Count)
        {
            ind = ca.chest_golds.Count - 1;
        }

        return (int)ca.chest_golds[ind];
	}	
	
	public int GetChestOil(int star)
	{
		// Same rule as GetChestGold, applied to the oil list.
		var ca = PlayerManager.instance.battleData.ExtraChest;
        if (ca == null || ca.chest_oils == null)
        {
            return 0;
        }

        int ind = star;
        if (ind >= ca.chest_oils.Count)
        {
            ind = ca.chest_oils.Count - 1;
        }

        return (int)ca.chest_oils[ind];
	}

    private void OnInited()
    {

    }

#region classes
	
	/// <summary>
	/// Serializable so its references can be set in the inspector as a field of ResultUI.
	/// </summary>
	[System.Serializable]
	public class UIChestAwards
	{
		public GameObject uiRoot;
		public ParticleSystem psGlow;
		public List<GameObject> chestIcons;
		
		public UILabel txtGold;
		public UILabel txtOil;
		
		/// <summary>
		/// Hides the panel and stops the glow when there is no star, no chest data or a chest_state
		/// of zero or less; otherwise it shows one icon and the gold and oil amounts.
		/// </summary>
		public void RefreshUI(int star)
		{
			var ca = PlayerManager.instance.battleData.ExtraChest;
			// star
			if (star <= 0 || null == ca || ca.chest_state <= 0)
			{
				psGlow.Stop();
				uiRoot.SetActive(false);
				
				return;
			}
	        uiRoot.SetActive(true);
			psGlow.Play();
	
	        // chest_state picks the icon one-based: state 1 shows icon 0, and states past the list
	        // show the last icon; exactly one icon stays active.
	        int chestInd = ca.chest_state - 1;
	        if (chestInd >= chestIcons.Count)
	        {
	            chestInd = chestIcons.Count - 1;
	        }
	        for (int i = 0; i < chestIcons.Count; i++)
	        {
	            if (i == chestInd)
	            {
	                chestIcons[i].SetActive(true);
	            }
	            else
	            {
	                chestIcons[i].SetActive(false);
	            }
	        }
	
	        // The star picks the gold entry, clamped to the last. The oil lookup reuses that
	        // index, clamped again to the oil count: 4 golds, 2 oils and star 3 read gold[3] and
	        // oil[1].
	        int ind = star;
	        int chestGold = 0;
	        if (ind >= ca.chest_golds.Count)
	        {
	            ind = ca.chest_golds.Count - 1;
	        }
	        chestGold = (int)ca.chest_golds[ind];
	        txtGold.text = chestGold.ToString();
	
	        chestGold = 0;
	        if (ind >= ca.chest_oils.Count)
	        {
	            ind = ca.chest_oils.Count - 1;
	        }
	        chestGold = (int)ca.chest_oils[ind];
	        txtOil.text = chestGold.ToString();
		}
	}

#endregion
}
