/*
 * Shows one troop type in the training list, either as trainable or as unavailable. A trainable
 * card shows cost, resource icon, count and level stars; an unavailable one is grayed and faded
 * with a requirement text and a reason. Each Init overload stores either a TrainingUI root or a
 * tutorial touch listener, then calls one of two UpdateData overloads that switch between
 * m_EnabledUIRoot and m_DisabledUIRoot. Taps and long presses both go through StartTrain, which
 * trains through the TrainingUI or explains why not. The static star helpers are shared with the
 * camp card.
 */
using UnityEngine;
using System.Collections.Generic;
using Conf;

public class SoldierCard_Train : MonoBehaviour 
{
    /// <summary>
    /// None means trainable; the other values choose which tip StartTrain shows instead of
    /// training.
    /// </summary>
    public enum UnavailableReason
    {
        None = 0,
        NoSpace,
        LevelLimited,
    }
    
    //标签
    public UILabel      m_Count;
    public UILabel      m_Cost;
    public UISprite     m_Icon;
    public UISprite     m_ResourceIcon;
    
    public UILabel      m_RequirementText;          // 条件描述
    public UISprite     m_Background;
    
	public GameObject 	m_EnabledUIRoot;
	public GameObject 	m_DisabledUIRoot;
	public GameObject   pfbStar;

    private List<GameObject> mLvStars;
    private static readonly Color sNormalColor = new Color(1, 1, 1, 1);
    /// <summary>
    /// Same white tint at 30% alpha, used to fade unavailable cards.
    /// </summary>
    private static readonly Color sDisabledColor = new Color(1, 1, 1, 0.3f);
    private WOEObjectID            mId;
    private UnavailableReason      mUnavailableReason;
    private TrainingUI             mMessageReceiver;
    /// <summary>
    /// Set after a hold has fired once, so each press triggers at most one hold-train; OnPress
    /// clears it.
    /// </summary>
    private bool                   mIsContinue;
    private bool                   mIsPress;
    private float                  mPressTime;
    private CocUI.ITouchListener   mLister;

    /// <summary>
    /// Seconds a press must last before Update calls StartTrain.
    /// </summary>
    public float continueTime = 1;

    //初始化
    public void Init(CocUIBase root, WOEObjectID id, int count, int cost, Resource resourceType, int level, string name)
    {
        // Any root that is not a TrainingUI leaves the receiver null, so training calls are
        // skipped.
        mMessageReceiver = root as TrainingUI;
		mId = id;
        m_Icon.spriteName = name;
        m_Icon.MakePixelPerfect();
        //更新数据
        UpdateData(count, cost, resourceType, level);
    }

    public void Init(CocUIBase root, WOEObjectID id, int count, string name, string requirementText, UnavailableReason reason)
    {
        mMessageReceiver = root as TrainingUI;
        mId = id;
        m_Icon.spriteName = name;
        m_Icon.MakePixelPerfect();
        //更新数据
        UpdateData(requirementText, reason);
    }

    public void OnPress(bool isPress)
    {
        // Both press and release reset the hold timer and the fired flag.
        mIsPress = isPress;
        mPressTime = 0.0f;
        mIsContinue = false;
    }

    //点击响应
	public void OnClick()
	{
        // Training is attempted first, then the receiver is told the add sequence ended, then any
        // tutorial listener is notified.
        StartTrain();
        if (null != mMessageReceiver)
        {
            mMessageReceiver.OnEndAddTrain(mId);
        }

        if (null != mLister)
        {
            mLister.OnCardClick(gameObject);
        }
	}

    private void StartTrain()
    {
        switch (mUnavailableReason)
        {
            case UnavailableReason.None:
                if (null != mMessageReceiver)
                {
                    mMessageReceiver.OnBeginAddTrain(this);
                    mMessageReceiver.OnTrain(mId);
                }
                break;
            case UnavailableReason.NoSpace:
                DalteRen.instance.popupTips.PushTipDefault(LangMappingKeys.ITT_NOMORESPACE);
                break;
            case UnavailableReason.LevelLimited:
                // The level-limit tip shows the barrack level the avatar config requires.
                Conf.AvatarConf avatarConf = Conf.BaseConf<Conf.AvatarConfManager>.Instance.GetConf(mId);
                DalteRen.instance.popupTips.PushTipDefault(string.Format(LangMappingKeys.ITT_LEVELLIMIT, avatarConf.barrackLevel));
                break;
        }
    }
    
    private void OnDrag(Vector2 delta)
    {
        // Dragging cancels the hold, so scrolling past a card does not train it.
        mIsPress = false;
        if (null != mMessageReceiver)
        {
            mMessageReceiver.OnEndAddTrain(mId);
        }
    }

