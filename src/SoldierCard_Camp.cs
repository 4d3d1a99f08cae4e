/*
 * Shows one troop type in a camp or reinforcement list with its count, icon and level stars, and
 * lets the player remove units. Init stores the id and draws the card through UpdateData, which
 * calls UpdateCount and borrows SoldierCard_Train's star helpers, so the stars share the icon's
 * gray state. Reinforcement removal goes through a confirmation dialog and then either calls the
 * delegate from InitDeleteArmy or edits the player's reinforcement list itself. Camp removal
 * destroys one unit and then notifies mRemovedDlg.
 */
using System.Collections.Generic;
using UnityEngine;

public class SoldierCard_Camp : MonoBehaviour 
{
    //标签
    public UILabel      m_Count;
	public UISprite     m_Icon;
    public UISprite     m_Background;
    public UISprite     m_MagicBG;

    /// <summary>
    /// Compared as an int with ids in the reinforcement list, and used to choose the background.
    /// </summary>
    private WOEObjectID            mId;
    private int                    mLevel;
    /// <summary>
    /// Last count given to UpdateCount; camp removal subtracts one from it.
    /// </summary>
    private int                    mCnt;
    private BattleUI               mMessageReceiver;
    private Transform              mTransform;
    /// <summary>
    /// Optional "btnDel" child, hidden by Init and shown by InitSpaceBar or InitDeleteArmy.
    /// </summary>
    private Transform              mBtnDel;
    
    public GameObject pfbStar;
    private List<GameObject> mLvStars;
    private UIGrid mCardGd;
    private BuildingInfoAttriBar   mSpaceBar;
    //是训练营删除回调
    private System.Action<WOEObjectID, int> mDelDlg;
    //是兵营取消回调
    private System.Action mRemovedDlg;

    //初始化
    public void Init(BattleUI root, WOEObjectID id, int count, int level,
        string name)
    {
        mMessageReceiver = root;
        // mId is set before UpdateData because the background choice reads it.
        mId = id;
        UpdateData(count, level, name);

        mTransform = transform;
        mLevel = level;
        // Init clears any earlier delete delegate, so InitDeleteArmy must be called after Init.
        mDelDlg = null;

        mBtnDel = transform.Find("btnDel");
        if (null != mBtnDel)
            mBtnDel.gameObject.SetActive(false);
    }

    //点击响应
	public void OnClick()
	{
		if(mMessageReceiver != null)
		{
			// Needs Init to have run first, since mTransform is set there.
			mMessageReceiver.OnSoldierCardSelected(mId, mTransform.position);
		}
	}
	
	//更新数量
	public void UpdateCount(int count)
	{
        mCnt = count;
        // A count of zero or less hides the label and grays the icon, background and any existing
        // stars.
        if (count <= 0)
        {
            m_Count.gameObject.SetActive(false);
            m_Icon.grayScale = 1.0f;
            m_Background.grayScale = 1.0f;
        }
        else
        {
            m_Count.gameObject.SetActive(true);
            m_Count.text = "X" + count.ToString();
            m_Icon.grayScale = 0.0f;
            m_Background.grayScale = 0.0f;
        }
        SoldierCard_Train.SetStarsGrayScale(mLvStars, m_Icon.grayScale);
	}
	
	//更新数据
	public void UpdateData(int count, int level, string name)
	{
		//更新数量
        UpdateCount(count);
		//更新名称
        m_Icon.spriteName = name;
        m_Icon.MakePixelPerfect();

        // Only ids strictly between 800 and 899 get m_MagicBG: 805 does, but 800 and 899 keep the
        // normal background.
        if ((int)mId > 800 && (int)mId < 899)
        {
            m_Background.gameObject.SetActive(false);
            m_MagicBG.gameObject.SetActive(true);
        }
        else
        {
            m_Background.gameObject.SetActive(true);
            m_MagicBG.gameObject.SetActive(false);
        }

        // The star list is created once and then reused, so repeated updates show, hide or add
        // stars instead of rebuilding them.
        if (null == mLvStars)
        {
            mLvStars = new List<GameObject>();
        }
        SoldierCard_Train.SetSoldierStars(pfbStar, mLvStars, level);
        // On the first update, UpdateCount ran before any stars existed, so the gray state is
        // applied again here.
        SoldierCard_Train.SetStarsGrayScale(mLvStars, m_Icon.grayScale);
	}
    
    public void SetLayer(string layerName)
    {
        SetLayer(LayerMask.NameToLayer(layerName));
    }
    
    /// <summary>
    /// Sets the layer on this object and every descendant and clears the panel reference on each
    /// UIWidget; the root is handled twice, because GetComponentsInChildren also returns the root's
    /// own Transform.
    /// </summary>
    public void SetLayer(int layer)
    {
        GameObject root = gameObject;
        
        UIWidget widget = root.GetComponent<UIWidget>();
        if(widget != null)
        {
            widget.panel = null;
        }
        root.layer = layer;
        var ts = root.GetComponentsInChildren<Transform>();
        for(int i = 0; i != ts.Length; i++)
        {
            root = ts[i].gameObject;
            widget = root.GetComponent<UIWidget>();
            if(widget != null)
            {
                widget.panel = null;
            }
            root.layer = layer;
        }
    }
    
