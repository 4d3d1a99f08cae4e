/*
 * Drives the replay screen's HUD. Start hooks the start, complete and update delegates on
 * ReplayManager. Outside calls feed the star and percent displays and record the star count. When
 * the replay completes, the speed returns to 1x, the replay button appears and a rotating battle
 * hint is shown if at least one star was won. Replaying again or leaving both go through a cloud
 * fade, whose end delegate rebuilds the scene or returns to the build view. OnDestroy restores
 * Time.timeScale.
 */
using UnityEngine;
using Conf;

public class ReplayUI : MonoBehaviour
{
    public UILabel attackName;
    public GameObject btnAgain;
    public GameObject btnSpeed;
    public UILabel lblSpeed;
    public UILabel lblEndTime;
    public int SpeedScale;
    /// <summary>
    /// Holds the hint panel. mIcons and mHints are parallel arrays, and mCurIdx walks both in step.
    /// </summary>
    [System.Serializable]
    public class BattleHintRef
    {
        public GameObject uiRoot;
        public UITexture texIcon;
        public UILabel txtTitle;
        public UILabel txtHint;

        string[] mIcons;
        string[] mHints;
        int mCurIdx;
        float mTxtDepth;

        public void Init(string[] icons, string[] hints)
        {
            mCurIdx = 0;

            mIcons = icons;
            mHints = hints;

            // The title's z is read once, so that the icon can be placed one unit behind it each
            // time a hint is shown.
            mTxtDepth = txtTitle.cachedTransform.localPosition.z;

            HideHint();
        }

        /// <summary>
        /// Nothing is shown for zero stars. With four icons and mCurIdx at 3, the hint at index 3
        /// is shown and the index wraps to 4 % 4 = 0.
        /// </summary>
        public void SetHint(int star)
        {
            if (star > 0)
            {
                uiRoot.SetActive(true);

                texIcon.mainTexture = Resources.Load<Texture>(mIcons[mCurIdx]);
                Vector3 texpos = texIcon.cachedTransform.localPosition;
                texpos.z = mTxtDepth + 1;
                texIcon.cachedTransform.localPosition = texpos;

                txtHint.cachedTransform.localScale = new Vector3(24, 24, 1);
                txtHint.text = LangMappingKeys.GetString(mHints[mCurIdx]);

                mCurIdx++;
                mCurIdx = mCurIdx % mIcons.Length;
            }
        }

        /// <summary>
        /// The hint texture is unloaded and cleared, so the next SetHint has to load it again from
        /// Resources.
        /// </summary>
        public void HideHint()
        {
            uiRoot.SetActive(false);
            Resources.UnloadAsset(texIcon.mainTexture);
            texIcon.mainTexture = null;
            Resources.UnloadUnusedAssets();
        }


        
    }
    static string[] TexNames =
	{
		"BattleHints/BattleDef01",
        "BattleHints/BattleDef02",
        "BattleHints/BattleDef03",
        "BattleHints/BattleDef04",
	};
    static string[] HintStrKeys =
    {
        "BattleHints_Def01",
        "BattleHints_Def02",
        "BattleHints_Def03",
        "BattleHints_Def04",
    };
    public BattleHintRef hintRef;
    void Awake()
    {
        mReplayStars = 0;
        hintRef.Init(TexNames, HintStrKeys);
    }
    /// <summary>
    /// Replay speed multipliers. SpeedScale indexes this array, so it must be 0, 1 or 2 when Start
    /// runs.
    /// </summary>
    static int[] Scale = { 1, 2, 4 };
    void Start()
    {
        mReplayStars = 0;
        ReplayManager.instance.replayComplete = new ReplayManager.ReplayComplete(ReplayComplete);
        ReplayManager.instance.replayStart = new ReplayManager.ReplayStart(ReplayStart);
        ReplayManager.instance.replayUpdate = new ReplayManager.ReplayUpdate(ReplayUpdate);

        btnAgain.SetActive(false);
        btnSpeed.SetActive(true);

        SetScaleText(Scale[SpeedScale]);
        m_OverallDamagePercent.text = "0%";
        for (int i = 0; i != m_OverallDamageStars.Length; ++i)
            m_OverallDamageStars[i].grayScale = 1;
    }

    void Update()
    {

    }