    void Update()
    {
        if (!mIsPress)
        {
            return;
        }

        mPressTime += Time.deltaTime;
        // With continueTime 1, the frame in which the held time passes 1 second calls StartTrain
        // once; no more fire until the next press.
        if (!mIsContinue && mPressTime > continueTime)
        {
            mIsContinue = true;
            mPressTime = 0.0f;
            StartTrain();
        }
    }
    public void OnInfoClick()
    {
        // Info taps are ignored in tutorial mode.
        if (!TutRoot.sTutorialMode && null != mMessageReceiver)
        {
            mMessageReceiver.OnInfoClick(mId);
        }
    }
    //更新数量
	public void UpdateCount(int count)
	{
        if (count <= 0)
        {
            m_Count.gameObject.SetActive(false);
        }
        else
        {
            // SetActive is only called when the label is hidden.
            if (!m_Count.gameObject.activeSelf)
            {
                m_Count.gameObject.SetActive(true);
            }
            m_Count.text = "X" + count.ToString();
        }
	}
	
	//更新数据
	public void UpdateData(int count, int cost, Resource resourceType, int level) 
    {
        // Switches to the trainable layout and resets the reason to None, which re-enables
        // training in StartTrain.
        m_DisabledUIRoot.SetActive(false);
        m_EnabledUIRoot.SetActive(true);
        mUnavailableReason = UnavailableReason.None;
        m_Icon.grayScale = 0.0f;
        m_Icon.color = sNormalColor;
		m_Background.grayScale = 0.0f;
		//更新数量
		UpdateCount (count);
		//更新消耗
		m_Cost.text = cost.ToString ();
		m_ResourceIcon.spriteName = CocUIUtility.ConvertResourceType2Constant (resourceType);
		m_ResourceIcon.MakePixelPerfect ();

        if (null == mLvStars)
        {
            mLvStars = new List<GameObject>();
        }
        SetSoldierStars(pfbStar, mLvStars, level);
	}

    /// <summary>
    /// Only swaps the layout, tint and text; cost, count and stars keep their last values.
    /// </summary>
    public void UpdateData(string requirementText, UnavailableReason reason)
    {
        m_DisabledUIRoot.SetActive(true);
        m_EnabledUIRoot.SetActive(false);
		mUnavailableReason = reason;
		m_Icon.grayScale = 1.0f;
		m_Icon.color = sDisabledColor;
		m_Background.grayScale = 1.0f;
		m_RequirementText.text = requirementText;
	}


    public WOEObjectID GetItemId()
    {
        return mId;
    }
	
	public UnavailableReason unavailableReason {
		get {
			return this.mUnavailableReason;
		}
	}

    /// <summary>
    /// Uses pfb as a hidden template under the star row's parent, with a star shown for each index
    /// below lv. For example, 2 existing stars and lv 4 shows both and clones 2 more at the
    /// template's local position and scale, while lv 1 shows one and hides the other. The parent's
    /// UIGrid is repositioned only when stars were added, so it must have one then.
    /// </summary>
    public static void SetSoldierStars(GameObject pfb, List<GameObject> stars, int lv)
    {
        pfb.SetActive(false);

        Transform trans = pfb.transform.parent;

        for (int i = 0; i < stars.Count; i++)
        {
            if (i < lv)
            {
                stars[i].SetActive(true);
            }
            else
            {
                stars[i].SetActive(false);
            }
        }

        bool isNewAdd = false;
        for (int i = stars.Count; i < lv; i++)
        {
            isNewAdd = true;
            Vector3 scale = pfb.transform.localScale;
            GameObject go = Object.Instantiate(pfb) as GameObject;
            go.transform.parent = trans;
            go.transform.localPosition = pfb.transform.localPosition;
            go.transform.localScale = scale;
            go.SetActive(true);
            stars.Add(go);
        }

        if (isNewAdd)
        {
            UIGrid grid = trans.GetComponent<UIGrid>();
            grid.repositionNow = true;
        }
    }

    public static void SetStarsGrayScale(List<GameObject> goes, float grayScale)
    {
        // A list not yet created is skipped, and stars without a UISprite are left as they are.
        if (null == goes)
        {
            return;
        }
        foreach (GameObject go in goes)
        {
            UISprite spr = go.GetComponent<UISprite>();
            if (null == spr)
            {
                continue;
            }
            spr.grayScale = grayScale;
        }
    }

    #region 新手

    /// <summary>
    /// The tutorial overloads set the touch listener but not mMessageReceiver, so taps reach the
    /// listener and training runs only if a receiver was set earlier.
    /// </summary>
    public void Init(CocUI.ITouchListener lstr, WOEObjectID id, int count, int cost, Resource resourceType, int level, string name)
    {
        mLister = lstr;
        mId = id;
        m_Icon.spriteName = name;
        m_Icon.MakePixelPerfect();
        //更新数据
        UpdateData(count, cost, resourceType, level);
    }

    public void Init(CocUI.ITouchListener lstr, WOEObjectID id, int count, string name, string requirementText, UnavailableReason reason)
    {
        mLister = lstr;
        mId = id;
        m_Icon.spriteName = name;
        m_Icon.MakePixelPerfect();
        //更新数据
        UpdateData(requirementText, reason);
    }

    #endregion
}