    public WOEObjectID GetItemId()
    {
        return mId;
    }

    public void InitSpaceBar(BuildingInfoAttriBar bar, int num)
    {
        mSpaceBar = bar;
        // The delete button shows only when num is positive.
        if (num <= 0)
        {
            if (null != mBtnDel)
                mBtnDel.gameObject.SetActive(false);
        }
        else
        {
            if (null != mBtnDel)
                mBtnDel.gameObject.SetActive(true);
        }
    }

    public void InitGrid(UIGrid gd)
    {
        mCardGd = gd;
    }

    public void OnRemovedArmyClick()
    {
        DalteRen.instance.dialogUI.InitComplex(OnConfirmRemovedArmy,Conf.LangMappingKeys.WM_Removed_ReinforceArmy,
            Conf.LangMappingKeys.SBM_WARNING);
    }

    /// <summary>
    /// Without a delegate, this lowers the first reinforcement entry with a matching id and level
    /// by one, removing it at zero. It then marks reinforcements dirty, queues a CmdCallEvent when
    /// setData succeeds, hides an emptied card, refills the castle, and refreshes the space bar.
    /// </summary>
    public void OnConfirmRemovedArmy(bool ret)
    {
        if (!ret)
            return;

        if (null != mDelDlg)
        {
            mDelDlg.Invoke(mId, mLevel);
            return;
        }

        List<ReinforceArmy> militaryList =
            PlayerManager.instance.Player.reinforcements.militaryList;
        ReinforceArmy envArmy = null;
        foreach (ReinforceArmy army in militaryList)
        {
            if (army.avatar_id == (int)mId && army.level == mLevel)
            {
                envArmy = army;
                break;
            }
        }

        if (null != envArmy)
        {
            envArmy.num--;
            if (envArmy.num <= 0)
            {
                militaryList.Remove(envArmy);
            }
            else
            {
                m_Count.text = "X" + envArmy.num.ToString();
            }
        }

        PlayerManager.instance.Player.reinforcements.IsDirty = true;

        CmdCallEvent req = new CmdCallEvent();
        if (req.setData())
            NSSnsProxy.Instance.addToSendQueue(req);

        // Hiding the card alone leaves a gap, so the grid is told to reposition its remaining
        // cards.
        if (null != envArmy && envArmy.num <= 0)
        {
            this.gameObject.SetActive(false);
            if (null != mCardGd)
                mCardGd.repositionNow = true;
        }

        EmpireCastle castle = WOECamera.instance.buildSceneManager.empireCastle;
        if (null != castle)
        {
            castle.RefillCastleArmy();
        }

        if (null != mSpaceBar && null != castle)
        {
            string header = Conf.LangMappingKeys.IBI_TOTALTROOPSPACE + ":";
            string space = castle.curHoursed + "/" + castle.housingSpace;
            mSpaceBar.description.text = header + space;

            // With 30 housed and 40 space, the text reads "30/40" and the fill is 0.75; the value
            // is converted to float before dividing.
            float prog = (float)castle.curHoursed;
            prog /= castle.housingSpace;
            mSpaceBar.progressBar.fillAmount = prog;
        }
    }

    public void InitDeleteArmy(System.Action<WOEObjectID, int> dlg)
    {
        mDelDlg = dlg;
        // Needs a btnDel child whenever a non-null delegate is given, because the button is not
        // null-checked here.
        if (null != mDelDlg)
            mBtnDel.gameObject.SetActive(true);
    }

    public int ArmyLevel
    {
        get
        {
            return mLevel;
        }
    }

    public void SetRemovedDlg(System.Action dlg)
    {
        mRemovedDlg = dlg;
    }

    public void OnRemovedCampArmy()
    {
        DalteRen.instance.dialogUI.InitComplex(OnConfirmRemovedCampArmy,
            Conf.LangMappingKeys.New_Barrack_Cancel,
            Conf.LangMappingKeys.SBM_WARNING);
    }

    /// <summary>
    /// Destroys one unit of this type, lowers the shown count, and logs the deletion. It then
    /// recalculates training spaces and hides the card once the count reaches zero. mRemovedDlg
    /// runs last, after the count is updated.
    /// </summary>
    public void OnConfirmRemovedCampArmy(bool ret)
    {
        if (!ret)
            return;

        WOECamera.instance.buildSceneManager.DestroyArmy(mId);
        // With mCnt 1, this shows zero: the label is hidden, the card grayed, and then deactivated
        // below.
        UpdateCount(mCnt - 1);
        Gof.Singleton<Sns.InstructionManager>.Instance.AddTrainInstEx(StatisticsLog.USE_RESOURCE_WHERE_LIST.DeleteTraindArmy, WOEObjectID.ID_None, -1, mId, -1, mLevel,
             Resource.RESOURCE_Food, 0, true);

        CocData.IntegratedTrainingData itData = IntegratedTrainingManager.Instance.Data;
        if (null != itData)
        {
            itData.CalculateSoldierSpaces();
        }

        if (mCnt <= 0)
            this.gameObject.SetActive(false);

        if (null != mRemovedDlg)
            mRemovedDlg.Invoke();
    }
}
