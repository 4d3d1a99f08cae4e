/*
 * Drives the main HUD: gold, food and iron counters that count toward new values, and the row of
 * building operation buttons for the selected building. Start sorts the BuildingOperate children
 * of the operate grid by name and gives each matching BuildingOperate.Type field the bit 1 <<
 * index, so OnSelect takes a mask of those bits. Selecting first flies every visible button out;
 * each landing reports through OnOperateFlyEnd, and once no fly-outs remain CheckReadyFlyin flies
 * in the requested buttons with the building's name. It also lists accelerate items and hides
 * listed objects in review.
 */
using IxleRia;
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using CocUI;
using Conf;

public class CommomUI : MonoBehaviour
{
    private PlayerData ptrPlayerData;

    public UILabel GoldNumTxt;
    public UILabel GoldMaxNumTxt; // Gold Max
    public UISlider GoldBar;
    public Animation GoldAnim;

    public UILabel FoodNumTxt;    
    public UILabel FoodMaxNumTxt; // Food Max
    public UISlider FoodBar;
    public Animation FoodAnim;

    public UILabel IronNumTxt;
    public UILabel IronMaxNumTxt; // iron Max
    public UISlider IronBar;
    public Animation IronAnim;
    public GameObject IronGameObject;

    /// <summary>
    /// A counter reaches its target in roughly StepMax ticks; ticks are at least UpdateTime seconds
    /// apart and happen at most once per frame.
    /// </summary>
    const float StepMax = 10;
    const float UpdateTime = 0.03f;

