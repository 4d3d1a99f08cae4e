/*
 * Base class for the buttons shown when a building is selected; each subclass handles its own
 * click and reports a type string. Init binds a button to a building, caches its widgets and the
 * CommomUI three parents up, and puts it at the low position fully transparent. Play schedules a
 * flight: after a delay the button moves between the low and high positions along CommomUI's
 * curves, and on arrival it re-enables its collider and reports back to CommomUI.
 */
using System;
using UnityEngine;
using Conf;

public abstract class BuildingOperate : MonoBehaviour
{
    /// <summary>
    /// Bit masks per operation, assigned at runtime by CommomUI.Start from the sorted button order;
    /// each field stays 0 until then, and a button's type string must equal one of these field
    /// names.
    /// </summary>
    public struct Type
    {
        public static int OPERATE_Info;
        public static int OPERATE_Repair;
        public static int OPERATE_RepairAll;
        public static int OPERATE_Cancel;
        public static int OPERATE_Upgrade;
        public static int OPERATE_FinishNow;
        public static int OPERATE_Train;
        public static int OPERATE_Collect;
        public static int OPERATE_RequestArmy;
        public static int OPERATE_Research;
        public static int OPERATE_ViewEmpire;
        public static int OPERATE_Remove;
        public static int OPERATE_Sell;
        public static int OPERATE_Call;
        public static int OPERATE_SelectVol;
        public static int OPERATE_MulUpgrade;
        public static int OPERATE_MulRotate;
        public static int OPERATE_CancelDefence;
        public static int OPERATE_SetDefence;
        public static int OPERATE_ViewSmithy;

        public static int OPERATE_GetDailyAward;
        public static int OPERATE_Accelerate;
        public static int OPERATE_MagicTrain;
        public static int OPERATE_GetDailyIron;
        public static int OPERATE_Reload;
        public static int OPERATE_Shifter;
        public static int OPERATE_BuyHero;
        public static int OPERATE_VipShop;
        public static int OPERATE_SelectLvVol;
        public static int OPERATE_BLESSING;
        public static int OPERATE_MoreUpgrades;
        public static int OPERATE_ClearArmy;
    }
    
    protected WOEBuilding mBuilding;
    protected Collider mCollider;
    /// <summary>
    /// Cached on the first Init together with the common UI, transform and collider; later Inits
    /// reuse them.
    /// </summary>
    private UIWidget[] mWidgets;

    protected CommomUI mCommonUI;

    private bool mPlay = false;
    private Transform mTransform = null;
    private float mWaitingDuration;
    private float mCurrentValue;
    private float mTargetValue;
    private float mCachedTargetValue;

    public virtual void Init(WOEBuilding building)
    {
        mBuilding = building;
        if (mWidgets == null)
        {
            // it's never changed.
            mWidgets = GetComponentsInChildren<UIWidget>(true);
            // Requires the button to sit exactly three levels below the object holding CommomUI.
            mCommonUI = (transform.parent.parent.parent as Transform).GetComponent<CommomUI>();
            mTransform = transform;
            mCollider = GetComponent<Collider>();
        }
        foreach (UIWidget widget in mWidgets)
            widget.alpha = 0;
        Vector3 localPos = mTransform.localPosition;
        localPos.y = mCommonUI.m_BOLowPosition;
        mTransform.localPosition = localPos;
    }

    protected virtual void Awake() { }
    protected abstract void OnClick();

    /// <summary>
    /// The target takes effect only after the wait ends, and the collider stays off for the whole
    /// flight so the button cannot be clicked mid-animation.
    /// </summary>
    public void Play(float waitDur, float targetValue)
    {
        mWaitingDuration = waitDur;
        mCachedTargetValue = targetValue;
        mPlay = true;
        mCollider.enabled = false;
    }
    public void Reset()
    {
        // With both values zeroed, a playing button whose wait is over sees no distance left and
        // ends its flight on the next LateUpdate.
        mCurrentValue = mTargetValue = 0;
    }
    protected virtual void LateUpdate()
    {
        if (!mPlay)
            return;

        // A wait of 0 still costs one frame, because the target is applied only once the countdown
        // goes negative.
        if (mWaitingDuration >= 0)
        {
            mWaitingDuration -= Time.deltaTime;
            if (mWaitingDuration < 0)
            {
                mTargetValue = mCachedTargetValue;
            }
        }
        else if (mCurrentValue == mTargetValue)
        {
            // The flight ends only after the wait is over and progress has reached the target.
            mPlay = false;
            OnOperateFlyEnd();
            return;
        }
        
        if( mCurrentValue != mTargetValue )
        {
            // Progress moves at m_BOFlyDeltaValue units per second, e.g. 2 covers 0 to 1 in half a
            // second; the curves turn that progress into a height fraction between low and high
            // and into an alpha.
            mCurrentValue = Mathf.MoveTowards(mCurrentValue, 
	            mTargetValue, mCommonUI.m_BOFlyDeltaValue * Time.deltaTime);
    	
            float v = mCommonUI.m_BOAnimationCurve.Evaluate(mCurrentValue);
            Vector3 pos = mTransform.localPosition;
            pos.y = mCommonUI.m_BOLowPosition + v * 
	            (mCommonUI.m_BOHighPosition - mCommonUI.m_BOLowPosition);
            mTransform.localPosition = pos;

            float va = mCommonUI.m_BOAlphaAnimationCurve.Evaluate(mCurrentValue);
            foreach (UIWidget widget in mWidgets)
                widget.alpha = va;
        }
    }
    /// <summary>
    /// Overrides should keep the collider re-enable and the CommomUI callback, which hides the
    /// button after a fly-out to 0.
    /// </summary>
    protected virtual void OnOperateFlyEnd()
    {
        mCollider.enabled = true;
        mCommonUI.OnOperateFlyEnd(this, mTargetValue);
    }
    
    public abstract string type { get; }
}