    void ReplayStart()
    {
        btnAgain.SetActive(false);
        btnSpeed.SetActive(true);

        attackName.text = PlayerManager.instance.Opponent.GetNickName();
        m_OverallDamagePercent.text = "0%";
        for (int i = 0; i != m_OverallDamageStars.Length; ++i)
            m_OverallDamageStars[i].grayScale = 1;
    }
    int mReplayStars;
    /// <summary>
    /// mReplayStars comes from UpdateOverallDamageStars, so the hint depends on the stars reported
    /// during this replay.
    /// </summary>
    void ReplayComplete()
    {
        SpeedScale = 0;
        Time.timeScale = 1;
        SetScaleText(1);
        btnAgain.SetActive(true);
        btnSpeed.SetActive(false);

        hintRef.SetHint(mReplayStars);
    }

    /// <summary>
    /// The timer shows "0s" when the converted time is empty. It is blanked when no army has been
    /// released or when endTime goes past the battle time.
    /// </summary>
    void ReplayUpdate(int endTime, int releasedArmy)
    {
        if (WOEUtility.ConvertToString(endTime) == string.Empty)
        {
            lblEndTime.text = "0s";
        }
        else
        {
            lblEndTime.text = WOEUtility.ConvertToString(endTime);
        }
        if (releasedArmy <= 0 || endTime > SnsGameManager.instance.BattleTime)
        {
            lblEndTime.text = string.Empty;
        }
    }



    /// <summary>
    /// Each click cycles the speed 1x → 2x → 4x → 1x and applies it through Time.timeScale.
    /// </summary>
    void OnClickScaleSpeed()
    {
        SpeedScale++;

        if (SpeedScale >= Scale.Length) SpeedScale = 0;

        int scale = Scale[SpeedScale];
        Time.timeScale = scale;
        SetScaleText(scale);
    }

    void OnClickPlayAgain()
    {
        CloudFadeUI.instance.FadeIn();
        CloudFadeUI.instance.animEndDelegate = new CloudFadeUI.AnimEndDelegate(CloudFadeInEnd);
        btnAgain.SetActive(false);
    }

    /// <summary>
    /// Runs when the fade-in ends. It restarts the replay scene and reloads the opponent's base.
    /// Calling Start again rebinds the delegates and resets the buttons, the stars and the percent.
    /// </summary>
    void CloudFadeInEnd()
    {
        (WOECamera.instance.activeSceneManager as ReplaySceneManager).Exit();
        (WOECamera.instance.activeSceneManager as ReplaySceneManager).Enter();

        ReplayManager.instance.StartReplay();
        WOEDataManager.instance.LoadFromString(PlayerManager.instance.Opponent.BuildData);

        ReplaySceneManager mReplay = WOECamera.instance.activeSceneManager as ReplaySceneManager;
        mReplay.HideHeros();
        Start();
    }

    void OnClickReplayReturn()
    {
        Time.timeScale = 1;
        CloudFadeUI.instance.FadeIn();
        CloudFadeUI.instance.animEndDelegate = new CloudFadeUI.AnimEndDelegate(animEndDelegate);
    }

    /// <summary>
    /// The hint texture is released before the return to the build scene, and the clouds fade out
    /// afterwards.
    /// </summary>
    void animEndDelegate()
    {
        hintRef.HideHint();
        CocGameManager.instance.ReplayToBuild();
        CloudFadeUI.instance.FadeOut();

    }

    void OnDestroy()
    {
        Time.timeScale = 1;
        ReplayManager.instance.replayComplete = null;
        ReplayManager.instance.replayStart = null;
        hintRef.HideHint();
    }

    void SetScaleText(int ScaleSpeed)
    {
        lblSpeed.text = ScaleSpeed + "X";
    }

    /// <summary>
    /// Only the first min(stars array length, count) stars lose their gray. With 3 sprites and a
    /// count of 5, all three light up.
    /// </summary>
    public void UpdateOverallDamageStars(int count)
    {
        mReplayStars = count;
        for (int i = 0, iCount = Mathf.Min(m_OverallDamageStars.Length, count); i < iCount; ++i)
            m_OverallDamageStars[i].grayScale = 0;
    }

    /// <summary>
    /// Some sites put a space before the sign, so 75 becomes "75 %" there and "75%" elsewhere.
    /// </summary>
    public void UpdateOverallDamagePercent(int percent)
    {
        string end = "%";
        PlatformConfig.SITE_ID siteId = AssetsHelper.Instance.SvConfig.platformCf.site_id;
        if (siteId == PlatformConfig.SITE_ID.OK_GAME || siteId == PlatformConfig.SITE_ID.MA_GAME || siteId == PlatformConfig.SITE_ID.VK_GAME)
        {
            end = " " + end;
        }
        m_OverallDamagePercent.text = percent + end;
    }

    public UISprite[] m_OverallDamageStars;
    public UILabel m_OverallDamagePercent;
}