    public UICenterGrid m_OperateGrid;
    public UILabel m_SelectionName;
    /// <summary>
    /// Map fly progress 0..1 to a height fraction and to an alpha; both default to linear.
    /// </summary>
    public AnimationCurve m_BOAnimationCurve = new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(1f, 1f));
    public AnimationCurve m_BOAlphaAnimationCurve = new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(1f, 1f));
    public float m_BOLowPosition;
    public float m_BOHighPosition;
    public float m_BOFlyDeltaValue;
    /// <summary>
    /// Delay added between successive buttons so their flights are staggered.
    /// </summary>
    public float m_WaitingTimeInterval = 0.2f;
    
    public System.Action onSelectCommon; 
    
    /// <summary>
    /// Buttons still flying out; new buttons fly in only when this reaches zero.
    /// </summary>
    private int mWaitingOperateUIFlyoutCount = 0;
    /// <summary>
    /// Indices into mOperates of the buttons for the current selection; empty when nothing is
    /// selected.
    /// </summary>
    private List<int> mOperateUIList = new List<int>();
    private WOEBuilding mSelectedBuilding = null;
    private BuildingOperate[] mOperates = null;
    private CardFadeEffect m_SelectionNameAnimation;

    private float deltaTime = 0f;


    private float targetGold;
    private float curGold;
    private float stepGold = 0;
    private bool updateGold = false;


    private float targetFood = 0;
    private float curFood = 0;
    private float stepFood = 0;
    private bool updateFood = false;

    private float targetIron = 0;
    private float curIron = 0;
    private float stepIron = 0;
    private bool updateIron = false;

    private float oldGold = 0;
    private float oldFood = 0;
    private float oldIron = 0;

    public GameObject  boAccBg;
    public BOAccItem pfbAccItem;
    /// <summary>
    /// Shows or hides the current selection's buttons, except the multi upgrade and multi rotate
    /// buttons, whose active state is left alone.
    /// </summary>
    public bool showBuildingOperate
    { 
        set
        {
            if (mOperateUIList.Count > 0)
            {
                foreach (int i in mOperateUIList)
                {
                    if (mOperates[i].type == "OPERATE_MulUpgrade")
                        continue;
                    else if (mOperates[i].type == "OPERATE_MulRotate")
                        continue;
                    mOperates[i].gameObject.SetActive(value); 
                }
            }
        }
    }

    public void ResetBuildingOperate()
    {
        if (mOperateUIList.Count > 0)
        {
            foreach (int i in mOperateUIList)
            {
                // Zeroes each selected button's progress so it reads as not yet flown.
                mOperates[i].Reset();
            }
        }
    }

    // Use this for initialization
    void Start()
    {
        ptrPlayerData = PlayerManager.instance.Player;

        // Each child of the operate grid must carry a BuildingOperate, since every slot is used
        // below.
        Transform trans = m_OperateGrid.transform;
        int childCnt = trans.childCount;
        mOperates = new BuildingOperate[childCnt];
        for (int i = 0; i != childCnt; ++i)
        {
            Transform child = trans.GetChild(i);
            mOperates[i] = child.GetComponent<BuildingOperate>();
        }
        // Ordering by GameObject name makes bit assignment depend on child names, not hierarchy
        // order; three buttons sorted to indices 0, 1 and 2 get 1, 2 and 4.
        Array.Sort(mOperates, SortBuildingOperate);
        
        Type boType = typeof(BuildingOperate.Type);
        for (int i = 0; i != childCnt; ++i)
            boType.GetField(mOperates[i].type).SetValue(null, 1 << i);
        m_SelectionNameAnimation = m_SelectionName.GetComponent<CardFadeEffect>();


        GoldBar.sliderValue = 0;
        FoodBar.sliderValue = 0;

        SetupInReviewUI();
    }

    // Update is called once per frame
    void Update()
    {
        //=================== UIupdate
        if (ptrPlayerData.NeedUpdateGoldUI)
        {
            // A dirty flag on PlayerData starts a count toward the real amount, beginning from the
            // number currently shown so the player sees it move; clearing the flag means one
            // trigger per change.
            targetGold = ptrPlayerData.GetGold();
            ptrPlayerData.NeedUpdateGoldUI = false;
            curGold = GetUINumber(GoldNumTxt);

            updateGold = true;

            // The pulse restarts only when it is not already playing, so rapid changes do not cut
            // it short.
            if (!GoldAnim.isPlaying)
            {
                GoldAnim.clip.wrapMode = WrapMode.Once;
                GoldAnim.Play();
            }
        }


        if (ptrPlayerData.NeedUpdateFoodUI)
        {
            targetFood = ptrPlayerData.GetFood();
            
            ptrPlayerData.NeedUpdateFoodUI = false;
            
            curFood = GetUINumber(FoodNumTxt);

            updateFood = true;

            if (!FoodAnim.isPlaying)
            {
                FoodAnim.clip.wrapMode = WrapMode.Once;
                FoodAnim.Play();
            }
        }

        if (ptrPlayerData.NeedUpdateIronUI)
        {
            targetIron = ptrPlayerData.GetIron();
            
            ptrPlayerData.NeedUpdateIronUI = false;
            
            curIron = GetUINumber(IronNumTxt);

            updateIron = true;

            if (!IronAnim.isPlaying)
            {
                IronAnim.clip.wrapMode = WrapMode.Once;
                IronAnim.Play();
            }
        }




        // Max changes update the text and bar at once; a max of 0 leaves the gold and food bars as
        // they were.
        if (ptrPlayerData.NeedUpdateGoldMaxUI)
        {
            GoldMaxNumTxt.text = ptrPlayerData.GetGoldMax().ToString();
            ptrPlayerData.NeedUpdateGoldMaxUI = false;

            if (ptrPlayerData.GetGoldMax() > 0)
                GoldBar.sliderValue = (float)ptrPlayerData.GetGold() / (float)ptrPlayerData.GetGoldMax();
        }

        if (ptrPlayerData.NeedUpdateFoodMaxUI)
        {
            FoodMaxNumTxt.text = ptrPlayerData.GetFoodMax().ToString();
            ptrPlayerData.NeedUpdateFoodMaxUI = false;

            if (ptrPlayerData.GetFoodMax() > 0)
                FoodBar.sliderValue = (float)ptrPlayerData.GetFood() / (float)ptrPlayerData.GetFoodMax();


        }

        if (ptrPlayerData.NeedUpdateIronMaxUI)
        {
            IronMaxNumTxt.text = ptrPlayerData.GetIronMax().ToString();
            ptrPlayerData.NeedUpdateIronMaxUI = false;

            // With a max of 0, the iron bar shows full if any iron is held and empty otherwise.
            if (ptrPlayerData.GetIronMax() > 0)
                IronBar.sliderValue = (float)ptrPlayerData.GetIron() / (float)ptrPlayerData.GetIronMax();

            else if (ptrPlayerData.GetIron() > 0)
                IronBar.sliderValue = 1f;
            else
                IronBar.sliderValue = 0f;
        }


        deltaTime += Time.deltaTime;

        // Counters advance only on ticks; the timer resets to 0, dropping leftover time.
        if (deltaTime > UpdateTime)
        {
            deltaTime = 0;

            //======== GetUpdate

            if (updateGold)
            {

                // Trace: from 0 toward 1000 the first step is 100 and stays 100, so the label
                // reads 100, 200 and so on to 1000 over ten ticks.
                stepGold = GetStep(curGold, targetGold, stepGold);
                curGold += stepGold;
                oldGold -= stepGold;
                // The step's sign picks the end test: reaching or passing the target snaps to it,
                // clears the player's old gold and stops counting.
                if (stepGold > 0)
                {
                    if (curGold >= targetGold)
                    {
                        oldGold = 0;
                        ptrPlayerData.ClearOldGold();
                        curGold = targetGold;
                        updateGold = false;
                        stepGold = 0;
                        targetGold = 0;
                    }

                }
                else
                {
                    if (curGold < targetGold)
                    {
                        oldGold = 0;
                        ptrPlayerData.ClearOldGold();
                        curGold = targetGold;
                        updateGold = false;
                        stepGold = 0;
                        targetGold = 0;
                    }
                }


                // The label shows the truncated value, and the bar follows the animated value
                // rather than the real amount.
                GoldNumTxt.text = ((int)curGold).ToString();

                if (ptrPlayerData.GetGoldMax() > 0)
                    GoldBar.sliderValue = curGold / ptrPlayerData.GetGoldMax();

            }


            if (updateFood)
            {

                // Food follows the same steps as gold.
                stepFood = GetStep(curFood, targetFood, stepFood);
                curFood += stepFood;
                oldFood -= stepFood;
                if (stepFood > 0)
                {
                    if (curFood >= targetFood)
                    {
                        oldFood = 0;
                        ptrPlayerData.ClearOldFood();
                        curFood = targetFood;
                        updateFood = false;
                        stepFood = 0;
                        targetFood = 0;
                    }

                }
                else
                {
                    if (curFood < targetFood)
                    {
                        oldFood = 0;
                        ptrPlayerData.ClearOldFood();
                        curFood = targetFood;
                        updateFood = false;
                        stepFood = 0;
                        targetFood = 0;
                    }
                }

                FoodNumTxt.text = ((int)curFood).ToString();

                if (ptrPlayerData.GetFoodMax() > 0)
                    FoodBar.sliderValue = curFood / ptrPlayerData.GetFoodMax();
            }

            if (updateIron)
            {

                // Iron follows the same steps as gold.
                stepIron = GetStep(curIron, targetIron, stepIron);
                curIron += stepIron;
                oldIron -= stepIron;
                if (stepIron > 0)
                {
                    if (curIron >= targetIron)
                    {
                        oldIron = 0;
                        ptrPlayerData.ClearOldIron();
                        curIron = targetIron;
                        updateIron = false;
                        stepIron = 0;
                        targetIron = 0;
                    }

                }
                else
                {
                    if (curIron < targetIron)
                    {
                        oldIron = 0;
                        ptrPlayerData.ClearOldIron();
                        curIron = targetIron;
                        updateIron = false;
                        stepIron = 0;
                        targetIron = 0;
                    }
                }

                IronNumTxt.text = ((int)curIron).ToString();

                if (ptrPlayerData.GetIronMax() > 0)
                    IronBar.sliderValue = curIron / ptrPlayerData.GetIronMax();

            }

        }

    }

    float GetUINumber(UILabel txt)
    {
        float ret = 0;
        // Text that does not parse as a float leaves 0, so the count then starts from zero.
        float.TryParse(txt.text, out ret);

        return ret;
    }

    /// <summary>
    /// Keeps the previous step while ten of them would still overshoot the remaining distance,
    /// which holds the step constant across a count; otherwise takes a tenth of the distance, or
    /// 100 toward the target when under 10 remains. E.g. remain 1000 with no prior step gives 100;
    /// remain 5 gives 100 and the caller snaps to the target.
    /// </summary>
    float GetStep(float curVal, float tgtVal, float oldStep)
    {
        float remain = tgtVal - curVal;

        if (Mathf.Abs(oldStep * StepMax) > Mathf.Abs(remain))
        {
            return oldStep;
        }

        float retStep = 100f;

        if (Mathf.Abs(remain) < StepMax)
        {
            if (remain < 0)
            {
                retStep = -100f;
            }
        }
        else
        {
            retStep = remain / StepMax;
        }

        return retStep;

    }


/// <summary>
/// Each set bit in operateList picks the button at that mOperates index, e.g. mask 5 picks indices
/// 0 and 2; edit mode, or a call before Start, does nothing.
/// </summary>
public void OnSelect(int operateList, WOEBuilding building)
{
    if (DalteRen.instance.isEditMode || mOperates == null)
        return;
    
    // Clearing first flies out whatever is showing and resets the list and the pending fly-out
    // count.
    OnUnSelect();

    mSelectedBuilding = building;
    for (int i = 0; i != mOperates.Length; ++i)
    {
        if ((operateList & (1 << i)) != 0)
            mOperateUIList.Add(i);
    }

    // A null or destroyed building skips the listener but still flies in the requested buttons.
    if (building)
    {
        NotifySelectCommon();
    }

    // If nothing was visible the count is zero and buttons fly in now; otherwise OnOperateFlyEnd
    // calls CheckReadyFlyin as each fly-out lands and the last one lets them in.
    CheckReadyFlyin();
}
    
    public void OnUnSelect()
    {
        if (DalteRen.instance.isEditMode || mOperates == null)
            return;

        mWaitingOperateUIFlyoutCount = 0;
        mOperateUIList.Clear();

        float waitingDur = 0f;
        // Each active button flies to 0 with a growing delay: 0, 0.2, 0.4 seconds with the default
        // interval.
        for (int i = 0; i != mOperates.Length; ++i)
        {
            GameObject go = mOperates[i].gameObject;
            if (go.activeSelf)
            {
                mOperates[i].Play(waitingDur, 0);
                waitingDur += m_WaitingTimeInterval;
                ++mWaitingOperateUIFlyoutCount;
            }
        }
        // The name label fades out and then deactivates in OnSelectionNameFadeEnd.
        m_SelectionNameAnimation.Play(0, m_BOFlyDeltaValue, OnSelectionNameFadeEnd);

        HideMoreItems();
    }
    
    public void OnOperateFlyEnd(BuildingOperate bo, float target)
    {
        // Only fly-outs toward 0 count down and hide the button; fly-ins end with no bookkeeping
        // here.
        if (target == 0f)
        {
            --mWaitingOperateUIFlyoutCount;
            bo.gameObject.SetActive(false);
            CheckReadyFlyin();
        }
    }

    public bool IsSelect()
    {
        return (mOperateUIList.Count == 0) ? false : true;
    }

    void OnSelectionNameFadeEnd(CardFadeEffect fx)
    {
        m_SelectionName.gameObject.SetActive(false);
    }
    void CheckReadyFlyin()
    {
        if (mWaitingOperateUIFlyoutCount > 0)
            return;

        if (mOperateUIList.Count > 0)
        {
            // Activating before Reposition lets the grid lay out just the selected buttons with
            // their real bounds.
            foreach (int i in mOperateUIList)
                mOperates[i].gameObject.SetActive(true); // just for getting correct local bounds

            m_OperateGrid.Reposition();

            float waitingDur = 0f;
            foreach (int i in mOperateUIList)
            {
                BuildingOperate bo = mOperates[i];
                // Init places each button low and transparent before Play starts its staggered
                // fly-in.
                bo.Init(mSelectedBuilding);
                bo.Play(waitingDur, 1);

                waitingDur += m_WaitingTimeInterval;
            }

            if (mSelectedBuilding != null)
            {
                m_SelectionName.gameObject.SetActive(true);
                UpdateObjectNameLabel updateObjNameLbl = m_SelectionName.GetComponent<UpdateObjectNameLabel>();

                // Naturals and decorations show their config name with level -1, gift buildings
                // set only the text, and other buildings show the level when it is non-zero.
                if (mSelectedBuilding is WOENatural)
                {
                    var data = BaseConf<DecorationNaturalConfManager>.Instance.GetNaturalData(mSelectedBuilding.objectID);
                    if (data != null)
                    {
                        m_SelectionName.text = LangMappingKeys.GetString(data.name);
                        updateObjNameLbl.name = data.name;
                        updateObjNameLbl.level = -1;
                    }
                }
                else if (mSelectedBuilding is WOEDecoration)
                {
                    var data = BaseConf<DecorationNaturalConfManager>.Instance.GetDecorationData(mSelectedBuilding.objectID);
                    if (data != null)
                    {
                        m_SelectionName.text = LangMappingKeys.GetString(data.name);
                        updateObjNameLbl.name = data.name;
                        updateObjNameLbl.level = -1;
                    }
                }
                else if (mSelectedBuilding is LuaGiftBuilding)
                {
                    LuaGiftBuilding bld = mSelectedBuilding as LuaGiftBuilding;
                    m_SelectionName.text = LangMappingKeys.GetString(bld.GiftData.name);
                }
                else
                {
                    var data = BaseConf<BuildingConfManager>.Instance.GetData(mSelectedBuilding.objectID);
                    if (data != null)
                    {
                        if (mSelectedBuilding.level == 0)
                        {
                            m_SelectionName.text = LangMappingKeys.GetString(data.name);
                        }
                        else
                        {
                            // Level 3 gives the localized name, then IBI_LEVEL and 3 in brackets.
                            m_SelectionName.text = LangMappingKeys.GetString(data.name) + " (" + LangMappingKeys.IBI_LEVEL + " " + mSelectedBuilding.level + ")";
                        }
                        updateObjNameLbl.name = data.name;
                        updateObjNameLbl.level = mSelectedBuilding.level;
                    }
                }

                m_SelectionNameAnimation.Play(1, m_BOFlyDeltaValue, null);
            }
        }
    }
    int SortBuildingOperate(BuildingOperate bo1, BuildingOperate bo2)
    {
        // Ordinal comparison keeps the order independent of culture.
        return string.CompareOrdinal(bo1.name, bo2.name);
    }
    void NotifySelectCommon()
    {
        if (onSelectCommon != null)
        {
            onSelectCommon();
        }
    }

    private UICenterGrid mGrid = null;

    private List<BOAccItem> mUiItems;

    /// <summary>
    /// Deactivates the accelerate entries but keeps them for reuse by ShowMoreItems.
    /// </summary>
    public void HideMoreItems()
    {
        m_SelectionName.gameObject.SetActive(true);
        boAccBg.SetActive(false);
        if (null == mGrid)
        {
            // The grid is the prefab's parent and is looked up once, lazily.
            mGrid = pfbAccItem.transform.parent.GetComponent<UICenterGrid>();
        }
        mGrid.gameObject.SetActive(false);
        if (null != mUiItems)
        {
            foreach (var iter in mUiItems)
            {
                iter.gameObject.SetActive(false);
            }
        }
    }
    /// <summary>
    /// Adds one entry per configured item code the player still holds; pooled entries are reused in
    /// order and new ones are created under the grid only when the pool runs out.
    /// </summary>
    public void ShowMoreItems(WOEBuilding bld)
    {
        m_SelectionName.gameObject.SetActive(false);
        if (null == mGrid)
        {
            mGrid = pfbAccItem.transform.parent.GetComponent<UICenterGrid>();
        }
        boAccBg.SetActive(true);
        mGrid.gameObject.SetActive(true);

        var accConf = BaseConf<GameplayConfManager>.Instance.GetConfig<GameplayConfManager.BuildAccTimeConf>();
        if (null == mUiItems)
        {
            mUiItems = new List<BOAccItem>();
        }
        int uiItemIdx = 0;
        for (int i = 0; i < accConf.ItemCodes.Count; ++i)
        {
            string code = accConf.ItemCodes[i];
            int num = ItemDataManager.Instance.getLeftNumber(code);
            // Codes with none left are skipped without using a slot, so the entries stay packed.
            if (num <= 0)
            {
                continue;
            }

            BOAccItem uiItem = null;
            if (uiItemIdx < mUiItems.Count)
            {
                uiItem = mUiItems[uiItemIdx];
            }
            else
            {
                uiItem = Instantiate(pfbAccItem) as BOAccItem;
                // Position and scale are reset after reparenting so each new entry starts at the
                // grid's origin at unit scale.
                uiItem.transform.SetParent(mGrid.transform);
                uiItem.transform.localPosition = Vector3.zero;
                uiItem.transform.localScale = Vector3.one;
                mUiItems.Add(uiItem);
            }

            uiItem.gameObject.SetActive(true);
            uiItem.Init(bld, code, num);

            uiItemIdx++;
        }

        // Lays out the entries after all of them have been set up.
        mGrid.Reposition();
    }

    private void SetupInReviewUI()
    {
        // Runs once from Start; outside InReview nothing is hidden.
        if(!IxleRia.WoeLuaProxy.Instance.InReview)
        {
            return;
        }

        string[] vHidePath = new string[]{
            "UI/InGameUI/Camera/BuildUI/Panel/AnchorTopLeft/EmpirePoint",
            "UI/InGameUI/Camera/BuildUI/Panel/AnchorTopLeft/btnVip",
            "UI/InGameUI/Camera/BuildUI/Panel/AnchorTopLeft/AvatarPlayer",
            "UI/myChat",
            "UI/InGameUI/Camera/BuildUI/PanelAdv/AnchorButtomLeft",//军队
            "UI/InGameUI/Camera/BuildUI/PanelAdv/AnchorButtomRight/Training",//训练
            "UI/InGameUI/Camera/BuildUI/PanelAdv/AnchorButtomRight/btnLm",// vip礼包
            "UI/InGameUI/Camera/BuildUI/PanelAdv/AnchorButtomRight/Bag",//礼物 背包
            "UI/InGameUI/Camera/BuildUI/PanelAdv/AnchorTopRight",//任务兼容回归
            "UI/InGameUI/Camera/BuildUI/PanelAdv/AnchorTopLeft",//活动
            "UI/InGameUI/Camera/BuildUI/PanelAdv/AnchorTopCenter/Worker",//建造
            "UI/PopUI/Camera/AnchorCenter/BattleChooseUI/PanelChoiceMode/1-Multiplayer", "UI/PopUI/Camera/AnchorCenter/ShopUIRoot/PanelAdv/6-GO-1ndMenu/6-Grid-Grid/6E-Btn-HeroAndEquipment",
            "UI/PopUI/Camera/AnchorCenter/ShopUIRoot/PanelAdv/6-GO-1ndMenu/6-Grid-Grid/6F-Btn-Decorations",

            //战役星级 PVP  
            "UI/PopUI/Camera/AnchorCenter/BattleChooseUI/PanelBackground/GO-SingleElements/SuspendSingle/GO-1-Star",
            "UI/PopUI/Camera/AnchorCenter/BattleChooseUI/PanelBackground/GO-SingleElements/SuspendSingle/GO-3-CleanOut",
            //战役 名称 描述 PVP 
            "UI/PopUI/Camera/AnchorCenter/BattleChooseUI/PanelBackground/GO-SingleStageElements/M4-Lbl-StageName",  
            "UI/PopUI/Camera/AnchorCenter/BattleChooseUI/PanelBackground/GO-SingleStageElements/M5-Lbl-StageDesp",
            //战斗胜利PVE -> Victory (八角形背景)
            "UI/PopUI/Camera/AnchorCenter/ResultUIRoot/PanelMain/GO-ResultRoot/1-GO-Title/1-GO-Backgrounds"
        };
        for (int i = 0; i < vHidePath.Length; ++i)
        {
            // GameObject.Find only finds active objects, so paths not found are skipped.
            GameObject vResult = GameObject.Find(vHidePath[i]);
            if (null != vResult)
            {
                vResult.SetActive(false);
            }
        }
    }
}
